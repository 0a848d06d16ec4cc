/*
 * Groups the variables stored in the active Word document by the Excel file they come from, then
 * refreshes their values from that workbook's named values, detaches them, deletes them or
 * repoints them. Each operation fetches the group anew through LoadVariables and saves or deletes
 * each variable one at a time.
 */
using MS.ProgressBar;
using System;
using System.Collections.Generic;
using System.Linq;
using DocMaker.Utilites;

namespace DocMaker.Modules.Variables
{
    class Source
    {
        public string FileName = "";
        /// <summary>
        /// Not cached: every read reloads and refilters the document's variables, so Update loads
        /// them twice, once for Count and once for the loop.
        /// </summary>
        public List<Variable> Variables
        {
            get
            {
                return LoadVariables();
            }
        }

        public Source(string fileName)
        {
            FileName = fileName;
        }

        public void Update()
        {
            // The step weights 30, 30, 30 and 10 add up to the bar's total of 100.
            Progress StepProgress = new Progress($"Обновление связей с источником", 100, new WinHwnd(), 0, 1);

            // Excel quits on leaving the block, also when the file cannot be opened or the variables
            // cannot be loaded.
            using (ExcelApp App = new ExcelApp())
            {
                // A false result from TaskStart ends the update at that step.
                if (!StepProgress.TaskStart("Открываем приложение Excel", 30))
                {
                    return;
                }
                App.Run();

                if (!StepProgress.TaskStart("Открываем файл", 30))
                {
                    App.Close(false);
                    App.Quit();
                    return;
                }
                App.Open(FileName);

                if (!StepProgress.TaskStart("Обновляем переменные", 30))
                {
                    App.Close(false);
                    App.Quit();
                    return;
                }
                StepProgress.AddNewLevel("Обновление переменных", Variables.Count, 0, 1);
                foreach (Variable variable in Variables)
                {
                    if (!StepProgress.SubBar.TaskStart(variable.Name, 1))
                    {
                        break;
                    }

                    // If the workbook cannot resolve a name or the save fails, that variable is
                    // skipped and the loop goes on.
                    try
                    {
                        variable.Value = App.GetNameValue(variable.Name);
                        variable.Save();
                    }
                    catch
                    { }
                }

                StepProgress.TaskStart("Обновляем переменные в Word", 10);
                App.Close(false);
                App.Quit();
            }

            StepProgress.Finish();
        }

        public void Break()
        {
            foreach (Variable variable in Variables)
            {
                // Once Source is emptied, these variables no longer match FileName, so later calls
                // on this instance find none of them.
                variable.Source = "";
                variable.Save();
            }
        }

        public void Delete()
        {
            foreach (Variable variable in Variables)
            {
                variable.Delete();
            }
        }

        public void ChangeSource(string newFileName)
        {
            foreach (Variable variable in Variables)
            {
                // FileName stays unchanged, so afterwards this instance selects nothing, while a
                // Source built with newFileName finds them.
                variable.Source = newFileName;
                variable.Save();
            }
        }

        public List<Variable> LoadVariables()
        {
            List<Variable> vars = new SaverToXML(Globals.ThisAddIn.Application.ActiveDocument).Load();
            List<Variable> elVars = new List<Variable>();
            foreach (Variable variable in vars)
            {
                // This is an exact, case-sensitive match, so differently written paths to the same
                // file do not match.
                if (variable.Source == FileName)
                {
                    elVars.Add(variable);
                }
            }
            return elVars;
        }
    }
}
