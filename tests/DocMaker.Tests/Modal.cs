using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DocMaker.Tests
{
    /// <summary>Answers the modal windows a command opens, from a WinForms timer, so no test waits on a user.</summary>
    public static class Modal
    {
        /// <summary>Runs body; each modal window it opens is handed to the next answer in turn.</summary>
        public static void Answer(Action body, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var seen = new HashSet<Form>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                    if (form == null || queue.Count == 0) return;
                    seen.Add(form);
                    // Answered after the tick: a window the answer opens (a message box) then gets its own turn.
                    var answer = queue.Dequeue();
                    form.BeginInvoke(new Action(() => answer(form)));
                };
                timer.Start();
                body();
            }
        }

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Presses the button with that text (a message box's "Да", "OK", a dialog's "Open").</summary>
        public static Action<Form> Press(string text) => form =>
            All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>Picks that file in an open-file dialog.</summary>
        public static Action<Form> OpenFile(string path) => form =>
        {
            var label = All(form).OfType<Label>().First(l => l.Text == "File name:");
            var box = All(form).OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First();
            // Mono's dialog may start in a remembered folder that no longer exists (~/.mono/mwf_config), and then
            // refuses the file with a message box: it is sent to the file's folder first.
            box.Text = System.IO.Path.GetDirectoryName(path);
            Press("Open")(form);
            box.Text = path;
            Press("Open")(form);
        };

        /// <summary>The text of a message box (Mono's message box form keeps it in a field of its own).</summary>
        public static string MessageText(Form form) =>
            form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;

        /// <summary>Adds the message box's text to messages, then presses that button.</summary>
        public static Action<Form> Note(List<string> messages, string button = "OK") => form =>
        {
            messages.Add(MessageText(form) ?? form.Text);
            Press(button)(form);
        };

        /// <summary>Answers the form once its Load is over: a Load that pumps messages (a progress window) lets the timer in early.</summary>
        public static Action<Form> Loaded(Action<Form> answer) => form =>
        {
            var shown = typeof(Form).GetField("shown_raised", BindingFlags.NonPublic | BindingFlags.Instance);
            if (shown == null || (bool)shown.GetValue(form)) answer(form);
            else form.Shown += (s, e) => form.BeginInvoke(new Action(() => answer(form)));
        };

        /// <summary>Closes the window with that result.</summary>
        public static Action<Form> Close(DialogResult result) => form => form.DialogResult = result;
    }
}
