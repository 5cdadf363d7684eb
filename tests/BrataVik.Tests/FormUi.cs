using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace BrataVik.Tests
{
    /// <summary>
    /// Drives forms as a user would: on the one UI thread of the tests, a dialog handled from a
    /// timer once it shows (inside its ShowDialog loop, as the add-in opens it), message boxes
    /// answered as they come. A failure inside a dialog closes the open forms and fails the test.
    /// </summary>
    internal static class FormUi
    {
        private static Control ui;
        private static List<Exception> errors = new List<Exception>();
        private static readonly List<IDisposable> timers = new List<IDisposable>();

        /// <summary>
        /// Starts the UI thread before any test runs. Under Mono, WinForms posts every completion
        /// (BackgroundWorker's among them) to the thread that made the process's first control,
        /// so that control is made here and this thread keeps pumping messages.
        /// </summary>
        [ModuleInitializer]
        internal static void StartUiThread()
        {
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                try { ui = new Control(); ui.CreateControl(); }
                finally { ready.Set(); }
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            ui.Invoke((MethodInvoker)(() =>
            {
                errors = new List<Exception>();
                try { body(); } catch (Exception e) { error = e; }
                timers.ForEach(t => t.Dispose());
                timers.Clear();
                error = errors.FirstOrDefault() ?? error;
            }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Calls tick every 50 ms (not while it runs) until it returns true.</summary>
        private static void Every(Func<bool> tick)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                bool done = true;
                try { done = tick(); }
                catch (Exception ex)
                {
                    errors.Add(ex);
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) open.Close();
                }
                if (done) timer.Dispose(); else timer.Start();
            };
            timer.Start();
        }

        /// <summary>Shows the form modally, does act once it shows, and gives its result.</summary>
        public static DialogResult ShowDialog(Form form, Action act = null)
        {
            Every(() =>
            {
                if (!form.Visible) return false;
                act?.Invoke();
                return true;
            });
            var timeout = new System.Windows.Forms.Timer { Interval = 30000 };
            timeout.Tick += (s, e) =>
            {
                timeout.Stop();
                errors.Add(new TimeoutException(form.GetType().Name + " stayed open"));
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) open.Close();
            };
            timeout.Start();
            try { return form.ShowDialog(); }
            finally { timeout.Dispose(); }
        }

        /// <summary>Does act on the next form of type T that the code shows.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            Every(() =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return false;
                act(form);
                return true;
            });
        }

        /// <summary>Does act once the condition holds.</summary>
        public static void When(Func<bool> condition, Action act)
        {
            Every(() =>
            {
                if (!condition()) return false;
                act();
                return true;
            });
        }

        /// <summary>Closes every message box that shows from now on, keeping their texts.</summary>
        public static List<string> AnswerMessageBoxes()
        {
            var texts = new List<string>();
            Every(() =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                    box.Close();
                }
                return false;
            });
            return texts;
        }

        /// <summary>
        /// Answers the message boxes that show from now on, in turn: Yes to those yes picks, the
        /// others closed; keeps their texts.
        /// </summary>
        public static List<string> AnswerYes(Func<string, bool> yes)
        {
            var texts = new List<string>();
            Form Box() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            void Next() => When(() => Box() != null, () =>
            {
                Form box = Box();
                texts.Add(Field<string>(box, "msgbox_text"));
                Next();
                if (yes(texts.Last()))
                    box.Controls.OfType<Button>().First(b => b.Text.Contains("Yes")).PerformClick();
                else
                    box.Close();
            });
            Next();
            return texts;
        }

        /// <summary>Clicks the button, bringing its tab to the front first as the user would.</summary>
        public static void Press(Control form, string name)
        {
            var button = (Button)form.Controls.Find(name, true)[0];
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page)
                    ((TabControl)page.Parent).SelectedTab = page;
            button.PerformClick();
        }

        public static bool Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!until())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        public static void Click(object form, string button) => Field<Button>(form, button).PerformClick();
    }
}
