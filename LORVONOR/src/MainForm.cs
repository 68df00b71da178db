/*
 * Holds the application's entry point, its process-wide handling of unexpected exceptions, and the
 * static state the form shares: resource managers, localized placeholder strings and a MAC OUI
 * list read from an embedded resource. Main uses a named mutex so only one instance runs; a second
 * launch restores or activates the window of the running process and then exits without showing
 * its own form. Exceptions on the UI thread and unhandled exceptions in the app domain both go
 * through HandleUnexpectedException, which logs when possible and shows an ExceptionDialog, but
 * only the UI-thread path then calls Application.Exit. Because Main is itself a static member of
 * MainForm, the static field initializers and the static constructor run before Main's body.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LORVINOR.FT.Net;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.Classes;
using PFCoDIA.Components.GUI.Xceed.Grid;
using LorvonorCore;
using Xceed.Grid;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Principal;

namespace LORVONOR
{
    public partial class MainForm : Form
    {
        #region Class Members

        /// <summary>
        /// Set in Main to the form handed to Application.Run, so static code can reach the running
        /// main window through it.
        /// </summary>
        public static Form AppMainForm;

        public const int LorvonorRemoteIpMruListMaxSize = 10;

        /// <summary>
        /// Verbatim string, so the backslashes stay literal path separators instead of being read
        /// as escape sequences.
        /// </summary>
        public const string LorvonorRegistrySettingsKey = @"SOFTWARE\Dordevel+Quadalio\DiscoveryAndConfigurationTool";
        public const string LorvonorRegistryWindowStateKey = "WindowState";
        public const string LorvonorRegistryColumnsKey = "ColumnsState";
        public const string LorvonorRegistryDeviceViewDialogSizeKey = "DeviceViewDialogSize";
        public const string LorvonorRegistryDeviceViewDialogCustomValuesConfigKey = "DeviceViewDialog.ListViewCustomValues.Config";
        public const string LorvonorRegistryDeviceViewDialogIfOverviewConfigKey = "DeviceViewDialog.ListViewIfOverview.Config";
        public const string LorvonorRegistryDeviceConfigDialogSizeKey = "DeviceConfigDialogSize";
        public const string LorvonorRegistryFwUpdateDialogSizeKey = "FirmwareUpdateDialogSize";
        public const string LorvonorRegistryReadLogsDialogSizeKey = "ReadLogsDialogSize";
        public const string LorvonorRegistryRemoteIpMruListSizeKey = "RemoteIpMruList";
        public const string LorvonorRegistryHighlightedDevicesKey = "HighlightedDevices";

        /// <summary>
        /// The manager only resolves the "LORVONOR.Strings" resource set from this assembly when a
        /// lookup is made; GetString returns null for a missing key rather than throwing.
        /// </summary>
        public static readonly ResourceManager ResourceStrings = new ResourceManager("LORVONOR.Strings", Assembly.GetExecutingAssembly());
        public static readonly ResourceManager ResourceImages = new ResourceManager("LORVONOR.Images", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Static field initializers run in textual order, so ResourceStrings must stay declared
        /// above these two lines; moving it below would make the lookups run against a null manager
        /// and fail the whole type initialization.
        /// </summary>
        private static string NotInitializedString = ResourceStrings.GetString("Lorvonor.Values.NotInitialized");
        private static string NotApplicableString = ResourceStrings.GetString("Lorvonor.Values.NotApplicable");

        private NetworkInterfaceManager networkInterfaceManager;
        private LorvonorFrameApplicationWrapper frameApplicationWrapper = null;
        private APNGAnimation busyAnimation;
        private List<DataRow> busyRows;
        private string helpFile;
        private XmlConfiguration xmlConfig;
        
        /// <summary>
        /// Filled once by the static constructor from the first embedded resource whose name ends
        /// in ".Resources.OuiList.txt"; it stays null if no such resource is found, so readers must
        /// allow for null.
        /// </summary>
        public static MacOuiList MacOuiList = null;

        private UIAction actionAuthenticate;
        private UIAction actionViewDeviceDetails;
        private UIAction actionEditDeviceConfig;
        private UIAction actionRefreshData;
        private UIAction actionLocate;
        private UIAction actionFirmwareUpdate;
        private UIAction actionReadLogs;
        private UIAction actionConnectToRemoteSubnet;
        private UIAction actionOpenWebInterface;
        private UIAction actionRebootDevice;
        private UIAction actionResetDevice;
        private UIAction actionRemoveInactiveDevice;
        private UIAction actionRemoveAllInactiveDevices;
        private UIAction actionRemoveAllInactiveDevicesOfSubnet;
        private UIAction actionHighlightDevice;
        private UIAction actionUnhighlightDevice;
        private UIAction actionUnhighlightAllDevices;
        private UIAction actionUnhighlightAllDevicesOfSubnet;
        private UIAction actionShowInfoDialog;
        private UIAction actionShowHelp;
        private UIAction actionSelectLogFile;
        private UICheckableAction actionShowDetailedLog;
        private UICheckableAction actionToggleServiceMode;
        private CredentialsDialog credentialsDialog;
        private PortsDialog portDialog;
        private GroupByRow groupByRow1;
        private ColumnManagerRow columnManagerRow1;
        private ExtendedDataRow dataRowTemplate;
        private Panel panelMain;
        private AdvancedPanel panelGridBorder;
        private ExtendedGridControl gridMain;
        private ColumnManagerCell cellcolumnManagerRow1column1;
        private ExtendedDataCell celldataRowTemplateColumnSubnet;
        private ColumnManagerCell cellcolumnManagerRow1column2;
        private ExtendedDataCell celldataRowTemplateColumnIpAddress;
        private ColumnManagerCell cellcolumnManagerRow1column3;
        private ExtendedDataCell celldataRowTemplateColumnSerialNumber;
        private ColumnManagerCell cellcolumnManagerRow1column4;
        private ExtendedDataCell celldataRowTemplateColumnTag;
        private ColumnManagerCell cellcolumnManagerRow1column5;
        private ExtendedDataCell celldataRowTemplateColumnDefaultGateway;
        private ColumnManagerCell cellcolumnManagerRow1column6;
        private ExtendedDataCell celldataRowTemplateColumnSubnetMask;
        private ExtendedColumn columnSubnet;
        private ExtendedColumn columnIpAddress;
        private ExtendedColumn columnSerialNumber;
        private ExtendedColumn columnTag;
        private ExtendedColumn columnDefaultGateway;
        private ExtendedColumn columnSubnetMask;
        private Group groupSubnet;
        private GroupManagerRow groupManagerRowSubnet;
        private GroupingSection sectionOutput;
        private AdvancedTextBox textboxOutput;
        private Panel panelOutput;
        private ExtendedColumn columnDeviceStatus;
        private ColumnManagerCell cellcolumnManagerRow1column12;
        private ExtendedDataCell celldataRowTemplateColumnDeviceStatus;
        private TextRow textrowInitialScan;
        private CollapsibleSplitter splitterLog;
        private SaveFileDialog dialogSaveLogfile;
        private ContextMenuStrip contextmenuGridRows;
        private ToolStripMenuItem ctxmenuitemDeviceDetails;
        private ToolStripMenuItem ctxmenuitemLocateDevice;
        private ToolStripMenuItem ctxmenuitemOpenWebInterface;
        private ToolStripMenuItem ctxmenuitemReadLogs;
        private ToolStripMenuItem ctxmenuitemEditConfiguration;
        private ToolStripMenuItem ctxmenuitemReboot;
        private ToolStripMenuItem ctxmenuitemReset;
        private ToolStripMenuItem ctxmenuitemFirmwareUpdate;
        private ToolStripSeparator ctxmenuseparator31;
        private ColumnManagerCell cellcolumnManagerRow1column11;
        private ExtendedDataCell celldataRowTemplateColumnProductType;
        private ExtendedColumn columnProductType;
        private ColumnManagerCell cellcolumnManagerRow1column13;
        private ExtendedDataCell celldataRowTemplateColumnDhcp;
        private ColumnManagerCell cellcolumnManagerRow1column21;
        private ExtendedDataCell celldataRowTemplateColumnSoftwareRevision;
        private ColumnManagerCell cellcolumnManagerRow1column31;
        private ExtendedDataCell celldataRowTemplateColumnMacAddress;
        private ColumnManagerCell cellcolumnManagerRow1column41;
        private ExtendedDataCell celldataRowTemplateColumnSpeed;
        private ExtendedColumn columnDhcp;
        private ExtendedColumn columnSoftwareRevision;
        private ExtendedColumn columnMacAddress;
        private ExtendedColumn columnSpeed;
        private ExtendedColumn columnDuplex;
        private ColumnManagerCell cellcolumnManagerRow1column14;
        private ExtendedDataCell celldataRowTemplateColumnDuplex;
        private ExtendedColumn columnAutoNeg;
        private ColumnManagerCell cellcolumnManagerRow1column51;
        private ExtendedDataCell celldataRowTemplateColumnAutoNeg;
        private ExtendedColumn columnAcdStatus;
        private ColumnManagerCell cellcolumnManagerRow1column61;
        private ExtendedDataCell celldataRowTemplateColumnAcdStatus;
        private ExtendedColumn columnNameserver1;
        private ColumnManagerCell cellcolumnManagerRow1column7;
        private ExtendedDataCell celldataRowTemplateColumnNameserver1;
        private ExtendedColumn columnNameserver2;
        private ColumnManagerCell cellcolumnManagerRow1column8;
        private ExtendedDataCell celldataRowTemplateColumnNameserver2;
        private ExtendedColumn columnDefaultDomain;
        private ColumnManagerCell cellcolumnManagerRow1column9;
        private ExtendedDataCell celldataRowTemplateColumnDefaultDomain;
        private ExtendedColumn columnHostname;
        private ColumnManagerCell cellcolumnManagerRow1column10;
        private ExtendedDataCell celldataRowTemplateColumnHostname;
        private ContextMenuStrip contextmenuGridColumns;
        private ToolStrip toolbarLog;
        private ToolStripButton toolbuttonDetailedLog;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolbuttonSelectLogFile;
        private ToolStripLabel toollabelLogFile;
        private ToolStrip toolbarMain;
        private ToolStripButton toolbuttonViewDetails;
        private ToolStripButton toolbuttonEditConfig;
        private ToolStripButton toolbuttonLocate;
        private ToolStripButton toolbuttonOpenWebInterface;
        private ToolStripButton toolbuttonReadLogs;
        private ToolStripButton toolbuttonFirmwareUpdate;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolbuttonInfo;
        private ToolStripButton toolbuttonHelp;
        private ToolStripButton toolbuttonAddSubnet;
        private ToolStripSeparator ctxmenuseparator32;
        private ToolStripMenuItem ctxmenuitemRemoveInactiveDevice;
        private ContextMenuStrip contextmenuGrid;
        private IContainer components;
        private ToolStripMenuItem ctxmenuitemColumns;
        private ToolStripSeparator ctxmenuseparator21;
        private ToolStripMenuItem ctxmenuitemRemoveAllInactiveDevices;
        private PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip advancedTooltip;
        private ExtendedColumn columnConnectionEstablishedAt;
        private ExtendedColumn columnConnectionLostAt;
        private ExtendedColumn columnLastDataChange;
        private ExtendedDataCell celldataRowTemplateColumnConnectionEstablishedAt;
        private ExtendedDataCell celldataRowTemplateColumnConnectionLostAt;
        private ExtendedDataCell celldataRowTemplateColumnLastDataChange;
        private ColumnManagerCell cellcolumnManagerRow1column15;
        private ColumnManagerCell cellcolumnManagerRow1column22;
        private ColumnManagerCell cellcolumnManagerRow1column32;
        private ExtendedColumn columnLastDataUpdate;
        private ExtendedDataCell celldataRowTemplateColumnLastDataUpdate;
        private ColumnManagerCell cellcolumnManagerRow1column16;
        private ExtendedColumn columnProtocol;
        private ExtendedDataCell celldataRowTemplateColumnProtocol;
        private ColumnManagerCell cellcolumnManagerRow1column17;
        private ExtendedColumn columnManufacturer;
        private ExtendedDataCell celldataRowTemplateColumnManufacturer;
        private ColumnManagerCell cellcolumnManagerRow1column18;
        private ContextMenuStrip contextmenuGroupSubnet;
        private ToolStripMenuItem ctxmenuitemRemoveAllInactiveDevicesOfSubnet;
        private ToolStripMenuItem ctxmenuitemHighlightDevice;
        private ToolStripMenuItem ctxmenuitemUnhighlightDevice;
        private ToolStripMenuItem ctxmenuitemUnhighlightAllDevicesOfSubnet;
        private ToolStripMenuItem ctxmenuitemUnhighlightAllDevices;
        private ExtendedColumn columnMacVendor;
        private ExtendedDataCell celldataRowTemplateColumnMacVendor;
        private ColumnManagerCell cellcolumnManagerRow1column19;
        private ContextMenuStrip contextmenuCopyDeviceData;
        private ToolStripMenuItem ctxmenuitemCopyDeviceData;
        private ToolStripMenuItem ctxmenuitemRefreshData;
        private ToolStripMenuItem ctxmenuitemCustomActions;
        private ContextMenuStrip contextmenuCustomActions;
        private ToolStripLabel ctxmenuitemSelectedDeviceCount;
        private ToolStripSeparator ctxmenuseparatorSelectedDeviceCount;
        private ExtendedColumn columnNamurStatus;
        private ExtendedColumn columnIoConnStatus;
        private ExtendedDataCell celldataRowTemplatecolumn1;
        private ExtendedDataCell celldataRowTemplatecolumn2;
        private ColumnManagerCell cellcolumnManagerRow1column110;
        private ColumnManagerCell cellcolumnManagerRow1column23;
        private ToolStripMenuItem ctxmenuitemAuthenticate;
        private ToolStripButton toolbuttonAuthenticate;

        #endregion
        
        #region Event Handling

        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment for COM-based features
        /// such as the clipboard and common dialogs.
        /// </summary>
        [STAThread]
		public static void Main() 
        {
            // The initial value is overwritten by the mutex constructor's out parameter.
            bool firstInstance = true;
            // The mutex name is system-wide, so firstInstance is true only for the process that
            // creates it; the using block keeps the handle open for the whole message loop, so the
            // name stays taken while the first instance runs.
            using (Mutex m = new Mutex(true, "DordevelAndQuadalioDiscoveryAndConfigurationTool", out firstInstance))
            {
                if (firstInstance)
                {
                    // Both calls must come before any window is created;
                    // SetCompatibleTextRenderingDefault throws once a window exists, so they
                    // precede the construction of MainForm.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // exceptions caused by events are thrown by the Main loop, which leads to a CLR exception
                    // To catch and handle these exceptions, the following line must be uncommented
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                    // additionally to the ThreadException handler an exception handler for the CurrentDomain seems to be necessary
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    // Catches exceptions thrown by the form's constructor or escaping
                    // Application.Run; the terminate flag stays false because the message loop has
                    // already ended or never started.
                    try
                    {
                        MainForm.AppMainForm = new MainForm();
                        Application.Run(MainForm.AppMainForm);
                    }
                    catch (Exception ex)
                    {
                        HandleUnexpectedException("Application-Main", ex);
                    }
                }
                else
                {
                    // Second-instance path: find other processes with the same executable name and
                    // hand focus to the first one that is not this process.
                    Process currentProcess = Process.GetCurrentProcess();
                    Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
                    foreach (Process process in processes)
                    {
                        // Skips the current process, which shares the name and would otherwise be
                        // found first in some orderings.
                        if (process.Id != currentProcess.Id)
                        {
                            Win32API.WINDOWPLACEMENT windowPlacement;
                            // Only the first other process found is handled; if reading its
                            // placement fails, nothing is shown, yet the break below still ends
                            // the search.
                            if (Win32API.GetWindowPlacement(process.MainWindowHandle, out windowPlacement))
                            {
                                // A minimized window cannot just be brought to the front, so its
                                // show command is changed and written back to restore it.
                                if (windowPlacement.ShowCmd == (uint)Win32API.SW_FLAGS.SW_SHOWMINIMIZED)
                                {
                                    // When the window was maximized before being minimized, this
                                    // flag is set, so it comes back maximized; otherwise it
                                    // returns to its normal size and position.
                                    if ((windowPlacement.Flags & (uint)Win32API.WPF_FLAGS.WPF_RESTORETOMAXIMIZED) != 0)
                                    {
                                        windowPlacement.ShowCmd = (uint)Win32API.SW_FLAGS.SW_SHOWMAXIMIZED;
                                    }
                                    else
                                    {
                                        windowPlacement.ShowCmd = (uint)Win32API.SW_FLAGS.SW_RESTORE;
                                    }
                                    Win32API.SetWindowPlacement(process.MainWindowHandle, ref windowPlacement);
                                }
                                else
                                {
                                    // A window that is not minimized keeps its size and is only
                                    // brought to the foreground.
                                    Win32API.SetForegroundWindow(process.MainWindowHandle);
                                }
                            }
                            // Stops after the first other instance, so with several matching
                            // processes only one is activated; this process then leaves Main
                            // without creating a form.
                            break;
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Registered in Main so exceptions thrown in UI event handlers reach this method instead
        /// of the default Windows Forms error dialog; it passes terminate as true, so the
        /// application exits once the dialog is closed.
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            bool terminateApplication = true;
            HandleUnexpectedException("Application-ThreadException", e.Exception, terminateApplication);
        }

        /// <summary>
        /// ExceptionObject is typed as object and need not be an Exception, so it is wrapped in a
        /// new Exception whose message holds its ToString text; the wrapper's own stack trace is
        /// empty because it is never thrown. No Application.Exit call is made on this path.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleUnexpectedException("Application-DomainException", new Exception("Domain exception raised by '" + e.ExceptionObject.ToString() + "'"));
        }

        /// <summary>
        /// Shared by Main's catch block and both global handlers; appPart labels where the failure
        /// came from in the log entry and in the dialog text.
        /// </summary>
        private static void HandleUnexpectedException(object appPart, Exception e, bool terminateApplication = false)
        {
            // Logging is skipped when the Log has not been set up yet, for example when the
            // failure happens during startup before initialization, and the dialog is still shown.
            if (Log.IsInitialized)
            {
                // Writes message, stack trace and inner exception on separate lines, then dumps
                // the log so the entry is written out before the dialog blocks the thread.
                Log.Error(appPart, String.Format("Unexpected exception occured{0}{1}{0}{2}{0}{3}", System.Environment.NewLine, e.Message, e.StackTrace, e.InnerException));
                Log.DumpLog();
            }
            ExceptionDialog exceptionDialog;
            // With a log file available, the dialog points the user to that file; otherwise, as in
            // a failure before logging starts, the dialog carries the collected text itself:
            // appPart, message, stack trace and inner exception, each on its own line.
            if (Log.IsInitialized && Log.LogFile != null)
            {
                exceptionDialog = new ExceptionDialog(String.Format(MainForm.ResourceStrings.GetString("Application.Msg.UnexpectedException.LoggedInfo"), System.Environment.NewLine), Log.LogFile);
            }
            else
            {
                exceptionDialog = new ExceptionDialog(String.Format(MainForm.ResourceStrings.GetString("Application.Msg.UnexpectedException.CollectedInfo"), System.Environment.NewLine), String.Format("{0}{1}{2}{3}{4}{5}{6}", appPart, System.Environment.NewLine, e.Message, System.Environment.NewLine, e.StackTrace, System.Environment.NewLine, e.InnerException));
            }
            // Modal, so the code below does not run until the user closes the dialog.
            exceptionDialog.ShowDialog();

            // exit the application if this exception event ( e.g. a MessageBox.Show() occured in an event handler) was thrown 
            // by the Application.Run() method (from Main)
            if (terminateApplication)
            {
                // Closes all forms and ends the message loop started in Main, which then returns
                // and releases the single-instance mutex.
                Application.Exit();
            }
        }

        #endregion

        #region Initialization members

        /// <summary>
        /// Runs once, before the first access to any static member or instance of MainForm, which
        /// includes the call to Main itself; an exception escaping here surfaces as a
        /// TypeInitializationException and the application never starts.
        /// </summary>
        static MainForm()
        {
            // Resource cannot be loaded automatically:
            if (MacOuiList == null)
            {
                // Find resource list:
                string[] resources = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                // Manifest resource names carry the default namespace and folder as a prefix, so
                // the file is matched by suffix rather than by its full name; for example, a name
                // ending in ".Resources.OuiList.txt" matches whatever prefix comes before it.
                foreach (string resource in resources)
                {
                    // Check suffix to detect the file:
                    if (resource.EndsWith(".Resources.OuiList.txt"))
                    {
                        // Load this resource file for all following accesses:
                        Stream file = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource);
                        // The stream is closed right after construction, so MacOuiList has to read
                        // everything it needs inside its constructor.
                        MacOuiList = new MacOuiList(file);
                        file.Close();
                        // Only the first matching resource is loaded; any further matches are
                        // ignored.
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
