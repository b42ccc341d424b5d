/*
 * Finds controls by name, raises their clicks, answers the dialogs a click opens and makes scratch
 * folders. The assembly attribute runs tests one at a time, so one test's timer and forms don't
 * meet another's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientTests
{
    /// <summary>
    /// Drives the forms as a user would under Mono: a timer on the test thread answers the modal
    /// dialogs that an action opens. Message boxes are recorded and closed; every other modal form
    /// (a file dialog, AddConfigItemForm) gets the next answer.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// A Windows Forms timer ticks through the message loop that a modal dialog keeps running,
        /// so answers arrive while action is blocked inside it.
        /// </summary>
        public static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            List<string> messages = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> handled = new HashSet<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // handled.Add stops a form being answered twice across ticks; a LoadingForm is
                // removed again and never answered.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && handled.Add(f)).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.Close();
                    }
                    else if (form.GetType().Name == "LoadingForm")
                    {
                        handled.Remove(form);
                    }
                    else
                    {
                        // Answers are used in opening order; an extra dialog makes Dequeue throw.
                        queue.Dequeue()(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer, so it can't answer a later call's dialogs.
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>
        /// Answers a file dialog with the given path.
        /// </summary>
        public static Action<Form> FileName(string path)
        {
            return dialog =>
            {
                // The editable combo box that isn't a directory box takes the file name.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && !c.GetType().Name.StartsWith("Dir")).Text = path;
                dialog.AcceptButton.PerformClick();
            };
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all descendants; Single throws unless exactly one control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string name)
        {
            // OnClick is protected, so reflection raises Click on any control type.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(form, name), new object[] { EventArgs.Empty });
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ClientTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
