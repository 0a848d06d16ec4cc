/*
 * Formats the picture or chart selected in the active Word document, and can add a numbered
 * caption and a source line below it. On load, the current selection is wrapped in an IImageRange
 * whose class depends on the selection type, and the controls are filled from one of three saved
 * setting slots. Each checkbox or radio change writes the controls back into the chosen slot and
 * saves it, while switching slots reads a slot into the controls; the _settingReading flag keeps
 * these two paths from feeding each other. On OK, width, chart conversion, caption and source are
 * applied in that order, then the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DocMaker.ProgramData;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;

namespace DocMaker.Forms
{
    public partial class FormImageFormat : Form
    {
        /// <summary>
        /// Wrapper around the selected picture or chart; set in FormImageFormat_Load and used by
        /// Ok_Click and the insert helpers.
        /// </summary>
        private IImageRange _image;
        private Application _appWord;
        private Document _doc;
        private Selection _selection;
        /// <summary>
        /// Caption label name read from settings at load; it is looked up among Word's caption
        /// labels and added there if absent.
        /// </summary>
        private string _imageLabel;
        /// <summary>
        /// True while GetSet copies a slot into the controls, so the change events this triggers do
        /// not save a half-loaded state.
        /// </summary>
        private bool _settingReading;
        private readonly Settings _settings;
        /// <summary>
        /// Gray placeholder shown in the caption box; Ok_Click treats this exact text as an empty
        /// caption.
        /// </summary>
        private const string TitleTip = "Заполните это поле если необходимо вставить новое название изображения";
        private const string SourceTip = "Заполните это поле если необходимо вставить новый источник информации";

        public FormImageFormat()
        {
            InitializeComponent();
            // Settings come from the add-in instance rather than being created here.
            _settings = Globals.ThisAddIn.Settings;
        }

        // ОК, применяем
        private void Ok_Click(object sender, EventArgs e)
        {
            // Форматируем изображение
            if (rdoAutoWidth.Checked)
            {
                _image.AutoWidth();
            }
            else if (rdoSetWidth.Checked)
            {
                // The width text is passed as typed; the key filter limits it to digits, and it
                // may be empty.
                _image.SetWidth(txtWidthAbs.Text);
            }

            // Форматируем диаграмму
            if (_image.IsChart && chkShapInImg.Checked)
            {
                // The IsChart test stops a checked state restored from a slot from acting on a
                // plain image, since for those the box is only hidden.
                _image.CopyPicture();
            }

            // Вставляем название
            if (chkNeedCaption.Checked)
            {
                // The placeholder means nothing was typed, so only the label and its number are
                // inserted.
                if (txtCaption.Text == TitleTip)
                {
                    InsertCaption("");
                }
                else
                {
                    InsertCaption(txtCaption.Text);
                }
            }

            // Вставляем источник
            if (chkNeedSource.Checked)
            {
                // This step runs after the caption step because InsertSource finds its paragraph
                // by assuming a caption already sits below the image whenever chkNeedCaption is
                // checked.
                if (txtSource.Text == SourceTip)
                {
                    InsertSource("");
                }
                else
                {
                    InsertSource(txtSource.Text);
                }
            }

            Close();
        }

        // Вставка названия
        private void InsertCaption(string caption)
        {
            if (!IsSetCaptionLabels())
            {
                CreateCaptionLabels();
            }

            // The title gets a leading space, so a caption of Map yields the label, its number,
            // then " Map".
            _image.Range.InsertCaption(_imageLabel, " " + caption);
        }

        // Проверяем, устанавлены ли подписи в документе
        private bool IsSetCaptionLabels()
        {
            // Linear scan by name over the application's caption labels, returning on the first
            // match.
            foreach (CaptionLabel t in _appWord.CaptionLabels)
            {
                if (t.Name == _imageLabel)
                {
                    return true;
                }
            }

            return false;
        }

        // Добавляем подпись изображений в список подписей Word
        private void CreateCaptionLabels()
        {
            _appWord.CaptionLabels.Add(_imageLabel);
        }

        // Вставка источника под изображением, а если вставлено название - под названием
        private void InsertSource(string source)
        {
            // Абзац с изображением
            Range range = _image.Range.Paragraphs[1].Range;
            if (chkNeedCaption.Checked)
            {
                // InsertCaption ставит название следующим абзацем под изображением
                range = _doc.Range(range.End, range.End).Paragraphs[1].Range;
            }

            // Новый пустой абзац начинается там, где кончался абзац над ним
            int start = range.End;
            // start is read before this call because the call extends range over the new paragraph
            // mark, which moves its End past the insertion point.
            range.InsertParagraphAfter();
            _doc.Range(start, start).InsertAfter("Источник: " + source);
        }

        // Сохраняем настройки формата
        private void SaveSet()
        {
            // Если в процессе чтения, выходим
            // иначе сохранится неверное положение переключателей
            if (_settingReading)
            {
                return;
            }

            // Writes into the slot picked by the radio buttons; GetSet creates the three entries
            // on first load.
            int curSave = GetSaveNum();
            SettingsFormatImage dataSet = _settings.Data.FormatImage[curSave];
            dataSet.NeedCaption = chkNeedCaption.Checked;
            dataSet.NeedNoFormat = rdoNoFormat.Checked;
            dataSet.NeedAutoWidth = rdoAutoWidth.Checked;
            dataSet.NeedSetWidth = rdoSetWidth.Checked;
            dataSet.NeedWidthAbs = txtWidthAbs.Text;
            dataSet.NeedShapInImg = chkShapInImg.Checked;
            dataSet.NeedSource = chkNeedSource.Checked;

            // Every single control change is saved at once, so the settings are written once per
            // toggle.
            _settings.Save();
        }

        // Читаем настройки формата
        private void GetSet()
        {
            // Запрещаем сохранение на время чтения
            _settingReading = true;

            // The index is taken before the list may be created; the creation below fills all
            // three slots, so the index is valid either way.
            int curSave = GetSaveNum();
            // Если сейв не создан, создаем
            if (_settings.Data.FormatImage.Count == 0)
            {
                // Three empty entries, one per slot radio button, created only when the list is
                // empty.
                for (int i = 0; i < 3; i++)
                {
                    _settings.Data.FormatImage.Add(new SettingsFormatImage());
                }

                _settings.Save();
            }

            SettingsFormatImage dataSet = _settings.Data.FormatImage[curSave];
            chkNeedCaption.Checked = dataSet.NeedCaption;
            rdoNoFormat.Checked = dataSet.NeedNoFormat;
            rdoAutoWidth.Checked = dataSet.NeedAutoWidth;
            rdoSetWidth.Checked = dataSet.NeedSetWidth;
            txtWidthAbs.Text = dataSet.NeedWidthAbs;
            chkShapInImg.Checked = dataSet.NeedShapInImg;
            chkNeedSource.Checked = dataSet.NeedSource;

            _settingReading = false;
        }

        // Узнаем, какой из сейвов включен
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

            // Fallback when no slot button is checked, which maps to slot 1.
            return 0;
        }

        // Флажок изменил состояние - сохраняем настройки
        private void FormCheckBoxChanged(object sender, EventArgs e)
        {
            SaveSet();
        }

        // Переключатель изменил состояние - сохраняем настройки
        private void FormRadioButtonChanged(object sender, EventArgs e)
        {
            SaveSet();
        }

        // Форматирование контролов
        private void TxtCaption_Leave(object sender, EventArgs e)
        {
            // Restores the gray placeholder when the box is left empty.
            if (txtCaption.Text == "")
            {
                txtCaption.Text = TitleTip;
                txtCaption.ForeColor = Color.Gray;
            }
        }

        private void TxtCaption_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on focus so typing starts from empty black text.
            if (txtCaption.Text == TitleTip)
            {
                txtCaption.Text = "";
                txtCaption.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Same placeholder behaviour for the source box, using SourceTip.
        /// </summary>
        private void TxtSource_Leave(object sender, EventArgs e)
        {
            if (txtSource.Text == "")
            {
                txtSource.Text = SourceTip;
                txtSource.ForeColor = Color.Gray;
            }
        }

        private void TxtSource_Enter(object sender, EventArgs e)
        {
            if (txtSource.Text == SourceTip)
            {
                txtSource.Text = "";
                txtSource.ForeColor = Color.Black;
            }
        }

        // Переключение сейвов
        private void SlotSaveChanged(object sender, EventArgs e)
        {
            // A switch raises CheckedChanged for both the cleared and the newly set button, so a
            // slot may be read more than once; reading changes nothing stored.
            GetSet();
        }

        // Проверяем ввод только цифр в ширину
        private void WidthAbs_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and Backspace are the only keys allowed, so the width is a whole number of
            // centimetres.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                // Не добавляем в текстовое поле
                e.Handled = true;
            }
        }

        // Загрузка формы
        private void FormImageFormat_Load(object sender, EventArgs e)
        {
            // The document and selection are taken fresh each time the dialog loads.
            _appWord = Globals.ThisAddIn.Application;
            _doc = _appWord.ActiveDocument;
            _selection = _appWord.Selection;
            // Inline shapes and floating shapes get different wrappers; any other selection ends
            // the dialog before settings are read.
            if (_selection.Type == WdSelectionType.wdSelectionInlineShape)
            {
                _image = new ImageInlineShapes(_selection);
            }
            else if (_selection.Type == WdSelectionType.wdSelectionShape)
            {
                _image = new ImageRangeShapes(_selection);
            }
            else
            {
                MessageBox.Show(
                    "Выделите область, содержащую изображения",
                    "Работа с изображениями",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                // Returning here skips GetSet, so _image and _imageLabel stay unset.
                Close();
                return;
            }

            // Флажок в случае диаграммы
            chkShapInImg.Visible = _image.IsChart;
            // Читаем сохраненные параметры
            GetSet();
            // Read after GetSet; only the caption path in Ok_Click uses it.
            _imageLabel = _settings.Data.ImageLabel;
        }
    }
}
