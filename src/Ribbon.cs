/*
 * Serves the ribbon's callbacks. GetCustomUI returns the XML layout from an embedded resource, and
 * OnAction maps each button id to a command object created for that click. Checkboxes, dropdowns
 * and edit boxes each come in a getter/handler pair. Image size, crop and resize flags live only
 * in this Ribbon's fields. Quote pairing, image compression, the dropdown indexes and the image
 * column count go to Settings, which is saved right after each change. OnAction, OnCheck, OnSelect
 * and OnChange run their work through Run, which shows a DocmakerException as a message; the
 * getters do not.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DocMaker.Exceptions;
using DocMaker.Forms;
using DocMaker.Modules;
using DocMaker.Modules.Variables;
using DocMaker.Panels;
using DocMaker.ProgramData;
using Office = Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker
{
    /// <summary>
    /// Лента надстройки: вкладка "Отчет" и вызовы команд
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Размеры изображений, см
        /// </summary>
        private float _imageWidth = 15;
        /// <summary>
        /// Kept in centimetres and converted to points only when btnImagesSize runs. It is not
        /// stored in Settings, so a new Ribbon instance starts again from the defaults.
        /// </summary>
        private float _imageHeight = 10;

        /// <summary>
        /// Параметры изменения размеров, как по умолчанию в ImageProcessing.ChangeSize
        /// </summary>
        private bool _saveProp = true;
        private bool _priorityHeight = true;
        /// <summary>
        /// Defaults to false. All three flags are passed unchanged to ImageProcessing.ChangeSize.
        /// </summary>
        private bool _cut;

        /// <summary>
        /// Обрезка изображений, см
        /// </summary>
        private float _cropTop;
        /// <summary>
        /// Crop values start at 0 and reach ImageProcessing.Cut as typed, without the points
        /// conversion that the size values get.
        /// </summary>
        private float _cropBottom;
        private float _cropLeft;
        private float _cropRight;

        /// <summary>
        /// Read from the add-in on each access rather than held in a field, so every callback works
        /// on whatever Settings the add-in currently exposes.
        /// </summary>
        private static Settings Settings => Globals.ThisAddIn.Settings;

        public Ribbon()
        {
        }

        #region Элементы IRibbonExtensibility

        /// <summary>
        /// ribbonID is not used, so every ribbon id gets the same XML.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            // Returns null when no resource of that name exists.
            return GetResourceText("DocMaker.Ribbon.xml");
        }

        #endregion

        #region Обратные вызовы ленты

        /// <summary>
        /// Нажатие кнопки
        /// </summary>
        public void OnAction(Office.IRibbonControl control)
        {
            Run(() =>
            {
                // An id that matches no case does nothing.
                switch (control.Id)
                {
                    // Текст
                    case "btnSpaceDelete":
                        // Each case that constructs an object creates a new one per click, so
                        // those objects carry no state from one click to the next.
                        new Editor().SpaceDelete();
                        break;
                    case "btnParagraphDelete":
                        new Editor().ParagraphDelete();
                        break;
                    case "btnSpaceNoBreak":
                        new Editor().SpaceNoBreak();
                        break;
                    case "btnQuotesReplace":
                        new Editor().QuotesReplace();
                        break;
                    case "btnDimension":
                        new Editor().Dimension();
                        break;
                    case "btnProtect":
                        new Editor().ProtectRange();
                        break;
                    case "btnUnprotect":
                        new Editor().UnprotectRange();
                        break;
                    case "btnMoneyInWords":
                        MoneyInWords();
                        break;

                    // Оформление
                    case "btnFontGrow":
                        new CorporateStyle().FontGrow();
                        break;
                    case "btnFontShrink":
                        new CorporateStyle().FontShrink();
                        break;
                    case "btnFontChange":
                        new CorporateStyle().FontChange();
                        break;
                    case "btnPageBreak":
                        new CorporateStyle().PageBreak();
                        break;
                    case "btnBreakNextPage":
                        new CorporateStyle().InsertBreakNextPage();
                        break;
                    case "btnBreakContinuous":
                        new CorporateStyle().InsertBreakContinuous();
                        break;
                    case "btnBreakEvenPage":
                        new CorporateStyle().InsertBreakEvenPage();
                        break;
                    case "btnBreakOddPage":
                        new CorporateStyle().InsertBreakOddPage();
                        break;
                    case "btnHighlightYellow":
                        new CorporateStyle().HighlightColorYellow();
                        break;
                    case "btnHighlightGreen":
                        new CorporateStyle().HighlightColorGreen();
                        break;
                    case "btnHighlightRed":
                        new CorporateStyle().HighlightColorRed();
                        break;
                    case "btnHighlightBlue":
                        new CorporateStyle().HighlightColorBlue();
                        break;
                    case "btnHighlightTurquoise":
                        new CorporateStyle().HighlightColorTurquoise();
                        break;
                    case "btnHighlightPink":
                        new CorporateStyle().HighlightColorPink();
                        break;
                    case "btnHighlightNone":
                        new CorporateStyle().HighlightColorNoHighlight();
                        break;
                    case "btnTextWithNext":
                        new CorporateStyle().TextWithNext();
                        break;
                    case "btnPageBreakBefore":
                        new CorporateStyle().PageBreakBefore();
                        break;

                    // Изображения
                    case "btnImageFormat":
                        // ShowDialog blocks until the form closes, while FormSources and
                        // FormHyperlink below are opened with Show and leave Word usable.
                        new FormImageFormat().ShowDialog();
                        break;
                    case "btnImagesSave":
                        new ImageProcessing().SaveToImage();
                        break;
                    case "btnImagesDelete":
                        new ImageProcessing().Delete();
                        break;
                    case "btnChartToImage":
                        new ImageProcessing().ChartToImage();
                        break;
                    case "btnImagesSize":
                        // Centimetres become points here: the default 15 × 10 cm becomes about
                        // 425.2 × 283.5 points, since 1 cm ≈ 28.35 pt.
                        new ImageProcessing().ChangeSize(
                            Globals.ThisAddIn.Application.CentimetersToPoints(_imageWidth),
                            Globals.ThisAddIn.Application.CentimetersToPoints(_imageHeight),
                            _saveProp, _priorityHeight, _cut);
                        break;
                    case "btnImagesCrop":
                        new ImageProcessing().Cut(_cropTop, _cropBottom, _cropLeft, _cropRight);
                        break;
                    case "btnImageImport":
                        ImagesImport();
                        break;
                    case "btnImportPdf":
                        new ImportPDF().ImportPagesFromPdf();
                        break;

                    // Таблицы
                    case "btnTableFormat":
                        new FormTableFormat().ShowDialog();
                        break;
                    case "btnTextOrientation":
                        new TableFormating().TextOrientation();
                        break;
                    case "btnBreakAcrossPages":
                        new TableFormating().SetBreakAcrossPages();
                        break;
                    case "btnColorFill":
                        new TableFormating().ColorFill();
                        break;
                    case "btnPaddingTopBottom":
                        new TableFormating().PaddingTopBottom();
                        break;
                    case "btnPaddingLeftRight":
                        new TableFormating().PaddingLeftRight();
                        break;
                    case "btnCompressTable":
                        new TableFormating().CompressTable();
                        break;
                    case "btnTableWidth":
                        ChangeTableWidth();
                        break;

                    // Переменные
                    case "btnVariablesManager":
                        // ShowPanel reuses an existing panel of the type, so the Excel panel's
                        // file dialog opens only when that panel is first created.
                        ShowPanel<PanelVariablesManager>();
                        break;
                    case "btnTextVariable":
                        ShowPanel<PanelTextVariable>();
                        break;
                    case "btnVariablesFromExcel":
                        ShowPanel<PanelVariablesFromExcel>();
                        break;
                    case "btnTablesFromExcel":
                        ShowPanel<PanelVariablesFromExcelTables>();
                        break;
                    case "btnBookmarksToVariables":
                        BookmarksToVariables();
                        break;
                    case "btnUpdateSources":
                        new WordDoc().UpdateAllSource();
                        break;
                    case "btnSources":
                        new FormSources().Show();
                        break;

                    // Ссылки
                    case "btnHyperlinks":
                        new FormHyperlink().Show();
                        break;
                }
            });
        }

        /// <summary>
        /// Состояние флажка
        /// </summary>
        public bool GetPressed(Office.IRibbonControl control)
        {
            // Unknown ids report unchecked.
            switch (control.Id)
            {
                case "chkPairQuotes":
                    // Stored in Settings, so this box keeps its state across sessions, unlike the
                    // three field-backed boxes below.
                    return Settings.Data.EditorPairQuotes;
                case "chkSaveProp":
                    return _saveProp;
                case "chkPriorityHeight":
                    return _priorityHeight;
                case "chkCut":
                    return _cut;
                case "chkImageCompress":
                    return Settings.Data.ImageCompress;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Изменение флажка
        /// </summary>
        public void OnCheck(Office.IRibbonControl control, bool pressed)
        {
            // Only the Settings-backed boxes are saved to disk. The field-backed ones change for
            // this Ribbon instance only.
            Run(() =>
            {
                switch (control.Id)
                {
                    case "chkPairQuotes":
                        Settings.Data.EditorPairQuotes = pressed;
                        Settings.Save();
                        break;
                    case "chkSaveProp":
                        _saveProp = pressed;
                        break;
                    case "chkPriorityHeight":
                        _priorityHeight = pressed;
                        break;
                    case "chkCut":
                        _cut = pressed;
                        break;
                    case "chkImageCompress":
                        Settings.Data.ImageCompress = pressed;
                        Settings.Save();
                        break;
                }
            });
        }

        /// <summary>
        /// Выбранный пункт списка
        /// </summary>
        public int GetSelectedItemIndex(Office.IRibbonControl control)
        {
            // The stored int is returned as the item index. Unknown ids and freshly created
            // settings give 0, the first item.
            switch (control.Id)
            {
                case "ddSquare":
                    return Settings.Data.EditSquare;
                case "ddVolume":
                    return Settings.Data.EditVolume;
                case "ddUSD":
                    return Settings.Data.EditUSD;
                case "ddEUR":
                    return Settings.Data.EditEUR;
                case "ddTonnage":
                    return Settings.Data.EditTonnage;
                case "ddImageLabelType":
                    return Settings.Data.ImageLabelType;
                case "ddImageLabelLocation":
                    return Settings.Data.ImageLabelLocation;
                case "ddImageSearchLevel":
                    return Settings.Data.ImageSearchLevel;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Выбор пункта списка. Номер пункта сохраняется в настройках
        /// </summary>
        public void OnSelect(Office.IRibbonControl control, string selectedId, int selectedIndex)
        {
            Run(() =>
            {
                switch (control.Id)
                {
                    case "ddSquare":
                        Settings.Data.EditSquare = selectedIndex;
                        break;
                    case "ddVolume":
                        Settings.Data.EditVolume = selectedIndex;
                        break;
                    case "ddUSD":
                        Settings.Data.EditUSD = selectedIndex;
                        break;
                    case "ddEUR":
                        Settings.Data.EditEUR = selectedIndex;
                        break;
                    case "ddTonnage":
                        Settings.Data.EditTonnage = selectedIndex;
                        break;
                    case "ddImageLabelType":
                        Settings.Data.ImageLabelType = selectedIndex;
                        break;
                    case "ddImageLabelLocation":
                        Settings.Data.ImageLabelLocation = selectedIndex;
                        break;
                    case "ddImageSearchLevel":
                        Settings.Data.ImageSearchLevel = selectedIndex;
                        break;
                    default:
                        // Leaves the lambda before Save, so an unknown dropdown does not rewrite
                        // the settings file.
                        return;
                }
                // Writes the whole settings file again on each selection.
                Settings.Save();
            });
        }

        /// <summary>
        /// Текст поля ввода
        /// </summary>
        public string GetText(Office.IRibbonControl control)
        {
            switch (control.Id)
            {
                case "ebImageWidth":
                    // float.ToString uses the current culture, matching the TryParse in OnChange.
                    // Under a comma-decimal culture, 15.5 shows as "15,5" and parses back to the
                    // same value.
                    return _imageWidth.ToString();
                case "ebImageHeight":
                    return _imageHeight.ToString();
                case "ebCropTop":
                    return _cropTop.ToString();
                case "ebCropBottom":
                    return _cropBottom.ToString();
                case "ebCropLeft":
                    return _cropLeft.ToString();
                case "ebCropRight":
                    return _cropRight.ToString();
                case "ebImageColumns":
                    return Settings.Data.ImageColumnCount.ToString();
                default:
                    // Unknown ids get an empty box.
                    return "";
            }
        }

        /// <summary>
        /// Изменение поля ввода. Текст, который не является числом, ничего не меняет
        /// </summary>
        public void OnChange(Office.IRibbonControl control, string text)
        {
            Run(() =>
            {
                // The column count is handled separately because it must be a whole number and is
                // persisted. Entries such as "0" or "2.5" fail, show the message and keep the old
                // value.
                if (control.Id == "ebImageColumns")
                {
                    if (!int.TryParse(text, out int columnCount) || columnCount < 1)
                    {
                        MessageBox.Show("Введите целое число больше нуля", "Импорт изображений", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // A valid count is stored and saved at once; ImagesImport later passes it on
                    // as ColumnCount.
                    Settings.Data.ImageColumnCount = columnCount;
                    Settings.Save();
                    return;
                }

                // The number is read in the current culture, as UDF.MoneyInWords reads it.
                if (!float.TryParse(text, out float value))
                {
                    // Only parsing is checked here. The sign and size of the number are passed on
                    // as typed.
                    MessageBox.Show("Введите число в сантиметрах", "Изображения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // These values are kept in fields only, and none is written to Settings.
                // ebImageColumns never gets here because it returned above.
                switch (control.Id)
                {
                    case "ebImageWidth":
                        _imageWidth = value;
                        break;
                    case "ebImageHeight":
                        _imageHeight = value;
                        break;
                    case "ebCropTop":
                        _cropTop = value;
                        break;
                    case "ebCropBottom":
                        _cropBottom = value;
                        break;
                    case "ebCropLeft":
                        _cropLeft = value;
                        break;
                    case "ebCropRight":
                        _cropRight = value;
                        break;
                }
            });
        }

        #endregion

        #region Команды

        /// <summary>
        /// Замена выделенного числа суммой прописью
        /// </summary>
        private void MoneyInWords()
        {
            Word.Range range = Globals.ThisAddIn.Application.Selection.Range;
            // A null Text falls back to an empty string, so the trimming and length arithmetic
            // below still work.
            string text = range.Text ?? "";
            string amount = text.Trim(' ', '\r');

            // Only the number itself is replaced; the spaces and the paragraph mark around it stay.
            int start = range.Start + text.Length - text.TrimStart(' ', '\r').Length;
            // Example: for a selection of " 1500" followed by a paragraph mark, the length is 6.
            // One leading space is trimmed, so start is range.Start + 1, and the replaced range
            // covers the four digits up to range.Start + 5.
            Word.Range amountRange = Globals.ThisAddIn.Application.ActiveDocument.Range(start, start + amount.Length);
            amountRange.Text = new UDF().MoneyInWords(amount);
        }

        /// <summary>
        /// Импорт изображений из выбранной папки
        /// </summary>
        private void ImagesImport()
        {
            Office.FileDialog fileDialog = Globals.ThisAddIn.Application.FileDialog[Office.MsoFileDialogType.msoFileDialogFolderPicker];
            fileDialog.Title = "Выберите папку с изображениями";
            fileDialog.ButtonName = "Выбрать папку";
            // Как в ImageProcessing.SelectFolder: выбор начинается с папки документа
            fileDialog.InitialFileName = Globals.ThisAddIn.Application.ActiveDocument.Path;

            // Show returns 0 when the dialog is cancelled.
            if (fileDialog.Show() == 0)
            {
                return;
            }

            // The settings keep the enums of Editor as ints; their order matches ImageImport's enums.
            new ImageImport
            {
                // SelectedItems is one-based, so Item(1) is the chosen folder.
                Folder = fileDialog.SelectedItems.Item(1),
                ImportType = (ImageImport.ImportTypes)Settings.Data.ImageSearchLevel,
                LabelType = (ImageImport.LabelTypes)Settings.Data.ImageLabelType,
                LabelLocation = (ImageImport.LabelLocations)Settings.Data.ImageLabelLocation,
                ColumnCount = Settings.Data.ImageColumnCount,
                ImgCompress = Settings.Data.ImageCompress,
                LabelPrefix = Settings.Data.ImageLabel
            }.InsertToWord();
        }

        /// <summary>
        /// Ширина столбцов выделенной таблицы по количеству текста
        /// </summary>
        private void ChangeTableWidth()
        {
            // The TableWidth constructor throws outside a table, so the selection is checked first.
            if (!new TableFormating().IsTableSelection())
            {
                MessageBox.Show("Выделите таблицу", "Работа с таблицами", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            new TableWidth().ChangeTableWidth();
        }

        /// <summary>
        /// Создание переменных из закладок документа
        /// </summary>
        private void BookmarksToVariables()
        {
            // The count is shown even when it is 0.
            int count = new BookmarkToVar().CreateVariablesFromBookmarks();
            MessageBox.Show($"Создано переменных: {count}", "Закладки в переменные", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Показ панели. Для каждого документа панель создается один раз
        /// </summary>
        private void ShowPanel<T>() where T : PanelWord, new()
        {
            // Returns the existing panel of this type if the add-in has one. A reused panel keeps
            // its loaded data, such as the Excel variable list.
            PanelWord panel = Globals.ThisAddIn.GetPanel(typeof(T));
            if (panel == null)
            {
                panel = new T();
                // Registering the panel lets the next GetPanel call find it instead of creating
                // another.
                Globals.ThisAddIn.WordPanels.Add(panel);
            }
            panel.ShowPanel();
        }

        /// <summary>
        /// Выполнение команды. Ошибка программы показывается сообщением
        /// </summary>
        private void Run(Action command)
        {
            // Only DocmakerException is caught. Any other exception leaves the callback and
            // reaches the Office host.
            try
            {
                command();
            }
            catch (DocmakerException ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Вспомогательные методы

        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            // Scans every manifest resource name, compares names case-insensitively, and reads the
            // first match to the end.
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
