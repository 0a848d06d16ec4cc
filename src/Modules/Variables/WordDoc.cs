/*
 * Refreshes the active document's variables from their Excel workbooks and updates DOCVARIABLE
 * fields. UpdateAllSource takes the distinct source paths from the XML store, starts Excel once,
 * and opens each file that exists. For each variable of that source it reads the range of the same
 * name. A single cell is saved as the variable's value; a larger range is written into its linked
 * tables through TableFromExcel. After Excel quits, all fields of the document are updated, while
 * UpdateField updates the fields of one name only.
 */
using System.Collections.Generic;
using System.Linq;
using DocMaker.Utilites;
using MS.ProgressBar;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using nsWinHwnd = DocMaker.Utilites.WinHwnd;

namespace DocMaker.Modules.Variables
{
    class WordDoc
    {
        /// <summary>
        /// Обновление всех переменных
        /// </summary>
        public void UpdateAllSource()
        {
            List<string> sources = SourcesLink();
            if (sources.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("В документе отсутствуют ссылки на источники", "Обновление связей", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            // Weights: 30 for starting Excel, 30 per source and 10 for the final step; a source
            // whose file is missing leaves its share unused.
            Progress progress = new Progress("Обновление всех связей с источниками", 30 + 30 * sources.Count + 10, new nsWinHwnd(),0,1);
            using (ExcelApp excelApp = new ExcelApp())
            {
                if (!progress.TaskStart("Открываем приложение Excel", 30)) return; // Запусскаем Excel
                excelApp.Run();
                foreach (string sourcePath in sources) // Перебираем все источники
                {
                    FileInfo fi = new FileInfo(sourcePath);
                    // A missing file is skipped without a message.
                    if (fi.Exists)
                    {
                        if (!progress.TaskStart("Открываем файл " + fi.Name, 30))
                            break;
                        excelApp.Open(sourcePath);

                        Source source = new Source(sourcePath);
                        if (!progress.AddNewLevel("Обновление переменных", source.Variables.Count, 0, 1))
                            break;
                        foreach (Variable item in source.Variables)// Перебираем все переменные источника
                        {
                            // Stopping here ends only this source's variables; the file is still
                            // closed and the next source is processed.
                            if (!progress.SubBar.TaskStart(item.Name, 1))
                                break;
                            Excel.Range excelRange = excelApp.GetRange(item.Name);
                            // A single cell becomes a plain value; a larger range is treated as a
                            // table and written into every Word table linked to the variable.
                            if (excelRange.Cells.Count == 1)
                            {
                                // Range.Text is the text as Excel displays it, with the cell's
                                // number format applied.
                                item.Value = excelRange.Text;
                                item.Save();
                            }
                            else
                            {
                                TableFromExcel table = new TableFromExcel(item);
                                table.Data = excelApp.GetTableData(excelRange);
                                table.Update();
                            }
                        }
                        excelApp.Close(false);
                    }
                }
                progress.TaskStart("Обновляем переменные в Word", 10);
                excelApp.Quit();
            }
            progress.Finish();
            // Fields are refreshed after Excel has quit, even when the loop over sources was
            // stopped early.
            UpdateFields();
        }


        /// <summary>
        /// Заполенение найденных источников из списка переменных
        /// </summary>
        public List<string> SourcesLink()
        {
            SaverToXML saver = new SaverToXML(Globals.ThisAddIn.Application.ActiveDocument);
            List<Variable> Variables = saver.Load();
            List<string> sources = new List<string>();
            // Заполнение массива ссылок на источники
            foreach (var variable in Variables)
            {
                if (!string.IsNullOrEmpty(variable.Source)) { sources.Add(variable.Source); }
            }
            // Distinct compares the path strings exactly, so a file is opened once for each
            // distinct spelling of its path.
            return sources.Distinct().ToList();
        }




        public void UpdateFields()
        {
            //Выполняем обновление связей
            Globals.ThisAddIn.Application.ActiveDocument.Fields.Update();
        }

        public void UpdateField(string variableName)
        {
            foreach (Microsoft.Office.Interop.Word.Field field in Globals.ThisAddIn.Application.ActiveDocument.Fields)
            {
                if (field.Type != Microsoft.Office.Interop.Word.WdFieldType.wdFieldDocVariable)
                    continue;

                // Код поля вида " DOCVARIABLE Name \* MERGEFORMAT ": имя переменной - второе слово
                string[] words = field.Code.Text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Comparing the whole second word keeps a name from matching a longer name that
                // starts with it.
                if (words.Length > 1 && words[1] == variableName)
                    field.Update();
            }
        }
    }
}
