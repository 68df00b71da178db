/*
 * Builds the main window: once the designer components exist, the constructor fills in localized
 * texts, wires toolbar buttons and context-menu items to UIAction objects, loads an optional XML
 * configuration that adds custom actions, and sets column data types and null texts. It then
 * builds the column-visibility and copy-field submenus from one shared list of column groups, so
 * both menus list the same columns in the same order. Network and protocol work waits for the
 * form's first Activated event, which creates the network interface manager and then resolves,
 * initializes and starts the protocol plugins in that order. The fields declared here are shared
 * with the rest of the partial class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;

using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.Classes;
using PFCoDIA.Components.GUI.Xceed;
using Xceed.Grid;

using LorvonorCore;


namespace LORVONOR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Maps each device object to its DeviceData; because it is a Dictionary, a device can
        /// appear as a key only once.
        /// </summary>
        Dictionary<ILorvonorDevice, DeviceData> deviceToDataMapping = new Dictionary<ILorvonorDevice, DeviceData>();

                /// <summary>
                /// Protocol plugins held by the form; it starts empty and is filled only after the
                /// first activation, when ResolveProtocols runs.
                /// </summary>
                List<ILorvonorProtocol> protocols = new List<ILorvonorProtocol>();
        /// <summary>
        /// These four sizes stay Size.Empty (0 x 0) until other code in the class assigns them.
        /// </summary>
        Size deviceViewDialogSize = Size.Empty;
        Size deviceConfigDialogSize = Size.Empty;
        Size firmwareUpdateDialogSize = Size.Empty;
        Size readLogsDialogSize = Size.Empty;

        /// <summary>
        /// IPAddress entries for remote subnets; the list is empty when the form is created.
        /// </summary>
        List<IPAddress> remoteSubnetIpMruList = new List<IPAddress>();

        /// <summary>
        /// Identities of devices that are highlighted, kept as DeviceIdentity values rather than as
        /// grid rows.
        /// </summary>
        List<DeviceIdentity> highlightedDevices = new List<DeviceIdentity>();

        /// <summary>
        /// Credentials collected by the form; the list is empty at construction.
        /// </summary>
        List<Credentials> credentials = new List<Credentials>();

        /// <summary>
        /// UserInteractionPort instances owned by the form; the list is empty at construction.
        /// </summary>
        List<UserInteractionPort> userInteractionPorts = new List<UserInteractionPort>();





        /// <summary>
        /// The order of steps matters here: licensing and font come before InitializeComponent, and
        /// designer controls are configured only after it has created them.
        /// </summary>
        public MainForm()
        {
            // The grid license key is set first, because InitializeComponent creates the licensed
            // grid controls.
            Licenser.LicenseKey = Licenses.GetLicense(typeof(Licenser));

            // The font is set before InitializeComponent, so designer controls that do not set
            // their own Font inherit the system menu font through the form.
            this.Font = SystemInformation.MenuFont;
            this.Text = ResourceStrings.GetString("MainForm.Title");

            // Initialize GUI Designer generated components
            this.InitializeComponent();


            // Initialize designer controls with language specific text
            this.textrowInitialScan.Text = ResourceStrings.GetString("MainForm.GridDevices.TextrowInitialScan.Text");
            // Captions that depend on the UI language are assigned after InitializeComponent,
            // which would otherwise overwrite them with designer values.
            this.sectionOutput.HeaderCaption.Text = ResourceStrings.GetString("MainForm.SectionLog.Title");


            // The filter string holds two description|pattern pairs. The first matches *.log and
            // *.txt together, and the second matches every file; only the descriptions are
            // localized.
            this.dialogSaveLogfile.Filter = String.Format("{0} (*.log; *.txt)|*.log;*.txt|{1} (*.*)|*.*",
                ResourceStrings.GetString("Application.FileFilters.LogFiles"),
                ResourceStrings.GetString("Application.FileFilters.AllFiles"));


            // Each of these three menu items becomes a submenu by borrowing an existing context
            // menu as its DropDown. The column and copy menus are filled by the column-group loop
            // below, and the custom-actions menu from the XML configuration.
            this.ctxmenuitemColumns.DropDown = this.contextmenuGridColumns;
            this.ctxmenuitemColumns.Text = ResourceStrings.GetString("MainForm.ContextMenuItemColumns.Text");
            this.ctxmenuitemColumns.Image = (Bitmap)ResourceImages.GetObject("Menu.Columns");

            this.ctxmenuitemCopyDeviceData.DropDown = this.contextmenuCopyDeviceData;
            this.ctxmenuitemCopyDeviceData.Text = ResourceStrings.GetString("MainForm.Action.CopyDeviceData.Text");
            this.ctxmenuitemCopyDeviceData.Image = (Bitmap)ResourceImages.GetObject("Menu.CopyDeviceData");

            this.ctxmenuitemCustomActions.DropDown = this.contextmenuCustomActions;
            this.ctxmenuitemCustomActions.Text = ResourceStrings.GetString("MainForm.Action.CustomActions.Text");
            this.ctxmenuitemCustomActions.Image = (Bitmap)ResourceImages.GetObject("Menu.CustomActions");


            // The manual is looked for next to the executable. If it is missing, helpFile becomes
            // null, and the Show Help action further down is created with a false flag.
            this.helpFile = System.IO.Path.Combine(Application.StartupPath, "Manual.pdf");
            if (!File.Exists(this.helpFile))
                this.helpFile = null;


            // The handlers are attached before Initialize, so any event raised while the temporary
            // log file is set up reaches them.
            Log.LogFileChanged += Log_LogFileChanged;
            Log.LogItemAdded += Log_LogItemAdded;
            Log.Initialize(Path.Combine(Path.GetTempPath(), "LORVONOR.log"));
            // The log text box can only show text once its window handle exists, so it is
            // refreshed when that handle is created.
            this.textboxOutput.HandleCreated += Log_RefreshLogControl;


            // Setup actions and attach to toolbar buttons
            this.actionSelectLogFile = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.SelectLogFile.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.SelectLogFile"),
                true, this.actionSelectLogFile_Execute, this.toolbuttonSelectLogFile);

            // The checkable action starts unchecked (fourth argument false), matching the
            // collapsed log splitter set next.
            this.actionShowDetailedLog = UICheckableAction.Create(
                ResourceStrings.GetString("MainForm.Action.ShowDetailedLog.Text"), (Bitmap)ResourceImages.GetObject("Menu.ViewDetails"),
                true, false, this.actionShowDetailedLog_Execute, this.toolbuttonDetailedLog);
            // The detailed log pane starts hidden, in line with the unchecked Show Detailed Log
            // action.
            this.splitterLog.Collapsed = true;

            // Actions that work on a device are created with a false third argument; the
            // UpdateActionStates(null) call after this list then sets the state of all actions for
            // an empty selection.
            this.actionAuthenticate = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.Authenticate.Text"), (Bitmap)ResourceImages.GetObject("Menu.Authenticate"),
                false, this.actionAuthenticate_Execute, this.toolbuttonAuthenticate, this.ctxmenuitemAuthenticate);

            this.actionViewDeviceDetails = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.ViewDeviceDetails.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.ViewDetails"),
                false, this.actionViewDeviceDetails_Execute, this.toolbuttonViewDetails, this.ctxmenuitemDeviceDetails);

            this.actionEditDeviceConfig = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.EditDeviceConfig.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.EditConfig"),
                false, this.actionEditDeviceConfig_Execute, this.toolbuttonEditConfig, this.ctxmenuitemEditConfiguration);

            // Refresh Data is reachable only from the context menu, so a single control is passed.
            this.actionRefreshData = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.RefreshData.Text"), (Bitmap)ResourceImages.GetObject("Menu.RefreshData"),
                false, this.actionRefreshData_Execute, this.ctxmenuitemRefreshData);

            this.actionLocate = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.Locate.Text"), (Bitmap)ResourceImages.GetObject("Menu.Locate"),
                false, this.actionLocate_Execute, this.toolbuttonLocate, this.ctxmenuitemLocateDevice);

            // This action is attached to the toolbar button alone.
            this.actionConnectToRemoteSubnet = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.ConnectToRemoteSubnet.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.ConnectToRemoteSubnet"),
                false, this.actionConnectToRemoteSubnet_Execute, this.toolbuttonAddSubnet);
            
            this.actionReadLogs = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.ReadLogs.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.ReadLogs"),
                false, this.actionReadLogs_Execute, this.toolbuttonReadLogs, this.ctxmenuitemReadLogs);

            this.actionFirmwareUpdate = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.FirmwareUpdate.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.FirmwareUpdate"),
                false, this.actionFirmwareUpdate_Execute, this.toolbuttonFirmwareUpdate, this.ctxmenuitemFirmwareUpdate);

            this.actionOpenWebInterface = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.OpenWebInterface.Text"), (Bitmap)ResourceImages.GetObject("Menu.OpenWebInterface"),
                false, this.actionOpenWebInterface_Execute, this.toolbuttonOpenWebInterface, this.ctxmenuitemOpenWebInterface);

            this.actionRebootDevice = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.RebootDevice.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.RebootDevice"),
                false, this.actionRebootDevice_Execute, this.ctxmenuitemReboot);

            this.actionResetDevice = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.ResetDevice.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.ResetDevice"),
                false, this.actionResetDevice_Execute, this.ctxmenuitemReset);

            this.actionRemoveInactiveDevice = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.RemoveInactiveDevice.Text"), (Bitmap)ResourceImages.GetObject("Menu.RemoveInactiveDevices"),
                false, this.actionRemoveInactiveDevice_Execute, this.ctxmenuitemRemoveInactiveDevice);

            // Actions that do not depend on a single selected device pass true here.
            this.actionRemoveAllInactiveDevices = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.RemoveAllInactiveDevices.Text"), (Bitmap)ResourceImages.GetObject("Menu.RemoveInactiveDevices"),
                true, this.actionRemoveAllInactiveDevices_Execute, this.ctxmenuitemRemoveAllInactiveDevices);
            
            this.actionRemoveAllInactiveDevicesOfSubnet = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.RemoveAllInactiveDevicesOfSubnet.Text"), (Bitmap)ResourceImages.GetObject("Menu.RemoveInactiveDevices"),
                true, this.actionRemoveInactiveDevice_Execute, this.ctxmenuitemRemoveAllInactiveDevicesOfSubnet);
            
            this.actionHighlightDevice = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.HighlightDevice.Text"), (Bitmap)ResourceImages.GetObject("Menu.Highlight"),
                true, this.actionHighlightDevice_Execute, this.ctxmenuitemHighlightDevice);

            this.actionUnhighlightDevice = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.UnhighlightDevice.Text"), (Bitmap)ResourceImages.GetObject("Menu.Unhighlight"),
                true, this.actionUnhighlightDevice_Execute, this.ctxmenuitemUnhighlightDevice);

            this.actionUnhighlightAllDevices = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.UnhighlightAllDevices.Text"), (Bitmap)ResourceImages.GetObject("Menu.Unhighlight"),
                true, this.actionUnhighlightAllDevices_Execute, this.ctxmenuitemUnhighlightAllDevices);
            
            this.actionUnhighlightAllDevicesOfSubnet = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.UnhighlightAllDevicesOfSubnet.Text"), (Bitmap)ResourceImages.GetObject("Menu.Unhighlight"),
                true, this.actionUnhighlightDevice_Execute, this.ctxmenuitemUnhighlightAllDevicesOfSubnet);

            // The third argument depends on whether the manual was found at startup; when helpFile
            // is null it is false.
            this.actionShowHelp = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.ShowHelp.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.Help"),
                !String.IsNullOrEmpty(this.helpFile), this.actionShowHelp_Execute, this.toolbuttonHelp);

            // The info dialog action passes true and is attached to the toolbar button only.
            this.actionShowInfoDialog = UIAction.Create(
                ResourceStrings.GetString("MainForm.Action.ShowInfoDialog.Text") + "...", (Bitmap)ResourceImages.GetObject("Menu.About"),
                true, this.actionShowInfoDialog_Execute, this.toolbuttonInfo);

            // Disable all actions
            this.UpdateActionStates(null);


            // Try to load the XML configuration file
            try
            {
                // When no configuration file path is returned, nothing is loaded and no message is
                // logged.
                string xmlConfigFilePath = XmlConfiguration.GetConfigurationFile();
                if (!String.IsNullOrEmpty(xmlConfigFilePath))
                {
                    // Any exception from locating or parsing the file is handled by the catch
                    // below.
                    this.xmlConfig = new XmlConfiguration(xmlConfigFilePath);
                    Log.Info(this, "Loaded XML configuration file '" + xmlConfigFilePath + "'");
                }
            }
            catch (Exception ex)
            {
                // A failed load is logged in full and does not stop the form from opening.
                Log.Error(this, "Failed to load XML configuration file!" + Environment.NewLine + ex.ToString());
                // Clearing the field makes the null check below skip the custom-action setup after
                // a failed load.
                this.xmlConfig = null;
            }

            if (this.xmlConfig != null)
            {
                // Add configured actions to context menu
                IList<XmlConfiguration.IAction> customActions = this.xmlConfig.Actions;
                // When the configuration has no actions, or the list is null, the custom-actions
                // submenu is left untouched.
                if (customActions != null && customActions.Count > 0)
                {
                    // Each configured action gets its own menu item, and all of them share a
                    // single execute handler.
                    foreach (XmlConfiguration.IAction currAction in customActions)
                    {
                        ToolStripMenuItem ctxmenuitemCustomAction = new ToolStripMenuItem();
                        // A tooltip is set only when help text exists, so items without help show
                        // none.
                        if (!String.IsNullOrEmpty(currAction.Help))
                            ctxmenuitemCustomAction.ToolTipText = currAction.Help;
                        // The item is added to the menu before its UIAction is created and
                        // attached to it.
                        this.contextmenuCustomActions.Items.Add(ctxmenuitemCustomAction);

                        // The image is null, so custom action items show text only.
                        UIAction uia = UIAction.Create(currAction.Caption, null, true, this.actionExecuteCustomAction_Execute, ctxmenuitemCustomAction);
                        // The shared handler actionExecuteCustomAction_Execute needs this Tag to
                        // tell which configured action was chosen.
                        uia.Tag = currAction;
                        // The item's Tag links back to its UIAction, so the item and the action
                        // can each be found from the other.
                        ctxmenuitemCustomAction.Tag = uia;
                    }

                    // The submenu is made visible only after at least one custom item has been
                    // added.
                    this.ctxmenuitemCustomActions.Visible = true;
                }
            }

            // Create action for toggling "Service Mode"
            this.actionToggleServiceMode = UICheckableAction.Create(
                String.Empty, null,
                true, false, this.actionToggleServiceMode_Execute);


            // Attach to grid events to be able to display the context menu
            this.gridMain.MouseUp += gridMain_MouseUp;
            // Mouse-up on the grid and key presses are hooked here; the handlers themselves decide
            // when the context menu appears.
            this.gridMain.KeyDown += gridMain_KeyDown;


            // Add cell event handlers of cells that may run a context menu
            foreach (Cell currCell in this.columnManagerRow1.Cells)
                currCell.MouseUp += ColumnManagerRowCell_MouseUp;

            // Handlers are attached to the template's cells rather than to existing rows, because
            // the grid builds its data rows from this template.
            foreach (Cell currCell in this.dataRowTemplate.Cells)
            {
                currCell.DoubleClick += DeviceRow_DoubleClick;
                currCell.MouseUp += DataCell_MouseUp;
            }


            // Initialize data lists used for row busy inidications
            this.busyRows = new List<DataRow>();

            // The busy animation is built from a resource byte array read through a MemoryStream,
            // and each ImageChanged event lets the rows listed in busyRows be redrawn.
            this.busyAnimation = new APNGAnimation();
            this.busyAnimation.Animation = new APNG(new MemoryStream((byte[])ResourceImages.GetObject("ConfiguringAnimation")));
            this.busyAnimation.ImageChanged += busyAnimation_ImageChanged;
            


            // Setup column texts
            this.columnSubnet.Title = ResourceStrings.GetString("MainForm.GridDevices.Column.Subnet.Title");
            // Only these two titles are set here, because these two columns are not in the column
            // groups below, whose loop sets the other titles.
            this.columnDeviceStatus.Title = ResourceStrings.GetString("MainForm.GridDevices.Column.DeviceStatus.Title");


            // NULL-text for all columns except for special ones
            foreach (Column currColumn in this.gridMain.Columns)
            {
                // Four columns are left out of the "not applicable" text. Null texts set later in
                // the constructor override this loop for the date columns and the MAC vendor
                // column, so this loop must run before those lines.
                if (currColumn != this.columnSubnet && currColumn != this.columnDeviceStatus &&
                    currColumn != this.columnIoConnStatus && currColumn != this.columnNamurStatus)
                    currColumn.NullText = NotApplicableString;
            }


            // DataTypes for special columns
            this.columnMacAddress.SetDataType(typeof(MacAddress));
            
            // The IP address, subnet mask, gateway and nameserver columns are all typed as
            // IPAddress.
            this.columnIpAddress.SetDataType(typeof(IPAddress));

            this.columnSubnetMask.SetDataType(typeof(IPAddress));
            
            this.columnDefaultGateway.SetDataType(typeof(IPAddress));

            this.columnNameserver1.SetDataType(typeof(IPAddress));

            this.columnNameserver2.SetDataType(typeof(IPAddress));
            
            // The four timestamp columns get DateTime as data type and NotInitializedString as
            // null text, which replaces the value given by the loop above.
            this.columnConnectionEstablishedAt.SetDataType(typeof(DateTime));
            this.columnConnectionEstablishedAt.FormatSpecifier = "G"; // Show DateTime.ToString("G")
            this.columnConnectionEstablishedAt.NullText = NotInitializedString;
            
            this.columnConnectionLostAt.SetDataType(typeof(DateTime));
            this.columnConnectionLostAt.FormatSpecifier = "G"; // Show DateTime.ToString("G")
            this.columnConnectionLostAt.NullText = NotInitializedString;
            
            this.columnLastDataChange.SetDataType(typeof(DateTime));
            this.columnLastDataChange.FormatSpecifier = "G"; // Show DateTime.ToString("G")
            this.columnLastDataChange.NullText = NotInitializedString;
            
            this.columnLastDataUpdate.SetDataType(typeof(DateTime));
            this.columnLastDataUpdate.FormatSpecifier = "G"; // Show DateTime.ToString("G")
            this.columnLastDataUpdate.NullText = NotInitializedString;
            
            this.columnMacVendor.NullText = null; // This means that the parent type's NULL-value will be used

            // The speed column holds uint values, and its format specifier is built from the
            // localized speed format string.
            this.columnSpeed.SetDataType(typeof(uint));
            this.columnSpeed.FormatSpecifier =
                StringUtils.FormatStringToFormatSpecifier(ResourceStrings.GetString("Lorvonor.Values.EthernetSpeedFormat"));



            // Create groups of columns that will be shown in the column
            // context menu and context sub-menu used for copying individual
            // device data fields
            ColumnGroups colgrps = new ColumnGroups(new ColumnGroup[] {

                new ColumnGroup(

                        new ColumnDef(this.columnProtocol, ResourceStrings.GetString("Lorvonor.Fields.Protocol"))

                    )
                ,

                new ColumnGroup(

                        new ColumnDef(this.columnProductType, ResourceStrings.GetString("Lorvonor.Fields.Product")),
                        new ColumnDef(this.columnManufacturer, ResourceStrings.GetString("Lorvonor.Fields.Manufacturer")),
                        new ColumnDef(this.columnSerialNumber, ResourceStrings.GetString("Lorvonor.Fields.SerialNumber")),
                        new ColumnDef(this.columnSoftwareRevision, ResourceStrings.GetString("Lorvonor.Fields.SoftwareRevision")),
                        new ColumnDef(this.columnTag, ResourceStrings.GetString("Lorvonor.Fields.Tag"))
                        
                    ),
                    
                new ColumnGroup(

                        new ColumnDef(this.columnNamurStatus, ResourceStrings.GetString("Lorvonor.Fields.NamurStatus")),
                        new ColumnDef(this.columnIoConnStatus, ResourceStrings.GetString("Lorvonor.Fields.IoConnStatus"))
                        
                    ),

                new ColumnGroup(

                       new ColumnDef(this.columnIpAddress, ResourceStrings.GetString("Lorvonor.Fields.IpAddress")),
                       new ColumnDef(this.columnSubnetMask, ResourceStrings.GetString("Lorvonor.Fields.SubnetMask")),
                       new ColumnDef(this.columnDefaultGateway, ResourceStrings.GetString("Lorvonor.Fields.DefaultGateway")),
                       new ColumnDef(this.columnDhcp, ResourceStrings.GetString("Lorvonor.Fields.Dhcp")),
                       new ColumnDef(this.columnAcdStatus, ResourceStrings.GetString("Lorvonor.Fields.Acd.State"))
                       
                    ),

                new ColumnGroup(

                        new ColumnDef(this.columnNameserver1, ResourceStrings.GetString("Lorvonor.Fields.DnsServer1")),
                        new ColumnDef(this.columnNameserver2, ResourceStrings.GetString("Lorvonor.Fields.DnsServer2")),
                        new ColumnDef(this.columnDefaultDomain, ResourceStrings.GetString("Lorvonor.Fields.DefaultDomain")),
                        new ColumnDef(this.columnHostname, ResourceStrings.GetString("Lorvonor.Fields.Hostname"))
                        
                    ),

                new ColumnGroup(

                        new ColumnDef(this.columnMacAddress, ResourceStrings.GetString("Lorvonor.Fields.MacAddress")),
                        new ColumnDef(this.columnMacVendor, ResourceStrings.GetString("Lorvonor.Fields.MacVendor")),
                        new ColumnDef(this.columnSpeed, ResourceStrings.GetString("Lorvonor.Fields.Speed")),
                        new ColumnDef(this.columnDuplex, ResourceStrings.GetString("Lorvonor.Fields.Duplex")),
                        new ColumnDef(this.columnAutoNeg, ResourceStrings.GetString("Lorvonor.Fields.AutoNegotiation"))
                        
                    ),

                new ColumnGroup(

                        new ColumnDef(this.columnConnectionEstablishedAt, ResourceStrings.GetString("Lorvonor.Fields.ConnectionEstablishedAt")),
                        new ColumnDef(this.columnConnectionLostAt, ResourceStrings.GetString("Lorvonor.Fields.ConnectionLostAt")),
                        new ColumnDef(this.columnLastDataChange, ResourceStrings.GetString("Lorvonor.Fields.LastDataChange")),
                        new ColumnDef(this.columnLastDataUpdate, ResourceStrings.GetString("Lorvonor.Fields.LastDataUpdate"))
                        
                    )
                    
            } );


            // Setup a context menu and UIActions for each column of the grid
            int columnCount = 0;
            // A single variable is reused for each new menu item. Every column produces two items:
            // one in the columns menu and one in the copy menu.
            ToolStripMenuItem ctxmenuitem;
            foreach (ColumnGroup currGroup in colgrps)
            {
                // Loop through the columns of this group
                foreach (ColumnDef currDef in currGroup)
                {
                    // Counts every column placed in a group; the assertion after the loop checks
                    // this total.
                    columnCount++;

                    // Setup a Title for this column
                    currDef.Column.Title = currDef.Title;

                    // This action controls Visibility of the column
                    ctxmenuitem = new ToolStripMenuItem();
                    // Creates the visibility action for this column and binds it to the new menu
                    // item.
                    GridColumnVisibilityAction.Create(currDef.Column, currDef.Title, ctxmenuitem);
                    this.contextmenuGridColumns.Items.Add(ctxmenuitem);


                    // This action controls copying the device data
                    ctxmenuitem = new ToolStripMenuItem();
                    // The copy action needs the grid as well as the column, so it can read that
                    // column's value from the grid.
                    GridCellCopyAction.Create(this.gridMain, currDef.Column, currDef.Title, ctxmenuitem);
                    this.contextmenuCopyDeviceData.Items.Add(ctxmenuitem);
                }

                // Separators go only between groups. With the seven groups here, each of the two
                // menus gets six separators and none after its last group.
                if (colgrps.IndexOf(currGroup) < colgrps.Count - 1)
                {
                    this.contextmenuGridColumns.Items.Add(new ToolStripSeparator());
                    this.contextmenuCopyDeviceData.Items.Add(new ToolStripSeparator());
                }
            }
            // The seven groups hold 1+5+2+5+4+5+4 = 26 columns, so the assertion holds only if the
            // grid has exactly 28 columns. A column added to the grid without a group entry makes
            // this check fail.
            System.Diagnostics.Trace.Assert(columnCount == this.gridMain.Columns.Count - 2); // Subnet and device status columns are not part of the groups

            
            // Instantiate the frame application wrapper
            this.frameApplicationWrapper = new LorvonorFrameApplicationWrapper(this);
        }

        
        /// <summary>
        /// The handler removes itself first, so this setup runs on the first activation only, after
        /// the form is shown, and not in the constructor.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            // Only execute this event handler once
            this.Activated -= MainForm_Activated;
            
            // Attach to network interface manager's events
            this.networkInterfaceManager = new NetworkInterfaceManager(true);
            // The interface handlers are attached before the protocol plugins are resolved,
            // initialized and started below, in that order: loading, then initializing, then
            // starting the scans.
            this.networkInterfaceManager.NetworkInterfaceAdded += networkInterfaceManager_NetworkInterfaceAdded;
            this.networkInterfaceManager.NetworkInterfaceRemoved += networkInterfaceManager_NetworkInterfaceRemoved;


            // Load protocol plugins
            this.ResolveProtocols();

            // Initialize protocol plugins
            this.InitializeProtocols();

            // Let the protocol plugins do their network scans and stuff
            this.StartProtocols();
        }
    }
}
