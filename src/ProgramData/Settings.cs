using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace DocMaker.ProgramData
{
    /// <summary>
    /// Настройки программы, хранятся в XML-файле
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Файл настроек
        /// </summary>
        private readonly string _fileName;

        /// <summary>
        /// Данные настроек
        /// </summary>
        public SettingsData Data { get; private set; }

        /// <summary>
        /// Загрузка настроек. Без имени файла берется DocMaker\Settings.xml в папке данных приложений
        /// </summary>
        public Settings(string fileName = null)
        {
            _fileName = fileName ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DocMaker", "Settings.xml");
            Data = Load();
        }

        /// <summary>
        /// Сохранение настроек в файл
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_fileName)));
            using (var stream = new FileStream(_fileName, FileMode.Create))
            {
                new XmlSerializer(typeof(SettingsData)).Serialize(stream, Data);
            }
        }

        /// <summary>
        /// Чтение настроек, если файла нет или он испорчен - настройки по умолчанию
        /// </summary>
        private SettingsData Load()
        {
            if (!File.Exists(_fileName))
                return new SettingsData();

            try
            {
                using (var stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
                {
                    return (SettingsData)new XmlSerializer(typeof(SettingsData)).Deserialize(stream);
                }
            }
            catch
            {
                return new SettingsData();
            }
        }
    }

    /// <summary>
    /// Сохраняемые настройки
    /// </summary>
    public class SettingsData
    {
        // Замены в тексте: значения перечислений Editor
        public bool EditorPairQuotes { get; set; } = true;
        public int EditSquare { get; set; }
        public int EditVolume { get; set; }
        public int EditUSD { get; set; }
        public int EditEUR { get; set; }
        public int EditTonnage { get; set; }

        // Подписи
        public string ImageLabel { get; set; } = "Рисунок";
        public string TableLabel { get; set; } = "Таблица";

        // Стили таблиц документа и наборы настроек форм
        public List<string> TableStyles { get; set; } = new List<string>();
        public List<SettingsFormatImage> FormatImage { get; set; } = new List<SettingsFormatImage>();
        public List<SettingsFormatTable> FormatTable { get; set; } = new List<SettingsFormatTable>();

        // Импорт изображений: значения Editor.ImageLabelType, Editor.ImageLabelLocation, Editor.SearchLevel
        public int ImageLabelType { get; set; }
        public int ImageLabelLocation { get; set; }
        public int ImageSearchLevel { get; set; }
        public int ImageColumnCount { get; set; } = 2;
        public bool ImageCompress { get; set; }
    }

    /// <summary>
    /// Набор настроек формы форматирования изображений
    /// </summary>
    public class SettingsFormatImage
    {
        public bool NeedCaption { get; set; }
        public bool NeedNoFormat { get; set; } = true;
        public bool NeedAutoWidth { get; set; }
        public bool NeedSetWidth { get; set; }
        public string NeedWidthAbs { get; set; } = "";
        public bool NeedShapInImg { get; set; }
        public bool NeedSource { get; set; }
    }

    /// <summary>
    /// Набор настроек формы форматирования таблиц
    /// </summary>
    public class SettingsFormatTable
    {
        public bool NeedCaption { get; set; }
        public bool NeedTitle { get; set; }
        public bool NeedTotal { get; set; }
        public bool NeedRows { get; set; }
        public bool NeedColumns { get; set; }
        public bool NeedFirstColumn { get; set; }
        public bool NeedLastColumn { get; set; }
        public int TitleRowsCount { get; set; } = 1;
        public bool NeedColumnsSameWidth { get; set; }
        public bool AlignCentreCentre { get; set; }
        public bool AlignLeftCentre { get; set; }
        public bool AlignLeftRight { get; set; }
        public bool AlignCenterTextWidth { get; set; }
        public bool AlignAuto { get; set; }
        public bool NeedSource { get; set; }
        public string TableStyle { get; set; } = "";
    }
}
