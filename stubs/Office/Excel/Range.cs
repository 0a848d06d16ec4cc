// Stand-in for Excel's Range (Microsoft.Office.Interop.Excel): a block of cells of a ClosedXML worksheet.
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        enum Counting { Cells, Rows, Columns }

        readonly IXLRange xl;
        readonly Counting counting;

        public Worksheet Worksheet { get; }

        internal Range(Worksheet sheet, IXLRange xl) : this(sheet, xl, Counting.Cells) { }

        Range(Worksheet sheet, IXLRange xl, Counting counting)
        {
            Worksheet = sheet;
            this.xl = xl;
            this.counting = counting;
        }

        public Range Cells => new Range(Worksheet, xl, Counting.Cells);
        public Range Rows => new Range(Worksheet, xl, Counting.Rows);
        public Range Columns => new Range(Worksheet, xl, Counting.Columns);

        /// <summary>Cells, rows or columns, depending on whether this range came from Cells, Rows or Columns.</summary>
        public int Count
        {
            get
            {
                switch (counting)
                {
                    case Counting.Rows: return xl.RowCount();
                    case Counting.Columns: return xl.ColumnCount();
                    default: return xl.RowCount() * xl.ColumnCount();
                }
            }
        }

        /// <summary>The cell at a 1-based row and column counted from the range's top-left cell.</summary>
        public Range this[int RowIndex, int ColumnIndex]
        {
            get
            {
                IXLCell cell = xl.FirstCell().CellBelow(RowIndex - 1).CellRight(ColumnIndex - 1);
                return new Range(Worksheet, cell.AsRange());
            }
        }

        /// <summary>The value as Excel shows it (number format applied); null when the cells show different texts.</summary>
        public string Text
        {
            get
            {
                string[] texts = xl.Cells(false).Select(c => c.GetFormattedString()).Distinct().ToArray();
                return texts.Length == 1 ? texts[0] : null;
            }
        }

        /// <summary>
        /// Puts the range on the system clipboard as Excel's text format: shown texts, a tab between cells,
        /// CRLF after each row; a cell holding a line break or tab is quoted, its quotes doubled.
        /// </summary>
        public void Copy()
        {
            var text = new StringBuilder();
            for (int r = 1; r <= xl.RowCount(); r++)
            {
                for (int c = 1; c <= xl.ColumnCount(); c++)
                {
                    if (c > 1)
                        text.Append('\t');
                    string cell = xl.Cell(r, c).GetFormattedString();
                    if (cell.IndexOfAny(new[] { '\n', '\r', '\t' }) >= 0)
                        cell = "\"" + cell.Replace("\"", "\"\"") + "\"";
                    text.Append(cell);
                }
                text.Append("\r\n");
            }
            Clipboard.SetText(text.ToString());
        }
    }
}
