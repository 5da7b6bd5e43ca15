using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PSXVCD.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: its controls reached by reflection, and the
    /// program's own message boxes and file dialogs answered by a timer that finds them open.
    /// </summary>
    static class Gui
    {
        public static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(ElfUpdater).Assembly.GetType("PSXVCD.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Clicks the form's button or menu item, so its wired handler runs.
        /// </summary>
        public static void Press(object form, string control)
        {
            object item = Field<object>(form, control);
            try
            {
                item.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(item, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Drags the files onto the form's grid and drops them there, through the grid's events.
        /// </summary>
        public static void Drop(object form, params string[] files)
        {
            var grid = Field<DataGridView>(form, "inputFiles");
            var drag = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Raise(grid, "OnDragEnter", drag);
            if (drag.Effect == DragDropEffects.Copy)
            {
                Raise(grid, "OnDragDrop", drag);
            }
        }

        static void Raise(Control control, string method, DragEventArgs e)
        {
            try
            {
                typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Runs the action; each dialog that opens meanwhile gets the next answer: the text, if
        /// any, typed into its first text box, then its button pressed. A dialog beyond the
        /// answers is closed. Returns the titles of the dialogs seen.
        /// </summary>
        public static List<string> Answer(Action action, params (string button, string text)[] answers)
        {
            var seen = new List<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                if (dialog == null)
                {
                    return;
                }
                seen.Add(dialog);
                if (seen.Count > answers.Length)
                {
                    dialog.Close();
                    return;
                }
                var answer = answers[seen.Count - 1];
                if (answer.text != null)
                {
                    All(dialog).First(c => c is TextBox || (c is ComboBox box && box.DropDownStyle == ComboBoxStyle.DropDown)).Text = answer.text;
                }
                All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == answer.button).PerformClick();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen.Select(f => f.Text).ToList();
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                {
                    yield return child;
                }
            }
        }
    }
}
