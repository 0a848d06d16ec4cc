/*
 * Describes one document variable: a name, a value and, for values read from Excel, a source path.
 * Save and Delete pass the object to the XML store of the document it was created in, then repeat
 * the change in Word's own variable. The Insert methods add a DOCVARIABLE field naming it at the
 * cursor, at the start of a range, or inside a table's first cell.
 */
using System;
using System.Xml.Serialization;
using Word = Microsoft.Office.Interop.Word;
using nsWordVariable = Microsoft.Office.Interop.Word.Variable;
using winForm = System.Windows.Forms;
using nsWinHwnd = DocMaker.Utilites.WinHwnd;


namespace DocMaker.Modules.Variables
{
    public partial class Variable
    {
        private string _value;
        public string Name { get; set; }
        public string Value
        {
            get
            {
                // An empty or null value reads back as one space, so callers never get an empty
                // string.
                if (string.IsNullOrEmpty(_value)) { _value = " "; }
                return _value;
            }
            set { _value = value; }
        }
        public string Source { get; set; }
        public string Type
        {
            get
            {
                // A variable with no source path is document-only ("doc"); any path marks it as
                // read from Excel ("xls").
                if (string.IsNullOrEmpty(Source)) { return "doc"; }
                return "xls";
            }
        }
        public Word.Variable WordVariable { get; set; }

        readonly Word.Application Application = Globals.ThisAddIn.Application;
        readonly Word.Document ActiveDocument;

        public Variable()
        {
            // The document is fixed when the object is made, so Save, Delete and the Insert
            // methods act on it even if another document becomes active.
            ActiveDocument = Application.ActiveDocument;
        }

        public void Save()
        {
            SaverToXML saver = new SaverToXML(ActiveDocument);
            saver.Save(this);
            WordVariableSave();
        }
        public void Delete()
        {
            SaverToXML saver = new SaverToXML(ActiveDocument);
            saver.Delete(this);
            WordVariableDelete();
        }

        /// <summary>
        /// Вставка переменной в текущее положение курсора
        /// </summary>
        public void InsertToWord()
        {
            Application.Selection.Fields.Add(Application.Selection.Range, Word.WdFieldType.wdFieldDocVariable, Name, true);
        }
        /// <summary>
        /// Вставка переменной в переданный диапазон
        /// </summary>
        /// <param name="range">Диапазон, в который необходимо вставить перемнную</param>
        public void InsertToRange(Word.Range range)
        {
            Word.Range variableRange = ActiveDocument.Range(range.Start, range.Start);
            ActiveDocument.Fields.Add(variableRange, Word.WdFieldType.wdFieldDocVariable, Name, true);
        }
        public void InsertToTable(Word.Range range)
        {
            // End minus one puts the field just before the end-of-cell mark, inside the first
            // cell's text.
            Word.Range variableRange = ActiveDocument.Range(range.Cells[1].Range.End - 1, range.Cells[1].Range.End - 1);
            ActiveDocument.Fields.Add(variableRange, Word.WdFieldType.wdFieldDocVariable, Name, true);
        }
        //Обновление переменной в Word
        private void WordVariableUpdate()
        {
            new WordDoc().UpdateField(Name);
        }
    }
}
