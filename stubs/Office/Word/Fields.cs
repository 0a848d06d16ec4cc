// Stand-in for Word's fields, hyperlinks, document variables, bookmarks, content controls, styles and find (Microsoft.Office.Interop.Word).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public class Field
    {
        internal const string NoVariable = "Ошибка! Переменная документа не задана.";

        readonly Document doc;
        // The story holds the field's result; the code lives beside it, as with field codes hidden.
        internal readonly Range ResultRange;
        internal string CodeText;
        internal Hyperlink Link;

        internal Field(Document doc, WdFieldType type, string code, int start, int end)
        {
            this.doc = doc;
            Type = type;
            CodeText = code;
            ResultRange = new Range(doc, start, end);
            if (type == WdFieldType.wdFieldHyperlink) Link = new Hyperlink(this, doc);
        }

        public WdFieldType Type { get; }

        public Range Code => new Range(CodeText);

        public Range Result => new Range(doc, ResultRange.Start, ResultRange.End);

        public void Select()
        {
            doc.Selection.SelectRange(ResultRange.Start, ResultRange.End);
        }

        /// <summary>A DOCVARIABLE field shows the document variable it names, or Word's error text.</summary>
        public bool Update()
        {
            if (Type != WdFieldType.wdFieldDocVariable) return true;
            var match = Regex.Match(CodeText, "DOCVARIABLE\\s+(\"[^\"]*\"|\\S+)");
            string name = match.Groups[1].Value.Trim('"');
            string value = doc.VariableList.FirstOrDefault(v => v.Name == name)?.Value ?? NoVariable;
            if (doc.Text(ResultRange.Start, ResultRange.End) == value) return true;
            int s = ResultRange.Start;
            // The new result replaces the old one inside the field, which stays where it was.
            int index = doc.FieldList.IndexOf(this);
            doc.Replace(s, ResultRange.End, value);
            if (index >= 0 && !doc.FieldList.Contains(this)) doc.FieldList.Insert(Math.Min(index, doc.FieldList.Count), this);
            ResultRange.Move(s, s + value.Length);
            return true;
        }

        public void Delete()
        {
            doc.FieldList.Remove(this);
            doc.Replace(ResultRange.Start, ResultRange.End, "");
        }
    }

    public class Fields : WordCollection<Field>
    {
        readonly Document doc;
        readonly Selection owner;

        internal Fields(Document doc, List<Field> fields, Selection owner) : base(fields)
        {
            this.doc = doc;
            this.owner = owner;
        }

        /// <summary>Replaces the range with the field; through the selection, the cursor then stands after it.</summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            var type = Type is WdFieldType t ? t : WdFieldType.wdFieldEmpty;
            string text = Convert.ToString(Text ?? "");
            string keyword = type == WdFieldType.wdFieldDocVariable ? "DOCVARIABLE" : type == WdFieldType.wdFieldHyperlink ? "HYPERLINK" : "";
            string code = " " + (keyword.Length > 0 ? keyword + " " : "") + text + (PreserveFormatting is bool p && p ? " \\* MERGEFORMAT " : " ");
            int s = Range.Start;
            doc.Replace(s, Range.End, "");
            var field = new Field(doc, type, code, s, s);
            doc.FieldList.Add(field);
            field.Update();
            if (owner != null) owner.SelectRange(field.ResultRange.End, field.ResultRange.End);
            return field;
        }

        public int Update()
        {
            foreach (var field in Items) field.Update();
            return 0;
        }
    }

    public class Hyperlink
    {
        readonly Field owner;
        readonly Document doc;

        internal Hyperlink(Field field, Document doc)
        {
            owner = field;
            this.doc = doc;
        }

        public string Address => Regex.Match(owner.CodeText, "HYPERLINK\\s+\"([^\"]*)\"").Groups[1].Value;

        /// <summary>Removes the link and keeps its text.</summary>
        public void Delete()
        {
            doc.FieldList.Remove(owner);
        }

        /// <summary>Word would open the address; the stand-in says which one.</summary>
        public void Follow(object NewWindow = null, object AddHistory = null, object ExtraInfo = null, object Method = null, object HeaderInfo = null)
        {
            Console.WriteLine("hyperlink: " + Address);
        }
    }

    public class Variable
    {
        readonly Document doc;

        internal Variable(Document doc, string name, string value)
        {
            this.doc = doc;
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; set; }

        public void Delete()
        {
            doc.VariableList.Remove(this);
        }
    }

    public class Variables : IEnumerable<Variable>
    {
        readonly Document doc;

        internal Variables(Document doc) { this.doc = doc; }

        public int Count => doc.VariableList.Count;

        public Variable this[object Index]
        {
            get
            {
                var variable = Index is int i ? doc.VariableList.ElementAtOrDefault(i - 1)
                    : doc.VariableList.FirstOrDefault(v => v.Name == Convert.ToString(Index));
                return variable ?? throw new COMException("Объект был удален.", unchecked((int)0x800A16DE));
            }
        }

        public Variable Add(string Name, object Value = null)
        {
            if (doc.VariableList.Any(v => v.Name == Name))
                throw new COMException("Имя переменной уже существует.", unchecked((int)0x800A1009));
            var variable = new Variable(doc, Name, Convert.ToString(Value ?? ""));
            doc.VariableList.Add(variable);
            return variable;
        }

        public IEnumerator<Variable> GetEnumerator() => doc.VariableList.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Bookmark
    {
        readonly Document doc;
        internal readonly Range Anchor;

        internal Bookmark(Document doc, string name, int start, int end)
        {
            this.doc = doc;
            Name = name;
            Anchor = new Range(doc, start, end);
        }

        public string Name { get; }

        public Range Range => new Range(doc, Anchor.Start, Anchor.End);
    }

    public class Bookmarks : WordCollection<Bookmark>
    {
        internal Bookmarks(List<Bookmark> bookmarks) : base(bookmarks) { }
    }

    public class ContentControl
    {
        readonly Document doc;
        internal readonly Range Anchor;

        internal ContentControl(Document doc, WdContentControlType type, int start, int end)
        {
            this.doc = doc;
            Type = type;
            Anchor = new Range(doc, start, end);
        }

        public WdContentControlType Type { get; }

        public bool LockContentControl { get; set; }

        /// <summary>Removes the group control and keeps what it held.</summary>
        public void Ungroup()
        {
            if (Type != WdContentControlType.wdContentControlGroup)
                throw new COMException("Это не группа.", unchecked((int)0x800A17EC));
            doc.ControlList.Remove(this);
        }
    }

    public class ContentControls : WordCollection<ContentControl>
    {
        readonly Range owner;

        internal ContentControls(Range owner, List<ContentControl> controls) : base(controls) { this.owner = owner; }

        public ContentControl Add(object Type = null, object Range = null)
        {
            var target = Range as Range ?? owner;
            var control = new ContentControl(target.Doc, Type is WdContentControlType t ? t : WdContentControlType.wdContentControlRichText, target.Start, target.End);
            target.Doc.ControlList.Add(control);
            return control;
        }
    }

    public class Style
    {
        internal Style(string name, WdStyleType type, bool locked = false)
        {
            NameLocal = name;
            Type = type;
            Locked = locked;
        }

        public string NameLocal { get; }

        public WdStyleType Type { get; }

        public bool Locked { get; set; }

        // Written back to the document file: the styles the file named.
        internal bool FromFile;
    }

    public class Styles : IEnumerable<Style>
    {
        readonly List<Style> styles;

        internal Styles(List<Style> styles) { this.styles = styles; }

        public int Count => styles.Count;

        public IEnumerator<Style> GetEnumerator() => styles.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Replacement
    {
        public string Text { get; set; } = "";

        public void ClearFormatting() { }
    }

    /// <summary>Word's find and replace over a range; an empty range runs to the end of the document.</summary>
    public class Find
    {
        readonly Range range;

        internal Find(Range range) { this.range = range; }

        public string Text { get; set; } = "";

        public Replacement Replacement { get; } = new Replacement();

        public bool MatchWildcards { get; set; }

        public bool MatchCase { get; set; }

        public bool Forward { get; set; } = true;

        public WdFindWrap Wrap { get; set; }

        public void ClearFormatting() { }

        static bool Given(object value) => value != null && !(value is Missing);

        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null, object MatchWildcards = null,
            object MatchSoundsLike = null, object MatchAllWordForms = null, object Forward = null, object Wrap = null, object Format = null,
            object ReplaceWith = null, object Replace = null, object MatchKashida = null, object MatchDiacritics = null,
            object MatchAlefHamza = null, object MatchControl = null)
        {
            if (Given(FindText)) Text = Convert.ToString(FindText);
            if (Given(MatchCase)) this.MatchCase = (bool)MatchCase;
            if (Given(MatchWildcards)) this.MatchWildcards = (bool)MatchWildcards;
            if (Given(ReplaceWith)) Replacement.Text = Convert.ToString(ReplaceWith);
            var replace = Given(Replace) ? (WdReplace)Replace : WdReplace.wdReplaceNone;

            var doc = range.Doc;
            var regex = WordPattern.Compile(Text, this.MatchWildcards, this.MatchCase);
            int pos = range.Start;
            int limit = range.End > range.Start ? range.End : doc.Story.Length;
            bool found = false;
            while (pos <= limit)
            {
                var match = regex.Match(doc.Story.ToString(), pos, limit - pos);
                if (!match.Success) break;
                if (match.Value.IndexOf(Document.CellMark) >= 0)
                {
                    pos = match.Index + Math.Max(1, match.Length);
                    continue;
                }
                found = true;
                if (replace == WdReplace.wdReplaceNone)
                {
                    range.Move(match.Index, match.Index + match.Length);
                    return true;
                }
                string text = WordPattern.Expand(match, Replacement.Text, this.MatchWildcards);
                doc.Replace(match.Index, match.Index + match.Length, text);
                limit += text.Length - match.Length;
                pos = match.Index + text.Length + (match.Length == 0 ? 1 : 0);
                if (replace == WdReplace.wdReplaceOne) break;
            }
            return found;
        }
    }
}
