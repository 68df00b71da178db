using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devices;
using LORVONOR.Tests.Support;
using LorvonorCore;
using Xceed.Grid;
using Xunit;

namespace LORVONOR.Tests.Program
{
    [Collection("Program")]
    public class MainFormTests
    {
        [Fact]
        public void TheStartedProgramListsADeviceItsProtocolsFind()
        {
            using (var device = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(20), "tag=TT-120")))
            {
                device.Start();
                using (var program = new ProgramRun())
                {
                    DataRow row = program.WaitForRow(PlantNetwork.Device(20).ToString());
                    var columns = program.Field<GridControl>("gridMain").Columns;
                    string Text(string field) => program.Run(() => row.Cells[columns.First(c => c.FieldName == field).Index].GetDisplayText());
                    Wait.Until(() => Text("Tag") == "TT-120", 10000, "the tag");
                    Assert.Equal("HART-IP", Text("Protocol"));
                }
            }
        }

        [Fact]
        public void ACustomActionOfTheConfigurationRunsForTheSelectedDevice()
        {
            string output = Path.Combine(Path.GetTempPath(), "lorvonor-custom-action.txt");
            string configuration = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, XmlConfiguration.FileName);
            File.Delete(output);
            File.WriteAllText(configuration, "<Configuration UseHttps=\"false\">" +
                "<Action Caption=\"Note\" Program=\"/bin/sh\" Arguments=\"-c &quot;echo {IPAddress} {Tag} &gt; " + output + "&quot;\" />" +
                "<Action Caption=\"Other products\" ProductTypes=\"none-such\" Program=\"/bin/true\" /></Configuration>");
            try
            {
                using (var device = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(21), "tag=PT-121")))
                {
                    device.Start();
                    using (var program = new ProgramRun())
                    {
                        DataRow row = program.WaitForRow(PlantNetwork.Device(21).ToString());
                        var grid = program.Field<GridControl>("gridMain");
                        var menu = program.Field<ContextMenuStrip>("contextmenuCustomActions");
                        program.Run(() =>
                        {
                            grid.SelectedRows.Add(row);
                            return menu.Items[0].Visible;
                        });
                        // Only the action for the device's product type is offered.
                        Assert.False(program.Run(() => ((ToolStripMenuItem)menu.Items[1]).Available));
                        program.Run(() =>
                        {
                            ((ToolStripMenuItem)menu.Items[0]).PerformClick();
                            return true;
                        });
                        Wait.Until(() => File.Exists(output) && File.ReadAllText(output).Trim().Length > 0, 10000, "the custom action's output");
                        Assert.Equal(PlantNetwork.Device(21) + " PT-121", File.ReadAllText(output).Trim());
                    }
                }
            }
            finally
            {
                File.Delete(configuration);
                File.Delete(output);
            }
        }

        [Fact]
        public void AnUnexpectedErrorShowsTheExceptionDialogWithTheLogFileAndEndsTheProgram()
        {
            using (var program = new ProgramRun())
            {
                // An event handler of the user interface fails.
                program.Run(() =>
                {
                    var timer = new Timer { Interval = 10 };
                    timer.Tick += (sender, e) =>
                    {
                        timer.Stop();
                        throw new InvalidOperationException("unexpected");
                    };
                    timer.Start();
                    return timer;
                });
                Form dialog = null;
                Wait.Until(() => (dialog = program.Run(() => Application.OpenForms.OfType<ExceptionDialog>().FirstOrDefault())) != null, 10000, "the exception dialog");
                var details = (TextBox)typeof(ExceptionDialog).GetField("textboxExceptionDetails", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog);
                Assert.Equal(Log.LogFile, dialog.Invoke(new Func<string>(() => details.Text)));
                Assert.Contains("unexpected", File.ReadAllText(Log.LogFile));
                dialog.BeginInvoke(new Action(dialog.Close));
                program.WaitForExit();
            }
        }
    }
}
