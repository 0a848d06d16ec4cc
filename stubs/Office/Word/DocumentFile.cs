// Stand-in for Word's file format: a small XML form of the stand-in's document model, read by Documents.Open and written by Document.Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    internal static class DocumentFile
    {
        internal static void Read(Document doc, string path)
        {
            var root = XDocument.Load(path, LoadOptions.PreserveWhitespace).Root;
            new FileReader(doc, Path.GetDirectoryName(path)).Read(root);
        }

        internal static void Write(Document doc, string path)
        {
            File.WriteAllText(path, new FileWriter(doc).Write(), new UTF8Encoding(false));
        }
    }

    class FileReader
    {
        readonly Document doc;
        readonly string baseDir;
        readonly List<Action> pending = new List<Action>();
        readonly Stack<Props> spans = new Stack<Props>();
        // Controls that span paragraphs: <ccstart/> opens one, the next <ccend/> closes the latest open.
        readonly Stack<(int start, Dictionary<string, string> attrs)> openControls = new Stack<(int, Dictionary<string, string>)>();
        int? selStart, selEnd;

        internal FileReader(Document doc, string baseDir)
        {
            this.doc = doc;
            this.baseDir = baseDir;
        }

        StringBuilder Story => doc.Story;

        static Dictionary<string, string> Attrs(XElement e) =>
            e.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);

        static Props ToProps(IEnumerable<KeyValuePair<string, string>> attrs)
        {
            Props props = null;
            foreach (var kv in attrs) props = Props.With(props, kv.Key, kv.Value);
            return props;
        }

        void Append(char c, Props props)
        {
            Story.Append(c);
            doc.Formats.Add(props);
        }

        internal void Read(XElement root)
        {
            Story.Clear();
            doc.Formats.Clear();
            bool lastWasTable = false;
            foreach (var e in root.Elements())
            {
                var a = Attrs(e);
                switch (e.Name.LocalName)
                {
                    case "variable":
                        doc.VariableList.Add(new Variable(doc, a["name"], a.TryGetValue("value", out var v) ? v : ""));
                        break;
                    case "style":
                        var type = a.TryGetValue("type", out var t) && t == "table" ? WdStyleType.wdStyleTypeTable : WdStyleType.wdStyleTypeParagraph;
                        doc.StyleList.RemoveAll(s => s.NameLocal == a["name"]);
                        doc.StyleList.Add(new Style(a["name"], type, a.TryGetValue("locked", out var l) && l == "true") { FromFile = true });
                        break;
                    case "customxml":
                        foreach (var part in e.Elements())
                            doc.PartList.Add(new CustomXMLPart(part.ToString(SaveOptions.DisableFormatting)));
                        break;
                    case "p":
                        Paragraph(e, '\r');
                        lastWasTable = false;
                        break;
                    case "table":
                        Table(e);
                        lastWasTable = true;
                        break;
                }
            }
            // Word always has a paragraph after a table and at the end of the story.
            if (Story.Length == 0 || lastWasTable) Append('\r', null);
            foreach (var action in pending) action();
            if (selStart.HasValue && doc.Selection.SelectedShape == null)
                doc.Selection.SelectRange(selStart.Value, selEnd ?? selStart.Value);
        }

        void Paragraph(XElement p, char mark)
        {
            Inline(p.Nodes());
            Append(mark, ToProps(Attrs(p)));
        }

        void Blocks(IEnumerable<XElement> blocks, bool inCell)
        {
            foreach (var e in blocks)
                if (e.Name.LocalName == "table") Table(e);
                else Paragraph(e, '\r');
        }

        void Table(XElement e)
        {
            int start = Story.Length;
            var rows = new List<(Dictionary<string, string> attrs, List<(Dictionary<string, string>, int)> cells, int mark)>();
            foreach (var tr in e.Elements("tr"))
            {
                var cells = new List<(Dictionary<string, string>, int)>();
                foreach (var td in tr.Elements("td"))
                {
                    var blocks = td.Elements().Where(x => x.Name.LocalName == "p" || x.Name.LocalName == "table").ToList();
                    if (blocks.Count == 0)
                    {
                        Inline(td.Nodes());
                        Append(Document.CellMark, null);
                    }
                    else
                    {
                        Blocks(blocks, true);
                        // The cell's last paragraph ends with the end-of-cell mark.
                        if (blocks.Last().Name.LocalName == "p") Story[Story.Length - 1] = Document.CellMark;
                        else Append(Document.CellMark, null);
                    }
                    cells.Add((Attrs(td), Story.Length - 1));
                }
                Append(Document.CellMark, null);
                rows.Add((Attrs(tr), cells, Story.Length - 1));
            }
            var tableAttrs = Attrs(e);
            pending.Add(() =>
            {
                var table = new Table(doc, start);
                foreach (var kv in tableAttrs) table.Set(kv.Key, kv.Value);
                foreach (var (attrs, cells, mark) in rows)
                {
                    var row = new Row(table) { Mark = new Range(doc, mark, mark + 1) };
                    foreach (var kv in attrs) row.Set(kv.Key, kv.Value);
                    foreach (var (cellAttrs, cellMark) in cells)
                    {
                        var cell = new Cell(row) { Mark = new Range(doc, cellMark, cellMark + 1) };
                        foreach (var kv in cellAttrs) cell.Set(kv.Key, kv.Value);
                        row.CellList.Add(cell);
                    }
                    table.RowList.Add(row);
                }
                doc.TableList.Add(table);
            });
        }

        void Inline(IEnumerable<XNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (node is XText text)
                {
                    foreach (char c in text.Value) Append(c, spans.Count > 0 ? spans.Peek() : null);
                    continue;
                }
                if (!(node is XElement e)) continue;
                var a = Attrs(e);
                int start = Story.Length;
                switch (e.Name.LocalName)
                {
                    case "span":
                        var outer = spans.Count > 0 ? spans.Peek() : null;
                        spans.Push(ToProps((outer?.Items ?? Enumerable.Empty<KeyValuePair<string, string>>()).Concat(a)));
                        Inline(e.Nodes());
                        spans.Pop();
                        break;
                    case "sel":
                        selStart = start;
                        Inline(e.Nodes());
                        if (e.Nodes().Any()) selEnd = Story.Length;
                        break;
                    case "selend":
                        selEnd = start;
                        break;
                    case "field":
                    case "link":
                        Inline(e.Nodes());
                        int end = Story.Length;
                        string code = e.Name.LocalName == "link" ? " HYPERLINK \"" + a["address"] + "\" " : a["code"];
                        var fieldType = e.Name.LocalName == "link" ? WdFieldType.wdFieldHyperlink
                            : code.Contains("DOCVARIABLE") ? WdFieldType.wdFieldDocVariable
                            : code.Contains("HYPERLINK") ? WdFieldType.wdFieldHyperlink : WdFieldType.wdFieldEmpty;
                        pending.Add(() => doc.FieldList.Add(new Field(doc, fieldType, code, start, end)));
                        break;
                    case "bookmark":
                        Inline(e.Nodes());
                        int bookmarkEnd = Story.Length;
                        pending.Add(() => doc.BookmarkList.Add(new Bookmark(doc, a["name"], start, bookmarkEnd)));
                        break;
                    case "cc":
                        Inline(e.Nodes());
                        Control(a, start, Story.Length);
                        break;
                    case "ccstart":
                        openControls.Push((start, a));
                        break;
                    case "ccend":
                        var open = openControls.Pop();
                        Control(open.attrs, open.start, start);
                        break;
                    case "pic":
                    case "chart":
                        if (e.Name.LocalName == "chart") a["chart"] = "true";
                        Append(Document.InlineChar, spans.Count > 0 ? spans.Peek() : null);
                        pending.Add(() => doc.InlineList.Add(new InlineShape(doc, start, new Picture(a, baseDir))));
                        break;
                    case "shape":
                        bool selected = a.Remove("selected");
                        var shape = new Shape(doc, start, new Picture(a, baseDir));
                        pending.Add(() =>
                        {
                            shape.Anchor.Move(start, start);
                            doc.ShapeList.Add(shape);
                            if (selected) doc.Selection.SelectShape(shape);
                        });
                        break;
                    case "break":
                        Append(Document.BreakChar, Props.With(spans.Count > 0 ? spans.Peek() : null, "break", a.TryGetValue("type", out var bt) ? bt : "wdPageBreak"));
                        break;
                    case "br":
                        Append('\v', spans.Count > 0 ? spans.Peek() : null);
                        break;
                }
            }
        }

        void Control(Dictionary<string, string> a, int start, int end)
        {
            var ccType = a.TryGetValue("type", out var ct) ? (WdContentControlType)Enum.Parse(typeof(WdContentControlType), ct) : WdContentControlType.wdContentControlGroup;
            bool locked = a.TryGetValue("locked", out var lk) && lk == "true";
            pending.Add(() => doc.ControlList.Add(new ContentControl(doc, ccType, start, end) { LockContentControl = locked }));
        }
    }

    class FileWriter
    {
        readonly Document doc;
        readonly StringBuilder sb = new StringBuilder();

        internal FileWriter(Document doc) { this.doc = doc; }

        static string Escape(string s) =>
            s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");

        static string AttrText(IEnumerable<KeyValuePair<string, string>> attrs) =>
            string.Concat(attrs.Select(kv => " " + kv.Key + "=\"" + Escape(kv.Value) + "\""));

        internal string Write()
        {
            sb.Append("<document>\n");
            foreach (var v in doc.VariableList)
                sb.Append("  <variable name=\"").Append(Escape(v.Name)).Append("\" value=\"").Append(Escape(v.Value)).Append("\"/>\n");
            foreach (var s in doc.StyleList.Where(s => s.FromFile))
                sb.Append("  <style name=\"").Append(Escape(s.NameLocal)).Append("\" type=\"")
                    .Append(s.Type == WdStyleType.wdStyleTypeTable ? "table" : "paragraph").Append('"')
                    .Append(s.Locked ? " locked=\"true\"" : "").Append("/>\n");
            if (doc.PartList.Count > 0)
                sb.Append("  <customxml>").Append(string.Concat(doc.PartList.Select(p => p.XML))).Append("</customxml>\n");
            Blocks(0, doc.Story.Length, "\n  ");
            sb.Append("\n</document>\n");
            return sb.ToString();
        }

        // Paragraphs and tables of [start, end); the last paragraph's mark is the character before end.
        void Blocks(int start, int end, string separator)
        {
            int i = start;
            bool first = true;
            while (i < end)
            {
                var table = doc.TableList.Where(t => t.TStart == i && t.TEnd <= end).OrderByDescending(t => t.TEnd).FirstOrDefault();
                if (!first || separator.Length > 0) sb.Append(first && separator.Length > 0 ? separator.Substring(1) : separator);
                first = false;
                if (table != null)
                {
                    Table(table);
                    i = table.TEnd;
                    continue;
                }
                int mark = doc.ParagraphEnd(i);
                if (mark >= end) mark = end - 1;
                bool lastAfterTable = mark == doc.Story.Length - 1 && mark == i && i > 0 && doc.Story[i - 1] == Document.CellMark
                    && doc.Formats[mark] == null && !HasObjects(i, mark);
                if (lastAfterTable)
                {
                    // Word's paragraph after a final table is implied by the file.
                    sb.Length -= separator.Length;
                    break;
                }
                var props = doc.Formats[mark]?.Items.Where(kv => Props.ParagraphKeys.Contains(kv.Key));
                sb.Append("<p").Append(AttrText(props ?? Enumerable.Empty<KeyValuePair<string, string>>()));
                if (mark == i && !HasObjects(i, mark)) sb.Append("/>");
                else
                {
                    sb.Append('>');
                    Inline(i, mark);
                    sb.Append("</p>");
                }
                i = mark + 1;
            }
        }

        bool HasObjects(int start, int end)
        {
            var sel = doc.Selection;
            return (sel.Start >= start && sel.Start <= end && sel.SelectedShape == null) || doc.ShapeList.Any(s => s.Anchor.Start >= start && s.Anchor.Start <= end)
                || doc.FieldList.Any(f => f.ResultRange.Start >= start && f.ResultRange.Start <= end)
                || doc.BookmarkList.Any(b => b.Anchor.Start >= start && b.Anchor.Start <= end)
                || doc.ControlList.Any(c => (c.Anchor.Start >= start && c.Anchor.Start <= end) || (c.Anchor.End >= start && c.Anchor.End <= end));
        }

        void Table(Table table)
        {
            sb.Append("<table").Append(AttrText(table.Attrs)).Append('>');
            foreach (var row in table.RowList)
            {
                sb.Append("<tr").Append(AttrText(row.Attrs)).Append('>');
                foreach (var cell in row.CellList)
                {
                    sb.Append("<td").Append(AttrText(cell.Attrs)).Append('>');
                    int begin = cell.Begin, mark = cell.Mark.Start;
                    bool blocks = doc.Text(begin, mark).Contains('\r') || doc.TableList.Any(t => t.TStart >= begin && t.TEnd <= mark)
                        || (doc.Formats[mark]?.Items.Any(kv => Props.ParagraphKeys.Contains(kv.Key)) ?? false);
                    if (blocks) Blocks(begin, mark + 1, "");
                    else Inline(begin, mark);
                    sb.Append("</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
        }

        class Container
        {
            internal int Start, End;
            internal string Open, Close;
        }

        void Inline(int start, int end)
        {
            var sel = doc.Selection;
            var containers = new List<Container>();
            foreach (var f in doc.FieldList.Where(f => f.ResultRange.Start >= start && f.ResultRange.End <= end))
                containers.Add(new Container
                {
                    Start = f.ResultRange.Start, End = f.ResultRange.End,
                    Open = f.Link != null ? "<link address=\"" + Escape(f.Link.Address) + "\">" : "<field code=\"" + Escape(f.CodeText) + "\">",
                    Close = f.Link != null ? "</link>" : "</field>",
                });
            foreach (var b in doc.BookmarkList.Where(b => b.Anchor.Start >= start && b.Anchor.End <= end))
                containers.Add(new Container { Start = b.Anchor.Start, End = b.Anchor.End, Open = "<bookmark name=\"" + Escape(b.Name) + "\">", Close = "</bookmark>" });
            string ControlAttrs(ContentControl c) =>
                (c.Type != WdContentControlType.wdContentControlGroup ? " type=\"" + c.Type + "\"" : "") + (c.LockContentControl ? " locked=\"true\"" : "");
            foreach (var c in doc.ControlList.Where(c => c.Anchor.Start >= start && c.Anchor.End <= end))
                containers.Add(new Container { Start = c.Anchor.Start, End = c.Anchor.End, Open = "<cc" + ControlAttrs(c) + ">", Close = "</cc>" });
            var points = new List<(int at, string text)>();
            // A control that spans paragraphs is a pair of marks, the outer one opened first and closed last.
            var crossing = doc.ControlList.Where(c => c.Anchor.Start < start || c.Anchor.End > end)
                .OrderBy(c => c.Anchor.Start).ThenByDescending(c => c.Anchor.End).ToList();
            foreach (var c in Enumerable.Reverse(crossing).Where(c => c.Anchor.End >= start && c.Anchor.End <= end))
                points.Add((c.Anchor.End, "<ccend/>"));
            foreach (var c in crossing.Where(c => c.Anchor.Start >= start && c.Anchor.Start <= end))
                points.Add((c.Anchor.Start, "<ccstart" + ControlAttrs(c) + "/>"));
            if (sel.SelectedShape == null)
            {
                bool startHere = sel.Start >= start && sel.Start <= end, endHere = sel.End >= start && sel.End <= end;
                if (startHere && endHere && sel.End > sel.Start) containers.Add(new Container { Start = sel.Start, End = sel.End, Open = "<sel>", Close = "</sel>" });
                else if (startHere) points.Add((sel.Start, "<sel/>"));
                if (endHere && !startHere) points.Add((sel.End, "<selend/>"));
            }
            foreach (var shape in doc.ShapeList.Where(s => s.Anchor.Start >= start && s.Anchor.Start <= end))
                points.Add((shape.Anchor.Start, "<shape" + AttrText(shape.Picture.Attrs) + (sel.SelectedShape == shape ? " selected=\"true\"" : "") + "/>"));

            var open = new Stack<Container>();
            Props span = null;
            void CloseSpan()
            {
                if (span != null) sb.Append("</span>");
                span = null;
            }
            var ordered = containers.OrderBy(c => c.Start).ThenByDescending(c => c.End).ToList();
            for (int i = start; ; i++)
            {
                while (open.Count > 0 && open.Peek().End == i)
                {
                    CloseSpan();
                    sb.Append(open.Pop().Close);
                }
                foreach (var point in points.Where(p => p.at == i))
                {
                    CloseSpan();
                    sb.Append(point.text);
                }
                foreach (var c in ordered.Where(c => c.Start == i))
                {
                    CloseSpan();
                    sb.Append(c.Open);
                    if (c.End == i) sb.Append(c.Close); else open.Push(c);
                }
                if (i >= end) break;
                char ch = doc.Story[i];
                var props = doc.Formats[i]?.Without(Props.ParagraphKeys)?.Without(BreakKey);
                if (!(span == null && props == null) && !(span != null && span.SameAs(props)))
                {
                    CloseSpan();
                    if (props != null) sb.Append("<span").Append(AttrText(props.Items)).Append('>');
                    span = props;
                }
                if (ch == Document.InlineChar)
                {
                    var shape = doc.InlineList.FirstOrDefault(s => s.Anchor.Start == i);
                    var attrs = shape?.Picture.Attrs.Where(kv => kv.Key != "chart") ?? Enumerable.Empty<KeyValuePair<string, string>>();
                    sb.Append(shape != null && shape.Picture.IsChart ? "<chart" : "<pic").Append(AttrText(attrs)).Append("/>");
                }
                else if (ch == Document.BreakChar) sb.Append("<break type=\"").Append(doc.Formats[i]?.Get("break") ?? "wdPageBreak").Append("\"/>");
                else if (ch == '\v') sb.Append("<br/>");
                else sb.Append(ch == '&' ? "&amp;" : ch == '<' ? "&lt;" : ch == '>' ? "&gt;" : ch.ToString());
            }
            CloseSpan();
        }

        static readonly HashSet<string> BreakKey = new HashSet<string> { "break" };
    }
}
