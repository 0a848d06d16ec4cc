/*
 * Runs the table ribbon commands on small documents written as markup, then reads the document
 * back as XML. It checks the attributes each command sets on tables, rows, cells and cell
 * paragraphs. Commands that open a window are run inside Modal.Answer, whose answers set the
 * form's controls by name and press its buttons, or record a message box's text. Attributes a
 * command did not set read as null, which is how the tests tell "unchanged" apart. The presets
 * test reads the settings file that the format form writes in the user's application data folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DocMaker.ProgramData;
using Xunit;

namespace DocMaker.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Paragraph style that the table-format command gives to caption paragraphs. The caption
        /// tests compare the saved style attribute with it.
        /// </summary>
        const string Caption = "Название объекта";

        /// <summary>
        /// The parsed root's children are the document's blocks in order: style, p and table
        /// elements.
        /// </summary>
        static XElement Saved(AddIn addIn) => XElement.Parse(addIn.Saved());

        /// <summary>
        /// Cells come in row order, so for two rows of two cells an expected array such as
        /// {"3","3",null,null} means the first row changed and the second did not.
        /// </summary>
        static List<XElement> Cells(XElement table) => table.Elements("tr").SelectMany(tr => tr.Elements("td")).ToList();

        /// <summary>
        /// Casting a missing attribute to string gives null, so an attribute the command never set
        /// compares equal to null.
        /// </summary>
        static string Attr(XElement e, string name) => (string)e.Attribute(name);

        /// <summary>Paragraph formatting of a cell: a cell with any is saved with its paragraph inside.</summary>
        static string Para(XElement td, string name) => (string)td.Element("p")?.Attribute(name);

        /// <summary>
        /// The search goes through nested controls, and Single throws when the name is missing or
        /// found twice, so a renamed control fails the test.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Row("a","b") gives "&lt;tr&gt;&lt;td&gt;a&lt;/td&gt;&lt;td&gt;b&lt;/td&gt;&lt;/tr&gt;".
        /// A cell's text may carry sel or selend markers.
        /// </summary>
        static string Row(params string[] cells) => "<tr>" + string.Concat(cells.Select(c => "<td>" + c + "</td>")) + "</tr>";

        [Fact]
        public void TableCommandsOutsideATableShowTheirMessageAndChangeNothing()
        {
            // The cursor sits in the paragraph before the table, so every command sees no table
            // even though the document has one.
            using (var addIn = new AddIn("<p>Текст<sel/></p><table>" + Row("Год", "2026") + "</table>"))
            {
                string before = addIn.Saved();
                var shown = new Dictionary<string, string>();
                foreach (var id in new[] { "btnTextOrientation", "btnBreakAcrossPages", "btnColorFill", "btnPaddingTopBottom",
                    "btnPaddingLeftRight", "btnCompressTable", "btnTableWidth", "btnTableFormat" })
                {
                    // A new list for each command keeps their messages apart. Joined with "|", two
                    // message boxes would read "a|b" and none reads "".
                    var messages = new List<string>();
                    Modal.Answer(() => addIn.Click(id), Modal.Note(messages));
                    shown[id] = string.Join("|", messages);
                }

                Assert.Equal("Выделите таблицу", shown["btnTextOrientation"]);
                // SetBreakAcrossPages does nothing outside a table and says nothing.
                Assert.Equal("", shown["btnBreakAcrossPages"]);
                Assert.Equal("Выделите ячейки таблицы", shown["btnColorFill"]);
                Assert.Equal("Выделите таблицу", shown["btnPaddingTopBottom"]);
                Assert.Equal("Выделите таблицу", shown["btnPaddingLeftRight"]);
                Assert.Equal("Выделите диапазон с таблицами, которые необходимо сжать", shown["btnCompressTable"]);
                Assert.Equal("Выделите таблицу", shown["btnTableWidth"]);
                Assert.Equal("Выделите таблицу", shown["btnTableFormat"]);
                // Comparing the whole saved document shows that no command changed anything, even
                // the ones that showed a message.
                Assert.Equal(before, addIn.Saved());
            }
        }

        [Fact]
        public void TextOrientationCyclesUpwardDownwardHorizontalCentred()
        {
            using (var addIn = new AddIn("<table>" + Row("Год<sel/>", "2026") + "</table>"))
            {
                // Each click advances the orientation: upward, then downward, then no attribute at
                // all (horizontal).
                foreach (var orientation in new[] { "wdTextOrientationUpward", "wdTextOrientationDownward", null })
                {
                    addIn.Click("btnTextOrientation");
                    var cells = Cells(Saved(addIn).Element("table"));
                    Assert.Equal(orientation, Attr(cells[0], "orientation"));
                    // Every click, including the one back to horizontal, also centres the cell
                    // vertically and centres its paragraph.
                    Assert.Equal("wdCellAlignVerticalCenter", Attr(cells[0], "verticalAlignment"));
                    Assert.Equal("wdAlignParagraphCenter", Para(cells[0], "alignment"));
                    // Only the cell holding the cursor changes.
                    Assert.Null(Attr(cells[1], "orientation"));
                }
            }
        }

        [Fact]
        public void BreakAcrossPagesTogglesEveryRowOfTheTable()
        {
            using (var addIn = new AddIn("<table>" + Row("Год<sel/>", "2026") + Row("Выручка", "10") + "</table>"))
            {
                addIn.Click("btnBreakAcrossPages");
                // "0" is false in Word's row property. The second click removes the attribute
                // again.
                Assert.All(Saved(addIn).Element("table").Elements("tr"), tr => Assert.Equal("0", Attr(tr, "allowBreakAcrossPages")));
                addIn.Click("btnBreakAcrossPages");
                Assert.All(Saved(addIn).Element("table").Elements("tr"), tr => Assert.Null(Attr(tr, "allowBreakAcrossPages")));
            }
        }

        [Fact]
        public void ColorFillShadesTheSelectedCellsWithTheColourPicked()
        {
            // The selection runs from the start of the first cell to the end of the second, so
            // exactly the first row is selected.
            using (var addIn = new AddIn("<table>" + Row("<sel/>Год", "2026<selend/>") + Row("Выручка", "10") + "</table>"))
            {
                // Closed without a pick, the form leaves the cells as they were.
                Modal.Answer(() => addIn.Click("btnColorFill"), form => form.Close());
                Assert.All(Cells(Saved(addIn).Element("table")), c => Assert.Null(Attr(c, "shading")));

                Color accent = Color.Empty, lightest = Color.Empty, red = Color.Empty;
                Modal.Answer(() => addIn.Click("btnColorFill"), form =>
                {
                    // The colours are read from the buttons inside the answer, because the form is
                    // gone once the command returns.
                    accent = Find<Button>(form, "btnMainColor4").BackColor;
                    lightest = Find<Button>(form, "btnMainColorShade04").BackColor;
                    var button = Find<Button>(form, "btnStandartColor1");
                    red = button.BackColor;
                    button.PerformClick();
                });

                // The document's theme: accent 1 is 4472C4, and its first shade is Word's "lighter 80%".
                Assert.Equal(Color.FromArgb(0x44, 0x72, 0xC4).ToArgb(), accent.ToArgb());
                Assert.Equal(Color.FromArgb(0xD9, 0xE2, 0xF3).ToArgb(), lightest.ToArgb());
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), red.ToArgb());
                var cells = Cells(Saved(addIn).Element("table"));
                // Word stores colours with red in the lowest byte, so RGB(255,0,0) is saved as
                // "255". Only the two selected cells get it.
                Assert.Equal(new[] { "255", "255", null, null }, cells.Select(c => Attr(c, "shading")));
            }
        }

        [Fact]
        public void PaddingTopBottomTogglesTheSelectedCellsBetweenZeroAndThreePoints()
        {
            using (var addIn = new AddIn("<table>" + Row("<sel/>Год", "2026<selend/>") + Row("Выручка", "10") + "</table>"))
            {
                addIn.Click("btnPaddingTopBottom");
                var cells = Cells(Saved(addIn).Element("table"));
                // Three points on top and bottom, for the two selected cells only.
                Assert.Equal(new[] { "3", "3", null, null }, cells.Select(c => Attr(c, "topPadding")));
                Assert.Equal(new[] { "3", "3", null, null }, cells.Select(c => Attr(c, "bottomPadding")));
                addIn.Click("btnPaddingTopBottom");
                // The second click clears both paddings again.
                Assert.All(Cells(Saved(addIn).Element("table")), c => Assert.Null(Attr(c, "topPadding") ?? Attr(c, "bottomPadding")));
            }
        }

        [Fact]
        public void PaddingLeftRightTogglesTheNegativeIndents()
        {
            using (var addIn = new AddIn("<table>" + Row("Год<sel/>", "2026") + "</table>"))
            {
                addIn.Click("btnPaddingLeftRight");
                var cells = Cells(Saved(addIn).Element("table"));
                // The indents belong to the cell's paragraph, so Para reads them: -3 on the right
                // and -4.5 on the left, for the cell with the cursor only.
                Assert.Equal("-3", Para(cells[0], "rightIndent"));
                Assert.Equal("-4.5", Para(cells[0], "leftIndent"));
                Assert.Null(Para(cells[1], "rightIndent"));
                // Clicking again removes both indents.
                addIn.Click("btnPaddingLeftRight");
                cells = Cells(Saved(addIn).Element("table"));
                Assert.Null(Para(cells[0], "rightIndent") ?? Para(cells[0], "leftIndent"));
            }
        }

        [Fact]
        public void CompressTableSetsOnePointRowsNegativeIndentsAndNoTopBottomPadding()
        {
            // Every cell starts padded, so the test can see the command remove the padding.
            const string padded = "<td topPadding=\"3\" bottomPadding=\"3\">";
            // The cursor in one cell compresses the whole table.
            using (var addIn = new AddIn("<table><tr>" + padded + "<sel/>Год</td>" + padded + "2026</td></tr><tr>" + padded + "Выручка</td>"
                + padded + "10</td></tr></table>"))
            {
                addIn.Click("btnCompressTable");
                var table = Saved(addIn).Element("table");
                // Every row becomes 1 pt high.
                Assert.All(table.Elements("tr"), tr => Assert.Equal("1", Attr(tr, "height")));
                Assert.All(Cells(table), c =>
                {
                    Assert.Equal("-3", Para(c, "rightIndent"));
                    Assert.Equal("-4.5", Para(c, "leftIndent"));
                    Assert.Null(Attr(c, "topPadding") ?? Attr(c, "bottomPadding"));
                });
            }
        }

        [Fact]
        public void TableWidthSharesTheWidthByTextWithATwelvePointMinimum()
        {
            // All six cells start 100 pt wide, so each row is 300 pt in total and the command
            // shares those 300 pt out.
            const string cell = "<td width=\"100\">";
            using (var addIn = new AddIn("<table><tr>" + cell + "Выручка от реализации товаров, продукции, работ и услуг, руб.<sel/></td>" + cell + "</td>"
                + cell + "1 500,00</td></tr><tr>" + cell + "Себестоимость продаж: товаров, продукции, работ и услуг, руб.</td>" + cell + "</td>"
                + cell + "2 750,00</td></tr></table>"))
            {
                addIn.Click("btnTableWidth");
                var table = Saved(addIn).Element("table");
                // Text with the cells' end marks: 126, 4 and 20 characters of 150 over 300 pt give 252, 8 and 40 pt;
                // the empty column is raised to 12 pt and the other two give up 2 pt each.
                foreach (var tr in table.Elements("tr"))
                    Assert.Equal(new[] { 250f, 12f, 38f }, tr.Elements("td").Select(td => (float)Math.Round(float.Parse(Attr(td, "width"),
                        System.Globalization.CultureInfo.InvariantCulture), 3)));
                // Fixed autofit keeps Word from changing the widths the command set.
                Assert.Equal("wdAutoFitFixed", Attr(table, "autoFit"));
            }
        }

        [Fact]
        public void TableWidthRefusesATableWithVerticallyMergedCells()
        {
            // vmerge restart and continue mark the two halves of a vertically merged cell.
            using (var addIn = new AddIn("<table><tr><td vmerge=\"restart\">Выручка<sel/></td><td>2025</td></tr>"
                + "<tr><td vmerge=\"continue\"></td><td>2026</td></tr></table>"))
            {
                var messages = new List<string>();
                Modal.Answer(() => addIn.Click("btnTableWidth"), Modal.Note(messages));
                Assert.Equal(new[] { "Функция работает только с таблицами, в которых нет объединенных ячеек" }, messages);
                var cells = Cells(Saved(addIn).Element("table"));
                // No width is written and no cell text moves, so the command stops before touching
                // the table.
                Assert.All(cells, c => Assert.Null(Attr(c, "width")));
                Assert.Equal(new[] { "Выручка", "2025", "", "2026" }, cells.Select(c => c.Value));
            }
        }

        /// <summary>
        /// Three columns of 200, 150 and 101.3 pt make 451.3 pt. The selection covers the whole
        /// table, from its first cell to its last.
        /// </summary>
        const string Data = "<table>"
            + "<tr><td width=\"200\"><sel/>Показатель</td><td width=\"150\">2025</td><td width=\"101.3\">2026</td></tr>"
            + "<tr><td width=\"200\">Выручка</td><td width=\"150\">10</td><td width=\"101.3\">12</td></tr>"
            + "<tr><td width=\"200\">Прибыль</td><td width=\"150\">1</td><td width=\"101.3\">2<selend/></td></tr></table>";

        [Fact]
        public void TableFormatAppliesStyleOptionsHeadingsWidthsAlignmentCaptionAndSource()
        {
            // One table style is open and one is locked, so the list must show the first and leave
            // out the second.
            using (var addIn = new AddIn("<style name=\"Отчетная\" type=\"table\"/><style name=\"Черновая\" type=\"table\" locked=\"true\"/>"
                + "<p>Итоги года</p>" + Data + "<p>Далее</p>"))
            {
                var styles = new List<string>();
                // Modal.Loaded holds the answer back until the form is shown, so the controls are
                // not set while the form is still loading.
                Modal.Answer(() => addIn.Click("btnTableFormat"), Modal.Loaded(form =>
                {
                    var list = Find<ListBox>(form, "lstTableStyle");
                    styles.AddRange(list.Items.Cast<string>());
                    list.SelectedItem = "Отчетная";
                    Find<CheckBox>(form, "chkNeedTitle").Checked = true;
                    Find<CheckBox>(form, "chkNeedFirstColumn").Checked = true;
                    Find<NumericUpDown>(form, "nudTitleRowsCount").Value = 2;
                    Find<CheckBox>(form, "chkNeedColumsSameWidth").Checked = true;
                    Find<RadioButton>(form, "rdoAlignLeftRight").Checked = true;
                    Find<CheckBox>(form, "chkNeedCaption").Checked = true;
                    Find<TextBox>(form, "txtCaption").Text = "Выручка и прибыль";
                    Find<CheckBox>(form, "chkNeedSource").Checked = true;
                    Find<TextBox>(form, "txtSource").Text = "данные компании";
                    Find<Button>(form, "btnOk").PerformClick();
                }));

                Assert.Contains("Отчетная", styles);
                Assert.Contains("Сетка таблицы", styles);
                Assert.DoesNotContain("Черновая", styles);
                Assert.DoesNotContain("Обычный", styles);

                var doc = Saved(addIn);
                var table = doc.Element("table");
                Assert.Equal("Отчетная", Attr(table, "style"));
                // Only heading rows and the first column are on, matching chkNeedTitle and
                // chkNeedFirstColumn. Last row, bands and last column stay off.
                Assert.Equal(new[] { "true", "false", "false", "false", "true", "false" }, new[] { "applyStyleHeadingRows", "applyStyleLastRow",
                    "applyStyleRowBands", "applyStyleColumnBands", "applyStyleFirstColumn", "applyStyleLastColumn" }.Select(a => Attr(table, a)));
                // Two heading rows out of three: "-1" is Word's true, and the third row has no
                // attribute.
                Assert.Equal(new[] { "-1", "-1", null }, table.Elements("tr").Select(tr => Attr(tr, "headingFormat")));
                foreach (var tr in table.Elements("tr"))
                {
                    var cells = tr.Elements("td").ToList();
                    // Equal widths share the table's 451.3 pt, so each cell is 451.3 / 3 ≈ 150.433
                    // pt, compared to three decimals.
                    Assert.All(cells, c => Assert.Equal(451.3f / 3, float.Parse(Attr(c, "width"), System.Globalization.CultureInfo.InvariantCulture), 3));
                    // Left-right alignment leaves the first column without an alignment attribute
                    // and right-aligns the rest.
                    Assert.Equal(new[] { null, "wdAlignParagraphRight", "wdAlignParagraphRight" }, cells.Select(c => Para(c, "alignment")));
                }
                var blocks = doc.Elements().Where(e => e.Name != "style").ToList();
                // The caption paragraph goes above the table and the source paragraph below it.
                // The style elements are left out of the count.
                Assert.Equal(new[] { "p", "p", "table", "p", "p" }, blocks.Select(e => e.Name.LocalName));
                // No earlier caption exists, so the number is 1 and the typed text follows it.
                Assert.Equal(new[] { "Итоги года", "Таблица 1 Выручка и прибыль", "Источник: данные компании", "Далее" },
                    blocks.Where(e => e.Name == "p").Select(e => e.Value));
                Assert.Equal(Caption, Attr(blocks[1], "style"));

                // Formatted again, the heading rows stay headings.
                addIn.Document.Tables[1].Select();
                Modal.Answer(() => addIn.Click("btnTableFormat"), Modal.Loaded(form =>
                {
                    Find<NumericUpDown>(form, "nudTitleRowsCount").Value = 2;
                    Find<CheckBox>(form, "chkNeedCaption").Checked = false;
                    Find<CheckBox>(form, "chkNeedSource").Checked = false;
                    Find<Button>(form, "btnOk").PerformClick();
                }));
                // Formatted again with the same count, the same two rows are still headings.
                Assert.Equal(new[] { "-1", "-1", null }, Saved(addIn).Element("table").Elements("tr").Select(tr => Attr(tr, "headingFormat")));
            }
        }

        [Fact]
        public void TableFormatCaptionWithoutTitleGoesAboveTheTableNumberedAfterTheLastOne()
        {
            // The first table already has a caption "Таблица 1". The cursor splits the text of the
            // second table's first cell.
            using (var addIn = new AddIn("<p style=\"" + Caption + "\">Таблица 1 Затраты</p><table>" + Row("Статья", "Сумма") + "</table>"
                + "<p>Текст между таблицами</p><table>" + Row("Показ<sel/>атель", "2026") + Row("Выручка", "10") + "</table>"))
            {
                Modal.Answer(() => addIn.Click("btnTableFormat"), Modal.Loaded(form =>
                {
                    Find<CheckBox>(form, "chkNeedCaption").Checked = true;
                    Find<Button>(form, "btnOk").PerformClick();
                }));

                var blocks = Saved(addIn).Elements().ToList();
                // The new caption paragraph goes between the text paragraph and the second table,
                // without merging into either.
                Assert.Equal(new[] { "p", "table", "p", "p", "table" }, blocks.Select(e => e.Name.LocalName));
                Assert.Equal("Текст между таблицами", blocks[2].Value);
                Assert.Null(Attr(blocks[2], "style"));
                // The space typed after the number stays in the caption, not in the table.
                Assert.Equal("Таблица 2 ", blocks[3].Value);
                Assert.Equal(Caption, Attr(blocks[3], "style"));
                // The cell text is whole again, so the cursor position did not split it.
                Assert.Equal(new[] { "Показатель", "2026", "Выручка", "10" }, Cells(blocks[4]).Select(c => c.Value));
            }
        }

        [Fact]
        public void TableFormatAlignmentChoicesAndTheMessageWhenTheyFail()
        {
            // Each choice gets a fresh document. The second answer records a message box if the
            // command shows one. Substring(16) cuts "wdAlignParagraph" off, so
            // "wdAlignParagraphRight" becomes "Right". A cell with no alignment counts as "Left".
            string Align(string choice, string table, List<string> messages)
            {
                using (var addIn = new AddIn(table))
                {
                    Modal.Answer(() => addIn.Click("btnTableFormat"), Modal.Loaded(form =>
                    {
                        Find<RadioButton>(form, choice).Checked = true;
                        Find<Button>(form, "btnOk").PerformClick();
                    }), Modal.Note(messages));
                    return string.Join(" ", Cells(Saved(addIn).Element("table")).Select(c => Para(c, "alignment")?.Substring(16) ?? "Left"));
                }
            }

            var none = new List<string>();
            string table = "<table>" + Row("Год<sel/>", "Сумма") + Row("10", "20") + "</table>";
            Assert.Equal("Center Center Center Center", Align("rdoAlignCentreCentre", table, none));
            // The first column stays left and the other column is centred.
            Assert.Equal("Left Center Left Center", Align("rdoAlignLeftCentre", table, none));
            Assert.Equal("Justify Justify Justify Justify", Align("rdoAlignCenterTextWidth", table, none));
            // Numbers in the first row under the heading align right.
            Assert.Equal("Right Right Right Right", Align("rdoAlignAuto", table, none));
            // Each column by its own value: text left, number right.
            Assert.Equal("Left Right Left Right", Align("rdoAlignAuto", "<table>" + Row("Статья<sel/>", "Сумма") + Row("Выручка", "20") + "</table>", none));
            // None of the successful runs showed a message, so the Note answer was never used.
            Assert.Empty(none);

            // A table with no row under its heading cannot be aligned by its values.
            var messages = new List<string>();
            // With a heading row only, there is no row of values to align by, and the command
            // reports it.
            Align("rdoAlignAuto", "<table>" + Row("Год<sel/>", "Сумма") + "</table>", messages);
            Assert.Equal(new[] { "Не удалось выровнять текст в ячейках таблицы" }, messages);
        }

        [Fact]
        public void TableFormatPresetsKeepTheirChoicesInTheSettingsFile()
        {
            using (var addIn = new AddIn("<table>" + Row("Год<sel/>", "Сумма") + Row("2026", "10") + "</table>"))
            {
                Modal.Answer(() => addIn.Click("btnTableFormat"), Modal.Loaded(form =>
                {
                    // rdoSave2 picks the second preset slot, and the changes after it are kept in
                    // that slot.
                    Find<RadioButton>(form, "rdoSave2").Checked = true;
                    Find<CheckBox>(form, "chkNeedTitle").Checked = true;
                    Find<RadioButton>(form, "rdoAlignLeftRight").Checked = true;
                    Find<ListBox>(form, "lstTableStyle").SelectedItem = "Светлый список";
                    // The heading-row count is the last change: it reaches the preset on its own.
                    Find<NumericUpDown>(form, "nudTitleRowsCount").Value = 3;
                    // Cancel closes the form, yet the slot's choices are already in the settings
                    // file.
                    Find<Button>(form, "btnCancel").PerformClick();
                }));

                var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DocMaker", "Settings.xml");
                var slots = new Settings(file).Data.FormatTable;
                // There are three slots, and the first keeps its defaults.
                Assert.Equal(3, slots.Count);
                Assert.False(slots[0].NeedTitle);
                Assert.True(slots[1].NeedTitle && slots[1].AlignLeftRight);
                Assert.Equal(3, slots[1].TitleRowsCount);
                Assert.Equal("Светлый список", slots[1].TableStyle);

                var first = new List<object>();
                var second = new List<object>();
                Modal.Answer(() => addIn.Click("btnTableFormat"), Modal.Loaded(form =>
                {
                    void Read(List<object> into) => into.AddRange(new object[] { Find<CheckBox>(form, "chkNeedTitle").Checked,
                        Find<NumericUpDown>(form, "nudTitleRowsCount").Value, Find<RadioButton>(form, "rdoAlignLeftRight").Checked,
                        Find<ListBox>(form, "lstTableStyle").SelectedItem });
                    // On opening, the first slot shows its defaults. Switching to the second slot
                    // loads the values saved above.
                    Read(first);
                    Find<RadioButton>(form, "rdoSave2").Checked = true;
                    Read(second);
                    Find<Button>(form, "btnCancel").PerformClick();
                }));
                Assert.Equal(new object[] { false, 1m, false, null }, first);
                Assert.Equal(new object[] { true, 3m, true, "Светлый список" }, second);
                // Both runs were cancelled, so the table has no style.
                Assert.Null(Attr(Saved(addIn).Element("table"), "style"));
            }
        }
    }
}
