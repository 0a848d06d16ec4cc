using System;
using System.IO;
using DocMaker;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

// The add-in has one Globals.ThisAddIn, and WinForms one message loop: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DocMaker.Tests
{
    /// <summary>Starts the add-in on a Word stand-in document written by the test, as the host does.</summary>
    public sealed class AddIn : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "docmaker-tests", Guid.NewGuid().ToString("N"));
        public readonly Word.Application Application = new Word.Application();
        public readonly ThisAddIn ThisAddIn;
        public readonly Ribbon Ribbon;
        public readonly Word.Document Document;

        /// <param name="settingsFolder">the settings folder of an earlier AddIn, to start the host again on its settings</param>
        public AddIn(string body, string settingsFolder = null)
        {
            Directory.CreateDirectory(Folder);
            // Settings live under the user's application data: keep each test's apart.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settingsFolder ?? Folder);
            string path = Path.Combine(Folder, "doc.xml");
            File.WriteAllText(path, "<document>" + body + "</document>");
            Document = Application.Documents.Open(path);
            ThisAddIn = new ThisAddIn(Application);
            ThisAddIn.Start();
            Ribbon = (Ribbon)ThisAddIn.RequestRibbon();
        }

        public string Text => Document.Content.Text;

        public void Click(string id) => Ribbon.OnAction(new Control(id));

        /// <summary>Saves the document and returns its file.</summary>
        public string Saved()
        {
            Document.Save();
            return File.ReadAllText(Document.FullName);
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        public class Control : IRibbonControl
        {
            public Control(string id) { Id = id; }

            public string Id { get; }

            public string Tag => "";
        }
    }
}
