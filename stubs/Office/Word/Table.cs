// Stand-in for Word's paragraphs and tables (Microsoft.Office.Interop.Word): rows and cells ended by marks in the story.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Paragraph
    {
        readonly Document doc;
        // Kept at the paragraph's start: when the paragraph is deleted, this is the one that took its place.
        readonly Range anchor;

        internal Paragraph(Document doc, int start)
        {
            this.doc = doc;
            anchor = new Range(doc, start, start);
        }

        int Begin => doc.ParagraphStart(anchor.Start);

        int Mark => doc.ParagraphEnd(Begin);

        public Range Range => new Range(doc, Begin, Mark + 1);

        public Paragraph Next() => Mark + 1 < doc.Story.Length ? new Paragraph(doc, Mark + 1) : null;

        public Paragraph Previous() => Begin > 0 ? new Paragraph(doc, doc.ParagraphStart(Begin - 1)) : null;
    }

    public class Paragraphs : WordCollection<Paragraph>
    {
        internal Paragraphs(Document doc, List<int> marks)
            : base(marks.Select(m => new Paragraph(doc, doc.ParagraphStart(m))).ToList())
        {
        }

        public Paragraph First => Items.First();

        public Paragraph Last => Items.Last();
    }

    /// <summary>Formatting kept on a table, row or cell, written to the document file as attributes.</summary>
    public abstract class TablePart
    {
        internal readonly Dictionary<string, string> Attrs = new Dictionary<string, string>();

        internal string Get(string key) => Attrs.TryGetValue(key, out var v) ? v : null;

        internal void Set(string key, string value)
        {
            if (value == null) Attrs.Remove(key); else Attrs[key] = value;
        }
    }

    public class Table : TablePart
    {
        internal readonly Document Doc;
        internal readonly Range StartAnchor;
        internal readonly List<Row> RowList = new List<Row>();

        internal Table(Document doc, int start)
        {
            Doc = doc;
            StartAnchor = new Range(doc, start, start);
        }

        internal int TStart => StartAnchor.Start;

        internal int TEnd => RowList.Last().Mark.End;

        internal bool Intersects(int start, int end) =>
            start == end ? TStart <= start && start < TEnd : TStart < end && start < TEnd;

        internal bool Contains(Table other) => other != this && TStart <= other.TStart && other.TEnd <= TEnd;

        internal IEnumerable<Cell> AllCells() => RowList.SelectMany(r => r.CellList);

        internal IEnumerable<int> MarkPositions() =>
            RowList.SelectMany(r => r.CellList.Select(c => c.Mark.Start).Concat(new[] { r.Mark.Start }));

        public Range Range => new Range(Doc, TStart, TEnd);

        public Rows Rows => new Rows(RowList.ToList());

        public Columns Columns => new Columns(this);

        public Tables Tables => new Tables(Doc, Doc.TableList.Where(t => Contains(t) && !Doc.TableList.Any(o => o != t && Contains(o) && o.Contains(t)))
            .OrderBy(t => t.TStart).ToList());

        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > RowList.Count || Column < 1 || Column > RowList[Row - 1].CellList.Count)
                throw new COMException("Запрашиваемый номер семейства не существует.", unchecked((int)0x800A1745));
            return RowList[Row - 1].CellList[Column - 1];
        }

        internal int ColumnCount => RowList.Max(r => r.CellList.Count);

        internal bool HasVerticallyMergedCells => AllCells().Any(c => c.Get("vmerge") != null);

        public object Style
        {
            get => Get("style");
            set
            {
                string name = value is Style s ? s.NameLocal : Convert.ToString(value);
                if (!Doc.StyleList.Any(st => st.NameLocal == name))
                    throw new COMException("Запрошенный член семейства не существует.", unchecked((int)0x800A16DE));
                Set("style", name);
            }
        }

        public bool ApplyStyleHeadingRows { get => Get("applyStyleHeadingRows") == "true"; set => Set("applyStyleHeadingRows", Props.Format(value)); }

        public bool ApplyStyleLastRow { get => Get("applyStyleLastRow") == "true"; set => Set("applyStyleLastRow", Props.Format(value)); }

        public bool ApplyStyleRowBands { get => Get("applyStyleRowBands") == "true"; set => Set("applyStyleRowBands", Props.Format(value)); }

        public bool ApplyStyleColumnBands { get => Get("applyStyleColumnBands") == "true"; set => Set("applyStyleColumnBands", Props.Format(value)); }

        public bool ApplyStyleFirstColumn { get => Get("applyStyleFirstColumn") == "true"; set => Set("applyStyleFirstColumn", Props.Format(value)); }

        public bool ApplyStyleLastColumn { get => Get("applyStyleLastColumn") == "true"; set => Set("applyStyleLastColumn", Props.Format(value)); }

        /// <summary>Fixed keeps the widths; window spreads each row over the text width.</summary>
        public void AutoFitBehavior(WdAutoFitBehavior Behavior)
        {
            Set("autoFit", Props.Format(Behavior));
            // In this stub only wdAutoFitWindow changes cell widths; wdAutoFitContent and
            // wdAutoFitFixed just record the setting. Word, by contrast, resizes the columns to
            // fit their contents under wdAutoFitContent.
            if (Behavior != WdAutoFitBehavior.wdAutoFitWindow) return;
            foreach (var row in RowList)
            {
                float total = row.CellList.Sum(c => c.Width);
                foreach (var cell in row.CellList)
                    cell.Width = cell.Width * Doc.PageSetup.TextWidth / total;
            }
        }

        public void Delete()
        {
            Doc.Replace(TStart, TEnd, "");
        }

        public void Select()
        {
            Doc.Selection.SelectRange(TStart, TEnd);
        }
    }

    public class Row : TablePart
    {
        internal readonly Table Table;
        internal readonly List<Cell> CellList = new List<Cell>();
        internal Range Mark;

        internal Row(Table table) { Table = table; }

        public Cells Cells => new Cells(CellList.ToList());
    }

    public class Cell : TablePart
    {
        internal readonly Row Row;
        internal Range Mark;

        internal Cell(Row row) { Row = row; }

        internal int Begin
        {
            get
            {
                int i = Row.CellList.IndexOf(this);
                if (i > 0) return Row.CellList[i - 1].Mark.End;
                int r = Row.Table.RowList.IndexOf(Row);
                return r > 0 ? Row.Table.RowList[r - 1].Mark.End : Row.Table.TStart;
            }
        }

        internal bool Intersects(int start, int end) =>
            start == end ? Begin <= start && start < Mark.End : Begin < end && start < Mark.End;

        public Range Range => new Range(Row.Table.Doc, Begin, Mark.End);

        public float Width
        {
            get => Props.Float(Get("width"), Row.Table.Doc.PageSetup.TextWidth / Row.CellList.Count);
            set => Set("width", Props.Format(value));
        }

        public float TopPadding { get => Props.Float(Get("topPadding"), 0); set => Set("topPadding", value == 0 ? null : Props.Format(value)); }

        public float BottomPadding { get => Props.Float(Get("bottomPadding"), 0); set => Set("bottomPadding", value == 0 ? null : Props.Format(value)); }

        public WdCellVerticalAlignment VerticalAlignment
        {
            get => Props.Enum(Get("verticalAlignment"), WdCellVerticalAlignment.wdCellAlignVerticalTop);
            set => Set("verticalAlignment", Props.Format(value));
        }
    }

    public class Cells : WordCollection<Cell>
    {
        internal Cells(List<Cell> cells) : base(cells) { }

        public WdCellVerticalAlignment VerticalAlignment
        {
            get => Props.Enum(Document.Uniform(Items.Select(c => c.Get("verticalAlignment"))), WdCellVerticalAlignment.wdCellAlignVerticalTop);
            set { foreach (var cell in Items) cell.VerticalAlignment = value; }
        }

        /// <summary>Gives the cells of each row the same width, keeping the row's width.</summary>
        public void DistributeWidth()
        {
            foreach (var row in Items.GroupBy(c => c.Row))
            {
                float width = row.Sum(c => c.Width) / row.Count();
                foreach (var cell in row) cell.Width = width;
            }
        }
    }

    public class Rows : WordCollection<Row>
    {
        internal Rows(List<Row> rows) : base(rows) { }

        /// <summary>Word's tristate: -1 allowed, 0 not, 9999999 mixed.</summary>
        public int AllowBreakAcrossPages
        {
            get => Props.Int(Document.Uniform(Items.Select(r => r.Get("allowBreakAcrossPages") ?? "-1")), -1);
            set { foreach (var row in Items) row.Set("allowBreakAcrossPages", value == -1 ? null : Props.Format(value)); }
        }

        public float Height
        {
            get => Props.Float(Document.Uniform(Items.Select(r => r.Get("height") ?? "0")), 0);
            set { foreach (var row in Items) row.Set("height", Props.Format(value)); }
        }

        /// <summary>-1 repeats the rows as a heading on each page; 9999998 (wdToggle) switches each row.</summary>
        public int HeadingFormat
        {
            get => Props.Int(Document.Uniform(Items.Select(r => r.Get("headingFormat") ?? "0")), 0);
            set
            {
                foreach (var row in Items)
                {
                    int v = value == 9999998 ? (row.Get("headingFormat") == "-1" ? 0 : -1) : value;
                    row.Set("headingFormat", v == 0 ? null : Props.Format(v));
                }
            }
        }
    }

    public class Column
    {
        readonly Table table;
        readonly int index;

        internal Column(Table table, int index)
        {
            this.table = table;
            this.index = index;
        }

        internal List<Cell> CellList => table.RowList.Where(r => r.CellList.Count >= index).Select(r => r.CellList[index - 1]).ToList();

        public Cells Cells => new Cells(CellList);

        public float Width
        {
            get => Props.Float(Document.Uniform(CellList.Select(c => Props.Format(c.Width))), 0);
            set { foreach (var cell in CellList) cell.Width = value; }
        }

        /// <summary>With wdAdjustFirstColumn the next column takes up the difference, so the row keeps its width.</summary>
        public void SetWidth(float ColumnWidth, WdRulerStyle RulerStyle)
        {
            foreach (var row in table.RowList.Where(r => r.CellList.Count >= index))
            {
                var cell = row.CellList[index - 1];
                float delta = ColumnWidth - cell.Width;
                cell.Width = ColumnWidth;
                // In this stub wdAdjustProportional and wdAdjustSameWidth act like wdAdjustNone,
                // so only the chosen cell changes and the row's width changes with it. Word, by
                // contrast, also resizes the columns to the right: proportionally for the first,
                // evenly for the second.
                if (RulerStyle == WdRulerStyle.wdAdjustFirstColumn && row.CellList.Count > index)
                    row.CellList[index].Width -= delta;
            }
        }

        public void Select()
        {
            var cells = CellList;
            table.Doc.Selection.SelectRange(cells.First().Begin, cells.Last().Mark.End, cells);
        }
    }

    /// <summary>Like Word, a table with vertically merged cells cannot give its columns one by one.</summary>
    public class Columns : IEnumerable<Column>
    {
        readonly Table table;

        internal Columns(Table table) { this.table = table; }

        public int Count => table.ColumnCount;

        public Column this[int Index]
        {
            get
            {
                if (table.HasVerticallyMergedCells)
                    throw new COMException("Невозможно получить доступ к отдельным столбцам, поскольку в таблице имеются объединенные ячейки.", unchecked((int)0x800A1767));
                if (Index < 1 || Index > Count)
                    throw new COMException("Запрашиваемый номер семейства не существует.", unchecked((int)0x800A1745));
                return new Column(table, Index);
            }
        }

        public IEnumerator<Column> GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return this[i];
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Tables : WordCollection<Table>
    {
        readonly Document doc;

        internal Tables(Document doc, List<Table> tables) : base(tables) { this.doc = doc; }

        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            // This stub ignores DefaultTableBehavior and AutoFitBehavior. Word applies them to the
            // new table's resizing and autofit behaviour.
            return doc.AddTable(Range, NumRows, NumColumns);
        }
    }

    public partial class Document
    {
        /// <summary>Puts a new empty table at the range's start, in a paragraph of its own.</summary>
        internal Table AddTable(Range range, int rows, int cols)
        {
            int p = range.Start;
            if (range.End > range.Start) Replace(range.Start, range.End, "");
            if (p != ParagraphStart(p))
            {
                Replace(p, p, "\r");
                p++;
            }
            Replace(p, p, string.Concat(Enumerable.Repeat(new string(CellMark, cols + 1), rows)));
            var table = new Table(this, p);
            for (int r = 0; r < rows; r++)
            {
                var row = new Row(table);
                for (int c = 0; c < cols; c++, p++)
                    row.CellList.Add(new Cell(row) { Mark = new Range(this, p, p + 1) });
                row.Mark = new Range(this, p, p + 1);
                p++;
                table.RowList.Add(row);
            }
            TableList.Add(table);
            return table;
        }
    }
}
