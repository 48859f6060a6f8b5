using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using AlienXtalk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: private members by name, and modal dialogs
    /// answered from a timer, since a dialog left open would block the run.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Members).Invoke(owner, args);
        }

        private static readonly List<Timer> answers = new List<Timer>();

        /// <summary>
        /// The main window, shown; a dialog that no test answers is closed after ten seconds,
        /// and disposing the window stops every answer.
        /// </summary>
        public static mainForm MainWindow()
        {
            mainForm form = new mainForm();
            form.Disposed += (sender, e) => StopAnswers();
            Answer();
            form.Show();
            return form;
        }

        public static void StopAnswers()
        {
            answers.ForEach(timer => timer.Dispose());
            answers.Clear();
        }

        public static void Click(Form form, string menuItem)
        {
            ToolStripMenuItem item = Field<ToolStripMenuItem>(form, menuItem);
            Assert.True(item.Enabled, menuItem + " is disabled");
            item.PerformClick();
        }

        /// <summary>
        /// Each action gets the next modal form that opens, in turn. After ten seconds a modal form
        /// still open is closed, so that a fault fails the test instead of hanging it.
        /// </summary>
        public static void Answer(params Action<Form>[] actions)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(actions);
            Stopwatch clock = Stopwatch.StartNew();
            Form last = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form top = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
                if (clock.Elapsed.TotalSeconds > 10)
                {
                    timer.Stop();
                    if (top != null && top.Modal)
                        top.Close();
                }
                else if (top != null && top != last && top.Modal && queue.Count > 0)
                {
                    // Mono fires no tick while one runs, so the action runs after this one, and
                    // a dialog that it opens is answered by a later tick.
                    last = top;
                    top.BeginInvoke(queue.Dequeue(), top);
                }
            };
            answers.Add(timer);
            timer.Start();
        }

        public static void SetText(Form form, string textBox, string text)
        {
            Field<TextBox>(form, textBox).Text = text;
        }

        public static void Press(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// The message of a message box, which Mono keeps in a field of its own form.
        /// </summary>
        public static string Message(Form box)
        {
            string text = Field<string>(box, "msgbox_text");
            box.Close();
            return text;
        }
    }
}
