/*
 * Shared helpers for the UI tests: a data-folder copy per test, a shown main window, and
 * reflection access to private fields and event handlers. Results reach the forms through window
 * messages, so Pump and WaitFor run Application.DoEvents in 10 ms steps. MessageBoxCloser,
 * WhileOpen and FileDialog act from WinForms timer ticks, which also run inside the modal loop a
 * dialog starts. The assembly attribute turns off parallel test runs, because each test rewrites
 * the static DATA_FILE_DIR and shares Application.OpenForms.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using CanApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CanApp.Tests
{
    // Points CanMain.DATA_FILE_DIR at a fresh copy of the shipped data files and reaches the forms' private parts.
    static class TestEnv
    {
        public static string NewDataDir()
        {
            // The path goes four levels up from the test binaries' folder, so it depends on the
            // build output layout.
            string src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_CanApp/data"));
            // The trailing separator is kept because callers join file names by plain
            // concatenation, as in DATA_FILE_DIR + "obdcodes.txt".
            string dir = Path.Combine(Path.GetTempPath(), "canapp-test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // Only top-level files are copied, not subfolders.
            foreach (string f in Directory.GetFiles(src))
                File.Copy(f, dir + Path.GetFileName(f));
            // This must be set before a CanMain is built, which is why NewMain calls NewDataDir
            // first.
            CanMain.DATA_FILE_DIR = dir;
            return dir;
        }

        public static CanMain NewMain()
        {
            NewDataDir();
            CanMain main = new CanMain();
            main.Show();
            Pump(100);
            return main;
        }

        public static T Get<T>(object o, string name)
        {
            // Walks up the base types, because GetField does not return private fields declared on
            // a base class.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new ArgumentException(name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // Looks up the method by name on the object's type; GetMethod throws when the name is
            // overloaded.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static void Click(object o, string handler)
        {
            // Handlers take (sender, EventArgs), so the object itself is passed as the sender.
            Call(o, handler, o, EventArgs.Empty);
        }

        public static string Log(CanMain main)
        {
            // Pumps first so log lines invoked from other threads reach the text box.
            Pump(50);
            return Get<TextBox>(main, "logTB").Text;
        }

        // Processes the window messages (the receiver threads Invoke into the UI) for a while.
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Closes every message box that opens while it runs, keeping their texts.
        public class MessageBoxCloser : IDisposable
        {
            public readonly System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
            private readonly Timer timer = new Timer();
            public DialogResult answer;

            public MessageBoxCloser(DialogResult answer = DialogResult.OK)
            {
                this.answer = answer;
                timer.Interval = 50;
                // Ticks run on the UI thread, even inside a MessageBox's modal loop, which is how
                // boxes opened by the code under test are reached.
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            string text = f.Text;
                            // Private string fields are appended to the caption because the
                            // assertions search the joined text with Contains.
                            foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                                if (fi.FieldType == typeof(string)) text += "\n" + fi.GetValue(f);
                            texts.Add(text);
                            // Setting DialogResult on a modal form closes it and makes the Show
                            // call return this answer.
                            f.DialogResult = this.answer;
                            // Only one box is handled per tick; a second box waits for a later
                            // tick.
                            break;
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        // Runs o's handler and, once a form that match takes shows (a modal dialog), act on it; closes it after if act did not.
        public static void WhileOpen(Func<Form, bool> match, Action<Form> act, object o, string handler)
        {
            Exception error = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<Form>(Application.OpenForms), f => f.Visible && match(f));
                if (form == null) return;
                // The timer is stopped before act so that a modal loop started by act cannot
                // re-enter this tick.
                timer.Stop();
                try { act(form); }
                catch (Exception ex) { error = ex; }
                // The dialog is closed only if act left it open and unanswered, so the handler's
                // modal call returns and Click can finish.
                if (!form.IsDisposed && form.Visible && form.DialogResult == DialogResult.None) form.Close();
            };
            timer.Start();
            // Click blocks until the handler's dialog closes; the ticks act on it meanwhile.
            try { Click(o, handler); }
            finally { timer.Dispose(); }
            // A failure in act is rethrown here, once the handler has returned, with the handler's
            // name added.
            if (error != null) throw new Exception(handler + ": " + error.Message, error);
        }

        // Answers the file dialog that o's handler opens with a path, as a user types it and presses Save or Open.
        public static void FileDialog(object o, string handler, string path)
        {
            WhileOpen(f => f.GetType().Name == "DialogForm", f =>
            {
                // The FileDialog is reached through the form's owner field, then its private name
                // box and Save/Open button.
                FileDialog dialog = Get<FileDialog>(f, "owner");
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            }, o, handler);
        }

        // Pumps until the condition holds or the time is out.
        public static bool WaitFor(Func<bool> cond, int ms = 5000)
        {
            // The condition is checked before each pump, so a condition already true returns at
            // once. It is checked once more after the deadline.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (cond()) return true;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return cond();
        }
    }
}
