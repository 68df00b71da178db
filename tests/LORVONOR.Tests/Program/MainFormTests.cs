/*
 * Runs the whole program against simulated HART-IP and Alrotec devices and drives its main form
 * through ProgramRun. The tests cover device discovery, custom actions, the exception dialog,
 * viewing and editing devices, remote subnets, inactive devices, highlighting, copying, the web
 * interface, the info dialog, the help button and the detailed log. Work on controls goes through
 * program.Run. Buttons that raise message boxes are clicked with BeginInvoke, so the test can read
 * the message with WaitForMessage. Wait.Until polls with a timeout, because the program finds and
 * updates devices in its own time. Each test uses device addresses of its own.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devices;
using LORVONOR.Tests.Protocols;
using LORVONOR.Tests.Support;
using LorvonorCore;
using PFCoDIA.Components.GUI.NativeControls;
using Xceed.Grid;
using Xunit;

namespace LORVONOR.Tests.Program
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so these program runs do not overlap.
    /// </summary>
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
                    // Rows are found by the device's address text, and the tag arrives after the
                    // row, hence the wait.
                    DataRow row = program.WaitForRow(PlantNetwork.Device(20).ToString());
                    Wait.Until(() => Text(program, row, "Tag") == "TT-120", 10000, "the tag");
                    Assert.Equal("HART-IP", Text(program, row, "Protocol"));
                }
            }
        }

        [Fact]
        public void ACustomActionOfTheConfigurationRunsForTheSelectedDevice()
        {
            string output = Path.Combine(Path.GetTempPath(), "lorvonor-custom-action.txt");
            string configuration = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, XmlConfiguration.FileName);
            // Deleted first, so output left by an earlier run cannot satisfy the wait below.
            File.Delete(output);
            // The configuration file sits next to the test assembly, and &quot; and &gt; are XML
            // escapes, so the shell receives a quoted echo of {IPAddress} {Tag} redirected into
            // the output file. The second action is limited to a product type that no device has.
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
                        var menu = program.Field<ContextMenuStrip>("contextmenuCustomActions");
                        program.Select(row);
                        // Only the action for the device's product type is offered.
                        Assert.False(program.Run(() => ((ToolStripMenuItem)menu.Items[1]).Available));
                        // The click runs on the program's thread, but the action's output appears
                        // asynchronously, so the file is polled until it has content.
                        program.Run(() =>
                        {
                            ((ToolStripMenuItem)menu.Items[0]).PerformClick();
                            return true;
                        });
                        Wait.Until(() => File.Exists(output) && File.ReadAllText(output).Trim().Length > 0, 10000, "the custom action's output");
                        // The placeholders are replaced by the selected device's address and tag.
                        Assert.Equal(PlantNetwork.Device(21) + " PT-121", File.ReadAllText(output).Trim());
                    }
                }
            }
            finally
            {
                // Removed so that later program runs start without these actions.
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
                    // A Windows Forms timer ticks on the user interface thread, so the exception
                    // is thrown there, and stopping the timer first makes it throw only once.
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
                // The dialog appears asynchronously, so the open forms are polled on the program's
                // thread.
                Wait.Until(() => (dialog = program.Run(() => Application.OpenForms.OfType<ExceptionDialog>().FirstOrDefault())) != null, 10000, "the exception dialog");
                // The details text box is private, so it is read by reflection; it must hold the
                // log file path, and the log must hold the message.
                var details = (TextBox)typeof(ExceptionDialog).GetField("textboxExceptionDetails", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog);
                Assert.Equal(Log.LogFile, dialog.Invoke(new Func<string>(() => details.Text)));
                Assert.Contains("unexpected", File.ReadAllText(Log.LogFile));
                // Closing the dialog ends the program, and WaitForExit waits for that.
                dialog.BeginInvoke(new Action(dialog.Close));
                program.WaitForExit();
            }
        }

        private static string Text(ProgramRun program, DataRow row, string field)
        {
            // Cells are located by the column's FieldName instead of its position, and are read on
            // the program's thread.
            var columns = program.Field<GridControl>("gridMain").Columns;
            return program.Run(() => row.Cells[columns.First(c => c.FieldName == field).Index].GetDisplayText());
        }

        [Fact]
        public void ViewDeviceDetailsShowsTheTagAndTheMacAddress()
        {
            using (AlrotecFieldDevice device = AlrotecProtocolTests.Device(PlantNetwork.Device(22), "2222", "tag=View-1"))
            using (var program = new ProgramRun())
            {
                program.Select(program.WaitForRow(PlantNetwork.Device(22).ToString()));
                program.Click("toolbuttonViewDetails");
                var dialog = program.WaitForForm<DeviceViewDialog>();
                Assert.Equal("View-1", program.Run(() => ProgramRun.Field<Label>(dialog, "labelOvTagValue").Text));
                // The simulated device's MAC address ends in the digits passed to Device, so 2222
                // gives 22-22.
                Assert.StartsWith("00-0D-81-00-22-22", program.Run(() => ProgramRun.Descendants(dialog).OfType<DeviceViewEthernetInterfaceTab>().Single().textboxMacAddress.Text));
                program.Close(dialog);
            }
        }

        [Fact]
        public void EditConfigurationRefusesAnInvalidAddressAndWritesTheTag()
        {
            using (AlrotecFieldDevice device = AlrotecProtocolTests.Device(PlantNetwork.Device(23), "2323", "tag=Edit-1"))
            using (var program = new ProgramRun())
            {
                DataRow row = program.WaitForRow(PlantNetwork.Device(23).ToString());
                program.Select(row);
                program.Click("toolbuttonEditConfig");
                var dialog = program.WaitForForm<DeviceConfigDialog>();
                var ipTab = program.Run(() => ProgramRun.Descendants(dialog).OfType<DeviceConfigIpConfigTab>().Single());
                var ok = ProgramRun.Field<Button>(dialog, "buttonOk");
                // 300 is not a valid octet, so OK shows a message naming the address field and the
                // dialog stays open.
                program.Run(() => ipTab.textboxIpAddress.Text = "10.77.0.300");
                // BeginInvoke queues the click without waiting for it, which leaves the test
                // thread free to read the message box.
                dialog.BeginInvoke(new Action(ok.PerformClick));
                Assert.Contains(program.Run(() => ipTab.labelIpAddress.Text), program.WaitForMessage());
                Assert.True(program.Run(() => dialog.Visible));

                program.Run(() =>
                {
                    ipTab.textboxIpAddress.Text = PlantNetwork.Device(23).ToString();
                    return ProgramRun.Field<TextBox>(dialog, "textboxTag").Text = "Edit-2";
                });
                dialog.BeginInvoke(new Action(ok.PerformClick));
                // The new tag is checked first on the device itself and then in its grid row, once
                // the program has read it back.
                Wait.Until(() => device.Tag == "Edit-2", 20000, "the tag written");
                Wait.Until(() => Text(program, row, "Tag") == "Edit-2", 30000, "the tag read back");
            }
        }

        [Fact]
        public void ConnectToRemoteSubnetRefusesTextThatIsNoAddressAndAddsTheSubnetBehindAProxyDevice()
        {
            using (AlrotecFieldDevice proxy = AlrotecProtocolTests.Device(PlantNetwork.Remote(13), "1313", "relay=" + PlantNetwork.Remote(0), "tag=Proxy"))
            using (AlrotecFieldDevice behind = AlrotecProtocolTests.Device(PlantNetwork.Remote(14), "1314", "tag=Behind"))
            using (var program = new ProgramRun())
            {
                program.Click("toolbuttonAddSubnet");
                var dialog = program.WaitForForm<RemoteDeviceDialog>();
                var address = ProgramRun.Field<ComboBox>(dialog, "comboboxIp");
                var connect = ProgramRun.Field<Button>(dialog, "buttonConnect");
                // Three octets do not make an address, and the exact refusal text is checked.
                program.Run(() => address.Text = "10.77.1");
                dialog.BeginInvoke(new Action(connect.PerformClick));
                Assert.Equal("This is not a valid IP address.", program.WaitForMessage());

                program.Run(() => address.Text = PlantNetwork.Remote(13).ToString());
                dialog.BeginInvoke(new Action(connect.PerformClick));
                // Connecting to the proxy device's address brings the device behind it into the
                // grid, and its Subnet column marks it as a remote subnet.
                DataRow row = program.WaitForRow(PlantNetwork.Remote(14).ToString());
                Wait.Until(() => Text(program, row, "Tag") == "Behind", 10000, "the device behind the proxy device");
                Assert.StartsWith("Remote subnet", Text(program, row, "Subnet"));
                // Connecting also ends in a message box, which is waited for before the program is
                // disposed.
                program.WaitForMessage();
            }
        }

        [Fact]
        public void ADeviceThatStopsAnsweringIsShownInactiveAndItsMenuItemRemovesIt()
        {
            using (var device = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(24), "tag=TT-124")))
            {
                device.Start();
                using (var program = new ProgramRun())
                {
                    DataRow row = program.WaitForRow(PlantNetwork.Device(24).ToString());
                    program.Select(row);
                    // With Silent set the simulated device stops answering, and the row turns the
                    // gray text colour once the program counts the device as inactive, which is
                    // allowed up to 30 s here.
                    device.Silent = true;
                    Wait.Until(() => program.Run(() => row.ForeColor) == SystemColors.GrayText, 30000, "the inactive row");
                    program.Click("ctxmenuitemRemoveInactiveDevice");
                    var grid = program.Field<GridControl>("gridMain");
                    // The wait looks for the same row object among the grid's rows.
                    Wait.Until(() => !program.Run(() => grid.GetSortedDataRows(true).Cast<DataRow>().Contains(row)), 10000, "the row removed");
                }
            }
        }

        [Fact]
        public void AHighlightedDeviceIsHighlightedAgainAfterTheProgramIsStartedAgain()
        {
            Color highlight = Color.FromArgb(255, 255, 128);
            using (AlrotecFieldDevice device = AlrotecProtocolTests.Device(PlantNetwork.Device(25), "2525", "tag=Marked"))
            {
                using (var program = new ProgramRun())
                {
                    DataRow row = program.WaitForRow(PlantNetwork.Device(25).ToString());
                    Wait.Until(() => Text(program, row, "Tag") == "Marked", 10000, "the device's data");
                    program.Select(row);
                    program.Click("ctxmenuitemHighlightDevice");
                    Wait.Until(() => program.Run(() => row.BackColor) == highlight, 5000, "the highlight");
                }
                // The second program run shows the highlight again, so the highlight outlives the
                // program; unhighlighting all devices at the end keeps it from reaching later
                // runs.
                using (var program = new ProgramRun())
                {
                    DataRow row = program.WaitForRow(PlantNetwork.Device(25).ToString());
                    Wait.Until(() => program.Run(() => row.BackColor) == highlight, 10000, "the highlight after the restart");
                    program.Click("ctxmenuitemUnhighlightAllDevices");
                    Wait.Until(() => program.Run(() => row.BackColor) != highlight, 5000, "no highlight");
                }
            }
        }

        [Fact]
        public void CopyDeviceDataPutsTheChosenColumnOfTheSelectedDevicesOnTheClipboard()
        {
            using (var first = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(26), "deviceid=0x126", "tag=TT-126")))
            using (var second = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(27), "deviceid=0x127", "tag=TT-127")))
            using (var other = new HartIpDevice(new Settings("address=" + PlantNetwork.Device(28), "deviceid=0x128", "tag=TT-128")))
            {
                first.Start();
                second.Start();
                other.Start();
                using (var program = new ProgramRun())
                {
                    DataRow[] rows = { program.WaitForRow(PlantNetwork.Device(26).ToString()), program.WaitForRow(PlantNetwork.Device(27).ToString()) };
                    // The third device is waited for so that it is listed but not selected, and it
                    // must not appear in the copied text.
                    program.WaitForRow(PlantNetwork.Device(28).ToString());
                    program.Select(rows);
                    string title = program.Run(() => program.Field<GridControl>("gridMain").Columns.First(c => c.FieldName == "Tag").Title);
                    // The copy menu item is matched by the title of the Tag column.
                    var copy = program.Field<ContextMenuStrip>("contextmenuCopyDeviceData").Items.Cast<ToolStripItem>().First(i => i.Text == title);
                    // The clipboard is read on the program's thread, in the same call as the
                    // click.
                    string copied = program.Run(() =>
                    {
                        copy.PerformClick();
                        return Clipboard.GetText();
                    });
                    // The tags of the two selected devices arrive one per line.
                    Assert.Equal("TT-126" + Environment.NewLine + "TT-127", copied);
                }
            }
        }

        [Fact]
        public void OpenWebInterfaceOpensTheDevicesAddress()
        {
            // xdg-open, which the program hands the address to under Mono, stands in a folder of the test's.
            string folder = Path.Combine(Path.GetTempPath(), "lorvonor-open"), opened = Path.Combine(folder, "opened");
            Directory.CreateDirectory(folder);
            // The script writes its first argument to the file opened.
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder goes first in PATH, so this script is found before any installed
            // xdg-open.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                using (AlrotecFieldDevice device = AlrotecProtocolTests.Device(PlantNetwork.Device(29), "2929"))
                using (var program = new ProgramRun())
                {
                    program.Select(program.WaitForRow(PlantNetwork.Device(29).ToString()));
                    program.Click("toolbuttonOpenWebInterface");
                    Wait.Until(() => File.Exists(opened), 10000, "xdg-open");
                    Assert.Equal("http://" + PlantNetwork.Device(29) + "/", File.ReadAllText(opened).Trim());
                }
            }
            finally
            {
                // PATH is restored and the folder removed even when the test fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheInfoDialogShowsNameAndVersionAndAPasswordDoesNotOpenServiceMode()
        {
            using (var program = new ProgramRun())
            {
                string title = program.Run(() => program.Form.Text);
                program.Click("toolbuttonInfo");
                var dialog = program.WaitForForm<InfoDialog>();
                Assert.Equal("LORVONOR", program.Run(() => ProgramRun.Field<Label>(dialog, "labelProductName").Text));
                // The shown version starts with all four parts of the program assembly's version.
                Assert.StartsWith(typeof(MainForm).Assembly.GetName().Version.ToString(4), program.Run(() => ProgramRun.Field<Label>(dialog, "labelProductVersion").Text));

                // A double-click on the logo asks for the service mode password.
                var logo = ProgramRun.Field<PictureBox>(dialog, "pictureboxPfLogo");
                // OnDoubleClick is protected, so it is called by reflection to produce the
                // double-click.
                program.Run(() => typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(logo, new object[] { EventArgs.Empty }));
                program.Run(() => ProgramRun.Field<TextBox>(dialog, "textboxPassword").Text = "service");
                program.Close(dialog);
                // After the password is entered and the dialog closed, the title is unchanged and
                // the read-logs button stays hidden.
                Assert.Equal(title, program.Run(() => program.Form.Text));
                Assert.False(program.Run(() => program.Field<ToolStripItem>("toolbuttonReadLogs").Visible));
            }
        }

        [Fact]
        public void TheHelpButtonIsEnabledOnlyWhenTheManualStandsNextToTheProgram()
        {
            // Each state is checked in a program run of its own, and a file with only a PDF header
            // is enough to enable the button.
            string manual = Path.Combine(Application.StartupPath, "Manual.pdf");
            using (var program = new ProgramRun())
                Assert.False(program.Run(() => program.Field<ToolStripItem>("toolbuttonHelp").Enabled));
            File.WriteAllText(manual, "%PDF-1.4");
            try
            {
                using (var program = new ProgramRun())
                    Assert.True(program.Run(() => program.Field<ToolStripItem>("toolbuttonHelp").Enabled));
            }
            finally
            {
                // The manual is removed so that later runs see the button disabled again.
                File.Delete(manual);
            }
        }

        [Fact]
        public void WithDetailedLogOnANewLogLineAppearsInTheLogPanel()
        {
            using (var program = new ProgramRun())
            {
                var output = program.Field<TextBox>("textboxOutput");
                // The log panel is opened as the splitter's arrow opens it.
                program.Run(() => program.Field<CollapsibleSplitter>("splitterLog").Collapsed = false);
                // With the detailed log off, a new line does not reach the panel.
                Log.Info("test", "before detailed log");
                Assert.DoesNotContain("before detailed log", program.Run(() => output.Text));

                var detailed = program.Field<ToolStripItem>("toolbuttonDetailedLog");
                program.Run(() => { detailed.PerformClick(); return 0; });
                try
                {
                    Log.Info("test", "with detailed log");
                    Wait.Until(() => program.Run(() => output.Text).Contains("with detailed log"), 5000, "the new log line");
                }
                finally
                {
                    // Switches the detailed log off again even if the wait fails.
                    program.Run(() => { detailed.PerformClick(); return 0; });
                }
            }
        }
    }
}
