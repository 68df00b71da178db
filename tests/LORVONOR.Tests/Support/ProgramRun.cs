using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xceed.Grid;
using Xunit;

namespace LORVONOR.Tests.Support
{
    /// <summary>The program's tests share the display and the protocols' ports: they run one at a time.</summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection
    {
    }

    /// <summary>
    /// The program started as a user starts it: MainForm.Main on an STA thread of its own, on the
    /// display xvfb-run gives, with a window manager, which activates the window (the program
    /// starts its protocols on the first activation).
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        private readonly Thread thread;
        private readonly Process windowManager;
        private Exception error;

        public ProgramRun()
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")), "The program's tests run under xvfb-run.");
            windowManager = Process.Start(new ProcessStartInfo("matchbox-window-manager", "-use_titlebar no") { UseShellExecute = false });
            MainForm.AppMainForm = null;
            thread = new Thread(() =>
            {
                try
                {
                    MainForm.Main();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Wait.Until(() => Form != null && Form.IsHandleCreated, 20000, "the main window");
            // Started as a user sees it: activated, with its protocols running.
            Wait.Until(() => Run(() => Field<System.Collections.ICollection>("protocols").Count > 0), 20000, "the protocols started");
        }

        public Form Form
        {
            get { return MainForm.AppMainForm; }
        }

        public T Run<T>(Func<T> call)
        {
            return (T)Form.Invoke(call);
        }

        public T Field<T>(string name)
        {
            return Field<T>(Form, name);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>Selects these rows of the main window's grid, as a user's click does.</summary>
        public void Select(params DataRow[] rows)
        {
            var grid = Field<GridControl>("gridMain");
            Run(() =>
            {
                grid.SelectedRows.Clear();
                foreach (DataRow row in rows)
                    grid.SelectedRows.Add(row);
                return 0;
            });
        }

        /// <summary>
        /// Clicks a toolbar button or menu item of the main window once the program enables it,
        /// without waiting for the dialog it opens.
        /// </summary>
        public void Click(string item)
        {
            var button = Field<ToolStripItem>(item);
            Wait.Until(() => Run(() => button.Enabled), 20000, item + " enabled");
            Form.BeginInvoke(new Action(button.PerformClick));
        }

        /// <summary>The open form of this type (a dialog the program shows), once there is one.</summary>
        public T WaitForForm<T>() where T : Form
        {
            T form = null;
            Wait.Until(() => (form = Run(() => Application.OpenForms.OfType<T>().FirstOrDefault())) != null, 10000, typeof(T).Name);
            return form;
        }

        /// <summary>The text of the message box the program shows next; the box is closed.</summary>
        public string WaitForMessage()
        {
            Form box = null;
            Wait.Until(() => (box = Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null, 20000, "a message box");
            Close(box);
            return Field<string>(box, "msgbox_text");
        }

        /// <summary>The data row showing the device with this address, once there is one.</summary>
        public DataRow WaitForRow(string address)
        {
            var grid = Field<GridControl>("gridMain");
            Column column = Run(() => grid.Columns.First(c => c.FieldName == "IPAddress"));
            DataRow row = null;
            Wait.Until(() => (row = Run(() => grid.GetSortedDataRows(true).Cast<DataRow>()
                .FirstOrDefault(r => r.Cells[column.Index].GetDisplayText() == address))) != null, 20000, "the row of " + address);
            return row;
        }

        /// <summary>Waits for Main to return.</summary>
        public void WaitForExit()
        {
            Assert.True(thread.Join(20000), "Main did not return");
            Assert.Null(error);
        }

        /// <summary>
        /// Closes a dialog of the program and waits until it is gone and the window it was shown
        /// over takes input again (until then a click there is dropped).
        /// </summary>
        public void Close(Form dialog)
        {
            Form owner = Run(() =>
            {
                Form shownOver = dialog.Owner ?? Form;
                dialog.Close();
                return shownOver;
            });
            Wait.Until(() => Run(() => !Application.OpenForms.Cast<Form>().Contains(dialog) && owner.Enabled), 5000, "the dialog closed");
        }

        public void Dispose()
        {
            // Closed as a user closes it: the main window active (Mono ignores a close while the
            // window manager names another window active), then closed.
            if (thread.IsAlive && Form != null && Form.IsHandleCreated)
            {
                Wait.Until(() => Run(() =>
                {
                    Form.Activate();
                    return Form.ActiveForm == Form;
                }), 10000, "the main window active");
                Run(() =>
                {
                    Form.Close();
                    return 0;
                });
            }
            thread.Join(20000);
            if (!windowManager.HasExited)
                windowManager.Kill();
        }
    }
}
