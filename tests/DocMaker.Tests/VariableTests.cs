/*
 * Exercises the add-in's document-variable features: the variables manager, text variables,
 * variables and tables linked to workbooks, the sources form and the hyperlinks form. A variable
 * is checked in two places together. One is Word's document variables, which DOCVARIABLE fields
 * display. The other is the single custom XML part of <Variable> entries with Name, Value and
 * Source, where a Source path links the variable to a workbook. Helpers find WinForms controls by
 * name and drive them as a user would: typing text, clicking buttons and menu items, and selecting
 * grid rows. Workbooks are written with ClosedXML, so each test knows the values the add-in should
 * read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using DocMaker.Panels;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Tests
{
    public class VariableTests
    {
        /// <summary>
        /// Searches all descendants. Single throws unless exactly one control carries the name.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Uses a descendant named menuStripFrame if there is one, otherwise the parent's own
        /// MenuStrip children. It takes the first of these and clicks the item with the name at any
        /// depth of its submenus.
        /// </summary>
        static void Menu(Control parent, string name) =>
            Items(parent.Controls.Find("menuStripFrame", true).Concat(parent.Controls.OfType<MenuStrip>()).Cast<MenuStrip>().First().Items)
                .Single(i => i.Name == name).PerformClick();

        /// <summary>
        /// Flattens the menu depth-first, placing each item before its drop-down items.
        /// </summary>
        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : new ToolStripItem[0]));

        static T Panel<T>(AddIn addIn) where T : PanelWord => (T)addIn.ThisAddIn.GetPanel(typeof(T));

        static void Fill(Control panel, string name, string value) => Find<TextBox>(panel, name).Text = value;

        static void Press(Control panel, string name) => Find<Button>(panel, name).PerformClick();

        /// <summary>
        /// Word ends every cell's text with \r\a, which is trimmed. A DOCVARIABLE field showing " "
        /// leaves its space, as in "Товар ".
        /// </summary>
        static string[] Texts(Word.Table table) =>
            table.Rows.Select(r => string.Join("|", r.Cells.Select(c => c.Range.Text.TrimEnd('\r', '\a')))).ToArray();

        /// <summary>
        /// Expects exactly one custom XML part and returns its raw XML.
        /// </summary>
        static string Stored(AddIn addIn) => addIn.Document.CustomXMLParts.Single().XML;

        static DataGridView Grid(Control parent) => parent.Controls.Find("gridVariables", true).Cast<DataGridView>().Single();

        /// <summary>
        /// Joins the grid's cell values with "|". A null value adds nothing between its separators.
        /// </summary>
        static string[] Rows(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

        /// <summary>
        /// A double click on the first column's header: Windows raises CellDoubleClick with row -1, Mono's OnCellDoubleClick reads
        /// that row first and throws, so the grid's handlers are called directly.
        /// </summary>
        static void DoubleClickHeader(DataGridView grid)
        {
            // Events is Component's protected handler list. The key under which DataGridView
            // stores its double-click handler is a private static field.
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            var handler = (DataGridViewCellEventHandler)events[typeof(DataGridView).GetField("CellDoubleClickEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)];
            // Column 0 with row -1 is what Windows passes for the header cell.
            handler(grid, new DataGridViewCellEventArgs(0, -1));
        }

        /// <summary>Selects the grid rows whose first cell is one of the names.</summary>
        static void Pick(DataGridView grid, params string[] names)
        {
            // Clearing first keeps rows picked by an earlier call from staying selected.
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
                row.Selected = names.Contains(row.Cells[0].Value?.ToString());
        }

        /// <summary>
        /// "Город" and "Год" exist both as Word variables and in the XML. "Выручка" is only in the
        /// XML and has a source path, so the manager lists it as a workbook variable.
        /// </summary>
        const string Stock = "<variable name=\"Город\" value=\"Москва\"/><variable name=\"Год\" value=\"2026\"/>"
            + "<customxml><Variables>"
            + "<Variable><Name>Город</Name><Value>Москва</Value><Source></Source></Variable>"
            + "<Variable><Name>Год</Name><Value>2026</Value><Source></Source></Variable>"
            + "<Variable><Name>Выручка</Name><Value>10</Value><Source>/нет/книга.xlsx</Source></Variable>"
            + "</Variables></customxml>";

        [Fact]
        public void ManagerListsFiltersInsertsChangesAndDeletes()
        {
            using (var addIn = new AddIn(Stock + "<p>Отчет за <sel/> год</p>"))
            {
                addIn.Click("btnVariablesManager");
                var panel = Panel<PanelVariablesManager>(addIn);
                var grid = Grid(panel);
                // Each row reads name|kind|value, where the kind is doc or xls.
                Assert.Equal(new[] { "Город|doc|Москва", "Год|doc|2026", "Выручка|xls|10" }, Rows(grid));
                Fill(panel, "txtFilter", "ГО");
                // "ГО" matches both "Город" and "Год", so the case of the filter does not matter.
                // The rows are sorted before comparing because their order is not asserted.
                Assert.Equal(new[] { "Год|doc|2026", "Город|doc|Москва" }, Rows(grid).OrderBy(r => r).ToArray());
                Fill(panel, "txtFilter", "нет");
                DoubleClickHeader(grid);
                // A double click on the header row inserts nothing. The text keeps the two spaces
                // around the cursor.
                Assert.Equal("Отчет за  год\r", addIn.Text);
                Fill(panel, "txtFilter", "");

                Pick(grid, "Год");
                // The picked variable is inserted at the cursor and shows its value, 2026.
                Press(panel, "btnInsert");
                Assert.Equal("Отчет за 2026 год\r", addIn.Text);

                Menu(panel, "tsmiChange");
                var text = Panel<PanelTextVariable>(addIn);
                // The change command opens the text-variable panel filled with the picked
                // variable's name and value.
                Assert.True(text.VisiblePanel);
                Assert.Equal("Год", Find<TextBox>(text, "txtName").Text);
                Assert.Equal("2026", Find<TextBox>(text, "txtValue").Text);
                Fill(text, "txtValue", "2027");
                Press(text, "btnSave");
                // Saving the new value updates both the inserted field in the document and the
                // manager's row.
                Assert.Equal("Отчет за 2027 год\r", addIn.Text);
                Assert.Contains("Год|doc|2027", Rows(grid));

                Fill(panel, "txtFilter", "");
                Pick(grid, "Город");
                // Answering No to the delete question keeps all three rows.
                Modal.Answer(() => Menu(panel, "tsmiDelete"), Modal.Press("No"));
                Assert.Equal(3, grid.Rows.Count);
                Modal.Answer(() => Menu(panel, "tsmiDelete"), Modal.Press("Yes"));
                Assert.Equal(new[] { "Год|doc|2027", "Выручка|xls|10" }, Rows(grid));
                // After Yes, "Город" is gone from the grid, from the XML part and from Word's
                // variables.
                Assert.DoesNotContain("Город", Stored(addIn));
                Assert.DoesNotContain(addIn.Document.Variables, v => v.Name == "Город");
            }
        }

        [Fact]
        public void ManagerExportsBesideTheSavedDocumentAndImportsMergingByName()
        {
            using (var addIn = new AddIn(Stock + "<p><field code=\" DOCVARIABLE Год \\* MERGEFORMAT \">2026</field><sel/></p>"))
            {
                addIn.Click("btnVariablesManager");
                var panel = Panel<PanelVariablesManager>(addIn);
                // Explorer is started by its bare name: dotnet test runs in the output folder, where its stand-in is.
                var messages = new List<string>();
                // Any dialog that opens during export is recorded and closed. An empty list means
                // the export raised no message.
                Modal.Answer(() => Menu(panel, "tsmiExport"), form => { messages.Add(form.Text); form.Close(); });
                Assert.Empty(messages);
                // The export file sits in the document's folder. Each variable becomes a variable
                // element whose attributes are name, kind, value and source in that order.
                Assert.Equal(new[] { "Город|doc|Москва|", "Год|doc|2026|", "Выручка|xls|10|/нет/книга.xlsx" },
                    System.Xml.Linq.XElement.Load(Path.Combine(addIn.Folder, "doc_variables.xml")).Elements("variable")
                        .Select(v => string.Join("|", v.Attributes().Select(x => x.Value))));

                string import = Path.Combine(addIn.Folder, "import.xml");
                // The import file changes "Год" and adds "Отдел". It does not mention "Город" or
                // "Выручка".
                File.WriteAllText(import, "<variables><variable name=\"Год\" value=\"2030\" source=\"\"/>"
                    + "<variable name=\"Отдел\" value=\"Продажи\" source=\"\"/></variables>");
                Modal.Answer(() => Menu(panel, "tsmiImport"), Modal.OpenFile(import));
                // Matching is by name: "Год" takes the new value in place, "Отдел" is appended,
                // and the rest are unchanged.
                Assert.Equal(new[] { "Город|doc|Москва", "Год|doc|2030", "Выручка|xls|10", "Отдел|doc|Продажи" }, Rows(Grid(panel)));
                // The import reaches Word's variables and the fields that show them.
                Assert.Equal(new[] { "Город=Москва", "Год=2030", "Отдел=Продажи" }, addIn.Document.Variables.Select(v => v.Name + "=" + v.Value));
                // The document's only text is the DOCVARIABLE field, which now shows 2030.
                Assert.Equal("2030\r", addIn.Text);

                // A document never saved has no folder to export to.
                addIn.Application.Documents.Add();
                addIn.Click("btnVariablesManager");
                // The new document becomes active, so the reopened manager works on a document
                // with no saved path.
                Modal.Answer(() => Menu(Panel<PanelVariablesManager>(addIn), "tsmiExport"), form => { messages.Add(form.Text); form.Close(); });
                // The recorded text is the dialog's caption.
                Assert.Equal(new[] { "Сохраните файл" }, messages);
            }
        }

        [Fact]
        public void BookmarksBecomeVariables()
        {
            using (var addIn = new AddIn("<p>Дата: <bookmark name=\"Дата\">01.02.2026</bookmark>, место: <bookmark name=\"Место\"/><sel/></p>"))
            {
                var messages = new List<string>();
                // Modal.Note records each message box's text and answers it with OK.
                Modal.Answer(() => addIn.Click("btnBookmarksToVariables"), Modal.Note(messages, "OK"));
                // One variable is created for each of the two bookmarks.
                Assert.Equal(new[] { "Создано переменных: 2" }, messages);
                // An empty bookmark gives a one-space value, which a DOCVARIABLE field can show.
                Assert.Equal("<Variables><Variable><Name>Дата</Name><Value>01.02.2026</Value><Source></Source></Variable>"
                    + "<Variable><Name>Место</Name><Value> </Value><Source></Source></Variable></Variables>", Stored(addIn));
                // The one-space value from the empty bookmark reaches Word's variables as well.
                Assert.Equal(new[] { "Дата=01.02.2026", "Место= " }, addIn.Document.Variables.Select(v => v.Name + "=" + v.Value));
            }
        }

        /// <summary>
        /// A workbook: on "Итоги" the one-cell names Rate (shown as a percentage) and City, the two-cell name Block and a
        /// name that is a constant; on "Продажи" the Excel table Sales.
        /// </summary>
        static string Book(string path, double rate, string city, params string[] sales)
        {
            // Sheet "Итоги": A1 holds a label, B1 the rate and B2 the city. "Block" spans A1:B2,
            // and "Const" refers to no cell.
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Итоги");
                sheet.Cell("A1").Value = "Ставка";
                sheet.Cell("B1").Value = rate;
                // The 0% format makes 0.25 display as "25%". Tests expect this displayed text, not
                // the stored number.
                sheet.Cell("B1").Style.NumberFormat.Format = "0%";
                sheet.Cell("B2").Value = city;
                book.DefinedNames.Add("Rate", "Итоги!$B$1");
                book.DefinedNames.Add("City", "Итоги!$B$2");
                book.DefinedNames.Add("Block", "Итоги!$A$1:$B$2");
                book.DefinedNames.Add("Const", "=42");
                var table = book.AddWorksheet("Продажи");
                // Each sales string is one row with cells split on "|". The first string is the
                // header row of the Excel table.
                for (int i = 0; i < sales.Length; i++)
                {
                    var cells = sales[i].Split('|');
                    for (int j = 0; j < cells.Length; j++) table.Cell(i + 1, j + 1).Value = cells[j];
                }
                // The table is as wide as the first row. Calling Book again with the same path
                // overwrites the workbook, which tests use to change its data.
                table.Range(1, 1, sales.Length, sales[0].Split('|').Length).CreateTable("Sales");
                book.SaveAs(path);
            }
            return path;
        }

        [Fact]
        public void VariablesFromExcelListsOneCellNamesAndInsertsALinkedVariable()
        {
            using (var addIn = new AddIn("<p>Ставка <sel/></p>"))
            {
                string book = Book(Path.Combine(addIn.Folder, "Отчет.xlsx"), 0.25, "Москва", "Товар|Сумма", "Чай|10");
                Modal.Answer(() => addIn.Click("btnVariablesFromExcel"), Modal.OpenFile(book));
                var panel = Panel<PanelVariablesFromExcel>(addIn);
                // Only one-cell names are listed, as name|displayed value|sheet. "Block" spans two
                // cells and "Const" has no cell, so neither appears.
                Assert.Equal(new[] { "City|Москва|Итоги", "Rate|25%|Итоги" }, Rows(Grid(panel)));
                Pick(Grid(panel), "Rate");
                Press(panel, "btnInsert");
                Assert.Equal("Ставка 25%\r", addIn.Text);
                // The inserted variable keeps the workbook's full path as its Source.
                Assert.Equal("<Variables><Variable><Name>Rate</Name><Value>25%</Value><Source>" + book + "</Source></Variable></Variables>", Stored(addIn));
                Assert.Equal("25%", addIn.Document.Variables["Rate"].Value);
            }
        }

        [Fact]
        public void TablesFromExcelListsRangesAndTablesAndInsertsALinkedTable()
        {
            using (var addIn = new AddIn("<p>Продажи:</p><p><sel/></p>"))
            {
                string book = Book(Path.Combine(addIn.Folder, "Отчет.xlsx"), 0.25, "Москва", "Товар|Сумма", "Чай|10");
                Modal.Answer(() => addIn.Click("btnTablesFromExcel"), Modal.OpenFile(book));
                var panel = Panel<PanelVariablesFromExcelTables>(addIn);
                // The tables panel lists multi-cell names as ranges and Excel tables as tables,
                // each with its sheet.
                Assert.Equal(new[] { "Block|Диапазон|Итоги", "Sales|Таблица|Продажи" }, Rows(Grid(panel)));
                Fill(panel, "txtFilter", "SAL");
                Assert.Equal(new[] { "Sales|Таблица|Продажи" }, Rows(Grid(panel)));
                Fill(panel, "txtFilter", "нет");
                // With a filter that matches no row, a double click on the header inserts no
                // table.
                DoubleClickHeader(Grid(panel));
                Assert.Empty(addIn.Document.Tables);
                Fill(panel, "txtFilter", "SAL");
                Pick(Grid(panel), "Sales");
                Press(panel, "btnInsert");
                var table = addIn.Document.Tables[1];
                // The first cell holds the field that shows " ", hence "Товар " with its trailing
                // space.
                Assert.Equal(new[] { "Товар |Сумма", "Чай|10" }, Texts(table));
                Assert.Equal(" DOCVARIABLE Sales \\* MERGEFORMAT ", table.Cell(1, 1).Range.Fields[1].Code.Text);
                // A table variable is stored with the one-space value and the workbook as its
                // source.
                Assert.Equal("<Variables><Variable><Name>Sales</Name><Value> </Value><Source>" + book + "</Source></Variable></Variables>", Stored(addIn));
            }
        }

        /// <summary>Runs body with a folder of its own for workbooks that the document names before it is opened.</summary>
        static void InFolder(Action<string> body)
        {
            // A fresh GUID-named folder keeps tests from sharing workbooks. It is deleted with its
            // contents even when the body throws.
            string folder = Path.Combine(Path.GetTempPath(), "docmaker-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try { body(folder); }
            finally { Directory.Delete(folder, true); }
        }

        static string Linked(string name, string value, string source) =>
            "<Variable><Name>" + name + "</Name><Value>" + value + "</Value><Source>" + source + "</Source></Variable>";

        static string Field(string name, string result) => "<field code=\" DOCVARIABLE " + name + " \\* MERGEFORMAT \">" + result + "</field>";

        [Fact]
        public void UpdateSourcesTakesTheWorkbooksNewData() => InFolder(folder =>
        {
            string book = Book(Path.Combine(folder, "Отчет.xlsx"), 0.25, "Москва", "Товар|Сумма", "Чай|10");
            // "Gone" points to a workbook that does not exist. Its field must keep showing "было".
            using (var addIn = new AddIn("<variable name=\"Rate\" value=\"25%\"/><variable name=\"Sales\" value=\" \"/>"
                + "<variable name=\"Block\" value=\" \"/><variable name=\"Gone\" value=\"было\"/><customxml><Variables>"
                + Linked("Rate", "25%", book) + Linked("Sales", " ", book) + Linked("Block", " ", book) + Linked("Gone", "было", Path.Combine(folder, "нет.xlsx"))
                + "</Variables></customxml><p>Ставка " + Field("Rate", "25%") + ", прежнее " + Field("Gone", "было") + "</p>"
                + "<table style=\"Сетка таблицы\"><tr><td>Товар" + Field("Sales", " ") + "</td><td>Сумма</td></tr><tr><td>Чай</td><td>10</td></tr></table>"
                + "<p>Блок</p><table><tr><td>x" + Field("Block", " ") + "</td></tr></table><p><sel/></p>"))
            {
                // The workbook is rewritten with new data before the update reads it.
                Book(book, 0.3, "Казань", "Товар|Сумма", "Кофе|20");
                addIn.Click("btnUpdateSources");
                // The rate field shows 30% and the field of the missing source is unchanged.
                Assert.StartsWith("Ставка 30%, прежнее было\r", addIn.Text);
                Assert.Equal("30%", addIn.Document.Variables["Rate"].Value);
                Assert.Contains(Linked("Rate", "30%", book), Stored(addIn));
                // The table of the same size keeps its place and style; the other is rebuilt at its place.
                var sales = addIn.Document.Tables[1];
                Assert.Equal("Сетка таблицы", sales.Style);
                // Sales was 2×2 before and after, so its table stays in place with its "Сетка
                // таблицы" style.
                Assert.Equal(new[] { "Товар |Сумма", "Кофе|20" }, Texts(sales));
                Assert.Equal(" DOCVARIABLE Sales \\* MERGEFORMAT ", sales.Cell(1, 1).Range.Fields[1].Code.Text);
                var block = addIn.Document.Tables[2];
                // Block was a one-cell table and is now 2×2, so it is rebuilt. The field sits in
                // its first cell and A2 is empty, giving "|Казань".
                Assert.Equal(new[] { "Ставка |30%", "|Казань" }, Texts(block));
                Assert.Equal(" DOCVARIABLE Block \\* MERGEFORMAT ", block.Cell(1, 1).Range.Fields[1].Code.Text);
                // The rebuilt table still follows the "Блок" paragraph directly.
                Assert.Contains("<p>Блок</p>\n  <table", addIn.Saved());
            }
            using (var addIn = new AddIn("<variable name=\"Год\" value=\"2026\"/><p>Год " + Field("Год", "2026") + "</p>"))
            {
                var messages = new List<string>();
                Modal.Answer(() => addIn.Click("btnUpdateSources"), Modal.Note(messages, "OK"));
                // With no variable that has a source, the update only reports that there is
                // nothing to refresh.
                Assert.Equal(new[] { "В документе отсутствуют ссылки на источники" }, messages);
            }
        });

        [Fact]
        public void SourcesUpdateChangeBreakAndDelete() => InFolder(folder =>
        {
            string book = Book(Path.Combine(folder, "Отчет.xlsx"), 0.25, "Москва", "Товар|Сумма");
            string other = Book(Path.Combine(folder, "Другой.xlsx"), 0.5, "Омск", "Товар|Сумма");
            string gone = Path.Combine(folder, "нет.xlsx");
            using (var addIn = new AddIn("<variable name=\"Rate\" value=\"25%\"/><variable name=\"City\" value=\"Москва\"/>"
                + "<variable name=\"Old\" value=\"было\"/><customxml><Variables>"
                + Linked("Rate", "25%", book) + Linked("City", "Москва", book) + Linked("Old", "было", gone)
                + "</Variables></customxml><p>" + Field("Rate", "25%") + " " + Field("City", "Москва") + " " + Field("Old", "было") + "<sel/></p>"))
            {
                Book(book, 0.3, "Казань", "Товар|Сумма");
                addIn.Click("btnSources");
                var form = Application.OpenForms.OfType<DocMaker.Forms.FormSources>().Last();
                var grid = form.Controls.Find("gridSources", true).Cast<DataGridView>().Single();
                // Rows are distinct source paths. "Rate" and "City" share one workbook, so there
                // are two rows, not three.
                Assert.Equal(new[] { book, gone }, Rows(grid));

                Pick(grid, book);
                // Updating one source refreshes every variable linked to it, both the fields and
                // the XML.
                Menu(form, "menuItemUpdate");
                Assert.Equal("30% Казань было\r", addIn.Text);
                Assert.Contains(Linked("City", "Казань", book), Stored(addIn));

                var messages = new List<string>();
                Pick(grid, gone);
                Modal.Answer(() => Menu(form, "menuItemUpdate"), Modal.Note(messages, "OK"));
                // A missing file is reported with its path, and nothing is changed.
                Assert.Equal(new[] { "Не найден файл " + gone }, messages);
                Modal.Answer(() => Menu(form, "menuItemChange"), Modal.OpenFile(other));
                Assert.Equal(new[] { book, other }, Rows(grid));
                // Changing the source repoints "Old" at the other workbook without reading a new
                // value from it.
                Assert.Contains(Linked("Old", "было", other), Stored(addIn));

                Pick(grid, book);
                Menu(form, "menuItemBreak");
                Assert.Equal(new[] { other }, Rows(grid));
                // Breaking the link clears Source for both variables of that workbook and keeps
                // their last values.
                Assert.Contains(Linked("Rate", "30%", "") + Linked("City", "Казань", ""), Stored(addIn));

                Pick(grid, other);
                Modal.Answer(() => Menu(form, "menuItemDelete"), Modal.Press("Yes"));
                Assert.Empty(Rows(grid));
                Assert.DoesNotContain("Old", Stored(addIn));
                // Deleting the source removes "Old" entirely. Its field then shows Word's error
                // text for an undefined document variable.
                Assert.Equal("30% Казань Ошибка! Переменная документа не задана.\r", addIn.Text);
                form.Close();
            }
        });

        [Fact]
        public void HyperlinksAreListedSelectedFollowedAndRemoved()
        {
            using (var addIn = new AddIn("<p>См. <link address=\"https://example.org\">пример</link> и <link address=\"https://example.org/b\">второй</link>.<sel/></p>"))
            {
                addIn.Click("btnHyperlinks");
                var form = Application.OpenForms.OfType<DocMaker.Forms.FormHyperlink>().Last();
                var grid = Grid(form);
                // Rows are 0-based index|display text|address.
                Assert.Equal(new[] { "0|пример|https://example.org", "1|второй|https://example.org/b" }, Rows(grid));

                Pick(grid, "1");
                // Selecting a row selects the link's text in the document.
                Menu(form, "menuItemSelect");
                Assert.Equal("второй", addIn.Application.Selection.Text);
                var output = new StringWriter();
                var console = Console.Out;
                Console.SetOut(output);
                // Following a link is observed through what it writes to standard output.
                // Console.Out is redirected for that one call and restored afterwards.
                try { Menu(form, "menuItemLinkTo"); }
                finally { Console.SetOut(console); }
                Assert.Equal("hyperlink: https://example.org/b", output.ToString().Trim());

                Menu(form, "tsmiSelectAll");
                Assert.Equal(2, grid.SelectedRows.Count);

                Pick(grid, "0");
                Menu(form, "menuItemRemoveLink");
                // The remaining link keeps index 1 after the first is removed.
                Assert.Equal(new[] { "1|второй|https://example.org/b" }, Rows(grid));
                Pick(grid, "1");
                // Removing with the text also deletes "второй" from the document. Plain removal
                // kept "пример" as ordinary text.
                Menu(form, "menuItemRemoveLinkWithText");
                Assert.Empty(Rows(grid));
                Assert.Equal("См. пример и .\r", addIn.Text);
                Assert.DoesNotContain("<link", addIn.Saved());
                form.Close();
            }
        }

        [Fact]
        public void TextVariableIsStoredInsertedAndUpdated()
        {
            using (var addIn = new AddIn("<p>Итого: <sel/> руб.</p>"))
            {
                addIn.Click("btnTextVariable");
                var panel = Panel<PanelTextVariable>(addIn);
                Fill(panel, "txtName", "Total");
                Fill(panel, "txtValue", "1 500");
                Press(panel, "btnInsert");
                // Inserting stores the variable in the XML part with an empty Source.
                Assert.Equal("<Variables><Variable><Name>Total</Name><Value>1 500</Value><Source></Source></Variable></Variables>", Stored(addIn));
                Assert.Equal("1 500", addIn.Document.Variables["Total"].Value);
                Assert.Equal("Итого: 1 500 руб.\r", addIn.Text);
                Fill(panel, "txtValue", "2 000");
                Press(panel, "btnSave");
                Assert.Equal("Итого: 2 000 руб.\r", addIn.Text);
                // Saving a new value rewrites both the variable and the result of the field
                // already in the text.
                Assert.Contains("<field code=\" DOCVARIABLE Total \\* MERGEFORMAT \">2 000</field>", addIn.Saved());
            }
        }
    }
}
