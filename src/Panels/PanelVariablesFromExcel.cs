/*
 * Loads the single-cell named ranges of a chosen Excel workbook into a grid and inserts the
 * selected one into Word as a variable. The constructor and ChangeFile both call SelectFile, then
 * call LoadVariables only when a file was picked. LoadVariables fills Variables and Cells side by
 * side, one entry in each per accepted name. FillTable draws the grid from Cells or from a
 * filtered subset. Insert reads the name from column 0 of the selected row, finds the matching
 * Variable, saves and inserts it, then raises VariableAdding.
 */
using DocMaker.Modules.Variables;
using DocMaker.Utilites;
using MS.ProgressBar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Panels
{
    public partial class PanelVariablesFromExcel : PanelWord
    {
        private readonly Word.Application Application;
        /// <summary>
        /// Grid rows as name, displayed text and sheet name. The filter searches this list, so
        /// every reload clears it before refilling.
        /// </summary>
        private readonly List<Tuple<string, string, string>> Cells;
        /// <summary>
        /// Null until LoadVariables runs. Each entry pairs with the Cells entry of the same name
        /// and carries the same value string.
        /// </summary>
        private List<Variable> Variables { get; set; }

        /// <summary>
        /// Raised only after a variable has been found, saved and inserted into the document.
        /// </summary>
        public event Action VariableAdding;

        private string FileName { get; set; }

        /// <summary>
        /// Файл выбирается при создании панели. Если выбор отменен, список остается пустым
        /// </summary>
        public PanelVariablesFromExcel() : base("Переменные из Excel")
        {
            Application = Globals.ThisAddIn.Application;
            Cells = new List<Tuple<string, string, string>>();
            InitializeComponent();

            CustomTaskPanel.Width = 400;

            // A cancelled dialog skips loading, so the grid stays empty.
            if (SelectFile())
                LoadVariables();
        }

        private bool SelectFile()
        {
            using (OpenFileDialog fd = new OpenFileDialog()
            {
                InitialDirectory = Application.ActiveDocument.Path,
                Filter = "Excel file (*.xls*)|*.xls*",
                RestoreDirectory = true
            })
            {
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    // On cancel, FileName keeps the previous workbook and nothing is reloaded.
                    FileName = fd.FileName;
                    return true;
                }
                return false;
            }
        }

        private void LoadVariables()
        {
            Cells.Clear();
            // The total of 100 is split 30, 30 and 40 over the three tasks started below.
            Progress progress = new Progress("Загрузка данных из файла", 100, new WinHwnd());
            using (ExcelApp excel = new ExcelApp())
            {
                progress.TaskStart("Запускаем Excel", 30);

                excel.Run();

                progress.TaskStart("Открываем файл", 30);
                excel.Open(FileName);

                progress.TaskStart("Загружаем переменные", 40);

                Variables = new List<Variable>();
                progress.AddNewLevel("Загружаем переменные", excel.Workbook.Names.Count);
                foreach (Excel.Name name in excel.Workbook.Names)
                {
                    // A false result from TaskStart ends the loop. The names read up to that point
                    // are still kept and shown.
                    if (!progress.SubBar.TaskStart(name.Name))
                        break;

                    if (excel.CheckFieldNamedRange(name))
                    {
                        Excel.Range range = name.RefersToRange;

                        // Только имена одной ячейки, значение - текст ячейки, как его показывает Excel
                        if (range.Cells.Count == 1)
                        {
                            // Source keeps the workbook's full path. The Cells row below reuses
                            // variable.Value, so the grid shows exactly what will be inserted.
                            Variable variable = new Variable() { Name = name.Name, Value = range.Text, Source = excel.Workbook.FullName };
                            Variables.Add(variable);
                            // Название, значение, лист - как колонки таблицы
                            Cells.Add(new Tuple<string, string, string>(name.Name, variable.Value, range.Worksheet.Name));
                        }
                    }
                }
                progress.Finish();

                excel.Close(false);
                excel.Quit();
            }

            // Shows all rows, even if txtFilter still holds text typed for the previous file.
            FillTable();
        }

        /// <summary>
        /// Null means all of Cells. A list shows exactly its own items, so a filter with no matches
        /// gives an empty grid rather than everything.
        /// </summary>
        private void FillTable(List<Tuple<string, string, string>> filledVariables = null)
        {
            gridVariables.Rows.Clear();
            if (filledVariables == null)
                foreach (var item in Cells)
                    gridVariables.Rows.Add(item.Item1, item.Item2, item.Item3);
            else
                foreach (var item in filledVariables)
                    gridVariables.Rows.Add(item.Item1, item.Item2, item.Item3);
        }

        private void GridRowDblClick(object sender, DataGridViewCellEventArgs e)
        {
            // Двойной щелчок по заголовку таблицы не вставляет переменную
            if (e.RowIndex >= 0)
                Insert();
        }

        private void ChangeFile(object sender, EventArgs e)
        {
            if (SelectFile())
                LoadVariables();
        }

        private void Insert(object sender, EventArgs e)
        {
            if (gridVariables.SelectedRows.Count == 0)
            {
                MessageBox.Show("Выберите переменную", "Вставка из Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Insert();
        }

        private void Insert()
        {
            // Колонка 0 - название переменной
            string variableName = gridVariables.SelectedRows[0].Cells[0].Value.ToString();
            // Find returns the first Variable with this name. With no match, nothing is inserted
            // and VariableAdding is not raised.
            Variable variable = Variables.Find(v => v.Name == variableName);
            if (variable == null)
                return;

            variable.Save();
            variable.InsertToWord();

            VariableAdding?.Invoke();
        }

        private void FilterChanged(object sender, EventArgs e)
        {
            // Case-insensitive substring match on the name column only. An empty filter matches
            // every row, and "sum" keeps "TotalSum".
            List<Tuple<string, string, string>> filtVariables = (
                from item in Cells
                where item.Item1.ToLower().Contains(txtFilter.Text.ToLower())
                select item
               ).ToList();
            FillTable(filtVariables);
        }
    }
}
