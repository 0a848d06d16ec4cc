// Stand-in for Word's formatting objects (Microsoft.Office.Interop.Word): font, paragraph format, shading, page setup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Character formatting of a range; a value that differs across the range reads as 9999999.</summary>
    public class Font
    {
        static readonly float[] Sizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
        readonly Range range;

        internal Font(Range range) { this.range = range; }

        string Get(string key) => range.Doc.GetChar(range.Start, range.End, key);

        void Set(string key, object value, object fallback) =>
            range.Doc.SetChar(range.Start, range.End, key, Equals(value, fallback) ? null : Props.Format(value));

        /// <summary>
        /// A range with no font set reads as Calibri, whereas Word reports the font that the
        /// document's style gives it.
        /// </summary>
        public string Name { get => Get("fontName") ?? "Calibri"; set => Set("fontName", value, "Calibri"); }

        public float Size { get => Props.Float(Get("fontSize"), 11); set => Set("fontSize", value, 11f); }

        public WdColor Color { get => Props.Enum(Get("color"), WdColor.wdColorAutomatic); set => Set("color", (int)value, (int)WdColor.wdColorAutomatic); }

        // Word's True is -1: any other non-zero value sets the flag and reads back as True.
        static int Flag(int value) => value == 0 ? 0 : -1;

        /// <summary>
        /// Word also accepts wdToggle for Bold, Italic and StrikeThrough, which flips the current
        /// state; here Flag turns any non-zero value, wdToggle included, into True.
        /// </summary>
        public int Bold { get => Props.Int(Get("bold"), 0); set => Set("bold", Flag(value), 0); }

        public int Italic { get => Props.Int(Get("italic"), 0); set => Set("italic", Flag(value), 0); }

        public WdUnderline Underline { get => Props.Enum(Get("underline"), WdUnderline.wdUnderlineNone); set => Set("underline", value, WdUnderline.wdUnderlineNone); }

        public int StrikeThrough { get => Props.Int(Get("strikeThrough"), 0); set => Set("strikeThrough", Flag(value), 0); }

        /// <summary>Each character takes the next size of Word's list.</summary>
        public void Grow() => Step(+1);

        public void Shrink() => Step(-1);

        void Step(int direction)
        {
            var doc = range.Doc;
            for (int i = range.Start; i < range.End; i++)
            {
                float size = Props.Float(doc.Formats[i]?.Get("fontSize"), 11);
                float next = direction > 0 ? Sizes.FirstOrDefault(s => s > size) : Sizes.LastOrDefault(s => s < size);
                if (next == 0) next = size + direction;
                doc.Formats[i] = Props.With(doc.Formats[i], "fontSize", next == 11 ? null : Props.Format(next));
            }
        }
    }

    /// <summary>Paragraph formatting, kept on each paragraph's mark.</summary>
    public class ParagraphFormat
    {
        readonly Range range;

        internal ParagraphFormat(Range range) { this.range = range; }

        IEnumerable<int> Marks => range.CellSet != null
            ? range.CellSet.SelectMany(c => range.Doc.MarksIn(c.Begin, c.Mark.End))
            : range.Doc.MarksIn(range.Start, range.End);

        string Get(string key) => range.Doc.GetParagraph(Marks, key);

        void Set(string key, object value, object fallback) =>
            range.Doc.SetParagraph(Marks.ToList(), key, Equals(value, fallback) ? null : Props.Format(value));

        public WdParagraphAlignment Alignment
        {
            get => Props.Enum(Get("alignment"), WdParagraphAlignment.wdAlignParagraphLeft);
            set => Set("alignment", value, WdParagraphAlignment.wdAlignParagraphLeft);
        }

        /// <summary>Word's tristate: -1 on, 0 off.</summary>
        public int KeepWithNext { get => Props.Int(Get("keepWithNext"), 0); set => Set("keepWithNext", value, 0); }

        public int PageBreakBefore { get => Props.Int(Get("pageBreakBefore"), 0); set => Set("pageBreakBefore", value, 0); }

        public float LeftIndent { get => Props.Float(Get("leftIndent"), 0); set => Set("leftIndent", value, 0f); }

        public float RightIndent { get => Props.Float(Get("rightIndent"), 0); set => Set("rightIndent", value, 0f); }
    }

    /// <summary>In a table the shading belongs to the cells, elsewhere to the characters.</summary>
    public class Shading
    {
        readonly Range range;

        internal Shading(Range range) { this.range = range; }

        public WdColor BackgroundPatternColor
        {
            get
            {
                var cells = range.Cells.Items;
                string value = cells.Count > 0 ? Document.Uniform(cells.Select(c => c.Get("shading"))) : range.Doc.GetChar(range.Start, range.End, "shading");
                return (WdColor)Props.Int(value, (int)WdColor.wdColorAutomatic);
            }
            set
            {
                var cells = range.Cells.Items;
                string text = value == WdColor.wdColorAutomatic ? null : Props.Format((int)value);
                if (cells.Count > 0) foreach (var cell in cells) cell.Set("shading", text);
                else range.Doc.SetChar(range.Start, range.End, "shading", text);
            }
        }
    }

    /// <summary>An A4 page with 72 pt margins.</summary>
    public class PageSetup
    {
        /// <summary>
        /// These are fixed starting values, whereas Word reports the page setup of the document's
        /// section, which need not be A4 with 72 pt margins.
        /// </summary>
        public float PageWidth { get; set; } = 595.3f;

        public float LeftMargin { get; set; } = 72;

        public float RightMargin { get; set; } = 72;

        internal float TextWidth => PageWidth - LeftMargin - RightMargin;
    }

    public class Options
    {
        public WdColorIndex DefaultHighlightColorIndex { get; set; } = WdColorIndex.wdYellow;
    }
}
