using MS.ProgressBar;
using System;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using nsWinHwnd = DocMaker.Utilites.WinHwnd;

namespace DocMaker.Modules
{
    /// <summary>
    /// Redistributes a table's total width across its columns in proportion to the amount of text
    /// in each column, keeping the sum of the original widths.
    /// </summary>
    class TableWidth
    {
        readonly Word.Application Application = Globals.ThisAddIn.Application;
        readonly Word.Table Table;
        Progress progress;
        /// <summary>
        /// Исходные ширины столбцов
        /// </summary>
        public float[] InitialWidths;
        /// <summary>
        /// Длина всех ячеек в каждом из столбцов в таблице
        /// </summary>
        public float[] ColumsLengths;
        /// <summary>
        /// Новые ширины столбцов
        /// </summary>
        public float[] NewWidths;

        /// <summary>
        /// В конструкторе передается текущая таблица
        /// </summary>
        /// <param name="table"></param>
        public TableWidth(Word.Table table)
        {
            Table = table;
            // Fixed autofit is set first so Word does not resize columns on its own after the new
            // widths are applied.
            Table.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitFixed);
        }

        /// <summary>
        /// Используется при вызове из формы без передачи текущей таблицы. Таблица определяется внутри
        /// </summary>
        public TableWidth()
        {
            // Uses the first table in the current selection; this throws when the selection is not
            // inside a table.
            Table = Application.Selection.Tables[1];
            Table.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitFixed);
        }

        /// <summary>
        /// Метод выполняет основную работу по перерасчету ширин столбцов
        /// </summary>
        public void ChangeTableWidth()
        {
            // The proportional calculation needs uniform columns, so tables with merged cells are
            // rejected before any change is made.
            if (IsColumnsMerged())
            {
                MessageBox.Show("Функция работает только с таблицами, в которых нет объединенных ячеек", "Шарина столбцов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The step weights 5, 10, 5 and 80 add up to the total of 100 passed here; setting
            // widths is the slowest step.
            progress = new Progress("Оптимизация ширины столбцов", 100, new nsWinHwnd(),0,1);
            // Рссчитываем исходную ширину
            if (!progress.TaskStart("Расчет исходной ширины", 5)) { return; }
            InitialWidths = GetInitialWidths();
            // Считываем содержимое
            if (!progress.TaskStart("Расчет удельных весов ширин на основе количества текста", 10)) { return; }
            ColumsLengths = GetColumsLengths();
            // На основе удельных весов расчитываем ширины
            if (!progress.TaskStart("Новых ширин", 5)) { return; }
            NewWidths = GetNewWidths();
            // Устанавливаем ширины
            if (!progress.TaskStart("Установка ширины", 80)) { return; }
            SetWidth(NewWidths);
            progress.Finish();
        }

        /// <summary>
        /// Метод возвращает массив исходных ширин столбца
        /// </summary>
        /// <returns></returns>
        float[] GetInitialWidths()
        {
            // Word collections are 1-based, hence the i + 1 index against the 0-based array.
            float[] InitialWidths = new float[Table.Columns.Count];
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                InitialWidths[i] = Table.Columns[i + 1].Width;
            }
            return InitialWidths;
        }
        /// <summary>
        /// Возвращает массив длин ячеек каждого столбца
        /// </summary>
        /// <returns></returns>
        float[] GetColumsLengths()
        {
            float[] ColumsLengths = new float[Table.Columns.Count];
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                float length = 0;
                foreach (Word.Cell cell in Table.Columns[i + 1].Cells)
                {
                    // Cell text includes Word's end-of-cell marker, so even an empty cell adds a
                    // small constant length and no column weight is zero unless it has no cells.
                    length += cell.Range.Text.Length;
                }
                ColumsLengths[i] = length;
            }
            return ColumsLengths;
        }
        /// <summary>
        /// Возвращает массив новых щирин столбцов.
        /// </summary>
        /// <returns></returns>
        float[] GetNewWidths()
        {
            float[] NewWidths = new float[Table.Columns.Count];
            // If every cell is empty this sum could be zero and the division would yield NaN or
            // infinity widths.
            float SummColL = ColumsLengths.Sum();
            float SummIW = InitialWidths.Sum();
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                // Example: lengths 10, 30, 60 with initial widths summing to 300 give widths 30,
                // 90, 180.
                NewWidths[i] = ColumsLengths[i] * SummIW / SummColL;
            }
            // Обработка минимальной ширины 12 CalibraC365
            for (int i = 0; i < NewWidths.Length; i++)
            {
                // Each column below 12 is raised to 12 and the shortfall is taken evenly from the
                // columns wider than 12, so the total width is kept and no column already raised
                // to 12 gives it up.
                if (NewWidths[i] < 12)
                {
                    float d = 12 - NewWidths[i];
                    NewWidths[i] = 12;
                    int wide = NewWidths.Count(w => w > 12);
                    for (int j = 0; j < NewWidths.Length; j++)
                    {
                        if (j != i && NewWidths[j] > 12)
                        {
                            NewWidths[j] = NewWidths[j] - d / wide;
                        }
                    }
                    // A column checked earlier may have dropped below 12, so the check starts over;
                    // each column is raised at most once.
                    i = -1;
                }
            }
            return NewWidths;
        }

        void SetWidth(float[] widths)
        {
            // Screen updating is switched off to avoid redrawing after every column change; it is
            // restored even when the user cancels, because cancel only breaks the loop.
            Application.ScreenUpdating = false;
            progress.AddNewLevel("Установка ширин таблицы", widths.Length, 0, 1);
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                if (!progress.SubBar.TaskStart($"Обработка столбца {i + 1}", 1)) break;
                // wdAdjustFirstColumn keeps the table's overall width by letting the neighbouring
                // column absorb the change.
                Table.Columns[i + 1].SetWidth(widths[i], Word.WdRulerStyle.wdAdjustFirstColumn);
            }
            Application.ScreenUpdating = true;
        }
        /// <summary>
        /// Метод определяет отсутствует ли в таблице объединенных ячеек.
        /// </summary>
        /// <returns></returns>
        bool IsColumnsMerged()
        {
            try
            {
                // Accessing a column throws when the table has vertically merged cells, which is
                // used here as the merge test.
                _ = Table.Columns[1];
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
