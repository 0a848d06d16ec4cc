// Stand-in for Word's Range and Selection (Microsoft.Office.Interop.Word): live spans of the document story.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal readonly Document Doc;
        int start, end;
        // A field code is a range outside the story; a column selection is limited to its cells.
        internal readonly string DetachedText;
        internal List<Cell> CellSet;

        internal Range(Document doc, int start, int end)
        {
            Doc = doc;
            this.start = Math.Max(0, Math.Min(start, doc.Story.Length));
            this.end = Math.Max(this.start, Math.Min(end, doc.Story.Length));
            doc.Track(this);
        }

        internal Range(string detachedText)
        {
            DetachedText = detachedText;
        }

        internal void Move(int s, int e)
        {
            start = s;
            end = e;
        }

        public int Start
        {
            get => start;
            set => Move(value, Math.Max(value, end));
        }

        public int End
        {
            get => end;
            set => Move(Math.Min(start, value), value);
        }

        public Document Parent => Doc;

        /// <summary>The text as Word gives it: an end-of-cell or end-of-row mark reads as "\r\a".</summary>
        public string Text
        {
            get => DetachedText ?? Doc.Text(start, end).Replace("\a", "\r\a");
            set
            {
                int s = start;
                Doc.Replace(start, end, value ?? "");
                Move(s, s + (value ?? "").Length);
            }
        }

        public Characters Characters => new Characters(this);

        public Paragraphs Paragraphs => new Paragraphs(Doc, Doc.MarksIn(start, end));

        public Tables Tables => new Tables(Doc, Doc.TopTables(start, end).ToList());

        public Cells Cells => new Cells(CellSet ?? Doc.CellsIn(start, end));

        public Rows Rows => new Rows(Cells.Items.Select(c => c.Row).Distinct().ToList());

        public virtual Fields Fields => new Fields(Doc, FieldsIn().ToList(), null);

        internal IEnumerable<Field> FieldsIn() =>
            Doc.FieldList.Where(f => Within(f.ResultRange)).OrderBy(f => f.ResultRange.Start);

        public WordCollection<Hyperlink> Hyperlinks =>
            new WordCollection<Hyperlink>(Doc.FieldList.Where(f => f.Link != null && Overlaps(f.ResultRange))
                .OrderBy(f => f.ResultRange.Start).Select(f => f.Link).ToList());

        public virtual InlineShapes InlineShapes =>
            new InlineShapes(this, Doc.InlineList.Where(s => Within(s.Anchor)).OrderBy(s => s.Anchor.Start).ToList());

        public virtual ShapeRange ShapeRange =>
            new ShapeRange(Doc.ShapeList.Where(s => s.Anchor.Start >= start && (s.Anchor.Start < end || s.Anchor.Start == start)).ToList());

        public ContentControls ContentControls =>
            new ContentControls(this, Doc.ControlList.Where(c => Overlaps(c.Anchor) || Within(c.Anchor)).OrderBy(c => c.Anchor.Start).ToList());

        Find find;

        // Word gives the same Find each time, so its settings carry over to Execute.
        public Find Find => find ?? (find = new Find(this));

        public Font Font => new Font(this);

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(this);

        public Shading Shading => new Shading(this);

        public WdColorIndex HighlightColorIndex
        {
            get => Props.Enum(Doc.GetChar(start, end, "highlight"), WdColorIndex.wdAuto);
            set => Doc.SetChar(start, end, "highlight", value == WdColorIndex.wdAuto ? null : Props.Format(value));
        }

        bool Within(Range r) => r.Start >= start && r.End <= end && (r.Start < end || r.Start == start);

        bool Overlaps(Range r) => r.Start < end && start < r.End;

        public int Delete(object Unit = null, object Count = null)
        {
            if (end == start) return 0;
            Doc.Replace(start, end, "");
            return 1;
        }

        public void Select()
        {
            Doc.Selection.SelectRange(start, end, CellSet);
        }

        public void InsertAfter(string Text)
        {
            int s = start, e = end;
            Doc.Replace(e, e, Text);
            Move(s, e + Text.Length);
        }

        public void InsertBefore(string Text)
        {
            int s = start, e = end;
            Doc.Replace(s, s, Text);
            Move(s, e + Text.Length);
        }

        public void InsertParagraphAfter() => InsertAfter("\r");

        public void InsertParagraphBefore() => InsertBefore("\r");

        /// <summary>
        /// Inserts "Label N Title" as a paragraph above or below the range (a table as a whole), numbered after the
        /// captions of that label before it. The label's own position applies when none is given; the selection ends up at
        /// the end of the caption.
        /// </summary>
        public void InsertCaption(object Label, object Title = null, object TitleAutoText = null, object Position = null, object ExcludeLabel = null)
        {
            string label = Convert.ToString(Label);
            var captionLabel = Doc.Application.CaptionLabels.Items.FirstOrDefault(l => l.Name == label)
                ?? throw new COMException("Неверная подпись.", unchecked((int)0x800A1413));
            var position = Position is WdCaptionPosition p ? p : captionLabel.Position;
            string title = Title as string ?? "";
            // The range of a table (the outermost one starting here) takes its caption outside the table.
            var table = Doc.TableList.Where(t => t.TStart == start && end <= t.TEnd && end > start)
                .OrderBy(t => t.TEnd - t.TStart).LastOrDefault();

            int at;
            string before = "", after = "\r";
            if (position == WdCaptionPosition.wdCaptionPositionAbove)
                at = table?.TStart ?? Doc.ParagraphStart(start);
            else if (table != null)
                at = table.TEnd;
            else
            {
                int mark = Doc.ParagraphEnd(Math.Max(start, end - 1));
                at = mark + 1;
                if (Doc.Story[mark] == Document.CellMark) { at = mark; before = "\r"; after = ""; }
            }

            int number = 1 + Doc.MarksIn(0, Math.Max(0, at - 1)).Count(m => m < at && Doc.Formats[m]?.Get("style") == "Название объекта"
                && Doc.Text(Doc.ParagraphStart(m), m).StartsWith(label + " "));
            string text = label + " " + number + title;
            Doc.Replace(at, at, before + text + after);
            int captionMark = before.Length > 0 ? at + before.Length + text.Length : at + text.Length;
            Doc.SetParagraph(new[] { captionMark }, "style", "Название объекта");
            if (position == WdCaptionPosition.wdCaptionPositionAbove && table != null)
                Doc.KeepInTable(at, at + text.Length + 1);
            Doc.Selection.SelectRange(captionMark, captionMark);
        }

        /// <summary>Pastes the tab-separated text Excel put on the clipboard as a table that then is this range.</summary>
        public void PasteExcelTable(bool LinkedToExcel, bool WordFormatting, bool RTF)
        {
            var rows = WordClipboard.ParseTabbed(System.Windows.Forms.Clipboard.GetText());
            if (rows.Count == 0) return;
            int cols = rows.Max(r => r.Count);
            var table = Doc.AddTable(this, rows.Count, cols);
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Count; c++)
                    table.Cell(r + 1, c + 1).Range.Text = rows[r][c];
            Move(table.TStart, table.TEnd);
        }

        /// <summary>Pastes Word's own clipboard here: a chart picture turns charts into pictures, plain text drops the rest.</summary>
        public void PasteAndFormat(WdRecoveryType Type)
        {
            int pastedEnd = WordClipboard.PasteInto(this, Type);
            if (this is Selection) Move(pastedEnd, pastedEnd); else Move(Math.Min(start, pastedEnd), pastedEnd);
        }
    }

    public class Characters
    {
        readonly Range range;

        internal Characters(Range range) { this.range = range; }

        public int Count => range.End - range.Start;
    }

    public class Selection : Range
    {
        internal Shape SelectedShape;

        internal Selection(Document doc) : base(doc, 0, 0)
        {
        }

        public Range Range => new Range(Doc, Start, End) { CellSet = CellSet };

        public WdSelectionType Type
        {
            get
            {
                if (SelectedShape != null) return WdSelectionType.wdSelectionShape;
                if (End == Start) return WdSelectionType.wdSelectionIP;
                if (End - Start == 1 && Doc.Story[Start] == Document.InlineChar) return WdSelectionType.wdSelectionInlineShape;
                return WdSelectionType.wdSelectionNormal;
            }
        }

        public PageSetup PageSetup => Doc.PageSetup;

        public override Fields Fields => new Fields(Doc, FieldsIn().ToList(), this);

        public override ShapeRange ShapeRange =>
            SelectedShape != null ? new ShapeRange(new List<Shape> { SelectedShape }) : base.ShapeRange;

        public WdTextOrientation Orientation
        {
            get => Props.Enum(Document.Uniform(Cells.Items.Select(c => c.Get("orientation"))), WdTextOrientation.wdTextOrientationHorizontal);
            set { foreach (var cell in Cells) cell.Set("orientation", value == WdTextOrientation.wdTextOrientationHorizontal ? null : Props.Format(value)); }
        }

        internal void SelectRange(int s, int e, List<Cell> cells = null)
        {
            Move(s, e);
            CellSet = cells;
            SelectedShape = null;
        }

        internal void SelectShape(Shape shape)
        {
            SelectRange(shape.Anchor.Start, shape.Anchor.Start);
            SelectedShape = shape;
        }

        public void TypeText(string Text)
        {
            int s = Start;
            // Typing over selected cells clears them and types into the first.
            if (CellSet != null)
                foreach (var cell in CellSet.AsEnumerable().Reverse()) Doc.Replace(cell.Begin, cell.Mark.Start, "");
            Doc.Replace(s, CellSet != null ? s : End, Text);
            SelectRange(s + Text.Length, s + Text.Length);
        }

        /// <summary>There is no layout, so a line is a paragraph.</summary>
        public int HomeKey(object Unit = null, object Extend = null)
        {
            int p = Unit is WdUnits u && u == WdUnits.wdStory ? 0 : Doc.ParagraphStart(Start);
            SelectRange(p, p);
            return 1;
        }

        public int MoveLeft(object Unit = null, object Count = null, object Extend = null)
        {
            int count = Count is int n ? n : 1;
            int p = Start;
            if (End > Start) count--;
            p = Math.Max(0, p - count);
            SelectRange(p, p);
            return 1;
        }

        public int MoveRight(object Unit = null, object Count = null, object Extend = null)
        {
            int count = Count is int n ? n : 1;
            int p = End;
            if (End > Start) count--;
            p = Math.Min(Doc.Story.Length - 1, p + count);
            SelectRange(p, p);
            return 1;
        }

        public new int Delete(object Unit = null, object Count = null)
        {
            if (SelectedShape != null)
            {
                SelectedShape.Delete();
                return 1;
            }
            if (End == Start && Start < Doc.Story.Length - 1) End = Start + 1;
            return base.Delete();
        }

        /// <summary>
        /// Records the break in the story as a break character. A page break replaces the selection; a section
        /// break goes in front of it, and the selection stays.
        /// </summary>
        public void InsertBreak(object Type = null)
        {
            var type = Type is WdBreakType t ? t : WdBreakType.wdPageBreak;
            bool section = type != WdBreakType.wdPageBreak;
            int s = Start, e = section ? End : Start;
            Doc.Replace(Start, section ? Start : End, Document.BreakChar.ToString(), Props.With(null, "break", Props.Format(type)));
            SelectRange(s + 1, e + 1);
        }

        public void Copy()
        {
            if (SelectedShape != null) WordClipboard.FromShape(SelectedShape);
            else WordClipboard.FromRange(Doc, Start, End);
        }

        public void Cut()
        {
            // What stays in the document does not go to the clipboard.
            if (End > Start && Doc.KeepsMarkBeforeTable(End - 1)) End = End - 1;
            Copy();
            if (SelectedShape != null) SelectedShape.Delete();
            else Doc.Replace(Start, End, "");
            SelectRange(Start, Start);
        }

        /// <summary>Puts the picture of the selected shape on the system clipboard as a bitmap.</summary>
        public void CopyAsPicture()
        {
            var picture = SelectedShape?.Picture ?? InlineShapes.Items.FirstOrDefault()?.Picture;
            if (picture == null) return;
            // The clipboard keeps this image and Mono reads it only when the clipboard is asked, so it is not disposed.
            System.Windows.Forms.Clipboard.SetImage(picture.Render());
        }
    }
}
