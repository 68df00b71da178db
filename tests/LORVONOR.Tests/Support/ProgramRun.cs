using System;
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
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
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

        public void Dispose()
        {
            if (thread.IsAlive && Form != null && Form.IsHandleCreated)
                Form.BeginInvoke(new Action(Form.Close));
            thread.Join(20000);
            if (!windowManager.HasExited)
                windowManager.Kill();
        }
    }
}
