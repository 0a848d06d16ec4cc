// Stand-in for the Word application (Microsoft.Office.Interop.Word): documents, the selection, caption labels, units, dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        Document active;

        public Application()
        {
            Documents = new Documents(this);
            foreach (var name in new[] { "Figure", "Table", "Equation" })
                CaptionLabels.Items.Add(new CaptionLabel(name));
        }

        public Documents Documents { get; }

        public Document ActiveDocument
        {
            get => active ?? throw new COMException("Команда недоступна, так как нет открытых документов.", unchecked((int)0x800A1098));
            internal set => active = value;
        }

        public Selection Selection => ActiveDocument.Selection;

        public bool ScreenUpdating { get; set; } = true;

        public Options Options { get; } = new Options();

        public CaptionLabels CaptionLabels { get; } = new CaptionLabels();

        public float CentimetersToPoints(float Centimeters) => Centimeters * 72f / 2.54f;

        public float PointsToCentimeters(float Points) => Points * 2.54f / 72f;

        /// <summary>Word's indexed FileDialog property: <c>FileDialog[type]</c>.</summary>
        public FileDialogs FileDialog { get; } = new FileDialogs();
    }

    public class FileDialogs
    {
        /// <summary>
        /// The dialog type is ignored in this stub, which always gives a folder picker, unlike
        /// Word, which shows the requested dialog.
        /// </summary>
        public FileDialog this[MsoFileDialogType FileDialogType] => new FileDialog();
    }

    public class Documents : WordCollection<Document>
    {
        readonly Application application;

        internal Documents(Application application) : base(new List<Document>()) { this.application = application; }

        /// <summary>Reads a document file of the stand-in and makes it the active document.</summary>
        public Document Open(object FileName)
        {
            string path = Path.GetFullPath(Convert.ToString(FileName));
            var document = new Document(application, path);
            DocumentFile.Read(document, path);
            Items.Add(document);
            application.ActiveDocument = document;
            return document;
        }

        public Document Add()
        {
            var document = new Document(application, "Документ" + (Items.Count + 1));
            Items.Add(document);
            application.ActiveDocument = document;
            return document;
        }
    }

    public class CaptionLabel
    {
        internal CaptionLabel(string name) { Name = name; }

        public string Name { get; }

        public WdCaptionPosition Position { get; set; } = WdCaptionPosition.wdCaptionPositionBelow;
    }

    public class CaptionLabels : WordCollection<CaptionLabel>
    {
        internal CaptionLabels() : base(new List<CaptionLabel>()) { }

        public CaptionLabel Add(string Name)
        {
            var label = Items.FirstOrDefault(l => l.Name == Name);
            if (label == null) Items.Add(label = new CaptionLabel(Name));
            return label;
        }
    }
}
