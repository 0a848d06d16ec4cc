// Stand-in for a Word document (Microsoft.Office.Interop.Word): one story string, its formatting, and the live ranges and objects in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        // Story characters: '\r' ends a paragraph, '\a' ends a table cell or row, '\u0001' is an inline shape,
        // '\f' a page or section break, '\v' a manual line break.
        internal const char CellMark = '\a', InlineChar = '\u0001', BreakChar = '\f';

        internal readonly StringBuilder Story = new StringBuilder("\r");
        // Formatting of each story character: shared immutable property maps, null for none.
        internal readonly List<Props> Formats = new List<Props> { null };
        readonly List<WeakReference<Range>> liveRanges = new List<WeakReference<Range>>();

        internal readonly List<Field> FieldList = new List<Field>();
        internal readonly List<Bookmark> BookmarkList = new List<Bookmark>();
        internal readonly List<ContentControl> ControlList = new List<ContentControl>();
        internal readonly List<InlineShape> InlineList = new List<InlineShape>();
        internal readonly List<Shape> ShapeList = new List<Shape>();
        internal readonly List<Table> TableList = new List<Table>();
        internal readonly List<Style> StyleList = new List<Style>();
        internal readonly List<CustomXMLPart> PartList = new List<CustomXMLPart>();
        internal readonly List<Variable> VariableList = new List<Variable>();
        internal int ShapeCounter;

        internal Document(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            // A new document in this stub holds only these six built-in styles, four table styles
            // and two paragraph styles, under their localized names, while a Word document has
            // many more built-in styles; a lookup by any other built-in name finds nothing here.
            foreach (var name in new[] { "Обычная таблица", "Сетка таблицы", "Светлая заливка", "Светлый список" })
                StyleList.Add(new Style(name, WdStyleType.wdStyleTypeTable));
            foreach (var name in new[] { "Обычный", "Название объекта" })
                StyleList.Add(new Style(name, WdStyleType.wdStyleTypeParagraph));
            Selection = new Selection(this);
        }

        public Application Application { get; }

        public string FullName { get; internal set; }

        /// <summary>The folder of the saved file, empty for a new document.</summary>
        public string Path => System.IO.File.Exists(FullName) ? System.IO.Path.GetDirectoryName(FullName) : "";

        internal Selection Selection { get; }

        public Range Range(int Start, int End) => new Range(this, Start, End);

        public Range Content => new Range(this, 0, Story.Length);

        public Tables Tables => new Tables(this, TopTables(0, Story.Length, true).ToList());

        public Fields Fields => new Fields(this, FieldList.OrderBy(f => f.ResultRange.Start).ToList(), null);

        public Variables Variables => new Variables(this);

        /// <summary>
        /// Bookmarks come out ordered by where each one starts in the story, while Word's
        /// Document.Bookmarks collection is ordered by bookmark name unless its sorting is changed.
        /// </summary>
        public Bookmarks Bookmarks => new Bookmarks(BookmarkList.OrderBy(b => b.Anchor.Start).ToList());

        public CustomXMLParts CustomXMLParts => new CustomXMLParts(PartList);

        public Styles Styles => new Styles(StyleList);

        /// <summary>
        /// One page setup serves the whole document, and Selection.PageSetup hands back this same
        /// object; in Word each section has its own page setup, so a section break here gives the
        /// text after it no settings of its own.
        /// </summary>
        public PageSetup PageSetup { get; } = new PageSetup();

        public OfficeTheme DocumentTheme { get; } = new OfficeTheme();

        /// <summary>Writes the document file back where it was opened from.</summary>
        public void Save()
        {
            // Save always writes to FullName, with no check that the document was ever saved
            // before.
            DocumentFile.Write(this, FullName);
        }

        // ---- the story and its live ranges ----

        internal void Track(Range range)
        {
            if (liveRanges.Count > 256 && liveRanges.Count % 256 == 0)
                liveRanges.RemoveAll(w => !w.TryGetTarget(out _));
            liveRanges.Add(new WeakReference<Range>(range));
        }

        internal string Text(int start, int end) => Story.ToString(start, end - start);

        /// <summary>
        /// Replaces the characters [a, b) with text. End-of-cell marks of tables that are not removed whole are kept,
        /// the last paragraph mark is never removed, and every live range and object moves with the edit.
        /// </summary>
        internal void Replace(int a, int b, string text, Props format = null)
        {
            a = Math.Max(0, Math.Min(a, Story.Length));
            b = Math.Max(a, Math.Min(b, Story.Length));
            if (b > a)
            {
                RemoveCovered(a, b);
                var kept = KeptMarks(a, b);
                // A mark that stays, put back by the new text, is that same mark.
                if (kept.Contains(b - 1) && text.Length > 0 && text[text.Length - 1] == Story[b - 1])
                {
                    kept.Remove(b - 1);
                    b--;
                    text = text.Substring(0, text.Length - 1);
                }
                if (kept.Count > 0)
                {
                    for (int i = kept.Count; i >= 0; i--)
                    {
                        int s = i == 0 ? a : kept[i - 1] + 1;
                        int e = i == kept.Count ? b : kept[i];
                        if (e > s) Edit(s, e, "", null);
                    }
                    // The text goes in front of the first kept mark, where the removed text began.
                    b = a;
                }
            }
            Edit(a, b, text, format);
        }

        void Edit(int a, int b, string text, Props format)
        {
            var inherited = a > 0 && !IsMark(Story[a - 1]) ? Formats[a - 1] : (b < Formats.Count ? Formats[b] : null);
            var chars = new List<Props>(text.Length);
            foreach (char c in text)
                chars.Add(format ?? (c == '\r' ? NextMarkFormat(b) : StripParagraph(inherited)));
            Story.Remove(a, b - a).Insert(a, text);
            Formats.RemoveRange(a, b - a);
            Formats.InsertRange(a, chars);
            Shift(a, b, text.Length);
        }

        static bool IsMark(char c) => c == '\r' || c == CellMark;

        Props NextMarkFormat(int p)
        {
            for (int i = p; i < Story.Length; i++)
                if (IsMark(Story[i])) return Formats[i];
            return null;
        }

        static Props StripParagraph(Props props) => props?.Without(Props.ParagraphKeys);

        // Marks of tables that the deletion [a, b) does not remove whole.
        List<int> KeptMarks(int a, int b)
        {
            var kept = new List<int>();
            if (b == Story.Length) kept.Add(b - 1);
            // Tables removed whole are already gone (RemoveCovered).
            foreach (var table in TableList)
            {
                kept.AddRange(table.MarkPositions());
                if (KeepsMarkBeforeTable(table.TStart - 1)) kept.Add(table.TStart - 1);
            }
            return kept.Distinct().Where(m => m >= a && m < b).OrderBy(m => m).ToList();
        }

        /// <summary>Like Word, the mark of a paragraph with text right before a table stays when the paragraph goes.</summary>
        internal bool KeepsMarkBeforeTable(int m) =>
            m > 0 && Story[m] == '\r' && ParagraphStart(m) < m && TableList.Any(t => t.TStart == m + 1);

        void RemoveCovered(int a, int b)
        {
            bool Covered(Range r) => a <= r.Start && r.End <= b;
            TableList.RemoveAll(t => a <= t.TStart && t.TEnd <= b);
            FieldList.RemoveAll(f => f.ResultRange.Start < f.ResultRange.End ? Covered(f.ResultRange) : a < f.ResultRange.Start && f.ResultRange.Start < b);
            InlineList.RemoveAll(s => Covered(s.Anchor));
            ControlList.RemoveAll(c => c.Anchor.Start < c.Anchor.End && Covered(c.Anchor));
            ShapeList.RemoveAll(s => a < s.Anchor.Start && s.Anchor.Start < b);
        }

        void Shift(int a, int b, int n)
        {
            foreach (var weak in liveRanges)
                if (weak.TryGetTarget(out var r))
                {
                    bool collapsed = r.Start == r.End;
                    int s = Map(r.Start, true, collapsed, a, b, n), e = Map(r.End, false, collapsed, a, b, n);
                    r.Move(s, Math.Max(s, e));
                }
        }

        /// <summary>A position at a table's start is in its first cell: text put in front of the table leaves it there.</summary>
        internal void KeepInTable(int at, int tableStart)
        {
            foreach (var weak in liveRanges)
                if (weak.TryGetTarget(out var r) && r.Start == at && r.End == at) r.Move(tableStart, tableStart);
        }

        static int Map(int p, bool isStart, bool collapsed, int a, int b, int n)
        {
            if (p < a) return p;
            if (a == b)
                return p > a || (isStart && !collapsed) ? p + n : p;
            if (p >= b) return p - (b - a) + n;
            return isStart || p == a ? a : a + n;
        }

        // ---- formatting ----

        internal string GetChar(int start, int end, string key)
        {
            if (end <= start)
            {
                int i = start > 0 && !IsMark(Story[start - 1]) ? start - 1 : start;
                return i < Formats.Count ? Formats[i]?.Get(key) : null;
            }
            return Uniform(Enumerable.Range(start, end - start).Where(i => !IsMark(Story[i]) || end - start == 1).Select(i => Formats[i]?.Get(key)));
        }

        internal void SetChar(int start, int end, string key, string value)
        {
            for (int i = start; i < end; i++)
                Formats[i] = Props.With(Formats[i], key, value);
        }

        internal string GetParagraph(IEnumerable<int> marks, string key) => Uniform(marks.Select(m => Formats[m]?.Get(key)));

        internal void SetParagraph(IEnumerable<int> marks, string key, string value)
        {
            foreach (int m in marks)
                Formats[m] = Props.With(Formats[m], key, value);
        }

        internal const string Undefined = "9999999";

        internal static string Uniform(IEnumerable<string> values)
        {
            var distinct = values.Distinct().Take(2).ToList();
            return distinct.Count == 1 ? distinct[0] : distinct.Count == 0 ? null : Undefined;
        }

        // ---- structure ----

        /// <summary>Index of the paragraph mark ending the paragraph that holds position p.</summary>
        internal int ParagraphEnd(int p)
        {
            for (int i = Math.Min(p, Story.Length - 1); i < Story.Length; i++)
                if (IsMark(Story[i])) return i;
            return Story.Length - 1;
        }

        internal int ParagraphStart(int p)
        {
            for (int i = Math.Min(p, Story.Length) - 1; i >= 0; i--)
                if (IsMark(Story[i])) return i + 1;
            return 0;
        }

        /// <summary>Paragraph marks of the paragraphs that [start, end) touches.</summary>
        internal List<int> MarksIn(int start, int end)
        {
            var marks = new List<int>();
            int m = ParagraphEnd(start);
            marks.Add(m);
            while (m + 1 < end && m + 1 < Story.Length)
            {
                m = ParagraphEnd(m + 1);
                marks.Add(m);
            }
            return marks;
        }

        internal IEnumerable<Table> TopTables(int start, int end, bool all = false)
        {
            return TableList.Where(t => !TableList.Any(o => o != t && o.Contains(t)))
                .Where(t => all || t.Intersects(start, end)).OrderBy(t => t.TStart);
        }

        /// <summary>The deepest tables that [start, end) touches.</summary>
        internal IEnumerable<Table> InnerTables(int start, int end)
        {
            var touched = TableList.Where(t => t.Intersects(start, end)).ToList();
            return touched.Where(t => !touched.Any(o => o != t && t.Contains(o) && o.Intersects(start, end)))
                .OrderBy(t => t.TStart);
        }

        internal List<Cell> CellsIn(int start, int end) =>
            InnerTables(start, end).SelectMany(t => t.AllCells()).Where(c => c.Intersects(start, end)).ToList();

        internal int NextShapeNumber() => ++ShapeCounter;
    }

    /// <summary>An immutable map of formatting properties, stored as invariant strings.</summary>
    internal sealed class Props
    {
        internal static readonly HashSet<string> ParagraphKeys = new HashSet<string>
            { "alignment", "keepWithNext", "pageBreakBefore", "leftIndent", "rightIndent", "style" };

        readonly Dictionary<string, string> values;

        Props(Dictionary<string, string> values) { this.values = values; }

        internal IEnumerable<KeyValuePair<string, string>> Items => values;

        internal string Get(string key) => values.TryGetValue(key, out var v) ? v : null;

        internal static Props With(Props props, string key, string value)
        {
            var copy = props == null ? new Dictionary<string, string>() : new Dictionary<string, string>(props.values);
            if (value == null) copy.Remove(key); else copy[key] = value;
            return copy.Count == 0 ? null : new Props(copy);
        }

        internal Props Without(HashSet<string> keys)
        {
            if (!values.Keys.Any(keys.Contains)) return this;
            var copy = values.Where(kv => !keys.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value);
            return copy.Count == 0 ? null : new Props(copy);
        }

        internal bool SameAs(Props other) =>
            other != null && values.Count == other.values.Count && values.All(kv => other.Get(kv.Key) == kv.Value);

        internal static string Format(object value)
        {
            switch (value)
            {
                case null: return null;
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case bool b: return b ? "true" : "false";
                case Enum e: return e.ToString();
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal static float Float(string value, float fallback) =>
            value == null ? fallback : float.Parse(value, CultureInfo.InvariantCulture);

        internal static int Int(string value, int fallback) =>
            value == null ? fallback : int.Parse(value, CultureInfo.InvariantCulture);

        internal static T Enum<T>(string value, T fallback) where T : struct =>
            value == null ? fallback : value == Document.Undefined ? (T)(object)9999999 : (T)System.Enum.Parse(typeof(T), value);
    }

    /// <summary>A Word collection: 1-based indexer, Count and enumeration over a snapshot.</summary>
    public class WordCollection<T> : IEnumerable<T>
    {
        internal readonly List<T> Items;

        internal WordCollection(List<T> items) { Items = items; }

        public int Count => Items.Count;

        // Word collections are 1-based and throw when the item is missing.
        public T this[int Index] => Index >= 1 && Index <= Items.Count ? Items[Index - 1] : throw new System.Runtime.InteropServices.COMException("Запрашиваемый номер семейства не существует.", unchecked((int)0x800A1745));

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }
}
