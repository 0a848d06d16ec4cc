// Stand-in support for PdfiumViewer: binds the native PDFium of the bblanchon.PDFium.Linux package at run time.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace PdfiumViewer
{
    /// <summary>
    /// Loads runtimes/&lt;rid&gt;/native/libpdfium.so for the processor this process runs on (linux-x64 or
    /// linux-arm64) by full path with dlopen, and binds the few PDFium functions PdfDocument needs through
    /// dlsym and delegates, so nothing depends on Mono's DllImport search path. A missing or unloadable
    /// library surfaces as DllNotFoundException.
    /// </summary>
    internal static class PdfiumNative
    {
        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string fileName, int flags);
        [DllImport("libdl.so.2")] static extern IntPtr dlsym(IntPtr handle, string name);
        [DllImport("libdl.so.2")] static extern IntPtr dlerror();
        const int RTLD_NOW = 2;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate void InitLibraryFn();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate IntPtr LoadDocumentFn(byte[] utf8Path, byte[] password);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate uint GetLastErrorFn();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int GetPageCountFn(IntPtr document);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate IntPtr LoadPageFn(IntPtr document, int index);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate double GetPageSizeFn(IntPtr page);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate IntPtr BitmapCreateFn(int width, int height, int alpha);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int BitmapFillRectFn(IntPtr bitmap, int left, int top, int width, int height, uint argb);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate IntPtr BitmapGetBufferFn(IntPtr bitmap);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int BitmapGetStrideFn(IntPtr bitmap);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate void RenderPageBitmapFn(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate void HandleFn(IntPtr handle);

        public static LoadDocumentFn LoadDocument;
        public static GetLastErrorFn GetLastError;
        public static GetPageCountFn GetPageCount;
        public static LoadPageFn LoadPage;
        public static GetPageSizeFn GetPageWidth, GetPageHeight;
        public static BitmapCreateFn BitmapCreate;
        public static BitmapFillRectFn BitmapFillRect;
        public static BitmapGetBufferFn BitmapGetBuffer;
        public static BitmapGetStrideFn BitmapGetStride;
        public static RenderPageBitmapFn RenderPageBitmap;
        public static HandleFn ClosePage, CloseDocument, BitmapDestroy;

        static readonly object sync = new object();
        static bool loaded;

        /// <summary>Loads and initialises PDFium once per process.</summary>
        public static void EnsureLoaded()
        {
            lock (sync) {
                if (loaded) return;
                string path = FindLibrary();
                IntPtr lib = dlopen(path, RTLD_NOW);
                if (lib == IntPtr.Zero)
                    throw new DllNotFoundException("Cannot load " + path + ": " + Marshal.PtrToStringAnsi(dlerror()));
                LoadDocument = Bind<LoadDocumentFn>(lib, "FPDF_LoadDocument");
                GetLastError = Bind<GetLastErrorFn>(lib, "FPDF_GetLastError");
                GetPageCount = Bind<GetPageCountFn>(lib, "FPDF_GetPageCount");
                LoadPage = Bind<LoadPageFn>(lib, "FPDF_LoadPage");
                GetPageWidth = Bind<GetPageSizeFn>(lib, "FPDF_GetPageWidth");
                GetPageHeight = Bind<GetPageSizeFn>(lib, "FPDF_GetPageHeight");
                BitmapCreate = Bind<BitmapCreateFn>(lib, "FPDFBitmap_Create");
                BitmapFillRect = Bind<BitmapFillRectFn>(lib, "FPDFBitmap_FillRect");
                BitmapGetBuffer = Bind<BitmapGetBufferFn>(lib, "FPDFBitmap_GetBuffer");
                BitmapGetStride = Bind<BitmapGetStrideFn>(lib, "FPDFBitmap_GetStride");
                RenderPageBitmap = Bind<RenderPageBitmapFn>(lib, "FPDF_RenderPageBitmap");
                ClosePage = Bind<HandleFn>(lib, "FPDF_ClosePage");
                CloseDocument = Bind<HandleFn>(lib, "FPDF_CloseDocument");
                BitmapDestroy = Bind<HandleFn>(lib, "FPDFBitmap_Destroy");
                Bind<InitLibraryFn>(lib, "FPDF_InitLibrary")();
                loaded = true;
            }
        }

        /// <summary>UTF-8, zero-terminated: the form FPDF_LoadDocument takes a path in on Linux.</summary>
        public static byte[] Utf8z(string s) => s == null ? null : Encoding.UTF8.GetBytes(s + "\0");

        static string FindLibrary()
        {
            string rid;
            switch (RuntimeInformation.ProcessArchitecture) {
                case Architecture.X64: rid = "linux-x64"; break;
                case Architecture.Arm64: rid = "linux-arm64"; break;
                default: throw new DllNotFoundException("No libpdfium.so for processor " + RuntimeInformation.ProcessArchitecture);
            }
            string relative = Path.Combine("runtimes", rid, "native", "libpdfium.so");
            // Beside this assembly first, then the application folder (a test runner may shadow-copy the assembly).
            string[] folders = {
                Path.GetDirectoryName(typeof(PdfiumNative).Assembly.Location),
                AppDomain.CurrentDomain.BaseDirectory,
            };
            foreach (string folder in folders) {
                if (string.IsNullOrEmpty(folder)) continue;
                string candidate = Path.Combine(folder, relative);
                if (File.Exists(candidate)) return candidate;
            }
            throw new DllNotFoundException("libpdfium.so not found: " + relative + " beside " + string.Join(" or ", folders));
        }

        static T Bind<T>(IntPtr lib, string name) where T : class
        {
            IntPtr fn = dlsym(lib, name);
            if (fn == IntPtr.Zero)
                throw new DllNotFoundException("libpdfium.so has no " + name);
            return Marshal.GetDelegateForFunctionPointer<T>(fn);
        }
    }
}
