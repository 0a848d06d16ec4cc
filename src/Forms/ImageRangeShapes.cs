/*
 * Wraps the first floating shape of a Word selection behind the same operations as the inline
 * variant: chart detection, picture copy and resizing. Every width change also resets Left to 0.
 */
using MICROSOFT_WORD = Microsoft.Office.Interop.Word;

namespace DocMaker.Forms
{
    public class ImageRangeShapes : IImageRange
    {
        private readonly MICROSOFT_WORD.Selection _selection;
        private readonly MICROSOFT_WORD.Application _appWord;
        private readonly MICROSOFT_WORD.Shape _image;

        public ImageRangeShapes(MICROSOFT_WORD.Selection selection)
        {
            _selection = selection;
            _appWord = Globals.ThisAddIn.Application;
            // Обрабатывается только первая фигура выделения
            _image = _selection.ShapeRange[1];
            IsChart = _image.Type == Microsoft.Office.Core.MsoShapeType.msoChart;
        }

        public MICROSOFT_WORD.Range Range
        {
            get
            {
                // Reading Range selects the shape, which replaces the user's current selection,
                // and then returns the selection's range.
                _image.Select();
                return _selection.Range;
            }
        }
        public bool IsChart { get; set; }

        public void CopyPicture()
        {
            _image.Chart.CopyPicture(MICROSOFT_WORD.XlPictureAppearance.xlScreen, 
                MICROSOFT_WORD.XlCopyPictureFormat.xlPicture, MICROSOFT_WORD.XlPictureAppearance.xlPrinter);
            // The clipboard picture is pasted through the chart object itself, and _image stays
            // bound to the same shape.
            _image.Chart.Paste();
        }

        public void AutoWidth()
        {
            _image.Width = _selection.PageSetup.PageWidth - _selection.PageSetup.LeftMargin - _selection.PageSetup.RightMargin;
            _image.Left = 0;
        }

        public void SetWidth(string txtWidth)
        {
            if (!float.TryParse(txtWidth, out var width))
            {
                // Unparseable text becomes 1 cm, which is about 28.35 points.
                width = 1;
            }
            _image.Width = _appWord.CentimetersToPoints(width);
            _image.Left = 0;
        }
    }
}
