// Stand-in for PdfiumViewer's PdfDocument: opens a PDF and renders its pages through the native PDFium.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    /// <summary>An open PDF file; pages are rendered to bitmaps.</summary>
    public class PdfDocument : IDisposable
    {
        IntPtr document;

        PdfDocument(IntPtr document)
        {
            this.document = document;
            PageCount = PdfiumNative.GetPageCount(document);
        }

        /// <summary>
        /// Opens the PDF file at <paramref name="path"/>. Throws DllNotFoundException when the native
        /// PDFium cannot be loaded, FileNotFoundException for a missing file and ApplicationException
        /// when PDFium cannot open the file.
        /// </summary>
        public static PdfDocument Load(string path)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            PdfiumNative.EnsureLoaded();
            if (!File.Exists(path)) throw new FileNotFoundException("PDF file not found", path);
            IntPtr doc = PdfiumNative.LoadDocument(PdfiumNative.Utf8z(path), null);
            if (doc == IntPtr.Zero)
                throw new ApplicationException($"PDFium cannot open {path}: {LoadError(PdfiumNative.GetLastError())}");
            return new PdfDocument(doc);
        }

        /// <summary>Number of pages.</summary>
        public int PageCount { get; }

        /// <summary>
        /// Renders page <paramref name="page"/> (from 0) on white. With CorrectFromDpi the bitmap is the
        /// page size in points scaled to the dpi (points * dpi / 72); otherwise one pixel per point. The
        /// bitmap's resolution is set to the dpi either way.
        /// </summary>
        public Image Render(int page, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            if (document == IntPtr.Zero) throw new ObjectDisposedException(nameof(PdfDocument));
            if (page < 0 || page >= PageCount) throw new ArgumentOutOfRangeException(nameof(page));

            IntPtr pdfPage = PdfiumNative.LoadPage(document, page);
            if (pdfPage == IntPtr.Zero) throw new ApplicationException($"PDFium cannot load page {page}");
            IntPtr pdfBitmap = IntPtr.Zero;
            try {
                double width = PdfiumNative.GetPageWidth(pdfPage);
                double height = PdfiumNative.GetPageHeight(pdfPage);
                if ((flags & PdfRenderFlags.CorrectFromDpi) != 0) {
                    width = width * dpiX / 72;
                    height = height * dpiY / 72;
                }
                int w = Math.Max(1, (int)Math.Round(width));
                int h = Math.Max(1, (int)Math.Round(height));

                // BGRA, the byte order of GDI+'s Format32bppArgb.
                pdfBitmap = PdfiumNative.BitmapCreate(w, h, 1);
                if (pdfBitmap == IntPtr.Zero) throw new ArgumentException($"Cannot create a {w}x{h} bitmap");
                PdfiumNative.BitmapFillRect(pdfBitmap, 0, 0, w, h, 0xFFFFFFFF);
                // Neither flag the add-in passes asks for annotations, so PDFium gets no render flags.
                PdfiumNative.RenderPageBitmap(pdfBitmap, pdfPage, 0, 0, w, h, 0, 0);

                IntPtr buffer = PdfiumNative.BitmapGetBuffer(pdfBitmap);
                int stride = PdfiumNative.BitmapGetStride(pdfBitmap);
                var bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
                bitmap.SetResolution(dpiX, dpiY);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try {
                    var row = new byte[w * 4];
                    for (int y = 0; y < h; y++) {
                        Marshal.Copy(buffer + y * stride, row, 0, row.Length);
                        Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                    }
                } finally {
                    bitmap.UnlockBits(data);
                }
                return bitmap;
            } finally {
                if (pdfBitmap != IntPtr.Zero) PdfiumNative.BitmapDestroy(pdfBitmap);
                PdfiumNative.ClosePage(pdfPage);
            }
        }

        /// <summary>Closes the document.</summary>
        public void Dispose()
        {
            if (document != IntPtr.Zero) {
                PdfiumNative.CloseDocument(document);
                document = IntPtr.Zero;
            }
        }

        static string LoadError(uint code)
        {
            switch (code) {
                case 2: return "file not found or could not be opened";
                case 3: return "not a PDF or corrupted";
                case 4: return "password required or incorrect";
                case 5: return "unsupported security scheme";
                default: return "unknown error " + code;
            }
        }
    }
}
