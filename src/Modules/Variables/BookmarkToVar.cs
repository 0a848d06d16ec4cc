/*
 * Turns every bookmark of the active document into a variable with the bookmark's name and text,
 * saves each one, and returns how many were saved.
 */
using System;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;

namespace DocMaker.Modules.Variables
{
    public class BookmarkToVar
    {
        readonly Word.Document ActiveDocument = Globals.ThisAddIn.Application.ActiveDocument;
        readonly Word.Application application = Globals.ThisAddIn.Application.ActiveDocument.Application;
        /// <summary>
        /// Функция конвертирует ранее сделанные закладки в переменные 
        /// </summary>
        public int CreateVariablesFromBookmarks()
        {
            int count = 0;
            foreach (Word.Bookmark item in ActiveDocument.Bookmarks)
            {
                Variable variable = new Variable();
                variable.Name = item.Name;
                // An empty bookmark gives an empty text, which Variable.Value reads back as one
                // space.
                variable.Value = item.Range.Text;
                count++;
                variable.Save();
            }
            return count;
        }
    }
}
