// Stand-in for the VSTO task panes (Microsoft.Office.Tools): a pane is shown as a tool window.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();

        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            panes.Add(pane);
            return pane;
        }

        public int Count => panes.Count;

        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => panes.GetEnumerator();
    }

    public class CustomTaskPane
    {
        readonly Form window;

        internal CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
            // This opens a floating window, unlike Word, which docks a task pane beside the
            // document by default.
            window = new Form { Text = title, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Width = 300, Height = 600 };
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            // Closing the tool window hides the pane, as closing a task pane does in Word.
            window.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; window.Hide(); } };
        }

        public UserControl Control { get; }

        public string Title { get; }

        public bool Visible
        {
            get => window.Visible;
            set { if (value) window.Show(); else window.Hide(); }
        }

        public int Width
        {
            get => window.Width;
            set => window.Width = value;
        }
    }
}
