// Stand-in for PdfiumViewer's PdfRenderFlags (render options of PdfDocument.Render).
using System;

namespace PdfiumViewer
{
    /// <summary>Render options; only those the add-in passes.</summary>
    [Flags]
    public enum PdfRenderFlags
    {
        /// <summary>The page is rendered one pixel per point (1/72 inch); the dpi only goes into the bitmap's resolution.</summary>
        None = 0,
        /// <summary>The pixel size is scaled from points to the given dpi (points * dpi / 72).</summary>
        CorrectFromDpi = 0x1000,
    }
}
