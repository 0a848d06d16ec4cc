/*
 * Lists the multi-cell named ranges and smart tables (list objects) of a chosen Excel workbook in
 * a Word task pane, and pastes the selected one at the current Word selection. The constructor
 * asks for a file; LoadVariables then opens it through ExcelApp, records each table twice (as a
 * Variable and as a grid row tuple), and closes Excel before FillTable draws the grid.
 * FilterChanged narrows the grid by name. Insert finds the Variable by the name in the first grid
 * column, saves it, raises VariableAdding and then pastes the table.
 */
using DocMaker.Modules.Variables;
using DocMaker.Utilites;
using MS.ProgressBar;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Panels
{
    public partial class PanelVariablesFromExcelTables : PanelWord
    {
        private readonly Word.Application Application;
        /// <summary>
        /// Each tuple holds the name, the kind label and the sheet name, in the order of the three
        /// grid columns.
        /// </summary>
        private readonly List<Tuple<string, string, string>> Tables;
        /// <summary>
        /// Holds one Variable per tuple in Tables, under the same name, and is replaced on every
        /// load.
        /// </summary>
        private List<Variable> Variables { get; set; }

        /// <summary>
        /// Raised after an inserted table is saved and after a file change, so subscribers can
        /// reload their variable lists.
        /// </summary>
        public event Action VariableAdding;

        private string FileName { get; set; }

        public PanelVariablesFromExcelTables() : base("Таблицы из Excel")
        {
            Application = Globals.ThisAddIn.Application;
            Tables = new List<Tuple<string, string, string>>();
            InitializeComponent();

            // Set after the base constructor, which creates CustomTaskPanel.
            CustomTaskPanel.Width = 400;

            // The file dialog opens during construction; if it is cancelled, nothing is loaded and
            // the grid stays empty.
            if (SelectFile())
                LoadVariables();
        }

        private bool SelectFile()
        {
            // Starts in the folder of the active Word document; the filter *.xls* matches both
            // .xls and .xlsx files.
            using (OpenFileDialog fd = new OpenFileDialog()
            {
                InitialDirectory = Application.ActiveDocument.Path,
                Filter = "Excel file (*.xls*)|*.xls*",
                RestoreDirectory = true
            })
            {
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    FileName = fd.FileName;
                    return true;
                }
                return false;
            }
        }

        private void LoadVariables()
        {
            Tables.Clear();
            // The three top-level steps below weigh 30 + 30 + 40, which adds up to this total of
            // 100.
            Progress progress = new Progress("Загрузка данных из файла", 100, new WinHwnd());
            using (ExcelApp excel = new ExcelApp())
            {
                progress.TaskStart("Запускаем Excel", 30);

                excel.Run();

                progress.TaskStart("Открываем файл", 30);
                excel.Open(FileName);

                progress.TaskStart("Загружаем таблицы", 40);

                Variables = new List<Variable>();
                // One sub-step for each name and for each worksheet, so both loops together use up
                // this count.
                progress.AddNewLevel("Загружаем таблицы", excel.Workbook.Names.Count + excel.Workbook.Worksheets.Count);
                foreach (Excel.Name name in excel.Workbook.Names)
                {
                    // When TaskStart returns false, the loop stops and the remaining names are
                    // skipped.
                    if (!progress.SubBar.TaskStart(name.Name))
                        break;

                    if (excel.CheckFieldNamedRange(name))
                    {
                        Excel.Range range = name.RefersToRange;

                        // Single-cell names are skipped; only ranges with several cells count as
                        // tables.
                        if (range.Cells.Count != 1)
                        {
                            // Value is a single space; Source keeps the full path of the workbook.
                            Variable variable = new Variable() { Name = name.Name, Value = " ", Source = excel.Workbook.FullName };
                            Variables.Add(variable);
                            Tables.Add(new Tuple<string, string, string>(name.Name, "Диапазон", range.Worksheet.Name));
                        }
                    }
                }

                foreach (Excel.Worksheet sheet in excel.Workbook.Worksheets)
                {
                    if (!progress.SubBar.TaskStart("Загружвем умные таблицы на листе " + sheet.Name))
                        break;

                    // Every list object on the sheet is listed, whatever its size.
                    foreach (Excel.ListObject table in sheet.ListObjects)
                    {
                        Variable variable = new Variable() { Name = table.Name, Value = " ", Source = excel.Workbook.FullName };
                        Variables.Add(variable);
                        Tables.Add(new Tuple<string, string, string>(table.Name, "Таблица", sheet.Name));
                    }
                }
                progress.Finish();

                // Closing and quitting run inside the using block; if an earlier step throws, they
                // are skipped and only the disposal of ExcelApp runs.
                excel.Close(false);
                excel.Quit();
            }

            FillTable();
        }

        /// <summary>
        /// With null it shows all of Tables; FilterChanged passes its filtered list instead.
        /// </summary>
        private void FillTable(List<Tuple<string, string, string>> filledVariables = null)
        {
            gridVariables.Rows.Clear();
            if (filledVariables == null)
                foreach (var item in Tables)
                    gridVariables.Rows.Add(item.Item1, item.Item2, item.Item3);
            else
                foreach (var item in filledVariables)
                    gridVariables.Rows.Add(item.Item1, item.Item2, item.Item3);
        }

        private void GridRowDblClick(object sender, DataGridViewCellEventArgs e)
        {
            // Двойной щелчок без выделенной строки (по заголовку пустой таблицы) ничего не вставляет
            if (gridVariables.SelectedRows.Count == 0)
                return;
            // Unlike the button, a double click with no selection shows no message.
            Insert();
        }

        private void ChangeFile(object sender, EventArgs e)
        {
            if (SelectFile())
                LoadVariables();
            // Raised even when the dialog was cancelled and nothing was reloaded.
            VariableAdding?.Invoke();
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
            string tableName = gridVariables.SelectedRows[0].Cells[0].Value.ToString();
            // With duplicate names, Find returns the first match.
            Variable table = Variables.Find(v => v.Name == tableName);
            if (table == null)
                return;
            // Saving comes before the event, so subscribers that reload see this variable.
            table.Save();

            VariableAdding?.Invoke();

            TableFromExcel ExcelTable = new TableFromExcel(table);
            // Pastes at the current Word selection.
            ExcelTable.CopyPasteTable(Application.Selection.Range);
        }

        private void FilterChanged(object sender, EventArgs e)
        {
            // This is a case-insensitive substring match using the current culture, and an empty
            // filter keeps every row. AsOrdered keeps the filtered rows in the order of Tables.
            List<Tuple<string, string, string>> filtVariables = (
                from item in Tables.AsParallel().AsOrdered()
                where item.Item1.ToLower().Contains(txtFilter.Text.ToLower())
                select item
               ).ToList();
            FillTable(filtVariables);
        }
    }
}
