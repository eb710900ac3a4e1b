using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zenvitor.CAD;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenvitor.CAD.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: answers the dialogs they open, raises mouse
    /// and key events, and reaches the handlers the designer wires.
    /// </summary>
    internal static class Ui
    {
        public static readonly string Plan = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "plan.dxf");

        static Ui()
        {
            // Each run gets its own settings folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "cadviewer-tests-" + Guid.NewGuid().ToString("N")));
        }

        public static void Init() { }

        /// <summary>A copy of the test drawing in a new folder.</summary>
        public static string CopyOfPlan()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cadviewer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "plan.dxf");
            File.Copy(Plan, path);
            return path;
        }

        /// <summary>Runs the action while every modal form that opens is answered; returns those forms.</summary>
        public static List<Form> Dialogs(Action action, Func<Form, DialogResult> answer = null)
        {
            var seen = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 30 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (f.Modal && f.Visible && !seen.Contains(f))
                        {
                            seen.Add(f);
                            f.DialogResult = answer == null ? DialogResult.No : answer(f);
                        }
                    }
                };
                timer.Start();
                action();
                Pump(100);
            }
            return seen;
        }

        /// <summary>The text a MessageForm shows.</summary>
        public static string Message(Form f) => Field<string>(f, "text");

        public static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>Clicks a control the way the user does: its Click event fires.</summary>
        public static void Click(Control c) => Call(c, "OnClick", EventArgs.Empty);

        public static void Key(MainForm form, Keys keys) => Call(form, "MainForm_KeyDown", form, new KeyEventArgs(keys));

        public static void Mouse(Control c, string what, MouseButtons button, int x, int y, int delta = 0)
            => Call(c, "OnMouse" + what, new MouseEventArgs(button, 1, x, y, delta));

        /// <summary>A press, a first move one pixel on, a move to the end and a release.</summary>
        public static void Drag(Control c, MouseButtons button, Point from, Point to)
        {
            Mouse(c, "Down", button, from.X, from.Y);
            Mouse(c, "Move", button, from.X + Math.Sign(to.X - from.X), from.Y + Math.Sign(to.Y - from.Y));
            Mouse(c, "Move", button, to.X, to.Y);
            Mouse(c, "Up", button, to.X, to.Y);
        }

        public static void LeftClick(Control c, Point p)
        {
            Mouse(c, "Down", MouseButtons.Left, p.X, p.Y);
            Mouse(c, "Up", MouseButtons.Left, p.X, p.Y);
        }

        /// <summary>Paints the control once, as the screen would.</summary>
        public static void Paint(Control c)
        {
            using (Painted(c)) { }
        }

        /// <summary>What the control paints, on a transparent bitmap of its size.</summary>
        public static Bitmap Painted(Control c)
        {
            var bmp = new Bitmap(Math.Max(1, c.Width), Math.Max(1, c.Height));
            using (var g = Graphics.FromImage(bmp))
                Call(c, "OnPaint", new PaintEventArgs(g, c.ClientRectangle));
            return bmp;
        }

        /// <summary>The main window, shown, with the start's trial warning answered; returns the dialogs it showed.</summary>
        public static MainForm NewMainForm(out List<Form> startDialogs)
        {
            MainForm form = null;
            startDialogs = Dialogs(() =>
            {
                form = new MainForm();
                form.Show();
                Pump(300);
            });
            return form;
        }

        public static MainForm NewMainForm() => NewMainForm(out _);

        public static Dictionary<string, CadImageShowCtrl> Drawings(MainForm form) => Field<Dictionary<string, CadImageShowCtrl>>(form, "cadImageShowCtrls");

        public static CadImageShowCtrl Current(MainForm form) => Drawings(form)[Field<TabControlExtend>(form, "tabControl").SelectedTab.ToolTipText];

        /// <summary>A main window with a copy of the test drawing open.</summary>
        public static (MainForm, CadImageShowCtrl) OpenPlan()
        {
            var form = NewMainForm();
            return (form, Open(form, CopyOfPlan()));
        }

        /// <summary>Opens a drawing as a guide-view tile click does.</summary>
        public static CadImageShowCtrl Open(MainForm form, string path)
        {
            Call(form, "OnThumbBtnClick", path);
            var ctrl = Drawings(form)[path];
            Paint(ctrl.ParPictureBox);
            return ctrl;
        }

        /// <summary>The screen point of a drawing point in the control's current view.</summary>
        public static Point Screen(CadImageShowCtrl ctrl, double x, double y)
        {
            var image = ctrl.CadImage;
            var r = ctrl.ParImageRectF;
            // Two points of known drawing position give the mapping.
            var a = CADImport.CADConst.GetRealPoint(0, 0, image, r, false);
            var b = CADImport.CADConst.GetRealPoint(100, 100, image, r, false);
            return new Point((int)Math.Round((x - a.X) / (b.X - a.X) * 100), (int)Math.Round((y - a.Y) / (b.Y - a.Y) * 100));
        }
    }
}
