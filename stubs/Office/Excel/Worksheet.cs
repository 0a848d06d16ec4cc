// Stand-in for Excel's worksheet and its tables (Microsoft.Office.Interop.Excel), over a ClosedXML worksheet.
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal readonly IXLWorksheet Xl;

        internal Worksheet(IXLWorksheet xl)
        {
            Xl = xl;
        }

        public string Name => Xl.Name;

        public ListObjects ListObjects => new ListObjects(this);
    }

    /// <summary>The Excel tables of a worksheet.</summary>
    public class ListObjects : IEnumerable
    {
        readonly Worksheet sheet;

        internal ListObjects(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public IEnumerator GetEnumerator() => sheet.Xl.Tables.Select(t => new ListObject(sheet, t)).GetEnumerator();
    }

    public class ListObject
    {
        readonly Worksheet sheet;
        readonly IXLTable xl;

        internal ListObject(Worksheet sheet, IXLTable xl)
        {
            this.sheet = sheet;
            this.xl = xl;
        }

        public string Name => xl.Name;

        /// <summary>The whole table, header and total rows included.</summary>
        public Range Range => new Range(sheet, xl);
    }
}
