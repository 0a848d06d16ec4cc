/*
 * Builds each form and panel once inside an open document. If one fails to load its resources, its
 * constructor throws and the test fails. The two Excel panels open a modal window while they are
 * being built, and Modal.Answer cancels it so the test never waits.
 */
using System.Windows.Forms;
using DocMaker.Forms;
using DocMaker.Panels;
using Xunit;

namespace DocMaker.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void FormsAndPanelsFindTheirResources()
        {
            using (var addIn = new AddIn("<p>текст<sel/></p>"))
            {
                new FormTableFormat().Dispose();
                new FormImageFormat().Dispose();
                new FormThemeColors().Dispose();
                new FormHyperlink().Dispose();
                new PanelVariablesManager();
                Assert.NotNull(addIn.ThisAddIn.GetPanel(typeof(PanelTextVariable)));
                // The Excel panels ask for a workbook first.
                Modal.Answer(() => new PanelVariablesFromExcel(), Modal.Close(DialogResult.Cancel));
                Modal.Answer(() => new PanelVariablesFromExcelTables(), Modal.Close(DialogResult.Cancel));
            }
        }
    }
}
