/*
 * Moves a named Excel range into Word tables for one variable. LoadData, or the caller, fills Data
 * with the cell texts. Update then finds every table, at any nesting depth, whose first cell holds
 * a DOCVARIABLE field for the variable. A table of the same size is refilled; one of another size
 * is replaced by a new table at the same spot. PrintTable and CopyPasteTable create a table at a
 * range, the latter by pasting through the clipboard, and both mark it with the variable's field
 * so Update finds it later.
 */
using DocMaker.Modules.Variables;
using DocMaker.Utilites;
using MS.ProgressBar;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using winForm = System.Windows.Forms;
using nsWinHwnd = DocMaker.Utilites.WinHwnd;


namespace DocMaker.Modules.Variables
{
    class TableFromExcel
    {
        private readonly Variable Variable;
        readonly Word.Document Document = Globals.ThisAddIn.Application.ActiveDocument;
        /// <summary>
        /// Rows by columns, zero-based; set by LoadData or directly by a caller, and read by every
        /// method that writes a table.
        /// </summary>
        public string[,] Data;

        public TableFromExcel(Variable variable)
        {
            Variable = variable;
        }

        /// <summary>
        /// Загрузка таблицы из Excel
        /// </summary>
        public void LoadData()
        {
            Progress progress = new Progress("Загрузка данных из файла", 100, new nsWinHwnd(),0,1);
            // Excel quits on leaving the block, also when the file or the range cannot be read.
            using (ExcelApp excel = new ExcelApp())
            {
                progress.TaskStart("Запускаем Excel", 30);
                excel.Run();
                progress.TaskStart("Открываем файл", 30);
                excel.Open(Variable.Source);
                progress.TaskStart("Загружаем таблицу", 40);
                Data = excel.GetTableData(Variable.Name); // Загрузка таблицы из Excel
                progress.Finish();
                excel.Close(false);
                excel.Quit();
            }
        }
        /// <summary>
        /// Обновление таблицы (по переменной) в документе. Таблиц может быть много и они могут быть вложенными
        /// </summary>
        public void Update()
        {
            // Every matching table is rewritten from the same Data, including tables nested inside
            // other tables.
            List<Word.Table> tables = FindTables();
            foreach (var table in tables)
            {
                UpdateTable(table);
            }
        }
        /// <summary>
        /// Поиск всех таблиц в связанных с обновляемой переменной
        /// </summary>
        /// <returns>Возвращает список найденных таблиц</returns>
        List<Word.Table> FindTables()
        {
            List<Word.Table> tables = new List<Word.Table>();
            foreach (Word.Table miniTable in Document.Tables) // Проверка только таблиц верхнего уровня
            {
                if (IsTableForUpdate(miniTable)) { tables.Add(miniTable); }
                // Nested tables are searched whether or not the outer table matched.
                tables.AddRange(GetTables(miniTable)); // Проверка вложенных таблиц
            }
            return tables;
        }
        /// <summary>
        /// Метод получает вложенные таблицы в таблице
        /// </summary>
        /// <param name="table">Таблица, которую необходимо проверить на вложенные таблицы</param>
        /// <returns>Возвращает список найденных таблиц</returns>
        List<Word.Table> GetTables(Word.Table table)
        {
            List<Word.Table> newTables = new List<Word.Table>();
            foreach (Word.Table item in table.Tables)
            {
                // Deeper tables are collected before the table that contains them.
                if (item.Tables.Count > 0) { newTables.AddRange(GetTables(item)); }
                if (IsTableForUpdate(item)) { newTables.Add(item); }
            }
            return newTables;
        }
        /// <summary>
        /// Метод определяет связана ли обновляемая переменная с конкретной таблицей
        /// </summary>
        /// <param name="table">Таблица которую проверяем на связь с переменной</param>
        /// <returns></returns>
        bool IsTableForUpdate(Word.Table table)
        {
            // Only fields in cell (1,1) are checked, since that is where InsertToTable places the
            // variable's field.
            foreach (Word.Field field in table.Cell(1, 1).Range.Fields)
            {
                if (field.Type == Word.WdFieldType.wdFieldDocVariable)
                {
                    string s = field.Code.Text;
                    // The name must be followed by a space and a switch backslash, as in fields
                    // added with formatting kept. This way a variable whose name is the start of
                    // another's name does not match it.
                    var DOCVARIABLE_Var_String = "DOCVARIABLE " + Variable.Name + " \\";

                    if (s.Contains(DOCVARIABLE_Var_String))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public void UpdateTable(Word.Table table)
        {
            // Data's dimensions decide the size of the replacement table.
            if (table.Rows.Count != Data.GetLength(0) || table.Columns.Count != Data.GetLength(1))
            {
                // The collapsed range is taken before the delete, because the table's own range is
                // gone afterwards.
                Word.Range range = Document.Range(table.Range.Start, table.Range.Start);
                table.Delete();
                PrintTable(range);
            }
            else
            {
                FillTable(table);
                // Filling overwrites cell (1,1) and the DOCVARIABLE field in it, so the field is
                // inserted again to keep the table findable on the next update.
                Variable.InsertToTable(table.Range);
            }
        }

        public void PrintTable(Word.Range range)
        {
            int nrbRows = Data.GetLength(0);
            int nrbCols = Data.GetLength(1);

            if (Data == null || range == null) { throw new ArgumentNullException("Отсутствуют данные"); }
            if (nrbCols > 63) { throw new ArgumentNullException("Таблица содержит более 63 столбцов. Ее нельзя вставить в Word"); } // Количество колонок сверх лимита Word

            Word.Table table = range.Tables.Add(range, nrbRows, nrbCols);
            FillTable(table);
            Variable.InsertToTable(table.Range);
            // The new table is fitted to the window width.
            table.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow);
        }

        private void FillTable(Word.Table table)
        {
            int r = Data.GetLength(0);
            int c = Data.GetLength(1);
            // Only the overlap of Data and the table is written. In UpdateTable the two always
            // match, but a caller may pass a table of another size.
            int rowCount = r > table.Rows.Count ? table.Rows.Count : r;
            int colCount = c > table.Columns.Count ? table.Columns.Count : c;
            for (int i = 1; i <= rowCount; i++)
            {
                for (int j = 1; j <= colCount; j++)
                {
                    // Word cells are 1-based, Data is 0-based.
                    table.Cell(i, j).Range.Text = Data[i - 1, j - 1];
                }
            }
        }

        public void CopyPasteTable(Word.Range range)
        {
            Progress progress = new Progress("Загрузка данных из файла", 100, new nsWinHwnd(),0,1);
            using (ExcelApp excel = new ExcelApp())
            {
                progress.TaskStart("Запускаем Excel", 30);
                excel.Run();
                progress.TaskStart("Открываем файл", 30);
                excel.Open(Variable.Source);
                progress.TaskStart("Загружаем таблицу", 40);
                excel.CopyTable(Variable.Name); // Загрузка таблицы из Excel
                // The copied Excel range is pasted as a table that is not linked to the workbook.
                range.PasteExcelTable(false, false, false);
                System.Windows.Forms.Clipboard.Clear();
                progress.Finish();
                excel.Close(false);
                excel.Quit();
            }
            // The field goes into the first cell of the pasted table so later updates find it;
            // Tables[1] is taken to be that table.
            Variable.InsertToTable(range);
            range.Tables[1].AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow);
        }

    }
}
