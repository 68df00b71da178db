/*
 * A user control that shows network interfaces in a details-mode list view with five columns,
 * whose header texts are read from the resource strings once the designer code has built the
 * controls. The control adds no rows itself: the list view is public, so code outside fills it.
 * Tooltip support is handed straight to an advanced tooltip proxy that is created inside the
 * components container. Because of this, disposing the control also disposes the proxy.
 */
using System.Drawing;
using System.Windows.Forms;
using LORVINOR.FT.Net;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip;
using PFCoDIA.Components.GUI.NativeControls.BaseControls;
using System.ComponentModel;
using LorvonorCore;
using System.Text;

namespace LORVONOR
{
	/// <summary>
	/// Interface Overview tab
	/// </summary>
	/// <remarks>
	/// This class represents the Interface Overview tab of the Device View
	/// </remarks>
	public class DeviceViewInterfaceOverviewTab : 
        ContainerUserControl,
        ITooltipProxy
	{

        /// <summary>
        /// Created with the components container, so it is disposed along with it in Dispose.
        /// </summary>
        private AdvancedTooltipProxy advancedTooltipProxy;
        private IContainer components;
        /// <summary>
        /// Public so that code outside the control can add the interface rows.
        /// </summary>
        public ListView listviewInterfaceOverview;
        /// <summary>
        /// The five headers are added to the list view in field order, with widths of 30, 150, 120,
        /// 200 and 200 pixels set in InitializeComponent.
        /// </summary>
        private ColumnHeader columnHeaderIfNumber;
        private ColumnHeader columnHeaderIfDescription;
        private ColumnHeader columnHeaderIfMac;
        private ColumnHeader columnHeaderIfStatus;
        private ColumnHeader columnHeaderIfIpConf;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// Contructor for the class <see cref="DeviceViewInterfaceOverviewTab"></see></remarks>
		public DeviceViewInterfaceOverviewTab()
		{
			// Must run first: it creates the header objects and sets their Text to empty, and the
			// lines below replace those texts with localized titles.
			InitializeComponent();
            columnHeaderIfNumber.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ListInterfaceOverview.ColumnNumber.Title");
            columnHeaderIfDescription.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.InterfaceDescription");
            columnHeaderIfMac.Text = MainForm.ResourceStrings.GetString("Lorvonor.Fields.MacAddress");
            columnHeaderIfStatus.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ListInterfaceOverview.ColumnStatus.Title");
            columnHeaderIfIpConf.Text = MainForm.ResourceStrings.GetString("DialogDeviceView.ListInterfaceOverview.ColumnIpConfiguration.Title");
        }

        /// <summary>
        /// Initializes the Tooltip Proxy
        /// </summary>
        /// <param name="tooltipManager"></param>
        public void InitializeTooltipProxy(ITooltipManager tooltipManager)
        {
            // The manager is passed straight to the proxy; this control keeps no reference of its
            // own.
            advancedTooltipProxy.InitializeTooltipProxy(tooltipManager);
        }

        /// <summary>
        /// Releases the Tooltip Proxy
        /// </summary>
        public void ReleaseTooltipProxy()
        {
            // Counterpart of InitializeTooltipProxy, also handled entirely by the proxy.
            advancedTooltipProxy.ReleaseTooltipProxy();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Managed components are released only on explicit disposal, not from the finalizer
            // path.
            if( disposing ) {
                if(components != null) components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.advancedTooltipProxy = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltipProxy(this.components);
            this.listviewInterfaceOverview = new System.Windows.Forms.ListView();
            this.columnHeaderIfNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIfDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIfMac = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIfStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIfIpConf = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // advancedTooltipProxy
            // 
            this.advancedTooltipProxy.SetAdvancedTooltipClientDetected(this.advancedTooltipProxy, true);
            // 
            // listviewInterfaceOverview
            // 
            this.listviewInterfaceOverview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIfNumber,
            this.columnHeaderIfDescription,
            this.columnHeaderIfMac,
            this.columnHeaderIfStatus,
            this.columnHeaderIfIpConf});
            this.listviewInterfaceOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listviewInterfaceOverview.FullRowSelect = true;
            this.listviewInterfaceOverview.GridLines = true;
            this.listviewInterfaceOverview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listviewInterfaceOverview.Location = new System.Drawing.Point(3, 3);
            this.listviewInterfaceOverview.MultiSelect = false;
            this.listviewInterfaceOverview.Name = "listviewInterfaceOverview";
            this.listviewInterfaceOverview.Size = new System.Drawing.Size(576, 596);
            this.listviewInterfaceOverview.TabIndex = 0;
            this.listviewInterfaceOverview.UseCompatibleStateImageBehavior = false;
            this.listviewInterfaceOverview.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderIfNumber
            // 
            this.columnHeaderIfNumber.Text = "";
            this.columnHeaderIfNumber.Width = 30;
            // 
            // columnHeaderIfDescription
            // 
            this.columnHeaderIfDescription.Text = "";
            this.columnHeaderIfDescription.Width = 150;
            // 
            // columnHeaderIfMac
            // 
            this.columnHeaderIfMac.Text = "";
            this.columnHeaderIfMac.Width = 120;
            // 
            // columnHeaderIfStatus
            // 
            this.columnHeaderIfStatus.Text = "";
            this.columnHeaderIfStatus.Width = 200;
            // 
            // columnHeaderIfIpConf
            // 
            this.columnHeaderIfIpConf.Text = "";
            this.columnHeaderIfIpConf.Width = 200;
            // 
            // DeviceViewInterfaceOverviewTab
            // 
            this.Controls.Add(this.listviewInterfaceOverview);
            this.Name = "DeviceViewInterfaceOverviewTab";
            this.Size = new System.Drawing.Size(582, 602);
            this.ResumeLayout(false);

        }
        #endregion

	}

}
