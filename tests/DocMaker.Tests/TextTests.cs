/*
 * Drives the add-in's ribbon text commands through the AddIn test host and checks the document
 * afterwards. Each test builds a document from a small markup in which <sel/>, <sel>…</sel> or
 * <sel/>…<selend/> place the selection, clicks buttons by id, and compares either addIn.Text or
 * the Saved() markup. In addIn.Text, \r ends a paragraph, \v is a manual line break and \a closes
 * a table cell or row. Check boxes and dropdowns are set through the Ribbon callbacks before the
 * click that reads them. Dialogs are answered through Modal.Answer, which is given the click
 * together with actions for the forms it opens.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Tests
{
    public class TextTests
    {
        /// <summary>
        /// The no-break space that btnSpaceNoBreak puts in. Expected strings concatenate it so it
        /// stays visible in the source.
        /// </summary>
        const string Nbsp = "\u00A0";

        [Fact]
        public void SpaceDeleteRemovesDoubleSpacesAndSpacesBeforePunctuation()
        {
            // The cursor is a bare <sel/> at the end of the first paragraph, yet the second
            // paragraph is cleaned too: with no real selection the rule runs over the whole
            // document.
            using (var addIn = new AddIn("<p>Итого  по   разделу , см . выше<sel/></p><p>конец <br/> строки ; абзаца </p>"))
            {
                addIn.Click("btnSpaceDelete");
                // Around the <br/>, the space in front of the break goes and the one after it
                // stays, so "конец <br/> строки" becomes "конец\v строки". The trailing space
                // before the paragraph end also goes.
                Assert.Equal("Итого по разделу, см. выше\rконец\v строки; абзаца\r", addIn.Text);
            }
        }

        [Fact]
        public void ParagraphDeleteRemovesEmptyParagraphsOfTheSelection()
        {
            using (var addIn = new AddIn("<p><sel/>Начало</p><p/><p/><p>Текст<selend/></p><p/><p>Вне выделения</p>"))
            {
                addIn.Click("btnParagraphDelete");
                // Only the two empty paragraphs inside the selection are removed. The empty one
                // after "Текст" lies outside the selection, which is why "\r\r" remains before the
                // last line.
                Assert.Equal("Начало\rТекст\r\rВне выделения\r", addIn.Text);
            }
        }

        [Fact]
        public void ParagraphDeleteKeepsTablesAndStopsAtTheLastParagraph()
        {
            // The empty paragraph between the tables stays, or they would merge; the last paragraph of the
            // document cannot be deleted, and the loop must stop there rather than try it again.
            using (var addIn = new AddIn("<p>Начало</p><p/><table><tr><td/><td>1</td></tr></table><p/>"
                + "<table><tr><td>2</td></tr></table><p/><p>Текст</p><p/><p/>"))
            {
                // Selecting the whole content puts every paragraph, including those around and
                // between the tables, under the rule.
                addIn.Document.Content.Select();
                addIn.Click("btnParagraphDelete");
                // Each cell ends in \r\a and each row adds one more \r\a, so the first table reads
                // \r\a1\r\a\r\a. The empty paragraphs after "Начало" and after the second table
                // are gone. The one between the tables stays. Of the two trailing empty
                // paragraphs, only the document's last one is left.
                Assert.Equal("Начало\r\r\a1\r\a\r\a\r2\r\a\r\aТекст\r\r", addIn.Text);
                // Two tables still exist, confirming that the kept paragraph keeps them apart.
                Assert.Equal(2, addIn.Document.Tables.Count);
            }
        }

        [Fact]
        public void SpaceNoBreakBindsLegalFormsAbbreviationsAndNumbers()
        {
            using (var addIn = new AddIn("<p>Поставщик ООО \"Ромашка\", г. Москва, респ. Татарстан, ул. Ленина, 10 000 руб. за 5 кг груза<sel/></p>"))
            {
                addIn.Click("btnSpaceNoBreak");
                // A no-break space replaces the space after the legal form and after each
                // abbreviation ("ООО", "г.", "респ.", "ул."). It also replaces the space between
                // the digit groups of 10 000 and the space between a number and the unit after it.
                // The spaces before those words stay ordinary.
                Assert.Equal("Поставщик ООО" + Nbsp + "\"Ромашка\", г." + Nbsp + "Москва, респ." + Nbsp + "Татарстан, ул." + Nbsp + "Ленина, 10" + Nbsp + "000"
                    + Nbsp + "руб. за 5" + Nbsp + "кг груза\r", addIn.Text);
            }
        }

        [Fact]
        public void RulesRunOverASelectionOfMoreThanOneCharacter()
        {
            // The selection covers " в г. Тверь", so only the abbreviation inside it is bound. "г.
            // Тулы" before it and "г. Сочи" after it keep ordinary spaces.
            using (var addIn = new AddIn("<p>Из г. Тулы<sel> в г. Тверь</sel> и г. Сочи</p>"))
            {
                addIn.Click("btnSpaceNoBreak");
                Assert.Equal("Из г. Тулы в г." + Nbsp + "Тверь и г. Сочи\r", addIn.Text);
                // One selected character counts as none: the rules run over the whole document.
                addIn.Document.Range(0, 1).Select();
                addIn.Click("btnSpaceNoBreak");
                Assert.Equal("Из г." + Nbsp + "Тулы в г." + Nbsp + "Тверь и г." + Nbsp + "Сочи\r", addIn.Text);
            }
        }

        [Fact]
        public void QuotesReplaceFollowsThePairQuotesCheckBox()
        {
            using (var addIn = new AddIn("<p>ООО \"Ромашка\" и “Лютик”<sel/></p>"))
            {
                var pair = new AddIn.Control("chkPairQuotes");
                // The pair-quotes box starts pressed. With it, straight quotes and curly “ ”
                // quotes alike become guillemets.
                Assert.True(addIn.Ribbon.GetPressed(pair));
                addIn.Click("btnQuotesReplace");
                Assert.Equal("ООО «Ромашка» и «Лютик»\r", addIn.Text);

                // Once the box is unchecked, the same button turns the guillemets back into
                // straight quotes.
                addIn.Ribbon.OnCheck(pair, false);
                addIn.Click("btnQuotesReplace");
                Assert.Equal("ООО \"Ромашка\" и \"Лютик\"\r", addIn.Text);
            }
        }

        /// <summary>
        /// The sample holds every unit form the dimension dropdowns act on: area, volume, dollar,
        /// euro, tonnage, and the abbreviations "млн." and "млрд.".
        /// </summary>
        const string Units = "10 м2, 20 кв. м, 5 м3, 6 куб.м, $1 000 руб, 7 долл.США, €200 руб, 8 евро, 5 тн груза, 9 т угля, 3 млн. и 2 млрд.";

        /// <summary>
        /// Builds a fresh document from Units with the cursor at its end, so the rules cover all of
        /// it. For each choice it calls OnSelect with the control id, an item id made of that id
        /// plus the index, and the index. It then clicks btnDimension and returns the resulting
        /// text.
        /// </summary>
        static string Dimension(params (string Id, int Index)[] choices)
        {
            using (var addIn = new AddIn("<p>" + Units + "<sel/></p>"))
            {
                foreach (var (id, index) in choices)
                    addIn.Ribbon.OnSelect(new AddIn.Control(id), id + index, index);
                addIn.Click("btnDimension");
                return addIn.Text;
            }
        }

        [Fact]
        public void DimensionChoicesSurviveARestartOfTheHost()
        {
            using (var first = new AddIn("<p/>"))
            {
                first.Ribbon.OnSelect(new AddIn.Control("ddSquare"), "ddSquareNoSpace", 1);
                first.Ribbon.OnSelect(new AddIn.Control("ddUSD"), "ddUSDNoSpace", 1);
                first.Ribbon.OnSelect(new AddIn.Control("ddTonnage"), "ddTonnageT", 1);

                // The second host is opened on the first one's folder. The indexes read back below
                // are the ones chosen in the first host, which had a different document.
                using (var second = new AddIn("<p>" + Units + "<sel/></p>", first.Folder))
                {
                    // The three dropdowns set above read 1. Volume and euro were never touched and
                    // read 0.
                    Assert.Equal(new[] { 1, 0, 1, 0, 1 }, new[] { "ddSquare", "ddVolume", "ddUSD", "ddEUR", "ddTonnage" }
                        .Select(id => second.Ribbon.GetSelectedItemIndex(new AddIn.Control(id))));
                    second.Click("btnDimension");
                    // "Без изменений" for volume and euro: their units stay.
                    Assert.Equal("10 кв.м, 20 кв.м, 5 м3, 6 куб.м, 1 000  долл.США руб, 7 долл.США, €200 руб, 8 евро, 5 т груза, 9 т угля, 3 млн и 2 млрд\r",
                        second.Text);
                }
            }
        }

        /// <summary>
        /// In the first call, area 2 writes "кв. м", volume 1 writes "куб.м", USD 2 writes "долл.
        /// США" and EUR 1 writes "евро". Tonnage 2 writes "тн". In every case "млн." and "млрд."
        /// lose their period.
        /// </summary>
        [Fact]
        public void DimensionAppliesOnlyTheChosenRules()
        {
            // The currency rules take the amount with the spaces around it, and keep them.
            Assert.Equal("10 кв. м, 20 кв. м, 5 куб.м, 6 куб.м, 1 000  долл. США руб, 7 долл. США, 200  евро руб, 8 евро, 5 тн груза, 9 тн угля, 3 млн и 2 млрд\r",
                Dimension(("ddSquare", 2), ("ddVolume", 1), ("ddUSD", 2), ("ddEUR", 1), ("ddTonnage", 2)));
            // Here area and tonnage stay at 0, so "м2", "тн" and "т" keep their forms. USD 3 and
            // EUR 2 turn the word forms into a leading sign: "7 долл.США" becomes "$ 7 ", while
            // "$1 000 руб" already has the sign and is left alone.
            Assert.Equal("10 м2, 20 кв. м, 5 куб. м, 6 куб. м, $1 000 руб, $ 7 , €200 руб, € 8 , 5 тн груза, 9 т угля, 3 млн и 2 млрд\r",
                Dimension(("ddVolume", 2), ("ddUSD", 3), ("ddEUR", 2)));
        }

        /// <summary>
        /// Clicks the button and applies the given answers. It then appends one last answer that
        /// reads the message box text and presses OK. The result stays null if that last form never
        /// opens.
        /// </summary>
        static string Message(AddIn addIn, string id, params Action<Form>[] answers)
        {
            string message = null;
            Modal.Answer(() => addIn.Click(id), answers.Concat(new Action<Form>[] { form => { message = Modal.MessageText(form); Modal.Press("OK")(form); } }).ToArray());
            return message;
        }

        [Fact]
        public void ProtectLocksTheSelectionAndUnprotectUnlocksIt()
        {
            using (var addIn = new AddIn("<p>Текст <sel>защищено</sel> и <cc locked=\"true\">поле</cc></p>"))
            {
                addIn.Click("btnProtect");
                // Protect wraps the selection in a new locked content control and leaves the text
                // around it as it was.
                Assert.Contains("Текст <cc locked=\"true\"><sel>защищено</sel></cc> и", addIn.Saved());

                // With a selection, only the control inside it is counted and removed. The locked
                // "поле" outside the selection stays locked.
                Assert.Equal("Поля разблокированны. Количество: 1", Message(addIn, "btnUnprotect"));
                Assert.Contains("Текст <sel>защищено</sel> и <cc locked=\"true\">поле</cc>", addIn.Saved());
            }

            // Across paragraphs the control is saved as a pair of marks and opens again as one locked control.
            using (var addIn = new AddIn("<p><sel/>Первый абзац</p><p>второй<selend/></p>"))
            {
                addIn.Click("btnProtect");
                string saved = addIn.Saved();
                // A control spanning two paragraphs is saved as a ccstart/ccend pair of marks at
                // its two ends.
                Assert.Contains("<p><ccstart locked=\"true\"/><sel/>Первый абзац</p>\n  <p>второй<ccend/><selend/></p>", saved);

                // Reopening and saving again must write the same file, so the pair reads back as
                // the same single control.
                var reopened = addIn.Application.Documents.Open(addIn.Document.FullName);
                reopened.Save();
                Assert.Equal(saved, System.IO.File.ReadAllText(reopened.FullName));
                Assert.Equal("Поля разблокированны. Количество: 1", Message(addIn, "btnUnprotect"));
            }

            // A control that is not a group is only unlocked; every group in the selection is removed.
            using (var addIn = new AddIn("<p><sel><cc type=\"wdContentControlText\" locked=\"true\">поле</cc> <cc locked=\"true\">один</cc> "
                + "<cc locked=\"true\">два</cc></sel></p>"))
            {
                // All three controls in the selection are counted. The text-type one loses only
                // its lock, while the two others are removed and leave their text.
                Assert.Equal("Поля разблокированны. Количество: 3", Message(addIn, "btnUnprotect"));
                Assert.Contains("<sel><cc type=\"wdContentControlText\">поле</cc> один два</sel>", addIn.Saved());
            }
        }

        [Fact]
        public void UnprotectAtTheCursorAsksThenUnlocksTheWholeDocument()
        {
            using (var addIn = new AddIn("<p><cc locked=\"true\">один</cc> и <sel/></p><p><cc locked=\"true\">два</cc></p>"))
            {
                // With only a cursor, the add-in first asks. Answering No leaves both controls in
                // place.
                Modal.Answer(() => addIn.Click("btnUnprotect"), Modal.Press("No"));
                Assert.Equal(2, addIn.Document.Content.ContentControls.Count);

                // After Yes, both controls in the whole document are counted and removed.
                Assert.Equal("Поля разблокированны. Количество: 2", Message(addIn, "btnUnprotect", Modal.Press("Yes")));
                Assert.Equal(0, addIn.Document.Content.ContentControls.Count);
                // A second run finds nothing locked and shows the other message.
                Assert.Equal("Заблокированных полей нет", Message(addIn, "btnUnprotect", Modal.Press("Yes")));
            }
        }

        [Fact]
        public void FontGrowsAndShrinksByWordsSizes()
        {
            using (var addIn = new AddIn("<p><sel>Текст</sel> рядом</p>"))
            {
                // One grow step reaches 12. Two shrink steps from there reach 10, one point each
                // at these sizes.
                addIn.Click("btnFontGrow");
                Assert.Equal(12, addIn.Application.Selection.Font.Size);
                addIn.Click("btnFontShrink");
                addIn.Click("btnFontShrink");
                Assert.Contains("<sel><span fontSize=\"10\">Текст</span></sel> рядом", addIn.Saved());
            }
        }

        [Fact]
        public void FontDialogAppliesFontSizeColourAndStyles()
        {
            using (var addIn = new AddIn("<p><sel>Текст</sel> рядом</p>"))
            {
                // The family name comes from the system's generic serif font, so the dialog is
                // given a name it actually lists.
                string family = new System.Drawing.FontFamily(System.Drawing.Text.GenericFontFamilies.Serif).Name;
                Modal.Answer(() => addIn.Click("btnFontChange"), Modal.Press("Cancel"));
                // Cancel leaves the selection without any font markup.
                Assert.DoesNotContain("<span", addIn.Saved());

                Modal.Answer(() => addIn.Click("btnFontChange"), form =>
                {
                    // The three list boxes are ordered left to right: family, style, size.
                    var lists = Modal.All(form).OfType<ListBox>().OrderBy(l => l.Left).ToList();
                    lists[0].SelectedItem = family;
                    lists[1].SelectedItem = "Bold Italic";
                    lists[2].SelectedItem = "14";
                    var colours = Modal.All(form).OfType<ComboBox>().Single(c => c.GetType().Name == "ColorComboBox");
                    colours.SelectedItem = colours.Items.Cast<object>().Single(c => c.ToString() == "Teal");
                    // Checking every effect box turns on both strikeout and underline. The
                    // underline comes back as a single underline.
                    foreach (var effect in Modal.All(form).OfType<CheckBox>()) effect.Checked = true;
                    Modal.Press("OK")(form);
                });
                var font = addIn.Application.Selection.Font;
                Assert.Equal(family, font.Name);
                Assert.Equal(14, font.Size);
                // Teal is (0, 128, 128): Word's colour is R + G·256 + B·65536.
                Assert.Equal(128 * 256 + 128 * 65536, (int)font.Color);
                // Word reports a true font flag as -1.
                Assert.Equal(new[] { -1, -1, -1 }, new[] { font.Bold, font.Italic, font.StrikeThrough });
                Assert.Equal(Word.WdUnderline.wdUnderlineSingle, font.Underline);
            }
        }

        [Fact]
        public void BreakButtonsRecordTheirBreaks()
        {
            using (var addIn = new AddIn("<p>Один <sel>два</sel></p>"))
            {
                // Section breaks go in front of the selection, a page break replaces it.
                foreach (var id in new[] { "btnBreakNextPage", "btnBreakContinuous", "btnBreakEvenPage", "btnBreakOddPage" })
                    addIn.Click(id);
                const string sections = "<p>Один <break type=\"wdSectionBreakNextPage\"/><break type=\"wdSectionBreakContinuous\"/>"
                    + "<break type=\"wdSectionBreakEvenPage\"/><break type=\"wdSectionBreakOddPage\"/>";
                Assert.Contains(sections + "<sel>два</sel></p>", addIn.Saved());
                // The page break replaces the selected "два", leaving a collapsed selection right
                // after it.
                addIn.Click("btnPageBreak");
                Assert.Contains(sections + "<break type=\"wdPageBreak\"/><sel/></p>", addIn.Saved());
            }
        }

        [Fact]
        public void HighlightButtonsSetTheHighlightAndWordsDefault()
        {
            using (var addIn = new AddIn("<p><sel>Текст</sel> рядом</p>"))
            {
                var buttons = new[]
                {
                    ("btnHighlightGreen", Word.WdColorIndex.wdBrightGreen), ("btnHighlightRed", Word.WdColorIndex.wdRed),
                    ("btnHighlightBlue", Word.WdColorIndex.wdBlue), ("btnHighlightTurquoise", Word.WdColorIndex.wdTurquoise),
                    ("btnHighlightPink", Word.WdColorIndex.wdPink), ("btnHighlightYellow", Word.WdColorIndex.wdYellow),
                    ("btnHighlightNone", Word.WdColorIndex.wdAuto),
                };
                foreach (var (id, colour) in buttons)
                {
                    addIn.Click(id);
                    Assert.Equal(colour, addIn.Application.Selection.Range.HighlightColorIndex);
                    // Each button also becomes Word's default highlight, so the next highlight
                    // uses the same colour. "None" maps to wdAuto.
                    Assert.Equal(colour, addIn.Application.Options.DefaultHighlightColorIndex);
                }
                // The last button was "None", so no highlight is left in the saved markup.
                Assert.DoesNotContain("highlight", addIn.Saved());
            }
        }

        [Fact]
        public void KeepWithNextAndPageBreakBeforeToggle()
        {
            using (var addIn = new AddIn("<p keepWithNext=\"-1\"><sel/>Один</p><p>Два<selend/></p><p>Три</p>"))
            {
                // A mixed selection is switched on.
                addIn.Click("btnTextWithNext");
                addIn.Click("btnPageBreakBefore");
                // Only the first paragraph had keepWithNext. The mixed selection is switched on
                // for both, and the third paragraph outside it is untouched.
                Assert.Contains("<p keepWithNext=\"-1\" pageBreakBefore=\"-1\">Два<selend/></p>\n  <p>Три</p>", addIn.Saved());
                Assert.Contains("<p keepWithNext=\"-1\" pageBreakBefore=\"-1\"><sel/>Один</p>", addIn.Saved());

                // Now that both paragraphs are on, the same buttons switch both properties off.
                addIn.Click("btnTextWithNext");
                addIn.Click("btnPageBreakBefore");
                Assert.Contains("<p><sel/>Один</p>\n  <p>Два<selend/></p>", addIn.Saved());
            }
        }
    }
}
