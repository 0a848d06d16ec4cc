// The host that stands in for Word: it opens a document file in the Word stand-in, starts the add-in as the VSTO
// runtime does, loads the add-in's ribbon and shows the ribbon's groups as menus over the saved document's text.
// Usage: DocMakerHost DOC [CONTROL ...] [--exit], where CONTROL is ID (button), ID=true|false (check box),
// ID=index (drop-down) or ID=text (edit box); the controls are acted on in order once the window is shown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace DocMakerHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var rest = args.Where(a => a != "--exit").ToList();
            if (rest.Count == 0)
            {
                Console.Error.WriteLine("usage: DocMakerHost DOC [ID | ID=true|false | ID=index | ID=text ...] [--exit]");
                return 2;
            }

            // Programs the add-in starts (the explorer.exe stand-in) are built beside the host, and Mono's shell
            // execute runs a managed exe by its bare name from the current folder, so the host works from there.
            string doc = Path.GetFullPath(rest[0]);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            Application.EnableVisualStyles();
            var app = new Word.Application();
            app.Documents.Open(doc);
            var addIn = new DocMaker.ThisAddIn(app);
            addIn.Start();
            var ribbon = addIn.RequestRibbon();
            string xml = ribbon.GetCustomUI("Microsoft.Word.Document");

            var window = new HostWindow(app, ribbon, xml, rest.Skip(1), args.Contains("--exit"));
            Application.Run(window);
            return window.Failed ? 1 : 0;
        }
    }

    /// <summary>What Word passes to a ribbon callback: the control's id and tag from the XML.</summary>
    internal sealed class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, string tag)
        {
            Id = id;
            Tag = tag;
        }

        public string Id { get; }

        public string Tag { get; }
    }

    /// <summary>Word's window: one menu per ribbon group over a read-only view of the saved document file.</summary>
    internal sealed class HostWindow : Form
    {
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/office/2009/07/customui";

        private readonly Word.Application app;
        private readonly IRibbonExtensibility ribbon;
        private readonly TextBox view;

        // True while a control's action runs.
        private bool acting;

        // The document file's text that the view shows.
        private string shown;

        // For each control id: turns a value (null for a button) into the action, or throws if the value is bad.
        private readonly Dictionary<string, Func<string, Action>> commands = new Dictionary<string, Func<string, Action>>();

        // Re-read the state of check boxes, drop-downs and edit boxes from their callbacks.
        private readonly List<(string Id, Action Refresh)> refreshers = new List<(string Id, Action Refresh)>();

        public HostWindow(Word.Application app, IRibbonExtensibility ribbon, string xml, IEnumerable<string> controls, bool exit)
        {
            this.app = app;
            this.ribbon = ribbon;
            Size = new Size(1000, 700);
            view = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 10),
            };
            var strip = new MenuStrip();
            foreach (var group in XDocument.Parse(xml).Descendants(Ns + "group"))
            {
                var menu = new ToolStripMenuItem(Label(group));
                foreach (var e in group.Descendants())
                    AddControl(menu, e);
                strip.Items.Add(menu);
            }
            Controls.Add(view);
            Controls.Add(strip);
            MainMenuStrip = strip;
            ShowDocument();

            // Act on the command-line controls one per tick, so that the window paints in between; the timer
            // is stopped while a control acts, so that a dialog's message loop does not start the next one.
            var pending = new Queue<string>(controls);
            var timer = new Timer { Interval = 100 };
            Shown += (s, a) => timer.Start();
            timer.Tick += (s, a) =>
            {
                timer.Stop();
                if (pending.Count > 0)
                {
                    Run(pending.Dequeue());
                    timer.Start();
                }
                else if (exit)
                {
                    Application.Exit();
                }
            };

            // Word shows its document as it changes: what a task pane does after its control has returned is saved
            // and shown within a moment, and on closing. The view is redrawn only when the saved text changed, so
            // that it keeps its scroll position; nothing is saved while a control acts.
            var watch = new Timer { Interval = 500 };
            Shown += (s, a) => watch.Start();
            watch.Tick += (s, a) =>
            {
                if (!acting && Save("save") && Saved() != shown) ShowDocument();
            };
            FormClosing += (s, a) => Save("save");
        }

        /// <summary>True once a command-line control was unknown or had a bad value.</summary>
        public bool Failed { get; private set; }

        private void AddControl(ToolStripMenuItem menu, XElement e)
        {
            string id = (string)e.Attribute("id");
            var control = new RibbonControl(id, (string)e.Attribute("tag"));
            switch (e.Name.LocalName)
            {
                case "button":
                    var button = new ToolStripMenuItem(Label(e));
                    button.Click += (s, a) => Act(id, commands[id](null));
                    commands[id] = v =>
                    {
                        if (v != null) throw new FormatException();
                        return () => Call(e, "onAction", control);
                    };
                    menu.DropDownItems.Add(button);
                    break;

                case "checkBox":
                    var check = new ToolStripMenuItem(Label(e));
                    check.Click += (s, a) => Act(id, commands[id](check.Checked ? "false" : "true"));
                    commands[id] = v =>
                    {
                        bool pressed = bool.Parse(v);
                        return () =>
                        {
                            check.Checked = pressed;
                            Call(e, "onAction", control, pressed);
                        };
                    };
                    refreshers.Add((id, () =>
                        check.Checked = (bool?)Call(e, "getPressed", control) ?? check.Checked));
                    menu.DropDownItems.Add(check);
                    break;

                case "dropDown":
                    var list = new ToolStripMenuItem(Label(e));
                    var items = e.Elements(Ns + "item").ToList();
                    foreach (var item in items)
                    {
                        string index = list.DropDownItems.Count.ToString();
                        list.DropDownItems.Add(Label(item), null, (s, a) => Act(id, commands[id](index)));
                    }
                    commands[id] = v =>
                    {
                        int index = int.Parse(v);
                        string itemId = (string)items[index].Attribute("id");
                        return () =>
                        {
                            Select(list, index);
                            Call(e, "onAction", control, itemId, index);
                        };
                    };
                    refreshers.Add((id, () =>
                    {
                        object index = Call(e, "getSelectedItemIndex", control);
                        if (index != null) Select(list, (int)index);
                    }));
                    menu.DropDownItems.Add(list);
                    break;

                case "editBox":
                    // Tag holds the text last given to or read from the ribbon.
                    var box = new ToolStripTextBox { AutoSize = false, Width = 150, Tag = "" };
                    EventHandler commit = (s, a) =>
                    {
                        if (box.Text != (string)box.Tag) Act(id, commands[id](box.Text));
                    };
                    box.KeyDown += (s, a) =>
                    {
                        if (a.KeyCode != Keys.Enter) return;
                        a.SuppressKeyPress = true;
                        commit(s, a);
                    };
                    // Mono's menu takes the Enter key itself and closes: the edit is committed then.
                    menu.DropDownClosed += commit;
                    commands[id] = v =>
                    {
                        if (v == null) throw new FormatException();
                        return () =>
                        {
                            box.Text = v;
                            box.Tag = v;
                            Call(e, "onChange", control, v);
                        };
                    };
                    refreshers.Add((id, () =>
                        box.Tag = box.Text = (string)Call(e, "getText", control) ?? box.Text));
                    menu.DropDownItems.Add(new ToolStripLabel(Label(e)));
                    menu.DropDownItems.Add(box);
                    break;
            }
        }

        private static string Label(XElement e)
        {
            return (string)e.Attribute("label") ?? (string)e.Attribute("id");
        }

        private static void Select(ToolStripMenuItem list, int index)
        {
            for (int i = 0; i < list.DropDownItems.Count; i++)
                ((ToolStripMenuItem)list.DropDownItems[i]).Checked = i == index;
        }

        /// <summary>Calls the callback that the XML names in the attribute, as Word does: by name on the ribbon object.</summary>
        private object Call(XElement e, string attribute, params object[] args)
        {
            string name = (string)e.Attribute(attribute);
            if (name == null) return null;
            var method = ribbon.GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null) throw new MissingMethodException(ribbon.GetType().Name, name);
            return method.Invoke(ribbon, args);
        }

        /// <summary>One command-line control: ID or ID=value.</summary>
        private void Run(string argument)
        {
            int eq = argument.IndexOf('=');
            string id = eq < 0 ? argument : argument.Substring(0, eq);
            string value = eq < 0 ? null : argument.Substring(eq + 1);
            Action action = null;
            if (!commands.TryGetValue(id, out var command))
            {
                Console.Error.WriteLine("error: unknown control " + id);
            }
            else
            {
                try { action = command(value); }
                catch (Exception) { Console.Error.WriteLine("error: bad value for control " + id + ": " + argument); }
            }
            if (action == null)
            {
                Failed = true;
                return;
            }
            Console.WriteLine(argument);
            Act(id, action);
        }

        /// <summary>Runs a control's action, then saves the document and redraws the view.</summary>
        private void Act(string id, Action action)
        {
            acting = true;
            try { action(); } catch (Exception ex) { Report(id, ex); }
            acting = false;
            Save(id);
            ShowDocument();
        }

        private bool Save(string id)
        {
            try { app.ActiveDocument.Save(); return true; }
            catch (Exception ex) { Report(id, ex); return false; }
        }

        private void ShowDocument()
        {
            string path = app.ActiveDocument.FullName;
            Text = Path.GetFileName(path) + " - DocMakerHost";
            view.Text = shown = Saved();
            view.Select(0, 0);
            foreach (var (id, refresh) in refreshers)
            {
                try { refresh(); } catch (Exception ex) { Report(id, ex); }
            }
        }

        /// <summary>The saved document file's text, with the view's line ends.</summary>
        private string Saved()
        {
            return File.ReadAllText(app.ActiveDocument.FullName).Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        // Word shows a callback's exception; the host writes it to stderr and goes on.
        private static void Report(string id, Exception ex)
        {
            if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            Console.Error.WriteLine("error: " + id + ": " + ex.Message);
        }
    }
}
