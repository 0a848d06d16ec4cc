/*
 * Formats the Word table at the current selection: it applies a table style and its style options,
 * marks heading rows, can equalise column widths, aligns cell text, and inserts a numbered caption
 * and a source line. On load it checks that the selection holds a table, refreshes the cached
 * table-style names in settings when needed, fills the style list and loads one of three stored
 * presets. Every checkbox, alignment radio button, row count and style choice writes the controls
 * back into the selected preset and saves it. While GetSet fills the controls, _settingReading
 * suppresses those writes. OK applies the steps in a fixed order, and the source placement depends
 * on where the caption ended up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;
using MS.ProgressBar;

namespace DocMaker.Forms
{
    public partial class FormTableFormat : Form
    {
        /// <summary>
        /// Выделенная таблица в документе
        /// </summary>
        private Table _table;

        /// <summary>
        /// Ссылка на приложения Word
        /// </summary>
        private readonly Application _appWord;

        /// <summary>
        /// Ссылка на документ
        /// </summary>
        private readonly Document _doc;

        /// <summary>
        /// Настройки программы
        /// </summary>
        private readonly ProgramData.Settings _settings;

        /// <summary>
        /// Указывает на то, что выполняется чтение настроек, поэтому следует
        /// приостановить их обработку
        /// </summary>
        private bool _settingReading;

        /// <summary>
        /// Имя типа подписи к таблице
        /// </summary>
        private string _tableLabel;

        /// <summary>
        /// Форматирование таблиц
        /// </summary>
        public FormTableFormat()
        {
            // The designer sets rdoSave1.Checked and nudTitleRowsCount.Value before attaching
            // their handlers, so neither GetSet nor SaveSet runs during construction.
            InitializeComponent();

            // The Word objects and settings are captured once here. The form keeps working on the
            // document that was active when it was created.
            _appWord = Globals.ThisAddIn.Application;
            _doc = _appWord.ActiveDocument;
            _settings = Globals.ThisAddIn.Settings;
        }

        /// <summary>
        /// Подсказка подставляемая в поле при открытии формы
        /// </summary>
        private const string TitleTip = "Заполните это поле если необходимо вставить новое название таблицы";

        /// <summary>
        /// Подсказка подставляемая в поле при открытии формы
        /// </summary>
        private const string SourceTip = "Заполните это поле если необходимо вставить новый источник информации";

        /// <summary>
        /// Создаём заголовоки
        /// </summary>
        private void SetTitleRow()
        {
            // Only counts above 1 mark rows, so 0 or 1 leaves the rows' heading flag as it is.
            // Example: with 3, the range runs from the start of cell (1,1) to one position before
            // cell (4,1), which covers rows 1 to 3.
            if (nudTitleRowsCount.Value > 1)
            {
                // -1 is the COM value of True, so those rows become repeating header rows. The
                // table needs at least count + 1 rows; otherwise Cell throws, the exception leaves
                // Ok_Click, and the later steps do not run.
                _doc
                    .Range(
                        _table.Cell(1, 1).Range.Start,
                        _table.Cell((int)nudTitleRowsCount.Value + 1, 1).Range.Start - 1)
                    .Rows.HeadingFormat
                    = -1;
            }
        }

        /// <summary>
        /// Выравнивание столбцов по ширине
        /// </summary>
        private bool DistributeWidth()
        {
            // An unchecked box counts as success, so Ok_Click shows no warning.
            if (!chkNeedColumsSameWidth.Checked)
                return true;
            
            try
            {
                // This acts on the cells of the current Word selection, not on _table, so the
                // result depends on what the user had selected. Any COM error is turned into
                // false.
                _appWord.Selection.Cells.DistributeWidth();
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Сохраняем новые стили в программе
        /// </summary>
        private void SaveNewTableStyles()
        {
            // The styles are read before Clear, so an exception while reading leaves the cached
            // list as it was. The list is replaced, not merged.
            var styles = GetTableStyles();
            _settings.Data.TableStyles.Clear();
            _settings.Data.TableStyles.AddRange(styles);
            _settings.Save();
        }

        /// <summary>
        /// Возвращает список стилей для таблиц
        /// </summary>
        /// <returns></returns>
        private List<string> GetTableStyles()
        {
            var style = new List<string>();
            var pr = new Progress("Загрузка стилей таблиц в текущем документе", _doc.Styles.Count, 0, 1);

            foreach (Style tst in _doc.Styles)
            {
                // TaskStart is called before the filter, so every style, kept or skipped, produces
                // one call.
                pr.TaskStart("Обработка стиля " + tst.NameLocal, 1);

                // Locked styles and any style that is not a table style are skipped. NameLocal is
                // the name that StyleExists and lstTableStyle also work with.
                if (tst.Locked || tst.Type != WdStyleType.wdStyleTypeTable)
                    continue;

                style.Add(tst.NameLocal);
            }

            pr.Finish();
            return style;
        }

        /// <summary>
        /// Проверяем наличие стиля в документе
        /// </summary>
        private bool StyleExists(string styleName)
        {
            // This is a linear scan with an exact, case-sensitive comparison. The check in Load
            // calls it once per cached name.
            foreach (Style style in _doc.Styles)
            {
                if (style.NameLocal == styleName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Формирование выравнивания текста в ячейках
        /// </summary>
        private bool AlignmentTable()
        {
            // Each option is tested in its own if, so with no alignment button checked nothing
            // changes and true is returned. Failures are collected in error so that the later
            // options still run.
            var error = false;

            if (rdoAlignCentreCentre.Checked)
            {
                AlignmentCenter(_table.Range);
            }

            if (rdoAlignLeftCentre.Checked)
            {
                // The whole table is centred first and column 1 is then overridden. Swapping the
                // two calls would leave column 1 centred.
                AlignmentCenter(_table.Range);
                
                try
                {
                    // Selecting the column moves the user's Word selection. If Word cannot select
                    // the column, the failure is only recorded.
                    _table.Columns[1].Select();
                    AlignmentLeft(_appWord.Selection.Range);
                }
                catch { error = true; }
            }

            if (rdoAlignLeftRight.Checked)
            {
                // This follows the same pattern as above, with right alignment for the rest of the
                // table.
                AlignmentRight(_table.Range);
                
                try
                {
                    _table.Columns[1].Select();
                    AlignmentLeft(_appWord.Selection.Range);
                }
                catch { error = true; }
            }

            if (rdoAlignCenterTextWidth.Checked)
                AlignmentNormal(_table.Range);

            try
            {
                // Each column's alignment is chosen from one sample cell, the first row after the
                // heading rows. With 2 heading rows, row 3 decides for the whole column.
                if (rdoAlignAuto.Checked)
                {
                    foreach (Column col in _table.Columns)
                    {
                        // If the table has no row at that index, the exception goes to the catch
                        // below, and columns not yet reached keep their previous alignment.
                        var cellText = col.Cells[(int)nudTitleRowsCount.Value + 1].Range.Text;

                        // A Word cell's text ends with a paragraph mark and a cell marker, and
                        // only the last character is cut. "1500\r\a" becomes "1500\r", which
                        // double.TryParse accepts because its default style allows trailing white
                        // space. An empty cell leaves "\r" and is aligned left.
                        cellText = cellText.Substring(0, cellText.Length - 1);
                        // Dates are tried before numbers, so text that both parsers accept is
                        // centred. Both parsers use the current culture. Word's Column has no
                        // Range, so the column is selected and aligned through the selection.
                        col.Select();
                        if (DateTime.TryParse(cellText, out _))
                            AlignmentCenter(_appWord.Selection.Range);
                        else if (double.TryParse(cellText, out _))
                            AlignmentRight(_appWord.Selection.Range);
                        else
                            AlignmentLeft(_appWord.Selection.Range);
                    }
                }
            }
            catch
            {
                // One try covers the whole loop, so the first failing column stops the rest. The
                // caller only learns that something failed.
                error = true;
            }

            return !error;
        }

        /// <summary>
        /// Выравнивание по центру
        /// </summary>
        private void AlignmentCenter(Range range)
        {
            range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
        }

        /// <summary>
        /// Выравнивание по левому краю
        /// </summary>
        private void AlignmentLeft(Range range)
        {
            range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
        }

        /// <summary>
        /// Выравнивание по правому краю
        /// </summary>
        private void AlignmentRight(Range range)
        {
            range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
        }

        /// <summary>
        /// Выравнивание по ширине
        /// </summary>
        private void AlignmentNormal(Range range)
        {
            // Justified alignment stretches each full line to both cell edges.
            range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
        }

        /// <summary>
        /// Создание подписи
        /// </summary>
        private void SetCaption()
        {
            // Without the checkbox, no caption is inserted and no label is created.
            if (!chkNeedCaption.Checked) 
                return;
            
            // The label is looked up in Word's application-wide caption label list and added only
            // if missing, so repeated runs create no duplicates.
            if (!IsSetCaptionLabels())
                CreateCaptionLabels();

            // The leading space separates the typed title from the label and number that Word
            // writes. Text equal to the tip counts as no title, while whitespace-only input counts
            // as a title.
            if (txtCaption.Text != TitleTip)
            {
                _table.Range.InsertCaption(_tableLabel, " " + txtCaption.Text,
                    Type.Missing, Type.Missing, Type.Missing);
            }
            else
            {
                // Type.Missing leaves TitleAutoText, Position and ExcludeLabel at Word's defaults.
                _table.Range.InsertCaption(_tableLabel, "", Type.Missing, Type.Missing, Type.Missing);
            }

            if (txtCaption.Text != TitleTip)
                return;

            // Runs only when the caption field still shows the tip. These steps start at the end
            // of the caption, where InsertCaption leaves the selection. They cut the caption
            // paragraph and paste it back as plain text, so reordering them changes which text is cut.
            _appWord.Selection.TypeText(" ");
            _appWord.Selection.HomeKey(WdUnits.wdLine);
            _appWord.Selection.Paragraphs[1].Range.Select();
            _appWord.Selection.Cut();
            _appWord.Selection.PasteAndFormat(WdRecoveryType.wdFormatPlainText);
            _appWord.Selection.MoveRight(WdUnits.wdCharacter);
        }

        /// <summary>
        /// Кнопка ОК, применяем форматирование к таблице
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            // Стиль таблицы и его параметры
            if (lstTableStyle.SelectedItem != null)
                _table.Style = lstTableStyle.SelectedItem.ToString();

            // These flags only choose which parts of the table style take effect. They are set
            // even when no style is selected, and then they act on the table's current style.
            _table.ApplyStyleHeadingRows = chkNeedTitle.Checked;
            _table.ApplyStyleLastRow = chkNeedTotal.Checked;
            _table.ApplyStyleRowBands = chkNeedRowBands.Checked;
            _table.ApplyStyleColumnBands = chkNeedColumnBands.Checked;
            _table.ApplyStyleFirstColumn = chkNeedFirstColumn.Checked;
            _table.ApplyStyleLastColumn = chkNeedLastColumn.Checked;

            // The warnings below do not stop the sequence; only a thrown exception does, and then
            // Close is never reached.
            SetTitleRow();

            if (!DistributeWidth())
                MessageBox.Show("Не удалось выровнять ширину столбцов", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            if (!AlignmentTable())
                MessageBox.Show("Не удалось выровнять текст в ячейках таблицы", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // Название над таблицей сдвигает её начало, название под таблицей - нет
            var tableStart = _table.Range.Start;
            SetCaption();
            // Example: a table that starts at 500 starts at 520 after a 20-character caption is
            // inserted above it, so captionBelow is false. A caption below leaves the start at
            // 500, so it is true. Without a caption the flag is false, and the source goes
            // straight after the table.
            var captionBelow = chkNeedCaption.Checked && _table.Range.Start == tableStart;

            if (chkNeedSource.Checked)
            {
                // Text equal to the tip inserts the prefix with nothing after it.
                if (txtSource.Text == SourceTip)
                    InsertSource("", captionBelow);
                else
                    InsertSource(txtSource.Text, captionBelow);
            }

            Close();
        }

        /// <summary>
        /// Вставка источника под таблицей, а если название встало под таблицей - под названием
        /// </summary>
        private void InsertSource(string source, bool underCaption)
        {
            // Первый абзац после таблицы
            var range = _doc.Range(_table.Range.End, _table.Range.End).Paragraphs[1].Range;
            int start;

            // The empty range at the table's end makes Paragraphs[1] the paragraph that follows
            // the table. That is the caption when it was placed below; otherwise it is whatever
            // comes next.
            if (underCaption)
            {
                // Новый абзац после названия
                start = range.End;
                range.InsertParagraphAfter();
            }
            else
            {
                // Новый абзац сразу после таблицы
                start = range.Start;
                range.InsertParagraphBefore();
            }

            // start is taken before the paragraph mark is added. The mark goes in at that same
            // position, so start is the beginning of the new empty paragraph, and the text lands
            // in it ahead of its mark.
            _doc.Range(start, start).InsertAfter("Источник: " + source);
        }

        /// <summary>
        /// Кнопка отмена
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The document is left untouched. Option changes made while the form was open have
            // already been saved by SaveSet.
            Close();
        }

        /// <summary>
        /// Сохранение выбранных настроек в программе
        /// </summary>
        private void SaveSet()
        {
            // Every change event calls this method. While GetSet fills the controls it returns at
            // once; otherwise each assignment there would save a half-loaded preset over the
            // stored one.
            if (_settingReading) return;

            var num = GetSaveNum();
            // This relies on GetSet, run during Load, having created the three presets when the
            // list was empty.
            var setTable = _settings.Data.FormatTable[num];

            setTable.NeedCaption = chkNeedCaption.Checked;
            setTable.NeedTitle = chkNeedTitle.Checked;
            setTable.NeedTotal = chkNeedTotal.Checked;
            setTable.NeedRows = chkNeedRowBands.Checked;
            setTable.NeedColumns = chkNeedColumnBands.Checked;
            setTable.NeedFirstColumn = chkNeedFirstColumn.Checked;
            setTable.NeedLastColumn = chkNeedLastColumn.Checked;
            setTable.TitleRowsCount = (int)nudTitleRowsCount.Value;
            setTable.NeedColumnsSameWidth = chkNeedColumsSameWidth.Checked;
            setTable.AlignCentreCentre = rdoAlignCentreCentre.Checked;
            setTable.AlignLeftCentre = rdoAlignLeftCentre.Checked;
            setTable.AlignLeftRight = rdoAlignLeftRight.Checked;
            setTable.AlignCenterTextWidth = rdoAlignCenterTextWidth.Checked;
            setTable.AlignAuto = rdoAlignAuto.Checked;
            setTable.NeedSource = chkNeedSource.Checked;
            
            // No selection is stored as an empty string, which matches no item when GetSet
            // restores the preset.
            if (lstTableStyle.SelectedItem == null)
                setTable.TableStyle = string.Empty;
            else
                setTable.TableStyle = lstTableStyle.SelectedItem.ToString();

            // Settings are saved on every change, not only on OK.
            _settings.Save();
        }

        /// <summary>
        /// Получение установок из программы
        /// </summary>
        private void GetSet()
        {
            // The flag stays set for the whole fill, so the change events raised by the
            // assignments below do not save.
            _settingReading = true;

            var num = GetSaveNum();

            // Empty settings get three default presets, indices 0 to 2, matching the values
            // GetSaveNum returns.
            if (_settings.Data.FormatTable.Count == 0)
            {
                for (var i = 0; i < 3; i++)
                    _settings.Data.FormatTable.Add(new ProgramData.SettingsFormatTable());
                _settings.Save();
            }

            var setTable = _settings.Data.FormatTable[num];

            chkNeedCaption.Checked = setTable.NeedCaption;
            chkNeedTitle.Checked = setTable.NeedTitle;
            chkNeedTotal.Checked = setTable.NeedTotal;
            chkNeedRowBands.Checked = setTable.NeedRows;
            chkNeedColumnBands.Checked = setTable.NeedColumns;
            chkNeedFirstColumn.Checked = setTable.NeedFirstColumn;
            chkNeedLastColumn.Checked = setTable.NeedLastColumn;
            // Assigning Value throws if the stored count is outside Minimum and Maximum, which the
            // designer leaves at 0 and 100.
            nudTitleRowsCount.Value = setTable.TitleRowsCount;
            chkNeedColumsSameWidth.Checked = setTable.NeedColumnsSameWidth;
            // Checking one radio button clears the others in its group box. If a preset holds
            // several true values, the last one assigned here wins.
            rdoAlignCentreCentre.Checked = setTable.AlignCentreCentre;
            rdoAlignLeftCentre.Checked = setTable.AlignLeftCentre;
            rdoAlignLeftRight.Checked = setTable.AlignLeftRight;
            rdoAlignCenterTextWidth.Checked = setTable.AlignCenterTextWidth;
            rdoAlignAuto.Checked = setTable.AlignAuto;
            chkNeedSource.Checked = setTable.NeedSource;
            
            // Only an exact match is selected. If nothing matches, the list keeps its current
            // selection, for example the style of the previously loaded preset.
            for (var i = 0; i < lstTableStyle.Items.Count; i++)
                if (lstTableStyle.Items[i].ToString() == setTable.TableStyle)
                {
                    lstTableStyle.SelectedItem = lstTableStyle.Items[i];
                }

            _settingReading = false;
        }

        /// <summary>
        /// Проверяем наличие в документе таблицы, находящейся в рабочем выделении
        /// </summary>
        /// <returns></returns>
        private bool IsTableSelection()
        {
            try
            {
                // Tables[1] throws when the selection holds no table. The value is discarded
                // because only the exception matters.
                _ = _appWord.Selection.Tables[1];
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Проверяем на предмет наличия типа подписи
        /// </summary>
        /// <returns></returns>
        private bool IsSetCaptionLabels()
        {
            // Exact comparison with the label name that Load reads from settings.
            foreach (CaptionLabel captionLabel in _appWord.CaptionLabels)
            {
                if (captionLabel.Name == _tableLabel)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Добавляем подпись таблиц в список подписей Word
        /// </summary>
        private void CreateCaptionLabels()
        {
            // Название таблицы ставится над таблицей
            _appWord.CaptionLabels.Add(_tableLabel).Position = WdCaptionPosition.wdCaptionPositionAbove;
        }

        /// <summary>
        /// Возвращает номер настройки, которая выбрана в данный момент
        /// </summary>
        /// <returns></returns>
        private int GetSaveNum()
        {
            if (rdoSave1.Checked)
            {
                return 0;
            }
            if (rdoSave2.Checked)
            {
                return 1;
            }
            if (rdoSave3.Checked)
            {
                return 2;
            }

            // With none of the three buttons checked, preset 0 is used.
            return 0;
        }

        /// <summary>
        /// Любое изменение состояния флажка
        /// </summary>
        private void FormCheckBoxChanged(object sender, EventArgs e)
        {
            // nudTitleRowsCount.ValueChanged is also wired here, so the heading row count is saved
            // like a checkbox.
            SaveSet();
        }

        /// <summary>
        /// Изменение выбора стиля таблицы
        /// </summary>
        private void TableStyleSelectChanged(object sender, EventArgs e)
        {
            // This also fires when GetSet selects an item, and then _settingReading stops the
            // save.
            SaveSet();
        }

        /// <summary>
        /// Изменение настройки работы с формой
        /// </summary>
        private void SlotSaveChanged(object sender, EventArgs e)
        {
            // Each rdoSave button raises CheckedChanged both when it is checked and when it is
            // cleared, so one switch can call GetSet twice. Each call reads whichever button is
            // checked at that moment.
            GetSet();
        }

        /// <summary>
        /// Любое изменение состояния переключателя
        /// </summary>
        private void FormRadioButtonChanged(object sender, EventArgs e)
        {
            // One alignment change raises two events, one for the button cleared and one for the
            // button set, so the preset can be saved twice.
            SaveSet();
        }

        /// <summary>
        /// Клик по значку выравнивания чисел по центру с центрированием в колонке
        /// </summary>
        private void PictureAlignCentreCentre_Click(object sender, EventArgs e)
        {
            // Checking the button raises its CheckedChanged, which saves the preset.
            rdoAlignCentreCentre.Checked = true;
        }

        /// <summary>
        /// Клик по значку выравнивания первого столбца по левому краю и чисел по центру
        /// </summary>
        private void PictureAlignLeftCentre_Click(object sender, EventArgs e)
        {
            rdoAlignLeftCentre.Checked = true;
        }

        /// <summary>
        /// Клик по значку выравнивания первого столбца по левому краю остальной - по правому
        /// </summary>
        private void PictureAlignLeftRight_Click(object sender, EventArgs e)
        {
            rdoAlignLeftRight.Checked = true;
        }

        /// <summary>
        /// Клик по значку выравнивания по ширине колонки
        /// </summary>
        private void PictureAlignCenterTextWidth_Click(object sender, EventArgs e)
        {
            rdoAlignCenterTextWidth.Checked = true;
        }

        /// <summary>
        /// Обработка получения фокуса полем ввода
        /// </summary>
        private void TxtCaption_Enter(object sender, EventArgs e)
        {
            // Only the tip is cleared, so typed text survives refocusing. Black marks real input
            // and gray marks the tip.
            if (txtCaption.Text != TitleTip)
                return;

            txtCaption.Text = "";
            txtCaption.ForeColor = Color.Black;
        }

        /// <summary>
        /// Обработка потери фокуса полем ввода
        /// </summary>
        private void TxtCaption_Leave(object sender, EventArgs e)
        {
            // Only an exactly empty box gets the tip back; spaces count as input.
            if (txtCaption.Text != "")
                return;

            txtCaption.Text = TitleTip;
            txtCaption.ForeColor = Color.Gray;
        }

        /// <summary>
        /// Обработка потери фокуса полем ввода
        /// </summary>
        private void TxtSource_Leave(object sender, EventArgs e)
        {
            if (txtSource.Text != "")
                return;

            // The tip is written back so that Ok_Click can detect that no source was entered.
            txtSource.Text = SourceTip;
            txtSource.ForeColor = Color.Gray;
        }

        /// <summary>
        /// Обработка получения фокуса полем ввода
        /// </summary>
        private void TxtSource_Enter(object sender, EventArgs e)
        {
            if (txtSource.Text != SourceTip)
                return;

            txtSource.Text = "";
            txtSource.ForeColor = Color.Black;
        }

        private void FormTableFormat_Load(object sender, EventArgs e)
        {
            //Проверяем наличие выделенной таблицы
            if (!IsTableSelection())
            {
                // Close inside Load ends the form before it is shown. The return keeps the code
                // below from reading Tables[1], which would throw.
                MessageBox.Show("Выделите таблицу", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Close();
                return;
            }

            // The table is fixed here from the selection at load time. Later selection changes,
            // such as those made by AlignmentTable, do not change which table is formatted.
            _table = _appWord.Selection.Tables[1];

            lstTableStyle.Items.Clear();

            // The cache is rebuilt when it is empty or when any cached name is missing from the
            // document. Styles added to the document since the last scan appear only after such a
            // rebuild.
            if (_settings.Data.TableStyles.Count == 0)
                SaveNewTableStyles();
            else
            {
                var needRestore = false;

                foreach (var lst in _settings.Data.TableStyles)
                {
                    if (StyleExists(lst))
                        continue;

                    // One missing name is enough to rebuild the whole list.
                    needRestore = true;
                    break;
                }

                if (needRestore)
                    SaveNewTableStyles();
            }

            foreach (var lst in _settings.Data.TableStyles)
                lstTableStyle.Items.Add(lst);

            // GetSet must run after the list is filled so that it can select the preset's style.
            GetSet();

            // Only SetCaption and the label helpers it calls read _tableLabel, so setting it after
            // GetSet is enough.
            _tableLabel = _settings.Data.TableLabel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control components and stays null when there
            // are none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTableFormat));
            this.groupName = new System.Windows.Forms.GroupBox();
            this.chkNeedCaption = new System.Windows.Forms.CheckBox();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.groupSource = new System.Windows.Forms.GroupBox();
            this.chkNeedSource = new System.Windows.Forms.CheckBox();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoSave3 = new System.Windows.Forms.RadioButton();
            this.rdoSave2 = new System.Windows.Forms.RadioButton();
            this.rdoSave1 = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstTableStyle = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.picAlignCenterTextWidth = new System.Windows.Forms.PictureBox();
            this.picAlignLeftRight = new System.Windows.Forms.PictureBox();
            this.picAlignLeftCentre = new System.Windows.Forms.PictureBox();
            this.picAlignCentreCentre = new System.Windows.Forms.PictureBox();
            this.rdoAlignAuto = new System.Windows.Forms.RadioButton();
            this.rdoAlignCenterTextWidth = new System.Windows.Forms.RadioButton();
            this.rdoAlignLeftRight = new System.Windows.Forms.RadioButton();
            this.rdoAlignLeftCentre = new System.Windows.Forms.RadioButton();
            this.rdoAlignCentreCentre = new System.Windows.Forms.RadioButton();
            this.nudTitleRowsCount = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.chkNeedLastColumn = new System.Windows.Forms.CheckBox();
            this.chkNeedFirstColumn = new System.Windows.Forms.CheckBox();
            this.chkNeedColumnBands = new System.Windows.Forms.CheckBox();
            this.chkNeedColumsSameWidth = new System.Windows.Forms.CheckBox();
            this.chkNeedRowBands = new System.Windows.Forms.CheckBox();
            this.chkNeedTotal = new System.Windows.Forms.CheckBox();
            this.chkNeedTitle = new System.Windows.Forms.CheckBox();
            this.groupName.SuspendLayout();
            this.groupSource.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignCenterTextWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignLeftRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignLeftCentre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignCentreCentre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTitleRowsCount)).BeginInit();
            this.SuspendLayout();
            // 
            // groupName
            // 
            this.groupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupName.Controls.Add(this.chkNeedCaption);
            this.groupName.Controls.Add(this.txtCaption);
            this.groupName.Location = new System.Drawing.Point(4, 3);
            this.groupName.Name = "groupName";
            this.groupName.Size = new System.Drawing.Size(630, 84);
            this.groupName.TabIndex = 1;
            this.groupName.TabStop = false;
            this.groupName.Text = "Название таблицы";
            // 
            // chkNeedCaption
            // 
            this.chkNeedCaption.AutoSize = true;
            this.chkNeedCaption.Location = new System.Drawing.Point(10, 18);
            this.chkNeedCaption.Name = "chkNeedCaption";
            this.chkNeedCaption.Size = new System.Drawing.Size(296, 17);
            this.chkNeedCaption.TabIndex = 3;
            this.chkNeedCaption.Text = "Применить форматирование, установить нумерацию";
            this.chkNeedCaption.UseVisualStyleBackColor = true;
            this.chkNeedCaption.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // txtCaption
            // 
            this.txtCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCaption.ForeColor = System.Drawing.Color.Gray;
            this.txtCaption.Location = new System.Drawing.Point(7, 40);
            this.txtCaption.Multiline = true;
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(618, 35);
            this.txtCaption.TabIndex = 4;
            this.txtCaption.Text = "Заполните это поле если необходимо вставить новое название таблицы";
            this.txtCaption.Enter += new System.EventHandler(this.TxtCaption_Enter);
            this.txtCaption.Leave += new System.EventHandler(this.TxtCaption_Leave);
            // 
            // groupSource
            // 
            this.groupSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSource.Controls.Add(this.chkNeedSource);
            this.groupSource.Controls.Add(this.txtSource);
            this.groupSource.Location = new System.Drawing.Point(4, 415);
            this.groupSource.Name = "groupSource";
            this.groupSource.Size = new System.Drawing.Size(630, 83);
            this.groupSource.TabIndex = 2;
            this.groupSource.TabStop = false;
            this.groupSource.Text = "Источник информации";
            // 
            // chkNeedSource
            // 
            this.chkNeedSource.AutoSize = true;
            this.chkNeedSource.Location = new System.Drawing.Point(10, 22);
            this.chkNeedSource.Name = "chkNeedSource";
            this.chkNeedSource.Size = new System.Drawing.Size(173, 17);
            this.chkNeedSource.TabIndex = 3;
            this.chkNeedSource.Text = "Применить форматирование";
            this.chkNeedSource.UseVisualStyleBackColor = true;
            this.chkNeedSource.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // txtSource
            // 
            this.txtSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSource.ForeColor = System.Drawing.Color.Gray;
            this.txtSource.Location = new System.Drawing.Point(7, 43);
            this.txtSource.Multiline = true;
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(618, 35);
            this.txtSource.TabIndex = 4;
            this.txtSource.Text = "Заполните это поле если необходимо вставить новый источник информации";
            this.txtSource.Enter += new System.EventHandler(this.TxtSource_Enter);
            this.txtSource.Leave += new System.EventHandler(this.TxtSource_Leave);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 513);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Варианты настроек";
            // 
            // rdoSave3
            // 
            this.rdoSave3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSave3.AutoSize = true;
            this.rdoSave3.Location = new System.Drawing.Point(202, 511);
            this.rdoSave3.Name = "rdoSave3";
            this.rdoSave3.Size = new System.Drawing.Size(31, 17);
            this.rdoSave3.TabIndex = 6;
            this.rdoSave3.Text = "3";
            this.rdoSave3.UseVisualStyleBackColor = true;
            this.rdoSave3.CheckedChanged += new System.EventHandler(this.SlotSaveChanged);
            // 
            // rdoSave2
            // 
            this.rdoSave2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSave2.AutoSize = true;
            this.rdoSave2.Location = new System.Drawing.Point(165, 511);
            this.rdoSave2.Name = "rdoSave2";
            this.rdoSave2.Size = new System.Drawing.Size(31, 17);
            this.rdoSave2.TabIndex = 7;
            this.rdoSave2.Text = "2";
            this.rdoSave2.UseVisualStyleBackColor = true;
            this.rdoSave2.CheckedChanged += new System.EventHandler(this.SlotSaveChanged);
            // 
            // rdoSave1
            // 
            this.rdoSave1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSave1.AutoSize = true;
            this.rdoSave1.Checked = true;
            this.rdoSave1.Location = new System.Drawing.Point(128, 511);
            this.rdoSave1.Name = "rdoSave1";
            this.rdoSave1.Size = new System.Drawing.Size(31, 17);
            this.rdoSave1.TabIndex = 8;
            this.rdoSave1.TabStop = true;
            this.rdoSave1.Text = "1";
            this.rdoSave1.UseVisualStyleBackColor = true;
            this.rdoSave1.CheckedChanged += new System.EventHandler(this.SlotSaveChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(511, 509);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(387, 509);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 28);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "ОК";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lstTableStyle);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.nudTitleRowsCount);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.chkNeedLastColumn);
            this.groupBox1.Controls.Add(this.chkNeedFirstColumn);
            this.groupBox1.Controls.Add(this.chkNeedColumnBands);
            this.groupBox1.Controls.Add(this.chkNeedColumsSameWidth);
            this.groupBox1.Controls.Add(this.chkNeedRowBands);
            this.groupBox1.Controls.Add(this.chkNeedTotal);
            this.groupBox1.Controls.Add(this.chkNeedTitle);
            this.groupBox1.Location = new System.Drawing.Point(4, 94);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(630, 316);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Таблица";
            // 
            // lstTableStyle
            // 
            this.lstTableStyle.FormattingEnabled = true;
            this.lstTableStyle.Location = new System.Drawing.Point(364, 18);
            this.lstTableStyle.Name = "lstTableStyle";
            this.lstTableStyle.Size = new System.Drawing.Size(257, 277);
            this.lstTableStyle.TabIndex = 12;
            this.lstTableStyle.SelectedIndexChanged += new System.EventHandler(this.TableStyleSelectChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.picAlignCenterTextWidth);
            this.groupBox2.Controls.Add(this.picAlignLeftRight);
            this.groupBox2.Controls.Add(this.picAlignLeftCentre);
            this.groupBox2.Controls.Add(this.picAlignCentreCentre);
            this.groupBox2.Controls.Add(this.rdoAlignAuto);
            this.groupBox2.Controls.Add(this.rdoAlignCenterTextWidth);
            this.groupBox2.Controls.Add(this.rdoAlignLeftRight);
            this.groupBox2.Controls.Add(this.rdoAlignLeftCentre);
            this.groupBox2.Controls.Add(this.rdoAlignCentreCentre);
            this.groupBox2.Location = new System.Drawing.Point(9, 198);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(345, 106);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Выравнивание текста";
            // 
            // picAlignCenterTextWidth
            // 
            this.picAlignCenterTextWidth.Image = ((System.Drawing.Image)(resources.GetObject("picAlignCenterTextWidth.Image")));
            this.picAlignCenterTextWidth.Location = new System.Drawing.Point(293, 26);
            this.picAlignCenterTextWidth.Name = "picAlignCenterTextWidth";
            this.picAlignCenterTextWidth.Size = new System.Drawing.Size(40, 36);
            this.picAlignCenterTextWidth.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAlignCenterTextWidth.TabIndex = 5;
            this.picAlignCenterTextWidth.TabStop = false;
            this.picAlignCenterTextWidth.Click += new System.EventHandler(this.PictureAlignCenterTextWidth_Click);
            // 
            // picAlignLeftRight
            // 
            this.picAlignLeftRight.Image = ((System.Drawing.Image)(resources.GetObject("picAlignLeftRight.Image")));
            this.picAlignLeftRight.Location = new System.Drawing.Point(205, 26);
            this.picAlignLeftRight.Name = "picAlignLeftRight";
            this.picAlignLeftRight.Size = new System.Drawing.Size(62, 36);
            this.picAlignLeftRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAlignLeftRight.TabIndex = 4;
            this.picAlignLeftRight.TabStop = false;
            this.picAlignLeftRight.Click += new System.EventHandler(this.PictureAlignLeftRight_Click);
            // 
            // picAlignLeftCentre
            // 
            this.picAlignLeftCentre.Image = ((System.Drawing.Image)(resources.GetObject("picAlignLeftCentre.Image")));
            this.picAlignLeftCentre.Location = new System.Drawing.Point(117, 26);
            this.picAlignLeftCentre.Name = "picAlignLeftCentre";
            this.picAlignLeftCentre.Size = new System.Drawing.Size(62, 36);
            this.picAlignLeftCentre.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAlignLeftCentre.TabIndex = 3;
            this.picAlignLeftCentre.TabStop = false;
            this.picAlignLeftCentre.Click += new System.EventHandler(this.PictureAlignLeftCentre_Click);
            // 
            // picAlignCentreCentre
            // 
            this.picAlignCentreCentre.Image = ((System.Drawing.Image)(resources.GetObject("picAlignCentreCentre.Image")));
            this.picAlignCentreCentre.Location = new System.Drawing.Point(29, 26);
            this.picAlignCentreCentre.Name = "picAlignCentreCentre";
            this.picAlignCentreCentre.Size = new System.Drawing.Size(62, 36);
            this.picAlignCentreCentre.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAlignCentreCentre.TabIndex = 2;
            this.picAlignCentreCentre.TabStop = false;
            this.picAlignCentreCentre.Click += new System.EventHandler(this.PictureAlignCentreCentre_Click);
            // 
            // rdoAlignAuto
            // 
            this.rdoAlignAuto.AutoSize = true;
            this.rdoAlignAuto.Location = new System.Drawing.Point(9, 77);
            this.rdoAlignAuto.Name = "rdoAlignAuto";
            this.rdoAlignAuto.Size = new System.Drawing.Size(298, 17);
            this.rdoAlignAuto.TabIndex = 1;
            this.rdoAlignAuto.TabStop = true;
            this.rdoAlignAuto.Text = "Автовыравнивание в зависимости от значений ячеек";
            this.rdoAlignAuto.UseVisualStyleBackColor = true;
            this.rdoAlignAuto.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // rdoAlignCenterTextWidth
            // 
            this.rdoAlignCenterTextWidth.AutoSize = true;
            this.rdoAlignCenterTextWidth.Location = new System.Drawing.Point(273, 37);
            this.rdoAlignCenterTextWidth.Name = "rdoAlignCenterTextWidth";
            this.rdoAlignCenterTextWidth.Size = new System.Drawing.Size(14, 13);
            this.rdoAlignCenterTextWidth.TabIndex = 1;
            this.rdoAlignCenterTextWidth.TabStop = true;
            this.rdoAlignCenterTextWidth.UseVisualStyleBackColor = true;
            this.rdoAlignCenterTextWidth.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // rdoAlignLeftRight
            // 
            this.rdoAlignLeftRight.AutoSize = true;
            this.rdoAlignLeftRight.Location = new System.Drawing.Point(185, 37);
            this.rdoAlignLeftRight.Name = "rdoAlignLeftRight";
            this.rdoAlignLeftRight.Size = new System.Drawing.Size(14, 13);
            this.rdoAlignLeftRight.TabIndex = 1;
            this.rdoAlignLeftRight.TabStop = true;
            this.rdoAlignLeftRight.UseVisualStyleBackColor = true;
            this.rdoAlignLeftRight.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // rdoAlignLeftCentre
            // 
            this.rdoAlignLeftCentre.AutoSize = true;
            this.rdoAlignLeftCentre.Location = new System.Drawing.Point(97, 37);
            this.rdoAlignLeftCentre.Name = "rdoAlignLeftCentre";
            this.rdoAlignLeftCentre.Size = new System.Drawing.Size(14, 13);
            this.rdoAlignLeftCentre.TabIndex = 1;
            this.rdoAlignLeftCentre.TabStop = true;
            this.rdoAlignLeftCentre.UseVisualStyleBackColor = true;
            this.rdoAlignLeftCentre.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // rdoAlignCentreCentre
            // 
            this.rdoAlignCentreCentre.AutoSize = true;
            this.rdoAlignCentreCentre.Location = new System.Drawing.Point(9, 37);
            this.rdoAlignCentreCentre.Name = "rdoAlignCentreCentre";
            this.rdoAlignCentreCentre.Size = new System.Drawing.Size(14, 13);
            this.rdoAlignCentreCentre.TabIndex = 0;
            this.rdoAlignCentreCentre.TabStop = true;
            this.rdoAlignCentreCentre.UseVisualStyleBackColor = true;
            this.rdoAlignCentreCentre.CheckedChanged += new System.EventHandler(this.FormRadioButtonChanged);
            // 
            // nudTitleRowsCount
            // 
            this.nudTitleRowsCount.Location = new System.Drawing.Point(181, 107);
            this.nudTitleRowsCount.Name = "nudTitleRowsCount";
            this.nudTitleRowsCount.Size = new System.Drawing.Size(65, 20);
            this.nudTitleRowsCount.TabIndex = 10;
            this.nudTitleRowsCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTitleRowsCount.ValueChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 108);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Количество строк в заголовке";
            // 
            // chkNeedLastColumn
            // 
            this.chkNeedLastColumn.AutoSize = true;
            this.chkNeedLastColumn.Location = new System.Drawing.Point(182, 48);
            this.chkNeedLastColumn.Name = "chkNeedLastColumn";
            this.chkNeedLastColumn.Size = new System.Drawing.Size(126, 17);
            this.chkNeedLastColumn.TabIndex = 8;
            this.chkNeedLastColumn.Text = "Последний столбец";
            this.chkNeedLastColumn.UseVisualStyleBackColor = true;
            this.chkNeedLastColumn.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // chkNeedFirstColumn
            // 
            this.chkNeedFirstColumn.AutoSize = true;
            this.chkNeedFirstColumn.Location = new System.Drawing.Point(182, 25);
            this.chkNeedFirstColumn.Name = "chkNeedFirstColumn";
            this.chkNeedFirstColumn.Size = new System.Drawing.Size(110, 17);
            this.chkNeedFirstColumn.TabIndex = 7;
            this.chkNeedFirstColumn.Text = "Первый столбец";
            this.chkNeedFirstColumn.UseVisualStyleBackColor = true;
            this.chkNeedFirstColumn.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // chkNeedColumnBands
            // 
            this.chkNeedColumnBands.AutoSize = true;
            this.chkNeedColumnBands.Location = new System.Drawing.Point(182, 72);
            this.chkNeedColumnBands.Name = "chkNeedColumnBands";
            this.chkNeedColumnBands.Size = new System.Drawing.Size(150, 17);
            this.chkNeedColumnBands.TabIndex = 7;
            this.chkNeedColumnBands.Text = "Чередующиеся столбцы";
            this.chkNeedColumnBands.UseVisualStyleBackColor = true;
            this.chkNeedColumnBands.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // chkNeedColumsSameWidth
            // 
            this.chkNeedColumsSameWidth.AutoSize = true;
            this.chkNeedColumsSameWidth.Location = new System.Drawing.Point(10, 147);
            this.chkNeedColumsSameWidth.Name = "chkNeedColumsSameWidth";
            this.chkNeedColumsSameWidth.Size = new System.Drawing.Size(172, 17);
            this.chkNeedColumsSameWidth.TabIndex = 7;
            this.chkNeedColumsSameWidth.Text = "Выровнить ширину столбцов";
            this.chkNeedColumsSameWidth.UseVisualStyleBackColor = true;
            this.chkNeedColumsSameWidth.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // chkNeedRowBands
            // 
            this.chkNeedRowBands.AutoSize = true;
            this.chkNeedRowBands.Location = new System.Drawing.Point(10, 72);
            this.chkNeedRowBands.Name = "chkNeedRowBands";
            this.chkNeedRowBands.Size = new System.Drawing.Size(142, 17);
            this.chkNeedRowBands.TabIndex = 7;
            this.chkNeedRowBands.Text = "Чередующиеся строки";
            this.chkNeedRowBands.UseVisualStyleBackColor = true;
            this.chkNeedRowBands.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // chkNeedTotal
            // 
            this.chkNeedTotal.AutoSize = true;
            this.chkNeedTotal.Location = new System.Drawing.Point(10, 49);
            this.chkNeedTotal.Name = "chkNeedTotal";
            this.chkNeedTotal.Size = new System.Drawing.Size(99, 17);
            this.chkNeedTotal.TabIndex = 7;
            this.chkNeedTotal.Text = "Строка итогов";
            this.chkNeedTotal.UseVisualStyleBackColor = true;
            this.chkNeedTotal.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // chkNeedTitle
            // 
            this.chkNeedTitle.AutoSize = true;
            this.chkNeedTitle.Location = new System.Drawing.Point(10, 26);
            this.chkNeedTitle.Name = "chkNeedTitle";
            this.chkNeedTitle.Size = new System.Drawing.Size(118, 17);
            this.chkNeedTitle.TabIndex = 6;
            this.chkNeedTitle.Text = "Строка заголовка";
            this.chkNeedTitle.UseVisualStyleBackColor = true;
            this.chkNeedTitle.CheckedChanged += new System.EventHandler(this.FormCheckBoxChanged);
            // 
            // FormTableFormat
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(637, 549);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdoSave3);
            this.Controls.Add(this.rdoSave2);
            this.Controls.Add(this.rdoSave1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupSource);
            this.Controls.Add(this.groupName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTableFormat";
            this.Text = "Форматирование таблиц";
            this.Load += new System.EventHandler(this.FormTableFormat_Load);
            this.groupName.ResumeLayout(false);
            this.groupName.PerformLayout();
            this.groupSource.ResumeLayout(false);
            this.groupSource.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignCenterTextWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignLeftRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignLeftCentre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAlignCentreCentre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTitleRowsCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupName;
        private System.Windows.Forms.CheckBox chkNeedCaption;
        private System.Windows.Forms.TextBox txtCaption;
        private System.Windows.Forms.GroupBox groupSource;
        private System.Windows.Forms.CheckBox chkNeedSource;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// rdoSave1 to rdoSave3 select presets 0 to 2. Changing them reloads the controls instead
        /// of saving.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoSave3;
        private System.Windows.Forms.RadioButton rdoSave2;
        private System.Windows.Forms.RadioButton rdoSave1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.PictureBox picAlignLeftCentre;
        private System.Windows.Forms.PictureBox picAlignCentreCentre;
        private System.Windows.Forms.RadioButton rdoAlignAuto;
        private System.Windows.Forms.RadioButton rdoAlignCenterTextWidth;
        private System.Windows.Forms.RadioButton rdoAlignLeftRight;
        private System.Windows.Forms.RadioButton rdoAlignLeftCentre;
        private System.Windows.Forms.RadioButton rdoAlignCentreCentre;
        /// <summary>
        /// This value has two uses: the number of rows marked as repeating headings, and the offset
        /// of the sample row used by automatic alignment.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudTitleRowsCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkNeedLastColumn;
        private System.Windows.Forms.CheckBox chkNeedFirstColumn;
        private System.Windows.Forms.CheckBox chkNeedColumnBands;
        private System.Windows.Forms.CheckBox chkNeedColumsSameWidth;
        private System.Windows.Forms.CheckBox chkNeedRowBands;
        private System.Windows.Forms.CheckBox chkNeedTotal;
        private System.Windows.Forms.CheckBox chkNeedTitle;
        private System.Windows.Forms.PictureBox picAlignCenterTextWidth;
        private System.Windows.Forms.PictureBox picAlignLeftRight;
        /// <summary>
        /// Holds the cached style names from settings, not a live read of the document.
        /// </summary>
        private System.Windows.Forms.ListBox lstTableStyle;
    }
}
