// Stand-in for Excel's application object (Microsoft.Office.Interop.Excel): opens .xlsx files through ClosedXML.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; }

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>Closes every open workbook without saving, as Excel does when told not to prompt.</summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.Items.ToArray())
                workbook.Close(false);
        }
    }

    public class Workbooks
    {
        readonly Application application;
        internal readonly List<Workbook> Items = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Open(string Filename)
        {
            var workbook = new Workbook(application, Filename);
            Items.Add(workbook);
            return workbook;
        }
    }
}
