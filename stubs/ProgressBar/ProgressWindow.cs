// Stand-in for the MS.ProgressBar progress window: a small modeless WinForms form with two bars and Cancel.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MS.ProgressBar
{
    /// <summary>The window a Progress and its sub-level share: title, task text, main bar, sub-level text and bar, Cancel.</summary>
    internal class ProgressWindow : Form
    {
        readonly Label taskLabel = new Label { Location = new Point(12, 12), Size = new Size(396, 18), AutoEllipsis = true };
        readonly System.Windows.Forms.ProgressBar mainBar = new System.Windows.Forms.ProgressBar { Location = new Point(12, 34), Size = new Size(396, 20) };
        readonly Label subLabel = new Label { Location = new Point(12, 62), Size = new Size(396, 18), AutoEllipsis = true, Visible = false };
        readonly System.Windows.Forms.ProgressBar subBar = new System.Windows.Forms.ProgressBar { Location = new Point(12, 84), Size = new Size(396, 20), Visible = false };
        readonly Button cancelButton = new Button { Text = "Отмена", Location = new Point(333, 114), Size = new Size(75, 25) };

        /// <summary>True once Cancel was pressed or the user closed the window.</summary>
        public bool Cancelled { get; private set; }

        public ProgressWindow(string title, int total)
        {
            Text = title;
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            mainBar.Maximum = Math.Max(total, 1);
            cancelButton.Click += (s, e) => { Cancelled = true; Close(); };
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { taskLabel, mainBar, subLabel, subBar, cancelButton });
        }

        bool finishing;

        /// <summary>Closing the window by its close box counts as Cancel; closing it through Finish does not.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!finishing) Cancelled = true;
            base.OnFormClosing(e);
        }

        /// <summary>Closes the window at the end of the command.</summary>
        public void Finish()
        {
            if (IsDisposed) return;
            finishing = true;
            Close();
            Dispose();
        }

        /// <summary>Shows the task text and moves the main bar by <paramref name="weight"/>; the sub-level is hidden.</summary>
        public void MainStep(string text, int weight)
        {
            if (IsDisposed) return;
            taskLabel.Text = text;
            mainBar.Value = Math.Min(mainBar.Maximum, Math.Max(0, mainBar.Value + weight));
            subLabel.Visible = subBar.Visible = false;
        }

        /// <summary>Starts a sub-level: its title and an empty second bar of <paramref name="total"/> steps.</summary>
        public void SubStart(string title, int total)
        {
            if (IsDisposed) return;
            subLabel.Text = title;
            subBar.Value = 0;
            subBar.Maximum = Math.Max(total, 1);
            subLabel.Visible = subBar.Visible = true;
        }

        /// <summary>Shows the sub-level's task text and moves the second bar by <paramref name="weight"/>.</summary>
        public void SubStep(string title, string text, int weight)
        {
            if (IsDisposed) return;
            subLabel.Text = title + ": " + text;
            subBar.Value = Math.Min(subBar.Maximum, Math.Max(0, subBar.Value + weight));
            subLabel.Visible = subBar.Visible = true;
        }

        /// <summary>Hides the sub-level.</summary>
        public void SubFinish()
        {
            if (IsDisposed) return;
            subLabel.Visible = subBar.Visible = false;
        }
    }
}
