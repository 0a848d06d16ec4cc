// Stand-in for Word's inline shapes, floating shapes, charts and Word's own clipboard (Microsoft.Office.Interop.Word).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>A picture or chart with the attributes the document file gives it; sizes are in points.</summary>
    internal class Picture
    {
        internal readonly Dictionary<string, string> Attrs;
        internal readonly string BaseDir;

        internal Picture(Dictionary<string, string> attrs, string baseDir)
        {
            Attrs = attrs;
            BaseDir = baseDir;
        }

        internal bool IsChart => Attrs.TryGetValue("chart", out var c) && c == "true";

        internal string Get(string key) => Attrs.TryGetValue(key, out var v) ? v : null;

        internal void Set(string key, float value) => Attrs[key] = Props.Format(value);

        string SourcePath => Get("src") == null ? null : Path.Combine(BaseDir ?? "", Get("src"));

        // A picture's own size is its pixels at 96 dpi; a chart is 5 × 3 inches.
        SizeF Natural()
        {
            if (IsChart) return new SizeF(360, 216);
            // Pixels are counted at 96 dpi whatever resolution the image file records, while Word
            // sizes a picture from the resolution stored in the file.
            if (SourcePath != null && File.Exists(SourcePath))
                using (var image = Image.FromFile(SourcePath))
                    return new SizeF(image.Width * 0.75f, image.Height * 0.75f);
            return new SizeF(100, 100);
        }

        internal float Width
        {
            get => Props.Float(Get("width"), Natural().Width);
            set
            {
                float old = Width, height = Height;
                if (LockAspectRatio != MsoTriState.msoFalse && old > 0) Set("height", height * value / old);
                Set("width", value);
            }
        }

        internal float Height
        {
            get => Props.Float(Get("height"), Natural().Height);
            set
            {
                float old = Height, width = Width;
                if (LockAspectRatio != MsoTriState.msoFalse && old > 0) Set("width", width * value / old);
                Set("height", value);
            }
        }

        internal MsoTriState LockAspectRatio
        {
            get => Props.Enum(Get("lockAspectRatio"), MsoTriState.msoTrue);
            set => Attrs["lockAspectRatio"] = Props.Format(value);
        }

        internal float Crop(string key) => Props.Float(Get(key), 0);

        /// <summary>A crop is in shown points; it takes its difference off the shown width or height.</summary>
        internal void SetCrop(string key, float value)
        {
            float delta = value - Crop(key);
            bool horizontal = key == "cropLeft" || key == "cropRight";
            if (horizontal) Set("width", Width - delta); else Set("height", Height - delta);
            Set(key, value);
        }

        internal Picture Copy(bool asPicture)
        {
            var copy = new Picture(new Dictionary<string, string>(Attrs), BaseDir);
            if (asPicture && IsChart)
            {
                copy.Attrs.Remove("chart");
                copy.Set("width", Width);
                copy.Set("height", Height);
            }
            return copy;
        }

        internal Bitmap Render()
        {
            var bitmap = new Bitmap(Math.Max(1, (int)(Width / 0.75f)), Math.Max(1, (int)(Height / 0.75f)));
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // A chart has no source file, so it renders as a blank white bitmap, whereas Word
                // gives an image of the chart.
                if (!IsChart && SourcePath != null && File.Exists(SourcePath))
                    using (var image = Image.FromFile(SourcePath))
                        g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
            }
            return bitmap;
        }
    }

    public class PictureFormat
    {
        readonly Picture picture;

        internal PictureFormat(Picture picture) { this.picture = picture; }

        public float CropLeft { get => picture.Crop("cropLeft"); set => picture.SetCrop("cropLeft", value); }

        public float CropRight { get => picture.Crop("cropRight"); set => picture.SetCrop("cropRight", value); }

        public float CropTop { get => picture.Crop("cropTop"); set => picture.SetCrop("cropTop", value); }

        public float CropBottom { get => picture.Crop("cropBottom"); set => picture.SetCrop("cropBottom", value); }
    }

    public class Chart
    {
        readonly Picture picture;
        readonly Action delete;

        internal Chart(Picture picture, Action delete)
        {
            this.picture = picture;
            this.delete = delete;
        }

        public void Copy()
        {
            WordClipboard.Put(picture.Copy(false));
        }

        /// <summary>
        /// Appearance, Format and Size are ignored: the copy only drops its chart flag and keeps
        /// the chart's shown size.
        /// </summary>
        public void CopyPicture(object Appearance = null, object Format = null, object Size = null)
        {
            WordClipboard.Put(picture.Copy(true));
        }

        /// <summary>Pasting a picture into the chart leaves a picture of the same size in its place.</summary>
        public void Paste(object Type = null)
        {
            var pasted = WordClipboard.Current?.Floating ?? WordClipboard.Current?.Inline.Values.FirstOrDefault();
            if (pasted == null || pasted.IsChart) return;
            float width = picture.Width, height = picture.Height;
            picture.Attrs.Clear();
            foreach (var kv in pasted.Attrs) picture.Attrs[kv.Key] = kv.Value;
            picture.Set("width", width);
            picture.Set("height", height);
        }

        public void Delete() => delete();
    }

    public class InlineShape
    {
        readonly Document doc;
        internal readonly Range Anchor;
        internal readonly Picture Picture;

        internal InlineShape(Document doc, int position, Picture picture)
        {
            this.doc = doc;
            Anchor = new Range(doc, position, position + 1);
            Picture = picture;
        }

        public WdInlineShapeType Type => Picture.IsChart ? WdInlineShapeType.wdInlineShapeChart : WdInlineShapeType.wdInlineShapePicture;

        public Range Range => new Range(doc, Anchor.Start, Anchor.End);

        public float Width { get => Picture.Width; set => Picture.Width = value; }

        public float Height { get => Picture.Height; set => Picture.Height = value; }

        public MsoTriState LockAspectRatio { get => Picture.LockAspectRatio; set => Picture.LockAspectRatio = value; }

        public PictureFormat PictureFormat => new PictureFormat(Picture);

        /// <summary>
        /// Word reports this error as a COMException; this stub throws InvalidOperationException,
        /// which a catch for COMException does not take.
        /// </summary>
        public Chart Chart => Picture.IsChart ? new Chart(Picture, Delete) : throw new InvalidOperationException("Объект не является диаграммой.");

        public void Select() => doc.Selection.SelectRange(Anchor.Start, Anchor.End);

        public void Delete() => doc.Replace(Anchor.Start, Anchor.End, "");

        /// <summary>The picture leaves the text and floats, anchored where it stood.</summary>
        public Shape ConvertToShape()
        {
            int position = Anchor.Start;
            Delete();
            var shape = new Shape(doc, position, Picture);
            doc.ShapeList.Add(shape);
            return shape;
        }
    }

    public class InlineShapes : WordCollection<InlineShape>
    {
        readonly Range owner;

        internal InlineShapes(Range owner, List<InlineShape> shapes) : base(shapes) { this.owner = owner; }

        /// <summary>Inserts the picture at the start of the range (or of the range given).</summary>
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            var doc = owner.Doc;
            int position = (Range as Range ?? owner).Start;
            // LinkToFile and SaveWithDocument are ignored, and a file that does not exist gives a
            // 100 by 100 point picture where Word raises an error.
            var attrs = new Dictionary<string, string> { ["src"] = Path.GetFullPath(FileName) };
            var picture = new Picture(attrs, null);
            // The picture is read now, as Word embeds it, so the file may go afterwards.
            picture.Set("width", picture.Width);
            picture.Set("height", picture.Height);
            return doc.InsertInline(position, picture);
        }
    }

    public class Shape
    {
        readonly Document doc;
        internal readonly Range Anchor;
        internal readonly Picture Picture;

        internal Shape(Document doc, int position, Picture picture)
        {
            this.doc = doc;
            Anchor = new Range(doc, position, position);
            Picture = picture;
        }

        public MsoShapeType Type => Picture.IsChart ? MsoShapeType.msoChart : MsoShapeType.msoPicture;

        public string Name
        {
            get
            {
                if (Picture.Get("name") == null)
                    Picture.Attrs["name"] = (Picture.IsChart ? "Диаграмма " : "Рисунок ") + doc.NextShapeNumber();
                return Picture.Get("name");
            }
        }

        public float Width { get => Picture.Width; set => Picture.Width = value; }

        public float Height { get => Picture.Height; set => Picture.Height = value; }

        public float Left { get => Props.Float(Picture.Get("left"), 0); set => Picture.Set("left", value); }

        public MsoTriState LockAspectRatio { get => Picture.LockAspectRatio; set => Picture.LockAspectRatio = value; }

        public PictureFormat PictureFormat => new PictureFormat(Picture);

        /// <summary>
        /// This throws the same InvalidOperationException as InlineShape.Chart, not Word's
        /// COMException.
        /// </summary>
        public Chart Chart => Picture.IsChart ? new Chart(Picture, Delete) : throw new InvalidOperationException("Объект не является диаграммой.");

        public void Select() => doc.Selection.SelectShape(this);

        public void Delete()
        {
            doc.ShapeList.Remove(this);
            if (doc.Selection.SelectedShape == this) doc.Selection.SelectRange(Anchor.Start, Anchor.Start);
        }

        public InlineShape ConvertToInlineShape()
        {
            Delete();
            return doc.InsertInline(Anchor.Start, Picture);
        }
    }

    public class ShapeRange : WordCollection<Shape>
    {
        internal ShapeRange(List<Shape> shapes) : base(shapes) { }
    }

    public partial class Document
    {
        internal InlineShape InsertInline(int position, Picture picture)
        {
            Replace(position, position, InlineChar.ToString());
            var shape = new InlineShape(this, position, picture);
            InlineList.Add(shape);
            return shape;
        }
    }

    /// <summary>Word's own clipboard, shared like the real one: text with its formatting and pictures, or one floating shape.</summary>
    internal class WordClipboard
    {
        /// <summary>
        /// Word's Copy and Cut put content on the system clipboard; here it stays in this static
        /// field, so other programs do not see it, and PasteInto sees only what was copied through
        /// this code.
        /// </summary>
        internal static WordClipboard Current;

        internal string Text = "";
        internal List<Props> Formats = new List<Props>();
        internal Dictionary<int, Picture> Inline = new Dictionary<int, Picture>();
        internal Picture Floating;

        internal static void Put(Picture picture)
        {
            Current = new WordClipboard { Text = Document.InlineChar.ToString(), Formats = new List<Props> { null } };
            Current.Inline[0] = picture;
        }

        internal static WordClipboard FromRange(Document doc, int start, int end)
        {
            var clip = new WordClipboard { Text = doc.Text(start, end), Formats = doc.Formats.GetRange(start, end - start) };
            foreach (var shape in doc.InlineList.Where(s => s.Anchor.Start >= start && s.Anchor.End <= end))
                clip.Inline[shape.Anchor.Start - start] = shape.Picture.Copy(false);
            return Current = clip;
        }

        internal static WordClipboard FromShape(Shape shape) => Current = new WordClipboard { Floating = shape.Picture.Copy(false) };

        /// <summary>Pastes at the range, replacing it; returns where the pasted content ends.</summary>
        internal static int PasteInto(Range range, WdRecoveryType type)
        {
            var clip = Current ?? new WordClipboard();
            var doc = range.Doc;
            int start = range.Start;
            bool asPicture = type == WdRecoveryType.wdChartPicture;
            if (clip.Floating != null)
            {
                doc.Replace(start, range.End, "");
                doc.ShapeList.Add(new Shape(doc, start, clip.Floating.Copy(asPicture)));
                return start;
            }
            // Recovery types other than wdChartPicture and wdFormatPlainText all paste with the
            // source formatting, unlike Word's types that apply the destination's styles.
            bool plain = type == WdRecoveryType.wdFormatPlainText;
            doc.Replace(start, range.End, "");
            int position = start;
            for (int i = 0; i < clip.Text.Length; i++)
            {
                if (clip.Text[i] == Document.InlineChar)
                {
                    if (!plain && clip.Inline.TryGetValue(i, out var picture))
                    {
                        doc.InsertInline(position, picture.Copy(asPicture));
                        position++;
                    }
                    continue;
                }
                doc.Replace(position, position, clip.Text[i].ToString(), plain ? null : clip.Formats[i]);
                position++;
            }
            return position;
        }

        /// <summary>Rows of cells from the text Excel copies: tab between cells, CRLF after each row, quotes around cells with either.</summary>
        internal static List<List<string>> ParseTabbed(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < (text ?? "").Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else cell.Append(c);
                }
                else if (c == '"' && cell.Length == 0) quoted = true;
                else if (c == '\t') { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString());
                    cell.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
            return rows;
        }
    }
}
