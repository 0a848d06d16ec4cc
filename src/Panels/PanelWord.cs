/*
 * Base control for the add-in's task panes: the titled constructor records the active document and
 * registers the control as a custom task pane under its title, and every visibility member works
 * through that pane.
 */
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Panels
{
    public partial class PanelWord : UserControl
    {
        public Word.Document Document;

        public Microsoft.Office.Tools.CustomTaskPane CustomTaskPanel;

        /// <summary>
        /// The getter returns false when there is no pane; the setter, ShowPanel and HidePanel need
        /// the pane that the titled constructor creates.
        /// </summary>
        public bool VisiblePanel { get => CustomTaskPanel != null && CustomTaskPanel.Visible; set => CustomTaskPanel.Visible = value; }

        public string Title { get; set; }

        public PanelWord()
        { }

        public PanelWord(string title)
        {
            Document = Globals.ThisAddIn.Application.ActiveDocument;
            Title = title;
            CustomTaskPanel = Globals.ThisAddIn.CustomTaskPanes.Add(this, Title);
        }

        public void ShowPanel()
        {
            CustomTaskPanel.Visible = true;
        }

        public void HidePanel()
        {
            CustomTaskPanel.Visible = false;
        }
    }
}
