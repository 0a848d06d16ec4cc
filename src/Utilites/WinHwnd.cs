using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace DocMaker.Utilites
{
    /// <summary>
    /// Главное окно процесса, в котором работает надстройка (окно Word)
    /// </summary>
    public class WinHwnd : IWin32Window
    {
        public IntPtr Handle => Process.GetCurrentProcess().MainWindowHandle;
    }
}
