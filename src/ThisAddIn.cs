/*
 * Holds the add-in's settings and the task panes it made for Word documents, and hands Word its
 * ribbon. The designer constructor calls InternalStartup, which hooks ThisAddIn_Startup to
 * Startup, so Settings stays null until that event fires. GetPanel finds a pane by its runtime
 * type and the active document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocMaker.Panels;
using DocMaker.ProgramData;

namespace DocMaker
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Настройки программы
        /// </summary>
        public Settings Settings { get; private set; }

        /// <summary>
        /// Панели, созданные для документов
        /// </summary>
        public List<PanelWord> WordPanels { get; } = new List<PanelWord>();

        /// <summary>
        /// Панель указанного типа для активного документа или null
        /// </summary>
        public PanelWord GetPanel(Type type)
        {
            var document = Application.ActiveDocument;
            // The type must match exactly: a panel whose class derives from the requested type is
            // not found.
            return WordPanels.FirstOrDefault(p => p.GetType() == type && p.Document == document);
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Settings = new Settings();
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        #region Код, созданный VSTO

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
        }

        #endregion
    }
}
