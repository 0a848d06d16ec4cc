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
        /// Every read rebuilds the list from the active document, so each access returns fresh
        /// objects and sees the latest saved state.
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
            Progress StepProgress = new Progress($"Обновление связей с источником", 100, new WinHwnd(), 0, 1);

            // Excel quits on leaving the block, also when the file cannot be opened or the variables
            // cannot be loaded.
            using (ExcelApp App = new ExcelApp())
            {
                // Cancelling here returns before Excel is started, so there is nothing to close.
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
                // The count comes from one load and the loop enumerates a second, separate load.
                StepProgress.AddNewLevel("Обновление переменных", Variables.Count, 0, 1);
                foreach (Variables.Variable var in Variables)
                {
                    if (!StepProgress.SubBar.TaskStart(var.Name, 1))
                    {
                        // Cancelling mid-loop leaves the variables already processed saved and still
                        // falls through to close Excel.
                        break;
                    }

                    // A failure on one variable is swallowed so the remaining variables are still
                    // updated.
                    try
                    {
                        var.Value = App.GetNameValue(var.Name);
                        var.Save();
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
            foreach (Variables.Variable var in this.Variables)
            {
                // After this, the variable no longer matches this source, so later loads here
                // exclude it.
                var.Source = "";
                var.Save();
            }
        }

        public void Delete()
        {
            foreach (Variables.Variable var in this.Variables)
            {
                var.Delete();
            }
        }

        public void ChangeSource(string newFileName)
        {
            foreach (Variables.Variable var in this.Variables)
            {
                var.Source = newFileName;
                var.Save();
            }
        }

        public List<Variables.Variable> LoadVariables()
        {
            List<Variables.Variable> vars = new SaverToXML(Globals.ThisAddIn.Application.ActiveDocument).Load();
            List<Variables.Variable> elVars = new List<Variable>();
            foreach (Variables.Variable var in vars)
            {
                // This is an exact, case-sensitive string match, so differently written paths to
                // the same file do not match.
                if (var.Source == this.FileName)
                {
                    elVars.Add(var);
                }
            }
            return elVars;
        }
    }
}
