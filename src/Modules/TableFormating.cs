using System;
using DocMaker.Exceptions;
using DocMaker.Utilites;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using MS.ProgressBar;
using Application = Microsoft.Office.Interop.Word.Application;

namespace DocMaker.Modules
{
    /// <summary>
    /// Table commands that act on the current Word selection. Selection is read once when the
    /// instance is created, so it is Word's live selection object, not a snapshot of it.
    /// </summary>
    class TableFormating
    {
        readonly Application Application = Globals.ThisAddIn.Application;
        readonly Selection Selection = Globals.ThisAddIn.Application.Selection;

        /// <summary>
        /// Поворот ячеек таблицы вертикально по часовой или против часовой стрелки
        /// </summary>
        public void TextOrientation()
        {
            //Выделение только таблиц 
            if (!IsTableSelection())
            {
                MessageBox.Show("Выделите таблицу", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Each call moves to the next state in the cycle horizontal, upward, downward,
            // horizontal, and centres the text both ways. Any other orientation is left unchanged.
            switch (Selection.Orientation)
            {
                case WdTextOrientation.wdTextOrientationHorizontal:
                    Selection.Orientation = WdTextOrientation.wdTextOrientationUpward;
                    Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                    Selection.Cells.VerticalAlignment = WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                    break;

                case WdTextOrientation.wdTextOrientationUpward:
                    Selection.Orientation = WdTextOrientation.wdTextOrientationDownward;
                    Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                    Selection.Cells.VerticalAlignment = WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                    break;

                case WdTextOrientation.wdTextOrientationDownward:
                    Selection.Orientation = WdTextOrientation.wdTextOrientationHorizontal;
                    Selection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                    Selection.Cells.VerticalAlignment = WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Разрешить ячейкам таблицы пересекать страницы
        /// </summary>
        public void SetBreakAcrossPages()
        {
            // Rows.AllowBreakAcrossPages is a Word tristate: -1 is true and 0 is false. A mixed
            // value, which is neither, becomes -1.
            if (IsTableSelection())
                Selection.Tables[1].Rows.AllowBreakAcrossPages = Selection.Tables[1].Rows.AllowBreakAcrossPages == -1 ? 0 : -1;
        }

        /// <summary>
        /// Закрашивание ячеек таблицы
        /// </summary>
        public void ColorFill()
        {
            if (!IsTableSelection())
            {
                MessageBox.Show("Выделите ячейки таблицы", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Forms.FormThemeColors frm = new Forms.FormThemeColors();
            frm.ShowDialog();
            System.Drawing.Color c = frm.ColorSelect;
            // Closing the form without picking leaves the colour empty and the cells as they were.
            if (c.IsEmpty) return;
            // WdColor packs the colour as R + G*256 + B*65536, the BGR order Word uses. For
            // example, pure red 255,0,0 gives 255.
            Selection.Shading.BackgroundPatternColor = (WdColor)(c.R + (c.G * 256) + (c.B * 65536));
        }


        /// <summary>
        /// Отступы сверху и снизу
        /// </summary>
        public void PaddingTopBottom()
        {
            if (!IsTableSelection())
            {
                MessageBox.Show("Выделите таблицу", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This toggles, deciding from the first selected cell only: a zero top padding sets
            // 3 pt, and a nonzero one sets it back to 0.
            if (Application.Selection.Cells[1].TopPadding == 0)
                SetPaddingTopBottom(3, Selection.Cells);
            else
                SetPaddingTopBottom(0, Selection.Cells);
        }

        /// <summary>
        /// Отступы справа и слева
        /// </summary>
        public void PaddingLeftRight()
        {
            if (!IsTableSelection())
            {
                MessageBox.Show("Выделите таблицу", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This toggles negative paragraph indents, -3 pt on the right and -4.5 pt on the left,
            // so the text fills the cell padding. The decision rests on the right indent alone.
            if (Selection.ParagraphFormat.RightIndent == 0)
            {
                Selection.ParagraphFormat.RightIndent = -3;
                Selection.ParagraphFormat.LeftIndent = -4.5f;
            }
            else
            {
                Selection.ParagraphFormat.RightIndent = 0;
                Selection.ParagraphFormat.LeftIndent = 0;
            }
        }

        /// <summary>
        /// Устанавливает высоту строки 1 пт и отступы слева и справа 0 см в выделеных таблицах
        /// </summary>
        public void CompressTable()
        {
            if (!IsTableSelection())
            {
                MessageBox.Show("Выделите диапазон с таблицами, которые необходимо сжать", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (Table tbl in Selection.Tables)
            {
                Range rng = tbl.Range;

                // The height is 1 pt, the rows' minimum height.
                rng.Rows.Height = 1;
                rng.ParagraphFormat.RightIndent = -3;
                rng.ParagraphFormat.LeftIndent = -4.5f;

                // The padding reset works on the cells of tbl, as the row height and indents do.
                if (rng.Cells[1].TopPadding != 0)
                    SetPaddingTopBottom(0, rng.Cells);
            }
        }

        private void SetPaddingTopBottom(float point, Cells cells)
        {
            Application.ScreenUpdating = false;

            // The progress total counts cells, as the loop does.
            Progress ps = new Progress("Установка отступов", cells.Count, new WinHwnd());
            
            try
            {
                int i = 0;
                foreach (Cell cell in cells)
                {
                    i++;
                    if (!ps.TaskStart($"Ячейка {i}")) break;
                    cell.TopPadding = point;
                    cell.BottomPadding = point;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // This HResult is turned into a message about a protected document or a deleted
                // cell. Any other COM error is rethrown unchanged.
                if (ex.HResult.ToString("X") == "800A11FD")
                    throw new DocmakerException("Не удалось получить доступ к ячейке таблицы\n" +
                        "Возможно документ защищен или ячейка удалена в процессе работы программы");
                else
                    throw;
            }
            finally
            {
                // Also after an error, so Word redraws again and the progress window closes.
                ps.Finish();
                Application.ScreenUpdating = true;
            }
        }

        public bool IsTableSelection()
        {
            // Selection.Tables[1] throws when the selection touches no table. That exception is
            // the test used here.
            try { _ = Application.Selection.Tables[1]; }
            catch (Exception) { return false; }
            return true;
        }

    }
}
