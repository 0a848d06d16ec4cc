namespace DocMaker
{
    /// <summary>
    /// Часть надстройки, которую создает VSTO: ссылка на приложение Word и Globals
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(Microsoft.Office.Interop.Word.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
            InternalStartup();
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
