/*
 * Wraps the first inline shape of a Word selection so it can be checked for being a chart, frozen
 * into a static picture and resized. CopyPicture rebinds _image to the pasted picture, so later
 * width calls act on the picture.
 */
using MICROSOFT_WORD = Microsoft.Office.Interop.Word;

namespace DocMaker.Forms
{
    public class ImageInlineShapes : IImageRange
    {
        private readonly MICROSOFT_WORD.Selection _selection;
        private MICROSOFT_WORD.InlineShape _image;
        private readonly MICROSOFT_WORD.Application _appWord = Globals.ThisAddIn.Application;
        public bool IsChart { get; set; }

        public ImageInlineShapes(MICROSOFT_WORD.Selection selection)
        {
            _selection = selection;
            _image = _selection.InlineShapes[1];
            IsChart = _image.Type == MICROSOFT_WORD.WdInlineShapeType.wdInlineShapeChart;
        }

        public MICROSOFT_WORD.Range Range => _image.Range;

        public void CopyPicture()
        {
            _image.Chart.CopyPicture(MICROSOFT_WORD.XlPictureAppearance.xlScreen,
                MICROSOFT_WORD.XlCopyPictureFormat.xlPicture,
                MICROSOFT_WORD.XlPictureAppearance.xlPrinter);
            // The range is captured before the chart is deleted so the paste lands where the chart
            // was.
            var range = Range;
            _image.Chart.Delete();
            range.PasteAndFormat(MICROSOFT_WORD.WdRecoveryType.wdChartPicture);
            // After pasting, the picture is re-read as the inline shape in the one-character range
            // at the old start, so _image no longer refers to the deleted chart.
            _image = (MICROSOFT_WORD.InlineShape)range.Parent.Range(range.Start, range.Start + 1).InlineShapes[1];
        }

        public void AutoWidth()
        {
            // For example, a 595-point page with 72-point margins on each side gives a width of
            // 451 points.
            _image.Width = _selection.PageSetup.PageWidth - _selection.PageSetup.LeftMargin - _selection.PageSetup.RightMargin;
        }

        public void SetWidth(string txtWidth)
        {
            if (!float.TryParse(txtWidth, out var width))
            {
                // Text that float.TryParse rejects under the current culture falls back to 1 cm.
                width = 1;
            }
            _image.Width = _appWord.CentimetersToPoints(width);
        }
    }
}
