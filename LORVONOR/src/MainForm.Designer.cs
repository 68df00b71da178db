using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Net;
using System.Resources;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.Xceed.Grid;
using Xceed.Grid;
using Xceed.Grid.Editors;
using DrataZa;
using AdvancedTooltip = PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip;

namespace LORVONOR {
	public partial class MainForm : System.Windows.Forms.Form {
		/// <summary>
		/// Cells bind to columns by field-name strings, so renaming a column needs matching cell
		/// changes. Rows group by the hidden Subnet column and sort by IPAddress as text.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.panelMain = new System.Windows.Forms.Panel();
			this.panelGridBorder = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.contextmenuGridRows = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxmenuitemAuthenticate = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemDeviceDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemLocateDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemOpenWebInterface = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemRefreshData = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemReadLogs = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuseparator31 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxmenuitemEditConfiguration = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemReboot = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemReset = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemFirmwareUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuseparator32 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxmenuitemCopyDeviceData = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemCustomActions = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemHighlightDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemUnhighlightDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemRemoveInactiveDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuseparatorSelectedDeviceCount = new System.Windows.Forms.ToolStripSeparator();
			this.ctxmenuitemSelectedDeviceCount = new System.Windows.Forms.ToolStripLabel();
			this.panelOutput = new System.Windows.Forms.Panel();
			this.sectionOutput = new PFCoDIA.Components.GUI.NativeControls.GroupingSection();
			this.textboxOutput = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.toolbarLog = new System.Windows.Forms.ToolStrip();
			this.toolbuttonDetailedLog = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolbuttonSelectLogFile = new System.Windows.Forms.ToolStripButton();
			this.toollabelLogFile = new System.Windows.Forms.ToolStripLabel();
			this.splitterLog = new PFCoDIA.Components.GUI.NativeControls.CollapsibleSplitter();
			this.dialogSaveLogfile = new System.Windows.Forms.SaveFileDialog();
			this.contextmenuGridColumns = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxmenuitemColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.toolbarMain = new System.Windows.Forms.ToolStrip();
			this.toolbuttonViewDetails = new System.Windows.Forms.ToolStripButton();
			this.toolbuttonEditConfig = new System.Windows.Forms.ToolStripButton();
			this.toolbuttonLocate = new System.Windows.Forms.ToolStripButton();
			this.toolbuttonOpenWebInterface = new System.Windows.Forms.ToolStripButton();
			this.toolbuttonReadLogs = new System.Windows.Forms.ToolStripButton();
			this.toolbuttonFirmwareUpdate = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolbuttonAddSubnet = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolbuttonHelp = new System.Windows.Forms.ToolStripButton();
			this.toolbuttonInfo = new System.Windows.Forms.ToolStripButton();
			this.contextmenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxmenuseparator21 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxmenuitemUnhighlightAllDevices = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemRemoveAllInactiveDevices = new System.Windows.Forms.ToolStripMenuItem();
			this.advancedTooltip = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip(this.components);
			this.contextmenuGroupSubnet = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxmenuitemUnhighlightAllDevicesOfSubnet = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmenuitemRemoveAllInactiveDevicesOfSubnet = new System.Windows.Forms.ToolStripMenuItem();
			this.contextmenuCopyDeviceData = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextmenuCustomActions = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolbuttonAuthenticate = new System.Windows.Forms.ToolStripButton();
			this.gridMain = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedGridControl();
			this.columnSubnet = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnIpAddress = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnSerialNumber = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnTag = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnDefaultGateway = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnSubnetMask = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnDeviceStatus = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnProductType = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnDhcp = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnSoftwareRevision = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnMacAddress = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnSpeed = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnDuplex = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnAutoNeg = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnAcdStatus = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnNameserver1 = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnNameserver2 = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnDefaultDomain = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnHostname = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnConnectionEstablishedAt = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnConnectionLostAt = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnLastDataChange = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnLastDataUpdate = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnProtocol = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnManufacturer = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnMacVendor = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnNamurStatus = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.columnIoConnStatus = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedColumn();
			this.dataRowTemplate = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataRow();
			this.celldataRowTemplateColumnSubnet = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnIpAddress = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnSerialNumber = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnTag = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnDefaultGateway = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnSubnetMask = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnDeviceStatus = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnProductType = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnDhcp = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnSoftwareRevision = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnMacAddress = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnSpeed = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnDuplex = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnAutoNeg = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnAcdStatus = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnNameserver1 = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnNameserver2 = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnDefaultDomain = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnHostname = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnConnectionEstablishedAt = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnConnectionLostAt = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnLastDataChange = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnLastDataUpdate = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnProtocol = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnManufacturer = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplateColumnMacVendor = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplatecolumn1 = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.celldataRowTemplatecolumn2 = new PFCoDIA.Components.GUI.Xceed.Grid.ExtendedDataCell();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column12 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column11 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column13 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column21 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column31 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column41 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column14 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column51 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column61 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column7 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column8 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column9 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column10 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column15 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column22 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column32 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column16 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column17 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column18 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column19 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column110 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column23 = new Xceed.Grid.ColumnManagerCell();
			this.textrowInitialScan = new Xceed.Grid.TextRow();
			this.groupSubnet = new Xceed.Grid.Group();
			this.groupManagerRowSubnet = new Xceed.Grid.GroupManagerRow();
			this.panelMain.SuspendLayout();
			this.panelGridBorder.SuspendLayout();
			this.contextmenuGridRows.SuspendLayout();
			this.panelOutput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sectionOutput)).BeginInit();
			this.sectionOutput.SuspendLayout();
			this.toolbarLog.SuspendLayout();
			this.toolbarMain.SuspendLayout();
			this.contextmenuGrid.SuspendLayout();
			this.contextmenuGroupSubnet.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.panelGridBorder);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 25);
			this.panelMain.Name = "panelMain";
			this.panelMain.Padding = new System.Windows.Forms.Padding(2);
			this.panelMain.Size = new System.Drawing.Size(872, 242);
			this.panelMain.TabIndex = 2;
			// 
			// panelGridBorder
			// 
			this.panelGridBorder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelGridBorder.Controls.Add(this.gridMain);
			this.panelGridBorder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGridBorder.Location = new System.Drawing.Point(2, 2);
			this.panelGridBorder.Name = "panelGridBorder";
			this.panelGridBorder.Size = new System.Drawing.Size(868, 238);
			this.panelGridBorder.TabIndex = 0;
			// 
			// contextmenuGridRows
			// 
			this.contextmenuGridRows.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxmenuitemAuthenticate,
            this.ctxmenuitemDeviceDetails,
            this.ctxmenuitemLocateDevice,
            this.ctxmenuitemOpenWebInterface,
            this.ctxmenuitemRefreshData,
            this.ctxmenuitemReadLogs,
            this.ctxmenuseparator31,
            this.ctxmenuitemEditConfiguration,
            this.ctxmenuitemReboot,
            this.ctxmenuitemReset,
            this.ctxmenuitemFirmwareUpdate,
            this.ctxmenuseparator32,
            this.ctxmenuitemCopyDeviceData,
            this.ctxmenuitemCustomActions,
            this.ctxmenuitemHighlightDevice,
            this.ctxmenuitemUnhighlightDevice,
            this.ctxmenuitemRemoveInactiveDevice,
            this.ctxmenuseparatorSelectedDeviceCount,
            this.ctxmenuitemSelectedDeviceCount});
			this.contextmenuGridRows.Name = "contextmenuGridRows";
			this.contextmenuGridRows.Size = new System.Drawing.Size(68, 355);
			// 
			// ctxmenuitemAuthenticate
			// 
			this.ctxmenuitemAuthenticate.Name = "ctxmenuitemAuthenticate";
			this.ctxmenuitemAuthenticate.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemDeviceDetails
			// 
			this.ctxmenuitemDeviceDetails.Name = "ctxmenuitemDeviceDetails";
			this.ctxmenuitemDeviceDetails.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemLocateDevice
			// 
			this.ctxmenuitemLocateDevice.Name = "ctxmenuitemLocateDevice";
			this.ctxmenuitemLocateDevice.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemOpenWebInterface
			// 
			this.ctxmenuitemOpenWebInterface.Name = "ctxmenuitemOpenWebInterface";
			this.ctxmenuitemOpenWebInterface.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemRefreshData
			// 
			this.ctxmenuitemRefreshData.Name = "ctxmenuitemRefreshData";
			this.ctxmenuitemRefreshData.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemReadLogs
			// 
			this.ctxmenuitemReadLogs.Name = "ctxmenuitemReadLogs";
			this.ctxmenuitemReadLogs.Size = new System.Drawing.Size(67, 22);
			this.ctxmenuitemReadLogs.Visible = false;
			// 
			// ctxmenuseparator31
			// 
			this.ctxmenuseparator31.Name = "ctxmenuseparator31";
			this.ctxmenuseparator31.Size = new System.Drawing.Size(64, 6);
			// 
			// ctxmenuitemEditConfiguration
			// 
			this.ctxmenuitemEditConfiguration.Name = "ctxmenuitemEditConfiguration";
			this.ctxmenuitemEditConfiguration.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemReboot
			// 
			this.ctxmenuitemReboot.Name = "ctxmenuitemReboot";
			this.ctxmenuitemReboot.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemReset
			// 
			this.ctxmenuitemReset.Name = "ctxmenuitemReset";
			this.ctxmenuitemReset.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemFirmwareUpdate
			// 
			this.ctxmenuitemFirmwareUpdate.Name = "ctxmenuitemFirmwareUpdate";
			this.ctxmenuitemFirmwareUpdate.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuseparator32
			// 
			this.ctxmenuseparator32.Name = "ctxmenuseparator32";
			this.ctxmenuseparator32.Size = new System.Drawing.Size(64, 6);
			// 
			// ctxmenuitemCopyDeviceData
			// 
			this.ctxmenuitemCopyDeviceData.Name = "ctxmenuitemCopyDeviceData";
			this.ctxmenuitemCopyDeviceData.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemCustomActions
			// 
			this.ctxmenuitemCustomActions.Name = "ctxmenuitemCustomActions";
			this.ctxmenuitemCustomActions.Size = new System.Drawing.Size(67, 22);
			this.ctxmenuitemCustomActions.Visible = false;
			// 
			// ctxmenuitemHighlightDevice
			// 
			this.ctxmenuitemHighlightDevice.Name = "ctxmenuitemHighlightDevice";
			this.ctxmenuitemHighlightDevice.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemUnhighlightDevice
			// 
			this.ctxmenuitemUnhighlightDevice.Name = "ctxmenuitemUnhighlightDevice";
			this.ctxmenuitemUnhighlightDevice.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemRemoveInactiveDevice
			// 
			this.ctxmenuitemRemoveInactiveDevice.Name = "ctxmenuitemRemoveInactiveDevice";
			this.ctxmenuitemRemoveInactiveDevice.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuseparatorSelectedDeviceCount
			// 
			this.ctxmenuseparatorSelectedDeviceCount.Name = "ctxmenuseparatorSelectedDeviceCount";
			this.ctxmenuseparatorSelectedDeviceCount.Size = new System.Drawing.Size(64, 6);
			// 
			// ctxmenuitemSelectedDeviceCount
			// 
			this.ctxmenuitemSelectedDeviceCount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ctxmenuitemSelectedDeviceCount.Name = "ctxmenuitemSelectedDeviceCount";
			this.ctxmenuitemSelectedDeviceCount.Size = new System.Drawing.Size(0, 0);
			// 
			// panelOutput
			// 
			this.panelOutput.Controls.Add(this.sectionOutput);
			this.panelOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelOutput.Location = new System.Drawing.Point(0, 272);
			this.panelOutput.Name = "panelOutput";
			this.panelOutput.Padding = new System.Windows.Forms.Padding(2);
			this.panelOutput.Size = new System.Drawing.Size(872, 232);
			this.panelOutput.TabIndex = 3;
			// 
			// sectionOutput
			// 
			this.advancedTooltip.SetAdvancedTooltipProxyDetected(this.sectionOutput, true);
			this.sectionOutput.Controls.Add(this.textboxOutput);
			this.sectionOutput.Controls.Add(this.toolbarLog);
			this.sectionOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sectionOutput.HeaderCaption.FontStyle = System.Drawing.FontStyle.Bold;
			this.sectionOutput.HeaderType = PFCoDIA.Components.GUI.NativeControls.GroupingSectionHeaderType.Big;
			this.sectionOutput.Location = new System.Drawing.Point(2, 2);
			this.sectionOutput.Name = "sectionOutput";
			this.sectionOutput.PaddingInner = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.sectionOutput.Size = new System.Drawing.Size(868, 228);
			this.sectionOutput.TabIndex = 2;
			// 
			// textboxOutput
			// 
			this.textboxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textboxOutput.Location = new System.Drawing.Point(0, 30);
			this.textboxOutput.Multiline = true;
			this.textboxOutput.Name = "textboxOutput";
			this.textboxOutput.ReadOnly = true;
			this.textboxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textboxOutput.Size = new System.Drawing.Size(868, 198);
			this.textboxOutput.TabIndex = 1;
			this.textboxOutput.WordWrap = false;
			// 
			// toolbarLog
			// 
            this.toolbarLog.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbarLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbuttonDetailedLog,
            this.toolStripSeparator1,
            this.toolbuttonSelectLogFile,
            this.toollabelLogFile});
			this.toolbarLog.Location = new System.Drawing.Point(0, 5);
			this.toolbarLog.Name = "toolbarLog";
			this.toolbarLog.Size = new System.Drawing.Size(868, 25);
			this.toolbarLog.TabIndex = 5;
			// 
			// toolbuttonDetailedLog
			// 
			this.toolbuttonDetailedLog.Name = "toolbuttonDetailedLog";
			this.toolbuttonDetailedLog.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolbuttonSelectLogFile
			// 
			this.toolbuttonSelectLogFile.Name = "toolbuttonSelectLogFile";
			this.toolbuttonSelectLogFile.Size = new System.Drawing.Size(23, 22);
			// 
			// toollabelLogFile
			// 
			this.toollabelLogFile.Name = "toollabelLogFile";
			this.toollabelLogFile.Size = new System.Drawing.Size(0, 22);
			// 
			// splitterLog
			// 
			this.splitterLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterLog.Location = new System.Drawing.Point(0, 267);
			this.splitterLog.Name = "splitterLog";
			this.splitterLog.ShowArrows = true;
			this.splitterLog.Size = new System.Drawing.Size(872, 5);
			this.splitterLog.TabIndex = 4;
			this.splitterLog.TabStop = false;
			// 
			// contextmenuGridColumns
			// 
			this.contextmenuGridColumns.Name = "contextmenuGridColumns";
			this.contextmenuGridColumns.Size = new System.Drawing.Size(61, 4);
			// 
			// ctxmenuitemColumns
			// 
			this.ctxmenuitemColumns.Name = "ctxmenuitemColumns";
			this.ctxmenuitemColumns.Size = new System.Drawing.Size(67, 22);
			// 
			// toolbarMain
			// 
            this.toolbarMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbuttonAuthenticate,
            this.toolbuttonViewDetails,
            this.toolbuttonEditConfig,
            this.toolbuttonLocate,
            this.toolbuttonOpenWebInterface,
            this.toolbuttonReadLogs,
            this.toolbuttonFirmwareUpdate,
            this.toolStripSeparator2,
            this.toolbuttonAddSubnet,
            this.toolStripSeparator3,
            this.toolbuttonHelp,
            this.toolbuttonInfo});
			this.toolbarMain.Location = new System.Drawing.Point(0, 0);
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.Size = new System.Drawing.Size(872, 25);
			this.toolbarMain.TabIndex = 5;
			// 
			// toolbuttonViewDetails
			// 
			this.toolbuttonViewDetails.Name = "toolbuttonViewDetails";
			this.toolbuttonViewDetails.Size = new System.Drawing.Size(23, 22);
			// 
			// toolbuttonEditConfig
			// 
			this.toolbuttonEditConfig.Name = "toolbuttonEditConfig";
			this.toolbuttonEditConfig.Size = new System.Drawing.Size(23, 22);
			// 
			// toolbuttonLocate
			// 
			this.toolbuttonLocate.Name = "toolbuttonLocate";
			this.toolbuttonLocate.Size = new System.Drawing.Size(23, 22);
			// 
			// toolbuttonOpenWebInterface
			// 
			this.toolbuttonOpenWebInterface.Name = "toolbuttonOpenWebInterface";
			this.toolbuttonOpenWebInterface.Size = new System.Drawing.Size(23, 22);
			// 
			// toolbuttonReadLogs
			// 
			this.toolbuttonReadLogs.Name = "toolbuttonReadLogs";
			this.toolbuttonReadLogs.Size = new System.Drawing.Size(23, 22);
			this.toolbuttonReadLogs.Visible = false;
			// 
			// toolbuttonFirmwareUpdate
			// 
			this.toolbuttonFirmwareUpdate.Name = "toolbuttonFirmwareUpdate";
			this.toolbuttonFirmwareUpdate.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolbuttonAddSubnet
			// 
			this.toolbuttonAddSubnet.Name = "toolbuttonAddSubnet";
			this.toolbuttonAddSubnet.Size = new System.Drawing.Size(23, 22);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolbuttonHelp
			// 
			this.toolbuttonHelp.Name = "toolbuttonHelp";
			this.toolbuttonHelp.Size = new System.Drawing.Size(23, 22);
			// 
			// toolbuttonInfo
			// 
			this.toolbuttonInfo.Name = "toolbuttonInfo";
			this.toolbuttonInfo.Size = new System.Drawing.Size(23, 22);
			// 
			// contextmenuGrid
			// 
			this.contextmenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxmenuitemColumns,
            this.ctxmenuseparator21,
            this.ctxmenuitemUnhighlightAllDevices,
            this.ctxmenuitemRemoveAllInactiveDevices});
			this.contextmenuGrid.Name = "contextmenuGrid";
			this.contextmenuGrid.Size = new System.Drawing.Size(68, 76);
			// 
			// ctxmenuseparator21
			// 
			this.ctxmenuseparator21.Name = "ctxmenuseparator21";
			this.ctxmenuseparator21.Size = new System.Drawing.Size(64, 6);
			// 
			// ctxmenuitemUnhighlightAllDevices
			// 
			this.ctxmenuitemUnhighlightAllDevices.Name = "ctxmenuitemUnhighlightAllDevices";
			this.ctxmenuitemUnhighlightAllDevices.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemRemoveAllInactiveDevices
			// 
			this.ctxmenuitemRemoveAllInactiveDevices.Name = "ctxmenuitemRemoveAllInactiveDevices";
			this.ctxmenuitemRemoveAllInactiveDevices.Size = new System.Drawing.Size(67, 22);
			// 
			// advancedTooltip
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.advancedTooltip, true);
			this.advancedTooltip.VisibilityTime = ((uint)(5000u));
			// 
			// contextmenuGroupSubnet
			// 
			this.contextmenuGroupSubnet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxmenuitemUnhighlightAllDevicesOfSubnet,
            this.ctxmenuitemRemoveAllInactiveDevicesOfSubnet});
			this.contextmenuGroupSubnet.Name = "contextmenuGrid";
			this.contextmenuGroupSubnet.Size = new System.Drawing.Size(68, 48);
			// 
			// ctxmenuitemUnhighlightAllDevicesOfSubnet
			// 
			this.ctxmenuitemUnhighlightAllDevicesOfSubnet.Name = "ctxmenuitemUnhighlightAllDevicesOfSubnet";
			this.ctxmenuitemUnhighlightAllDevicesOfSubnet.Size = new System.Drawing.Size(67, 22);
			// 
			// ctxmenuitemRemoveAllInactiveDevicesOfSubnet
			// 
			this.ctxmenuitemRemoveAllInactiveDevicesOfSubnet.Name = "ctxmenuitemRemoveAllInactiveDevicesOfSubnet";
			this.ctxmenuitemRemoveAllInactiveDevicesOfSubnet.Size = new System.Drawing.Size(67, 22);
			// 
			// contextmenuCopyDeviceData
			// 
			this.contextmenuCopyDeviceData.Name = "contextmenuCopyDeviceData";
			this.contextmenuCopyDeviceData.Size = new System.Drawing.Size(61, 4);
			// 
			// contextmenuCustomActions
			// 
			this.contextmenuCustomActions.Name = "contextmenuCustomActions";
			this.contextmenuCustomActions.Size = new System.Drawing.Size(61, 4);
			// 
			// toolbuttonAuthenticate
			// 
			this.toolbuttonAuthenticate.Name = "toolbuttonAuthenticate";
			this.toolbuttonAuthenticate.Size = new System.Drawing.Size(23, 22);
			// 
			// gridMain
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.gridMain, true);
			this.gridMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridMain.Columns.Add(this.columnSubnet);
			this.gridMain.Columns.Add(this.columnIpAddress);
			this.gridMain.Columns.Add(this.columnSerialNumber);
			this.gridMain.Columns.Add(this.columnTag);
			this.gridMain.Columns.Add(this.columnDefaultGateway);
			this.gridMain.Columns.Add(this.columnSubnetMask);
			this.gridMain.Columns.Add(this.columnDeviceStatus);
			this.gridMain.Columns.Add(this.columnProductType);
			this.gridMain.Columns.Add(this.columnDhcp);
			this.gridMain.Columns.Add(this.columnSoftwareRevision);
			this.gridMain.Columns.Add(this.columnMacAddress);
			this.gridMain.Columns.Add(this.columnSpeed);
			this.gridMain.Columns.Add(this.columnDuplex);
			this.gridMain.Columns.Add(this.columnAutoNeg);
			this.gridMain.Columns.Add(this.columnAcdStatus);
			this.gridMain.Columns.Add(this.columnNameserver1);
			this.gridMain.Columns.Add(this.columnNameserver2);
			this.gridMain.Columns.Add(this.columnDefaultDomain);
			this.gridMain.Columns.Add(this.columnHostname);
			this.gridMain.Columns.Add(this.columnConnectionEstablishedAt);
			this.gridMain.Columns.Add(this.columnConnectionLostAt);
			this.gridMain.Columns.Add(this.columnLastDataChange);
			this.gridMain.Columns.Add(this.columnLastDataUpdate);
			this.gridMain.Columns.Add(this.columnProtocol);
			this.gridMain.Columns.Add(this.columnManufacturer);
			this.gridMain.Columns.Add(this.columnMacVendor);
			this.gridMain.Columns.Add(this.columnNamurStatus);
			this.gridMain.Columns.Add(this.columnIoConnStatus);
			this.gridMain.DataRowTemplate = this.dataRowTemplate;
			this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridMain.FixedHeaderRows.Add(this.groupByRow1);
			this.gridMain.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridMain.FooterRows.Add(this.textrowInitialScan);
			this.gridMain.GroupTemplates.Add(this.groupSubnet);
			this.gridMain.InactiveSelectionBackColor = System.Drawing.SystemColors.Control;
			this.gridMain.InactiveSelectionForeColor = System.Drawing.SystemColors.ControlText;
			this.gridMain.Location = new System.Drawing.Point(0, 0);
			this.gridMain.Name = "gridMain";
			this.gridMain.RowSelectorPane.Visible = false;
			this.gridMain.Size = new System.Drawing.Size(866, 236);
			this.gridMain.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.columnIpAddress});
			this.gridMain.TabIndex = 0;
			this.gridMain.SelectedRowsChanged += new System.EventHandler(this.gridMain_SelectedRowsChanged);
			// 
			// columnSubnet
			// 
			this.columnSubnet.CanBeCurrent = false;
			this.columnSubnet.CellEditorManager = null;
			this.columnSubnet.Fixed = true;
			this.columnSubnet.ReadOnly = true;
			this.columnSubnet.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnSubnet.Title = " ";
			this.columnSubnet.Visible = false;
			this.columnSubnet.VisibleIndex = 0;
			this.columnSubnet.Initialize("Subnet", typeof(string));
			// 
			// columnIpAddress
			// 
			this.columnIpAddress.CanBeCurrent = false;
			this.columnIpAddress.CellEditorManager = null;
			this.columnIpAddress.ReadOnly = true;
			this.columnIpAddress.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.columnIpAddress.Title = " ";
			this.columnIpAddress.VisibleIndex = 5;
			this.columnIpAddress.Width = 100;
			this.columnIpAddress.Initialize("IPAddress", typeof(string));
			// 
			// columnSerialNumber
			// 
			this.columnSerialNumber.CanBeCurrent = false;
			this.columnSerialNumber.CellEditorManager = null;
			this.columnSerialNumber.ReadOnly = true;
			this.columnSerialNumber.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnSerialNumber.Title = " ";
			this.columnSerialNumber.VisibleIndex = 6;
			this.columnSerialNumber.Width = 200;
			this.columnSerialNumber.Initialize("SerialNumber", typeof(string));
			// 
			// columnTag
			// 
			this.columnTag.CanBeCurrent = false;
			this.columnTag.CellEditorManager = null;
			this.columnTag.ReadOnly = true;
			this.columnTag.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnTag.Title = " ";
			this.columnTag.VisibleIndex = 7;
			this.columnTag.Width = 200;
			this.columnTag.Initialize("Tag", typeof(string));
			// 
			// columnDefaultGateway
			// 
			this.columnDefaultGateway.CanBeCurrent = false;
			this.columnDefaultGateway.CellEditorManager = null;
			this.columnDefaultGateway.ReadOnly = true;
			this.columnDefaultGateway.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnDefaultGateway.Title = " ";
			this.columnDefaultGateway.Visible = false;
			this.columnDefaultGateway.VisibleIndex = 11;
			this.columnDefaultGateway.Width = 100;
			this.columnDefaultGateway.Initialize("DefaultGateway", typeof(string));
			// 
			// columnSubnetMask
			// 
			this.columnSubnetMask.CanBeCurrent = false;
			this.columnSubnetMask.CellEditorManager = null;
			this.columnSubnetMask.ReadOnly = true;
			this.columnSubnetMask.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnSubnetMask.Title = " ";
			this.columnSubnetMask.Visible = false;
			this.columnSubnetMask.VisibleIndex = 12;
			this.columnSubnetMask.Width = 100;
			this.columnSubnetMask.Initialize("SubnetMask", typeof(string));
			// 
			// columnDeviceStatus
			// 
			this.columnDeviceStatus.CanBeCurrent = false;
			this.columnDeviceStatus.Fixed = true;
			this.columnDeviceStatus.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			this.columnDeviceStatus.ReadOnly = true;
			this.columnDeviceStatus.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnDeviceStatus.Title = " ";
			this.columnDeviceStatus.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
			this.columnDeviceStatus.VisibleIndex = 1;
			this.columnDeviceStatus.Width = 30;
			this.columnDeviceStatus.Initialize("DeviceStatus", typeof(System.Drawing.Bitmap));
			// 
			// columnProductType
			// 
			this.columnProductType.CanBeCurrent = false;
			this.columnProductType.ReadOnly = true;
			this.columnProductType.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnProductType.Title = " ";
			this.columnProductType.VisibleIndex = 8;
			this.columnProductType.Initialize("ProductType", typeof(string));
			// 
			// columnDhcp
			// 
			this.columnDhcp.CanBeCurrent = false;
			this.columnDhcp.CellEditorManager = null;
			this.columnDhcp.ReadOnly = true;
			this.columnDhcp.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnDhcp.Title = " ";
			this.columnDhcp.Visible = false;
			this.columnDhcp.VisibleIndex = 13;
			this.columnDhcp.Initialize("Dhcp", typeof(string));
			// 
			// columnSoftwareRevision
			// 
			this.columnSoftwareRevision.CanBeCurrent = false;
			this.columnSoftwareRevision.CellEditorManager = null;
			this.columnSoftwareRevision.ReadOnly = true;
			this.columnSoftwareRevision.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnSoftwareRevision.Title = " ";
			this.columnSoftwareRevision.Visible = false;
			this.columnSoftwareRevision.VisibleIndex = 10;
			this.columnSoftwareRevision.Initialize("SoftwareRevision", typeof(string));
			// 
			// columnMacAddress
			// 
			this.columnMacAddress.CanBeCurrent = false;
			this.columnMacAddress.CellEditorManager = null;
			this.columnMacAddress.ReadOnly = true;
			this.columnMacAddress.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnMacAddress.Title = " ";
			this.columnMacAddress.Visible = false;
			this.columnMacAddress.VisibleIndex = 19;
			this.columnMacAddress.Initialize("MacAddress", typeof(string));
			// 
			// columnSpeed
			// 
			this.columnSpeed.CanBeCurrent = false;
			this.columnSpeed.CellEditorManager = null;
			this.columnSpeed.ReadOnly = true;
			this.columnSpeed.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnSpeed.Title = " ";
			this.columnSpeed.Visible = false;
			this.columnSpeed.VisibleIndex = 21;
			this.columnSpeed.Initialize("Speed", typeof(string));
			// 
			// columnDuplex
			// 
			this.columnDuplex.CanBeCurrent = false;
			this.columnDuplex.CellEditorManager = null;
			this.columnDuplex.ReadOnly = true;
			this.columnDuplex.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnDuplex.Title = " ";
			this.columnDuplex.Visible = false;
			this.columnDuplex.VisibleIndex = 22;
			this.columnDuplex.Initialize("Duplex", typeof(string));
			// 
			// columnAutoNeg
			// 
			this.columnAutoNeg.CanBeCurrent = false;
			this.columnAutoNeg.CellEditorManager = null;
			this.columnAutoNeg.ReadOnly = true;
			this.columnAutoNeg.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnAutoNeg.Title = " ";
			this.columnAutoNeg.Visible = false;
			this.columnAutoNeg.VisibleIndex = 23;
			this.columnAutoNeg.Initialize("AutoNeg", typeof(string));
			// 
			// columnAcdStatus
			// 
			this.columnAcdStatus.CanBeCurrent = false;
			this.columnAcdStatus.CellEditorManager = null;
			this.columnAcdStatus.ReadOnly = true;
			this.columnAcdStatus.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnAcdStatus.Title = " ";
			this.columnAcdStatus.Visible = false;
			this.columnAcdStatus.VisibleIndex = 14;
			this.columnAcdStatus.Initialize("AcdStatus", typeof(string));
			// 
			// columnNameserver1
			// 
			this.columnNameserver1.CanBeCurrent = false;
			this.columnNameserver1.CellEditorManager = null;
			this.columnNameserver1.ReadOnly = true;
			this.columnNameserver1.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnNameserver1.Title = " ";
			this.columnNameserver1.Visible = false;
			this.columnNameserver1.VisibleIndex = 15;
			this.columnNameserver1.Initialize("Nameserver1", typeof(string));
			// 
			// columnNameserver2
			// 
			this.columnNameserver2.CanBeCurrent = false;
			this.columnNameserver2.CellEditorManager = null;
			this.columnNameserver2.ReadOnly = true;
			this.columnNameserver2.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnNameserver2.Title = " ";
			this.columnNameserver2.Visible = false;
			this.columnNameserver2.VisibleIndex = 16;
			this.columnNameserver2.Initialize("Nameserver2", typeof(string));
			// 
			// columnDefaultDomain
			// 
			this.columnDefaultDomain.CanBeCurrent = false;
			this.columnDefaultDomain.CellEditorManager = null;
			this.columnDefaultDomain.ReadOnly = true;
			this.columnDefaultDomain.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnDefaultDomain.Title = " ";
			this.columnDefaultDomain.Visible = false;
			this.columnDefaultDomain.VisibleIndex = 17;
			this.columnDefaultDomain.Initialize("DefaultDomain", typeof(string));
			// 
			// columnHostname
			// 
			this.columnHostname.CanBeCurrent = false;
			this.columnHostname.CellEditorManager = null;
			this.columnHostname.ReadOnly = true;
			this.columnHostname.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnHostname.Title = " ";
			this.columnHostname.Visible = false;
			this.columnHostname.VisibleIndex = 18;
			this.columnHostname.Initialize("Hostname", typeof(string));
			// 
			// columnConnectionEstablishedAt
			// 
			this.columnConnectionEstablishedAt.CanBeCurrent = false;
			this.columnConnectionEstablishedAt.ReadOnly = true;
			this.columnConnectionEstablishedAt.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnConnectionEstablishedAt.Title = " ";
			this.columnConnectionEstablishedAt.Visible = false;
			this.columnConnectionEstablishedAt.VisibleIndex = 24;
			this.columnConnectionEstablishedAt.Initialize("ConnectionEstablishedAt", typeof(string));
			// 
			// columnConnectionLostAt
			// 
			this.columnConnectionLostAt.CanBeCurrent = false;
			this.columnConnectionLostAt.ReadOnly = true;
			this.columnConnectionLostAt.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnConnectionLostAt.Title = " ";
			this.columnConnectionLostAt.Visible = false;
			this.columnConnectionLostAt.VisibleIndex = 25;
			this.columnConnectionLostAt.Initialize("ConnectionLostAt", typeof(string));
			// 
			// columnLastDataChange
			// 
			this.columnLastDataChange.CanBeCurrent = false;
			this.columnLastDataChange.ReadOnly = true;
			this.columnLastDataChange.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnLastDataChange.Title = " ";
			this.columnLastDataChange.Visible = false;
			this.columnLastDataChange.VisibleIndex = 26;
			this.columnLastDataChange.Initialize("LastDataChange", typeof(string));
			// 
			// columnLastDataUpdate
			// 
			this.columnLastDataUpdate.CanBeCurrent = false;
			this.columnLastDataUpdate.ReadOnly = true;
			this.columnLastDataUpdate.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnLastDataUpdate.Title = " ";
			this.columnLastDataUpdate.Visible = false;
			this.columnLastDataUpdate.VisibleIndex = 27;
			this.columnLastDataUpdate.Initialize("LastDataUpdate", typeof(string));
			// 
			// columnProtocol
			// 
			this.columnProtocol.CanBeCurrent = false;
			this.columnProtocol.ReadOnly = true;
			this.columnProtocol.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnProtocol.Title = " ";
			this.columnProtocol.VisibleIndex = 4;
			this.columnProtocol.Width = 60;
			this.columnProtocol.Initialize("Protocol", typeof(string));
			// 
			// columnManufacturer
			// 
			this.columnManufacturer.CanBeCurrent = false;
			this.columnManufacturer.ReadOnly = true;
			this.columnManufacturer.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnManufacturer.Title = " ";
			this.columnManufacturer.Visible = false;
			this.columnManufacturer.VisibleIndex = 9;
			this.columnManufacturer.Initialize("Manufacturer", typeof(string));
			// 
			// columnMacVendor
			// 
			this.columnMacVendor.CanBeCurrent = false;
			this.columnMacVendor.CellEditorManager = null;
			this.columnMacVendor.ReadOnly = true;
			this.columnMacVendor.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnMacVendor.Title = " ";
			this.columnMacVendor.Visible = false;
			this.columnMacVendor.VisibleIndex = 20;
			this.columnMacVendor.Initialize("MacVendor", typeof(string));
			// 
			// columnNamurStatus
			// 
			this.columnNamurStatus.CanBeCurrent = false;
			this.columnNamurStatus.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			this.columnNamurStatus.ReadOnly = true;
			this.columnNamurStatus.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnNamurStatus.Title = " ";
			this.columnNamurStatus.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
			this.columnNamurStatus.VisibleIndex = 2;
			this.columnNamurStatus.Width = 30;
			this.columnNamurStatus.Initialize("NamurStatus", typeof(System.Drawing.Bitmap));
			// 
			// columnIoConnStatus
			// 
			this.columnIoConnStatus.CanBeCurrent = false;
			this.columnIoConnStatus.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			this.columnIoConnStatus.ReadOnly = true;
			this.columnIoConnStatus.SortDirection = Xceed.Grid.SortDirection.None;
			this.columnIoConnStatus.Title = " ";
			this.columnIoConnStatus.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
			this.columnIoConnStatus.VisibleIndex = 3;
			this.columnIoConnStatus.Width = 30;
			this.columnIoConnStatus.Initialize("IoConnStatus", typeof(System.Drawing.Bitmap));
			// 
			// dataRowTemplate
			// 
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnSubnet);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnIpAddress);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnSerialNumber);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnTag);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnDefaultGateway);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnSubnetMask);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnDeviceStatus);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnProductType);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnDhcp);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnSoftwareRevision);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnMacAddress);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnSpeed);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnDuplex);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnAutoNeg);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnAcdStatus);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnNameserver1);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnNameserver2);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnDefaultDomain);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnHostname);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnConnectionEstablishedAt);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnConnectionLostAt);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnLastDataChange);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnLastDataUpdate);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnProtocol);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnManufacturer);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplateColumnMacVendor);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplatecolumn1);
			this.dataRowTemplate.Cells.Add(this.celldataRowTemplatecolumn2);
			this.dataRowTemplate.PreserveBackColorWhenSelected = true;
			// 
			// celldataRowTemplateColumnSubnet
			// 
			this.celldataRowTemplateColumnSubnet.Initialize("Subnet");
			// 
			// celldataRowTemplateColumnIpAddress
			// 
			this.celldataRowTemplateColumnIpAddress.CanBeCurrent = false;
			this.celldataRowTemplateColumnIpAddress.Initialize("IPAddress");
			// 
			// celldataRowTemplateColumnSerialNumber
			// 
			this.celldataRowTemplateColumnSerialNumber.CanBeCurrent = false;
			this.celldataRowTemplateColumnSerialNumber.Initialize("SerialNumber");
			// 
			// celldataRowTemplateColumnTag
			// 
			this.celldataRowTemplateColumnTag.CanBeCurrent = false;
			this.celldataRowTemplateColumnTag.Initialize("Tag");
			// 
			// celldataRowTemplateColumnDefaultGateway
			// 
			this.celldataRowTemplateColumnDefaultGateway.CanBeCurrent = false;
			this.celldataRowTemplateColumnDefaultGateway.Initialize("DefaultGateway");
			// 
			// celldataRowTemplateColumnSubnetMask
			// 
			this.celldataRowTemplateColumnSubnetMask.CanBeCurrent = false;
			this.celldataRowTemplateColumnSubnetMask.Initialize("SubnetMask");
			// 
			// celldataRowTemplateColumnDeviceStatus
			// 
			this.celldataRowTemplateColumnDeviceStatus.CanBeCurrent = false;
			this.celldataRowTemplateColumnDeviceStatus.Initialize("DeviceStatus");
			// 
			// celldataRowTemplateColumnProductType
			// 
			this.celldataRowTemplateColumnProductType.CanBeCurrent = false;
			this.celldataRowTemplateColumnProductType.Initialize("ProductType");
			// 
			// celldataRowTemplateColumnDhcp
			// 
			this.celldataRowTemplateColumnDhcp.CanBeCurrent = false;
			this.celldataRowTemplateColumnDhcp.Initialize("Dhcp");
			// 
			// celldataRowTemplateColumnSoftwareRevision
			// 
			this.celldataRowTemplateColumnSoftwareRevision.CanBeCurrent = false;
			this.celldataRowTemplateColumnSoftwareRevision.Initialize("SoftwareRevision");
			// 
			// celldataRowTemplateColumnMacAddress
			// 
			this.celldataRowTemplateColumnMacAddress.CanBeCurrent = false;
			this.celldataRowTemplateColumnMacAddress.Initialize("MacAddress");
			// 
			// celldataRowTemplateColumnSpeed
			// 
			this.celldataRowTemplateColumnSpeed.CanBeCurrent = false;
			this.celldataRowTemplateColumnSpeed.Initialize("Speed");
			// 
			// celldataRowTemplateColumnDuplex
			// 
			this.celldataRowTemplateColumnDuplex.CanBeCurrent = false;
			this.celldataRowTemplateColumnDuplex.Initialize("Duplex");
			// 
			// celldataRowTemplateColumnAutoNeg
			// 
			this.celldataRowTemplateColumnAutoNeg.CanBeCurrent = false;
			this.celldataRowTemplateColumnAutoNeg.Initialize("AutoNeg");
			// 
			// celldataRowTemplateColumnAcdStatus
			// 
			this.celldataRowTemplateColumnAcdStatus.CanBeCurrent = false;
			this.celldataRowTemplateColumnAcdStatus.Initialize("AcdStatus");
			// 
			// celldataRowTemplateColumnNameserver1
			// 
			this.celldataRowTemplateColumnNameserver1.CanBeCurrent = false;
			this.celldataRowTemplateColumnNameserver1.Initialize("Nameserver1");
			// 
			// celldataRowTemplateColumnNameserver2
			// 
			this.celldataRowTemplateColumnNameserver2.CanBeCurrent = false;
			this.celldataRowTemplateColumnNameserver2.Initialize("Nameserver2");
			// 
			// celldataRowTemplateColumnDefaultDomain
			// 
			this.celldataRowTemplateColumnDefaultDomain.CanBeCurrent = false;
			this.celldataRowTemplateColumnDefaultDomain.Initialize("DefaultDomain");
			// 
			// celldataRowTemplateColumnHostname
			// 
			this.celldataRowTemplateColumnHostname.CanBeCurrent = false;
			this.celldataRowTemplateColumnHostname.Initialize("Hostname");
			// 
			// celldataRowTemplateColumnConnectionEstablishedAt
			// 
			this.celldataRowTemplateColumnConnectionEstablishedAt.Initialize("ConnectionEstablishedAt");
			// 
			// celldataRowTemplateColumnConnectionLostAt
			// 
			this.celldataRowTemplateColumnConnectionLostAt.Initialize("ConnectionLostAt");
			// 
			// celldataRowTemplateColumnLastDataChange
			// 
			this.celldataRowTemplateColumnLastDataChange.Initialize("LastDataChange");
			// 
			// celldataRowTemplateColumnLastDataUpdate
			// 
			this.celldataRowTemplateColumnLastDataUpdate.Initialize("LastDataUpdate");
			// 
			// celldataRowTemplateColumnProtocol
			// 
			this.celldataRowTemplateColumnProtocol.Initialize("Protocol");
			// 
			// celldataRowTemplateColumnManufacturer
			// 
			this.celldataRowTemplateColumnManufacturer.CanBeCurrent = false;
			this.celldataRowTemplateColumnManufacturer.Initialize("Manufacturer");
			// 
			// celldataRowTemplateColumnMacVendor
			// 
			this.celldataRowTemplateColumnMacVendor.Initialize("MacVendor");
			// 
			// celldataRowTemplatecolumn1
			// 
			this.celldataRowTemplatecolumn1.Initialize("NamurStatus");
			// 
			// celldataRowTemplatecolumn2
			// 
			this.celldataRowTemplatecolumn2.Initialize("IoConnStatus");
			// 
			// groupByRow1
			// 
			this.groupByRow1.Visible = false;
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column12);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column11);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column13);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column21);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column31);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column41);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column14);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column51);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column61);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column7);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column8);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column9);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column10);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column15);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column22);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column32);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column16);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column17);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column18);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column19);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column110);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column23);
			// 
			// cellcolumnManagerRow1column1
			// 
			this.cellcolumnManagerRow1column1.Initialize("Subnet");
			// 
			// cellcolumnManagerRow1column2
			// 
			this.cellcolumnManagerRow1column2.Initialize("IPAddress");
			// 
			// cellcolumnManagerRow1column3
			// 
			this.cellcolumnManagerRow1column3.Initialize("SerialNumber");
			// 
			// cellcolumnManagerRow1column4
			// 
			this.cellcolumnManagerRow1column4.Initialize("Tag");
			// 
			// cellcolumnManagerRow1column5
			// 
			this.cellcolumnManagerRow1column5.Initialize("DefaultGateway");
			// 
			// cellcolumnManagerRow1column6
			// 
			this.cellcolumnManagerRow1column6.Initialize("SubnetMask");
			// 
			// cellcolumnManagerRow1column12
			// 
			this.cellcolumnManagerRow1column12.Initialize("DeviceStatus");
			// 
			// cellcolumnManagerRow1column11
			// 
			this.cellcolumnManagerRow1column11.Initialize("ProductType");
			// 
			// cellcolumnManagerRow1column13
			// 
			this.cellcolumnManagerRow1column13.Initialize("Dhcp");
			// 
			// cellcolumnManagerRow1column21
			// 
			this.cellcolumnManagerRow1column21.Initialize("SoftwareRevision");
			// 
			// cellcolumnManagerRow1column31
			// 
			this.cellcolumnManagerRow1column31.Initialize("MacAddress");
			// 
			// cellcolumnManagerRow1column41
			// 
			this.cellcolumnManagerRow1column41.Initialize("Speed");
			// 
			// cellcolumnManagerRow1column14
			// 
			this.cellcolumnManagerRow1column14.Initialize("Duplex");
			// 
			// cellcolumnManagerRow1column51
			// 
			this.cellcolumnManagerRow1column51.Initialize("AutoNeg");
			// 
			// cellcolumnManagerRow1column61
			// 
			this.cellcolumnManagerRow1column61.Initialize("AcdStatus");
			// 
			// cellcolumnManagerRow1column7
			// 
			this.cellcolumnManagerRow1column7.Initialize("Nameserver1");
			// 
			// cellcolumnManagerRow1column8
			// 
			this.cellcolumnManagerRow1column8.Initialize("Nameserver2");
			// 
			// cellcolumnManagerRow1column9
			// 
			this.cellcolumnManagerRow1column9.Initialize("DefaultDomain");
			// 
			// cellcolumnManagerRow1column10
			// 
			this.cellcolumnManagerRow1column10.Initialize("Hostname");
			// 
			// cellcolumnManagerRow1column15
			// 
			this.cellcolumnManagerRow1column15.Initialize("ConnectionEstablishedAt");
			// 
			// cellcolumnManagerRow1column22
			// 
			this.cellcolumnManagerRow1column22.Initialize("ConnectionLostAt");
			// 
			// cellcolumnManagerRow1column32
			// 
			this.cellcolumnManagerRow1column32.Initialize("LastDataChange");
			// 
			// cellcolumnManagerRow1column16
			// 
			this.cellcolumnManagerRow1column16.Initialize("LastDataUpdate");
			// 
			// cellcolumnManagerRow1column17
			// 
			this.cellcolumnManagerRow1column17.Initialize("Protocol");
			// 
			// cellcolumnManagerRow1column18
			// 
			this.cellcolumnManagerRow1column18.Initialize("Manufacturer");
			// 
			// cellcolumnManagerRow1column19
			// 
			this.cellcolumnManagerRow1column19.Initialize("MacVendor");
			// 
			// cellcolumnManagerRow1column110
			// 
			this.cellcolumnManagerRow1column110.Initialize("NamurStatus");
			// 
			// cellcolumnManagerRow1column23
			// 
			this.cellcolumnManagerRow1column23.Initialize("IoConnStatus");
			// 
			// groupSubnet
			// 
			this.groupSubnet.GroupBy = "Subnet";
			this.groupSubnet.HeaderRows.Add(this.groupManagerRowSubnet);
			this.groupSubnet.SideMargin.BackColor = System.Drawing.SystemColors.Window;
			// 
			// groupManagerRowSubnet
			// 
			this.groupManagerRowSubnet.BackColor = System.Drawing.SystemColors.Window;
			this.groupManagerRowSubnet.CanBeSelected = false;
			this.groupManagerRowSubnet.MinHeight = 48;
			this.groupManagerRowSubnet.TitleFormat = "%ColumnTitle% :   %GroupTitle%   |   %DATAROWCOUNT% device(s)";
			this.groupManagerRowSubnet.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
			this.groupManagerRowSubnet.MouseUp += new System.Windows.Forms.MouseEventHandler(this.groupManagerRowSubnet_MouseUp);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(872, 504);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.toolbarMain);
			this.Controls.Add(this.splitterLog);
			this.Controls.Add(this.panelOutput);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.panelMain.ResumeLayout(false);
			this.panelGridBorder.ResumeLayout(false);
			this.contextmenuGridRows.ResumeLayout(false);
			this.panelOutput.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sectionOutput)).EndInit();
			this.sectionOutput.ResumeLayout(false);
			this.sectionOutput.PerformLayout();
			this.toolbarLog.ResumeLayout(false);
			this.toolbarLog.PerformLayout();
			this.toolbarMain.ResumeLayout(false);
			this.toolbarMain.PerformLayout();
			this.contextmenuGrid.ResumeLayout(false);
			this.contextmenuGroupSubnet.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
