/*
 * Runs text cleanup commands over a Word document and locks or unlocks parts of it. Each
 * replacement command (spaces, non-breaking spaces, quotes, units) builds a list of RuleReplace
 * entries, some chosen from the add-in settings. It then steps through them under a Progress
 * window, sending each to FindAndReplace, which runs one Word Replace All over the selection or
 * the document. ParagraphDelete instead walks the selected paragraphs one by one and deletes the
 * empty ones. ProtectRange wraps the selection in a locked group content control, and
 * UnprotectRange unlocks and ungroups such controls in a selection or the whole document.
 */
using DocMaker.Exceptions;
using DocMaker.Forms;
using DocMaker.Modules.ImageHelper;
using DocMaker.ProgramData;
using DocMaker.Utilites;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using MS.ProgressBar;
using Range = Microsoft.Office.Interop.Word.Range;
using Application = Microsoft.Office.Interop.Word.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace DocMaker.Modules
{
    public class Editor
    {
        /// <summary>
        /// Both fields are read from Globals.ThisAddIn when an Editor is constructed, so the add-in
        /// must already hold its Application and Settings by then; later changes to those globals
        /// are not seen by an existing Editor.
        /// </summary>
        readonly Application Application = Globals.ThisAddIn.Application;
        readonly Settings _settings = Globals.ThisAddIn.Settings;

        /// <summary>
        /// One find-and-replace step: Name is only the label shown in the progress window, while
        /// Find and Replace are passed as they stand to Word's Find and Replacement text, in Word's
        /// own special-character and wildcard syntax.
        /// </summary>
        private class RuleReplace
        {
            public string Name { get; private set; }
            public string Find { get; private set; }
            public string Replace { get; private set; }
            public Boolean MatchWildcards { get; private set; }

            /// <summary>
            /// MatchWildcards defaults to false, so a rule written without it is searched as
            /// literal text apart from Word's caret codes such as ^p.
            /// </summary>
            public RuleReplace(string name, string find, string replace, Boolean matchWildcards = false)
            {
                Find = find;
                Replace = replace;
                MatchWildcards = matchWildcards;
                Name = name;
            }
        }

        #region Замен символов

        /// <summary>
        /// Удаление избыточных пробелов
        /// </summary>
        public void SpaceDelete()
        {
            // Order matters here: runs of two or more spaces are collapsed to one first, so the
            // later rules only need to remove a single space before a paragraph mark, line break
            // or punctuation sign.
            List<RuleReplace> rules = new List<RuleReplace>
            {
                //Знаки пунктуации
                new RuleReplace("Удаление двойных пробелов", " {2;}", " ", true),
                new RuleReplace("Удаление пробелов перед абзацем", " ^p", "^p"),
                new RuleReplace("Удаление пробелов перед новыми строками", " ^l", "^l"),
                new RuleReplace("Удаление пробелов перед точками", " .", "."),
                new RuleReplace("Удаление пробелов перед запятыми", " ,", ","),
                new RuleReplace("Удаление пробелов перед двоеточиями", " :", ":"),
                new RuleReplace("Удаление пробелов перед точками с запятой", " ;", ";"),
                new RuleReplace("Удаление пробелов перед восклицательными знаками", " !", "!"),
                new RuleReplace("Удаление пробелов перед вопросительными знаками", " ?", "?"),
            };
         
            Progress ps = new Progress("Удаление лишних пробелов", rules.Count, new WinHwnd());

            foreach (RuleReplace rule in rules)
            {
                // Stops the remaining rules when TaskStart returns false, and Finish is still
                // called below to close the progress window.
                if (!ps.TaskStart(rule.Name)) break;
                FindAndReplace(rule);
            }

            ps.Finish();
        }


        /// <summary>
        /// Удаление пустых параграфов в выделенной области
        /// </summary>
        public void ParagraphDelete()
        {
            // The walk is limited to this range; its End is read again on each loop pass, so it
            // follows the text as deletions shrink it.
            var slctRange = Application.Selection.Range;
            
            if (slctRange == null)
            {
                MessageBox.Show("Выделите фрагмент документа", "Диапазон не задан", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Paragraph prg = slctRange.Paragraphs.First;

            // The progress total is the paragraph count taken before any deletion, so the bar can
            // finish short of its total when paragraphs are skipped or removed.
            Progress ps = new Progress("Удаление пустых параграфов", slctRange.Paragraphs.Count, new WinHwnd());

            try
            {
                // Screen redrawing is off during the walk, and the finally block turns it back on
                // even if a Word call throws.
                Application.ScreenUpdating = false;

                // Ends when no paragraph is left or the current one starts at or beyond the end of
                // the selection.
                while (prg != null && prg.Range.Start < slctRange.End)
                {
                    string text = prg.Range.Text;
                    // Only the first 20 characters of the paragraph are used as the progress
                    // label.
                    if (text.Length > 20) text = text.Substring(0, 20);

                    if (!ps.TaskStart(text)) break;

                    // Any paragraph inside a table makes the walk jump to the paragraph after that
                    // table's last one, so empty paragraphs in cells are never deleted.
                    if (prg.Range.Tables.Count > 0)
                    {
                        prg = prg.Range.Tables[1].Range.Paragraphs.Last.Next();
                        continue;
                    }

                    // An empty paragraph holds just its paragraph mark, one character; anything
                    // longer has content and is passed over.
                    if (prg.Range.Characters.Count > 1)
                    {
                        prg = prg.Next();
                        continue;
                    }

                    // An empty paragraph with a table directly before and after it is kept, which
                    // keeps the two tables separate. At the start or end of the document Previous
                    // or Next gives null, the comparison is then false, and the paragraph can be
                    // deleted.
                    if ( prg.Previous()?.Range.Tables.Count > 0 && prg.Next()?.Range.Tables.Count > 0)
                    {
                        prg = prg.Next();
                        continue;
                    }

                    // After the delete, prg is not advanced; the next pass checks the paragraph
                    // that prg now refers to.
                    prg.Range.Delete();
                    // Ends the walk when nothing follows the deleted paragraph, for example when
                    // it was the last one in the document.
                    if (prg.Next() == null) break;
                }
            }
            finally
            {
                ps.Finish();
                Application.ScreenUpdating = true;
            }
        }


        /// <summary>
        /// Заполнение неразрывных пробелов 
        /// </summary>
        public void SpaceNoBreak()
        {
            // Most rules put a leading space before the abbreviation so it matches only as a
            // separate word; " АО" therefore does not hit the end of "ЗАО". Each legal form has
            // two rules: one swaps the character after the form for ^s, and the other keeps the
            // following character and inserts ^s before it. Abbreviations written after their
            // name, such as "обл." or "р-н", get ^s before them, binding them to the preceding
            // word. The last two rules join numbers: "10 000" becomes 10^s000, "(495) 123" is
            // joined after the bracket, and "5 кг" becomes 5^sкг.
            List<RuleReplace> rules = new List<RuleReplace>
            {
                new RuleReplace( "Правовые формы: ЗАО", " ЗАО" + "^0032", " ЗАО" + "^s", true),
                new RuleReplace( "Правовые формы: ЗАО", " ЗАО" + "^0034", " ЗАО" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: ООО", " ООО" + "^0032", " ООО" + "^s", true),
                new RuleReplace( "Правовые формы: ООО", " ООО" + "^0034", " ООО" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: ОАО", " ОАО" + "^0032", " ОАО" + "^s", true),
                new RuleReplace( "Правовые формы: ОАО", " ОАО" + "^0034", " ОАО" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: НАО", " НАО" + "^0032", " НАО" + "^s", true),
                new RuleReplace( "Правовые формы: НАО", " НАО" + "^0034", " НАО" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: ПАО", " ПАО" + "^0032", " ПАО" + "^s", true),
                new RuleReplace( "Правовые формы: ПАО", " ПАО" + "^0034", " ПАО" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: АО", " АО" + "^0032", " АО" + "^s", true),
                new RuleReplace( "Правовые формы: АО", " АО" + "^0034", " АО" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: ИП", " ИП" + "^0032", " ИП" + "^s", true),
                new RuleReplace( "Правовые формы: ИП", " ИП" + "^0034", " ИП" + "^s" + "^0034", true),
                new RuleReplace( "Правовые формы: LLC", " LLC" + "^0032", " LLC" + "^s", true),
                new RuleReplace( "Правовые формы: LLC", " LLC" + "^0034", " LLC" + "^s" + "^0034", true),

                new RuleReplace( "Сокращения субъектов РФ: Республика", " респ." + "^0032", " респ." + "^s", true),
                new RuleReplace( "Сокращения субъектов РФ: Область", "^0032" + "обл.", "^s" + "обл.", true),
                new RuleReplace( "Сокращения субъектов РФ: г.ф.з.", " г.ф.з." + "^0032", " г.ф.з.^s", true),
                new RuleReplace( "Сокращения субъектов РФ: а.обл.", "^0032" + "а.обл.", "^s" + "а.обл.", true),
                new RuleReplace( "Сокращения субъектов РФ: а.окр.", "^0032" + "а.окр.", "^s" + "а.окр.", true),

                new RuleReplace( "Сокращения муниципальных образований: м.р-н", "^0032" + "м.р-н", "^s" + "м.р-н", true),
                new RuleReplace( "Сокращения муниципальных образований: г.п.", " г.п." + "^0032", " г.п." + "^s", true),
                new RuleReplace( "Сокращения муниципальных образований: с.п..", " с.п." + "^0032", " с.п." + "^s", true),

                new RuleReplace( "Сокращения административно-территориальных единиц: пос.", " пос." + "^0032", " пос." + "^s", true),
                new RuleReplace( "Сокращения административно-территориальных единиц: р-н", "^0032" + "р-н", "^s" + "р-н", true),

                new RuleReplace( "Сокращения населенных пунктов: г.", " г." + "^0032", " г." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: пгт.", " пгт." + "^0032", " пгт." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: рп.", " рп." + "^0032", " рп." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: кп.", " кп." + "^0032", " кп." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: гп.", " гп." + "^0032", " гп." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: п.", " п." + "^0032", " п." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: д.", " д." + "^0032", " д." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: с.", " с." + "^0032", " с." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: сл.", " сл." + "^0032", " сл." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: ст.", " ст." + "^0032", " ст." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: у.", " у." + "^0032", " у." + "^s", true),
                new RuleReplace( "Сокращения населенных пунктов: х.", " х." + "^0032", " х." + "^s", true),

                new RuleReplace( "Сокращения улично-дорожной сети: ал.", " ал." + "^0032", " ал." + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: б-р", " б-р" + "^0032", " б-р" + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: пер.", " пер." + "^0032", " пер." + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: пл.", " пл." + "^0032", " пл." + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: наб.", " наб." + "^0032", " наб." + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: пр-д", " пр-д" + "^0032", " пр-д" + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: пр-кт", " пр-кт" + "^0032", " пр-кт" + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: туп.", " туп." + "^0032", " туп." + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: ул.", " ул." + "^0032", " ул." + "^s", true),
                new RuleReplace( "Сокращения улично-дорожной сети: ш.", " ш." + "^0032", " ш." + "^s", true),

                new RuleReplace( "Сокращения элементов адресации: влд.", " влд." + "^0032", " влд." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: двлд.", " двлд." + "^0032", " двлд." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: зд.", " зд." + "^0032", " зд." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: кв.", " кв." + "^0032", " кв." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: ком.", " ком." + "^0032", " ком." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: к.", " к." + "^0032", " к." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: корп.", " корп." + "^0032", " корп." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: оф.", " оф." + "^0032", " оф." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: пом.", " пом." + "^0032", " пом." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: помещ.", " помещ." + "^0032", " помещ." + "^s", true),
                new RuleReplace( "Сокращения элементов адресации: стр.", " стр." + "^0032", " стр." + "^s", true),

                new RuleReplace(
                    "Неразрывный пробел между числами",
                    "([0-9\\)])" + "^0032" + "([0-9\\(])",
                    "\\1" + "^s" + "\\2",
                    true),
                new RuleReplace(
                    "Неразрывный пробел между числом и размерностью",
                    "([0-9])" + "^0032" + "([A-Za-zА-яЁё])",
                    "\\1" + "^s" + "\\2",
                    true)
            };

            Progress ps = new Progress("Удаление лишних переносов на следующую строку", rules.Count, new WinHwnd());

            // The rules run one by one in list order, each as a separate Replace All through
            // FindAndReplace.
            foreach (RuleReplace rule in rules)
            {
                if (!ps.TaskStart(rule.Name)) break;
                FindAndReplace(rule);
            }

            ps.Finish();
        }

        /// <summary>
        /// Замена кавычек
        /// </summary>
        public void QuotesReplace()
        {
            List<RuleReplace> rules;

            // The setting picks the direction. When it is true, the three source quote codes are
            // turned into one opening and one closing code. When it is false, the paired codes and
            // the other quote codes are turned back into a single code.
            if (_settings.Data.EditorPairQuotes)
            {
                // A quote directly followed by a letter or digit is treated as opening, and one
                // directly preceded by a letter or digit as closing. Since opening rules run
                // first, a quote between two letters becomes an opening one, and a quote with
                // spaces on both sides matches neither.
                rules = new List<RuleReplace>
            {
                new RuleReplace(
                    "Замена левых кавычек",
                    "^0034([A-Za-zА-яЁё0-9])",
                    "^0171\\1",
                    true),
                new RuleReplace(
                    "Замена левых кавычек",
                    "^0147([A-Za-zА-яЁё0-9])",
                    "^0171\\1",
                    true),
                new RuleReplace(
                    "Замена левых кавычек",
                    "^0148([A-Za-zА-яЁё0-9])",
                    "^0171\\1",
                    true),

                new RuleReplace(
                    "Замена правых кавычек",
                    "([A-Za-zА-яЁё0-9])" + "^0034",
                    "\\1" + "^0187",
                    true),
                new RuleReplace(
                    "Замена правых кавычек",
                    "([A-Za-zА-яЁё0-9])" + "^0147",
                    "\\1" + "^0187",
                    true),
                new RuleReplace(
                    "Замена правых кавычек",
                    "([A-Za-zА-яЁё0-9])" + "^0148",
                    "\\1" + "^0187",
                    true)
            };
            }
            else
            {
                rules = new List<RuleReplace>
            {
                new RuleReplace(
                    "Замена левых кавычек",
                    "^0171([A-Za-zА-яЁё0-9])",
                    "^0034\\1",
                    true),
                new RuleReplace(
                    "Замена левых кавычек",
                    "^0147([A-Za-zА-яЁё0-9])",
                    "^0034\\1",
                    true),
                new RuleReplace(
                    "Замена левых кавычек",
                    "^0148([A-Za-zА-яЁё0-9])",
                    "^0034\\1",
                    true),

                new RuleReplace(
                    "Замена правых кавычек",
                    "([A-Za-zА-яЁё0-9])" + "^0187",
                    "\\1" + "^0034",
                    true),
                new RuleReplace(
                    "Замена правых кавычек",
                    "([A-Za-zА-яЁё0-9])" + "^0147",
                    "\\1" + "^0034",
                    true),
                new RuleReplace(
                    "Замена правых кавычек",
                    "([A-Za-zА-яЁё0-9])" + "^0148",
                    "\\1" + "^0034",
                    true)
            };
            }

            Progress ps = new Progress("Замена кавычек", rules.Count, new WinHwnd());

            foreach (RuleReplace rule in rules)
            {
                if (!ps.TaskStart(rule.Name)) break;
                FindAndReplace(rule);
            }

            ps.Finish();
        }

        /// <summary>
        /// The settings hold these choices as ints that Dimension compares against (int) casts of
        /// the members, so member order defines what each stored number means.
        /// </summary>
        public enum USDType
        {
            No,
            NoSpace,
            WhithSpace,
            Simbol
        }

        public enum EURType
        {
            No,
            Text,
            Simbol
        }

        public enum TonnageType
        {
            No,
            T,
            Tn
        }

        public enum SquareType
        {
            No,
            NoSpace,
            WhithSpace,
        }

        public enum VolumeType
        {
            No,
            NoSpace,
            WhithSpace,
        }

        public enum ImageLabelLocation
        {
            Top,
            Bottom
        }

        public enum ImageLabelType
        {
            No,
            ByFile,
            ByFolder,
            ByFolderFile,
            ByOrder
        }

        public enum SearchLevel
        {
            One,
            All
        }

        /// <summary>
        /// Размерности
        /// </summary>
        public void Dimension()
        {
            // Each setting adds rules only for its recognised non-No values; No or any other
            // number adds nothing. The million and billion rules at the end are always added, so
            // the list is never empty.
            List<RuleReplace> rules = new List<RuleReplace>();

            switch (_settings.Data.EditSquare)
            {
                case (int)SquareType.NoSpace:
                    // The existing spaced form is normalised before " м2" is converted, so both
                    // end up alike: " 20 м2" becomes " 20 кв.м".
                    rules.Add(new RuleReplace("Квадратные метры", "кв. м", "кв.м", false));
                    rules.Add(new RuleReplace("Квадратные метры", " м2", " кв.м", false));
                    break;

                case (int)SquareType.WhithSpace:
                    rules.Add(new RuleReplace("Квадратные метры", "кв.м", "кв. м", false));
                    rules.Add(new RuleReplace("Квадратные метры", " м2", " кв. м", false));
                    break;
            }

            // Same pattern as the area rules, for "куб." and " м3".
            switch (_settings.Data.EditVolume)
            {
                case (int)VolumeType.NoSpace:
                    rules.Add(new RuleReplace("Кубические метры", "куб. м", "куб.м", false));
                    rules.Add(new RuleReplace("Кубические метры", " м3", " куб.м", false));
                    break;

                case (int)VolumeType.WhithSpace:
                    rules.Add(new RuleReplace("Кубические метры", "куб.м", "куб. м", false));
                    rules.Add(new RuleReplace("Кубические метры", " м3", " куб. м", false));
                    break;
            }

            // In the text modes, '$' followed by digits and spaces is rewritten with the unit
            // after the amount; "$100," traces to group 1 "100" and group 2 ",", giving "100
            // долл.США ,".
            switch (_settings.Data.EditUSD)
            {
                case (int)USDType.NoSpace:
                    rules.Add(new RuleReplace("Доллары США", "долл. США", "долл.США", false));
                    rules.Add(new RuleReplace(
                        "Доллары США",
                        '$' + "([0-9^0032^s]@)([!0-9^0032^s])", "\\1" + ' ' + "долл.США" + ' ' + "\\2",
                        true));
                    break;

                case (int)USDType.WhithSpace:
                    rules.Add(new RuleReplace("Доллары США", "долл.США", "долл. США", false));
                    rules.Add(new RuleReplace(
                        "Доллары США",
                        '$' + "([0-9^0032^s]@)([!0-9^0032^s])", "\\1" + ' ' + "долл." + ' ' + "США" + ' ' + "\\2",
                        true));
                    break;

                // The third group, the currency words, is matched but left out of the replacement,
                // so the words are dropped and '$' is put after the preceding character and before
                // the amount. The first rule takes "долл." followed by a space or ^s before "США",
                // and the second takes the joined form.
                case (int)USDType.Simbol:
                    rules.Add(new RuleReplace(
                        "Доллары США",
                        "([!0-9^0032^s])([0-9^0032^s]@)(долл.[^0032^s]США)",
                        "\\1" + ' ' + '$' + "\\2",
                        true));
                    rules.Add(new RuleReplace(
                        "Доллары США",
                        "([!0-9^0032^s])([0-9^0032^s]@)(долл.США)",
                        "\\1" + ' ' + '$' + "\\2",
                        true));
                    break;
            }

            switch (_settings.Data.EditEUR)
            {
                case (int)EURType.Text:
                    // "€50." traces to group 1 "50" and group 2 ".", giving "50 евро .".
                    rules.Add(new RuleReplace(
                        "Евро",
                        '€' + "([0-9^0032^s]@)([!0-9^0032^s])",
                        "\\1" + ' ' + "евро" + ' ' + "\\2",
                        true));
                    break;

                case (int)EURType.Simbol:
                    // As with the dollar symbol mode, the matched "евро" group is not written
                    // back, and '€' goes before the amount.
                    rules.Add(new RuleReplace(
                        "Евро",
                        "([!0-9^0032^s])([0-9^0032^s]@)(евро)",
                        "\\1" + ' ' + "€" + "\\2",
                        true));
                    break;
            }

            switch (_settings.Data.EditTonnage)
            {
                case (int)TonnageType.T:
                    // An amount, then "тн" and a space, then a non-digit: "5 тн груза" becomes "5
                    // т груза".
                    rules.Add(new RuleReplace(
                        "Тонны",
                        "([0-9^0032^s]@)тн ([!0-9^0032^s])",
                        "\\1" + "т" + ' ' + "\\2",
                        true));
                    break;

                case (int)TonnageType.Tn:
                    // The reverse of the case above: "5 т груза" becomes "5 тн груза".
                    rules.Add(new RuleReplace(
                        "Тонны",
                        "([0-9^0032^s]@)т ([!0-9^0032^s])",
                        "\\1" + "тн" + ' ' + "\\2",
                        true));
                    break;
            }

            // These two rules use literal text, so every "млн." and "млрд." in range loses its
            // dot, whatever precedes it.
            rules.Add(new RuleReplace("Сокращения млн. в млн", "млн.", "млн", false));
            rules.Add(new RuleReplace("Сокращения млрд. в млрд", "млрд.", "млрд", false));

            Progress ps = new Progress("Размерности", rules.Count, new WinHwnd());

            foreach (RuleReplace rule in rules)
            {
                if (!ps.TaskStart(rule.Name)) break;
                FindAndReplace(rule);
            }

            ps.Finish();
        }

        private void FindAndReplace(RuleReplace rule)
        {
            // Each rule goes through this one call: the Find properties are set first, then
            // Execute is called with only Replace given. The Type.Missing arguments fall back to
            // those properties, so a single call replaces every match in the range.
            Range range;

            // A selection of one character or a bare caret counts as no selection. The search then
            // starts from an empty range at the beginning of the document instead of being
            // confined to the selection.
            if (Application.Selection.Range.Characters.Count > 1)
                range = Application.Selection.Range;
            else
                range = Application.ActiveDocument.Range(0, 0);

            range.Find.ClearFormatting();                       //відміна пошуку за форматом
            range.Find.Replacement.ClearFormatting();           //відміна заміни за форматом
            range.Find.MatchWildcards = rule.MatchWildcards;    //використання підстановних знаків
            range.Find.Text = rule.Find;            //текст пошуку
            range.Find.Replacement.Text = rule.Replace;    //текст заміни
            range.Find.Forward = true;              //пошук вперед
            range.Find.Wrap = WdFindWrap.wdFindStop;        //зупинка пошуку в кінці діапазону

            //виконання заміни   
            range.Find.Execute(FindText: Type.Missing, MatchCase: Type.Missing, MatchWholeWord: Type.Missing,
                MatchWildcards: Type.Missing, MatchSoundsLike: Type.Missing, MatchAllWordForms: Type.Missing,
                Forward: Type.Missing, Wrap: Type.Missing, Format: Type.Missing, ReplaceWith: Type.Missing,
                Replace: WdReplace.wdReplaceAll, MatchKashida: Type.Missing, MatchDiacritics: Type.Missing,
                MatchAlefHamza: Type.Missing, MatchControl: Type.Missing);
        }

        #endregion

        #region Управление защитой текста

        /// <summary>
        /// Защита выделенного диапазона от редактирования
        /// </summary>
        public void ProtectRange()
        {
            var range = Application.Selection.Range;
            if (range == null)
            {
                MessageBox.Show("Выделите фрагмент документа", "Диапазон не задан", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The group content control keeps the enclosed content from being edited, and
            // LockContentControl keeps the control itself from being deleted; UnprotectRange
            // reverses both.
            range.ContentControls.Add(WdContentControlType.wdContentControlGroup).LockContentControl = true;
        }

        /// <summary>
        /// Разблокирование диапазона или всего документа
        /// </summary>
        public void UnprotectRange()
        {
            Range slktRange = Application.Selection.Range;
            // A collapsed selection asks first and, on Yes, widens the work to the whole document
            // content; No ends the command with nothing changed.
            if (slktRange.End - slktRange.Start == 0)
            {
                if (MessageBox.Show(
                    "Разблокировать все поля в документе? \n\n" + "Чтобы разблокировать часть документа, выделите ее и вызовите команду.",
                    "Снятие блорировки", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    != DialogResult.Yes) return;

                slktRange = Application.ActiveDocument.Content;
            }

            // n numbers the controls only for the progress labels.
            int n = 0;
            int count = slktRange.ContentControls.Count;

            Progress ps = new Progress("Разблокирование текста", count, new WinHwnd());

            // Only content controls inside the chosen range are visited. The count shown
            // afterwards is the number found before the loop, even if the user cancels partway.
            // The loop runs over a copy, because Ungroup removes controls from the collection.
            foreach (ContentControl cl in slktRange.ContentControls.Cast<ContentControl>().ToList())
            {
                n++;

                if (!ps.TaskStart($"Разблокировка поля {n}")) break;

                // The lock is cleared before Ungroup, because a locked control cannot be removed.
                cl.LockContentControl = false;
                // Ungroup removes the group control that protection created. The content stays,
                // and only the wrapper goes away. Other controls are only unlocked.
                if (cl.Type == WdContentControlType.wdContentControlGroup)
                    cl.Ungroup();
            }

            ps.Finish();

            MessageBox.Show(
                count > 0 ? $"Поля разблокированны. Количество: {count}" : "Заблокированных полей нет",
                "Разблокирование текста", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        

        #endregion

    }
}
