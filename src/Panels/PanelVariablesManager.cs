/*
 * Shows the variables stored with the active Word document in a filterable grid and lets the user
 * insert, edit, delete, export and import them. LoadVariable reads the list through SaverToXML and
 * UpdateTable draws it. LoadVariableAndUpdateTable is also subscribed to the change events of the
 * text-variable panel and of the two Excel panels, so the grid follows changes made there. Grid
 * rows are matched to Variables by the name in the first column.
 */
using DocMaker.Modules.Variables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Panels
{
    public partial class PanelVariablesManager : PanelWord
    {
        /// <summary>
        /// Captured once in the constructor; every SaverToXML call uses this document, even after
        /// another document becomes active.
        /// </summary>
        private readonly Word.Document ActiveDocument;
        /// <summary>
        /// Reused if the add-in already has one, otherwise created and registered, so
        /// ChangeVariable can use it.
        /// </summary>
        private readonly PanelTextVariable PanelTextVariable;
        /// <summary>
        /// Subscribed only if the panel exists when this constructor runs; a panel created later
        /// does not refresh this grid.
        /// </summary>
        private readonly PanelVariablesFromExcel PanelVariablesFromExcel;
        private readonly PanelVariablesFromExcelTables PanelVariablesFromExcelTables;
        private List<Variable> Variables { get; set; }

        public PanelVariablesManager() : base("Переменные в отчете")
        {
            ActiveDocument = Globals.ThisAddIn.Application.ActiveDocument;
            InitializeComponent();

            CustomTaskPanel.Width = 400;

            // Variables are loaded before any panel subscriptions are made.
            LoadVariableAndUpdateTable();

            PanelTextVariable = (PanelTextVariable)Globals.ThisAddIn.GetPanel(typeof(PanelTextVariable));
            if (PanelTextVariable == null)
            {
                PanelTextVariable = new PanelTextVariable();
                Globals.ThisAddIn.WordPanels.Add(PanelTextVariable);
            }

            PanelTextVariable.VariableChanging += LoadVariableAndUpdateTable;

            PanelVariablesFromExcel = (PanelVariablesFromExcel)Globals.ThisAddIn.GetPanel(typeof(PanelVariablesFromExcel));
            if (PanelVariablesFromExcel != null)
                PanelVariablesFromExcel.VariableAdding += LoadVariableAndUpdateTable;

            PanelVariablesFromExcelTables = (PanelVariablesFromExcelTables)Globals.ThisAddIn.GetPanel(typeof(PanelVariablesFromExcelTables));
            if (PanelVariablesFromExcelTables != null)
                PanelVariablesFromExcelTables.VariableAdding += LoadVariableAndUpdateTable;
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

        /// <summary>
        /// CellDoubleClick is bound to this overload through its DataGridViewCellEventArgs
        /// signature.
        /// </summary>
        private void Insert(object sender, DataGridViewCellEventArgs e)
        {
            // Двойной щелчок без выделенной строки (по заголовку пустой таблицы) ничего не вставляет
            if (gridVariables.SelectedRows.Count == 0)
                return;
            Insert();
        }

        private void Insert()
        {
            // Only the first selected row is used; for duplicate names, Find returns the first
            // variable.
            string variableName = gridVariables.SelectedRows[0].Cells[0].Value.ToString();
            Variable variable = Variables.Find(v => v.Name == variableName);
            if (variable != null)
                variable.InsertToWord();
        }

        private void UpdateVariable(object sender, EventArgs e)
        {
            LoadVariableAndUpdateTable();
            // Clearing the filter raises Filter_TextChanged, which re-filters with empty text and
            // shows every row.
            txtFilter.Clear();
        }

        private void Filter_TextChanged(object sender, EventArgs e)
        {
            // Filters the full Variables list rather than the grid rows, with the same
            // case-insensitive substring match as the Excel panel.
            List<Variable> filtredVariables = (
                from item in Variables.AsParallel().AsOrdered()
                where item.Name.ToLower().Contains(txtFilter.Text.ToLower())
                select item
               ).ToList();

            UpdateTable(filtredVariables);
        }

        private void DeleteVariable(object sender, EventArgs e)
        {
            if (gridVariables.SelectedRows.Count == 0)
            {
                MessageBox.Show("Выделите переменные в таблице, которые хотите удалить", "Удаление пемепенной", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;

            }

            var DR = MessageBox.Show("Вы действительно хотите удалить выбранную переменную?\nЭто действие невозможно будет отменить", "Удаление пемепенной",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DR != DialogResult.Yes)
                return;

            // For each selected row, the first variable with that name is deleted from storage and
            // from the list; the break stops the search after one match.
            foreach (DataGridViewRow row in gridVariables.SelectedRows)
            {
                for (int i = 0; i < Variables.Count; i++)
                    if (Variables[i].Name == row.Cells[0].Value.ToString())
                    {
                        Variables[i].Delete();
                        Variables.RemoveAt(i);
                        break;
                    }
            }
            // Redraws the whole list, without applying the filter.
            UpdateTable();
        }

        private void ChangeVariable(object sender, EventArgs e)
        {
            if (gridVariables.SelectedRows.Count == 0)
                return;

            // The panel is shown first and then given the variable; its name and value come from
            // grid columns 0 and 2.
            PanelTextVariable.VisiblePanel = true;

            for (int i = 0; i < Variables.Count; i++)
                if (Variables[i].Name == gridVariables.SelectedRows[0].Cells[0].Value.ToString())
                {
                    PanelTextVariable.Variable = Variables[i];
                    break;
                }
            PanelTextVariable.VariableName = gridVariables.SelectedRows[0].Cells[0].Value.ToString();
            PanelTextVariable.VariableValue = gridVariables.SelectedRows[0].Cells[2].Value.ToString();
        }

        private void LoadVariableAndUpdateTable()
        {
            // Also the handler for the change events of the other panels.
            LoadVariable();
            UpdateTable();
        }

        private void LoadVariable()
        {
            SaverToXML reader = new SaverToXML(ActiveDocument);
            // Replaces the whole list with what is stored in the document.
            Variables = reader.Load();
        }

        private void UpdateTable(List<Variable> filledVariables = null)
        {
            // Leaves the grid unchanged when no list has been loaded.
            if (Variables == null)
                return;

            gridVariables.Rows.Clear();
            if (filledVariables == null)
                foreach (var item in Variables)
                    gridVariables.Rows.Add(item.Name, item.Type, item.Value);
            else
                foreach (var item in filledVariables)
                    gridVariables.Rows.Add(item.Name, item.Type, item.Value);
        }

        private void ExportFile(object sender, EventArgs e)
        {
            SaverToXML reader = new SaverToXML(ActiveDocument);
            reader.ExportFile();
        }

        private void ImportFile(object sender, EventArgs e)
        {
            using (OpenFileDialog fd = new OpenFileDialog()
            {
                Filter = "XML file (*.xml)|*.xml",
                RestoreDirectory = true
            })
            {
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    SaverToXML reader = new SaverToXML(ActiveDocument);
                    reader.ImportXML(fd.FileName);
                }
            }
            // Runs whether or not a file was imported.
            LoadVariableAndUpdateTable();
        }
    }
}
