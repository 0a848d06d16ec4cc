// Stand-in for Excel's workbook, its names and sheets (Microsoft.Office.Interop.Excel), over a ClosedXML workbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        readonly Application application;
        internal readonly XLWorkbook Xl;
        internal readonly List<Worksheet> SheetList;

        public string FullName { get; }
        public Names Names { get; }
        public Sheets Worksheets { get; }

        internal Workbook(Application application, string path)
        {
            this.application = application;
            FullName = Path.GetFullPath(path);
            Xl = new XLWorkbook(FullName);
            SheetList = Xl.Worksheets.Select(ws => new Worksheet(ws)).ToList();
            Names = new Names(this);
            Worksheets = new Sheets(SheetList);
        }

        internal Worksheet SheetOf(IXLWorksheet ws)
        {
            return SheetList.First(s => s.Xl.Name == ws.Name);
        }

        public void Close(bool SaveChanges)
        {
            if (SaveChanges)
                Xl.Save();
            Xl.Dispose();
            application.Workbooks.Items.Remove(this);
        }
    }

    /// <summary>The workbook's defined names, workbook-level and sheet-level ("Sheet!Name"), sorted as Excel lists them.</summary>
    public class Names : IEnumerable
    {
        readonly List<Name> names;

        internal Names(Workbook workbook)
        {
            var all = workbook.Xl.DefinedNames.Select(n => new DefinedName(workbook, n, n.Name));
            foreach (Worksheet sheet in workbook.SheetList)
                all = all.Concat(sheet.Xl.DefinedNames.Select(n => new DefinedName(workbook, n, SheetPrefix(sheet.Name) + n.Name)));
            names = all.OrderBy(n => n.Name, StringComparer.OrdinalIgnoreCase).ToList<Name>();
        }

        static string SheetPrefix(string sheet)
        {
            bool plain = sheet.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.');
            return (plain ? sheet : "'" + sheet.Replace("'", "''") + "'") + "!";
        }

        public int Count => names.Count;

        /// <summary>By 1-based index or by name (ignoring case); throws as Excel does when there is no such name.</summary>
        public Name Item(object Index)
        {
            if (Index is int i && i >= 1 && i <= names.Count)
                return names[i - 1];
            if (Index is string s)
            {
                Name found = names.FirstOrDefault(n => string.Equals(n.Name, s, StringComparison.OrdinalIgnoreCase));
                if (found != null)
                    return found;
            }
            throw new COMException("The name was not found.", unchecked((int)0x800A03EC));
        }

        public IEnumerator GetEnumerator() => names.GetEnumerator();
    }

    /// <summary>A defined name. An interface, as in the interop assembly: a class could not have a member called Name.</summary>
    public interface Name
    {
        string Name { get; }
        Range RefersToRange { get; }
    }

    class DefinedName : Name
    {
        readonly Workbook workbook;
        readonly IXLDefinedName xl;

        public string Name { get; }

        public DefinedName(Workbook workbook, IXLDefinedName xl, string name)
        {
            this.workbook = workbook;
            this.xl = xl;
            Name = name;
        }

        /// <summary>The range the name refers to; throws, as Excel does, for a constant, a formula or #REF!.</summary>
        public Range RefersToRange
        {
            get
            {
                IXLRange[] ranges = xl.IsValid ? xl.Ranges.ToArray() : new IXLRange[0];
                if (ranges.Length == 0)
                    throw new COMException("The name " + Name + " refers to no range (" + xl.RefersTo + ").", unchecked((int)0x800A03EC));
                // Excel returns one Range with several Areas for such a name, while this stub
                // throws instead.
                if (ranges.Length > 1)
                    throw new NotSupportedException("The Excel stand-in has no multi-area ranges (" + xl.RefersTo + ").");
                return new Range(workbook.SheetOf(ranges[0].Worksheet), ranges[0]);
            }
        }
    }

    public class Sheets : IEnumerable
    {
        readonly List<Worksheet> sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            this.sheets = sheets;
        }

        public int Count => sheets.Count;

        public IEnumerator GetEnumerator() => sheets.GetEnumerator();
    }
}
