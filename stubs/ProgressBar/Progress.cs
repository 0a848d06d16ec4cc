// Stand-in for MS.ProgressBar.Progress: a modeless progress window with a second bar for a sub-level and Cancel.
using System;
using System.Windows.Forms;

namespace MS.ProgressBar
{
    /// <summary>
    /// Progress of a long command in a modeless window. TaskStart moves the bar, shows the task and pumps
    /// window messages; it returns false once the user pressed Cancel (which also closes the window).
    /// AddNewLevel starts a sub-level shown as a second bar, reached through SubBar.
    /// </summary>
    public class Progress
    {
        readonly ProgressWindow window;
        readonly bool isSubLevel;
        readonly string title;

        /// <summary>Opens the window for <paramref name="total"/> steps over <paramref name="owner"/>.</summary>
        public Progress(string title, int total, IWin32Window owner)
        {
            this.title = title;
            window = new ProgressWindow(title, total);
            // The owner keeps the window above the host's window when it is one of this process's forms.
            Form ownerForm = (owner as Control)?.FindForm()
                ?? (owner == null ? null : Control.FromHandle(owner.Handle)?.FindForm());
            if (ownerForm != null && ownerForm != window) window.Owner = ownerForm;
            window.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// As Progress(title, total, owner). The meaning of the two trailing ints is not known from the
        /// callers (they always pass 0, 1); they are accepted and not used.
        /// </summary>
        public Progress(string title, int total, IWin32Window owner, int arg1, int arg2)
            : this(title, total, owner)
        {
        }

        /// <summary>
        /// As Progress(title, total, owner) without an owner. The meaning of the two trailing ints is not
        /// known from the callers (they always pass 0, 1); they are accepted and not used.
        /// </summary>
        public Progress(string title, int total, int arg1, int arg2)
            : this(title, total, (IWin32Window)null)
        {
        }

        Progress(ProgressWindow window, string title)
        {
            this.window = window;
            this.title = title;
            isSubLevel = true;
        }

        /// <summary>The current sub-level (second bar); set by AddNewLevel.</summary>
        public Progress SubBar { get; private set; }

        /// <summary>Starts a task of weight 1.</summary>
        public bool TaskStart(string text) => TaskStart(text, 1);

        /// <summary>
        /// Starts a task: shows <paramref name="text"/>, moves this level's bar by <paramref name="weight"/>
        /// and pumps window messages. Returns false once Cancel was pressed.
        /// </summary>
        public bool TaskStart(string text, int weight)
        {
            if (window.Cancelled) return false;
            if (isSubLevel) window.SubStep(title, text, weight);
            else window.MainStep(text, weight);
            Application.DoEvents();
            return !window.Cancelled;
        }

        /// <summary>Starts a sub-level of <paramref name="total"/> steps shown as the second bar. Returns false once Cancel was pressed.</summary>
        public bool AddNewLevel(string title, int total)
        {
            if (isSubLevel) throw new InvalidOperationException("The progress window shows one sub-level only");
            if (window.Cancelled) return false;
            SubBar = new Progress(window, title);
            window.SubStart(title, total);
            Application.DoEvents();
            return !window.Cancelled;
        }

        /// <summary>
        /// As AddNewLevel(title, total). The meaning of the two trailing ints is not known from the callers
        /// (they always pass 0, 1); they are accepted and not used.
        /// </summary>
        public bool AddNewLevel(string title, int total, int arg1, int arg2) => AddNewLevel(title, total);

        /// <summary>Closes the window (a sub-level only hides its bar).</summary>
        public void Finish()
        {
            if (isSubLevel) {
                window.SubFinish();
            } else {
                window.Finish();
            }
            Application.DoEvents();
        }
    }
}
