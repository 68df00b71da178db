using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using PFCoDIA.Components.GUI.NativeControls;

namespace LORVONOR
{
	/// <summary>
	/// About dialog showing product name, copyright and version.
	/// </summary>
	public class InfoDialog : Form
	{
        /// <summary>
        /// Used only as the visible text of the link label; the click handler passes its own
        /// address string to ShellExecute, so changing one does not change the other.
        /// </summary>
        private const string fieldConnexUrl = "www.devicetool.example";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Button buttonClose;
        private Seperator seperatorActionArea;
        private PictureBox pictureboxPfLogo;
        private Panel panelTextLayout;
        private AdvancedLabel labelProductName;
        private AdvancedLabel labelCompany;
        private AdvancedLinkLabel linklabelFieldconnex;
        private AdvancedLabel labelProductVersion;
        private AdvancedTextBox textboxPassword;
        
        /// <summary>
        /// Stays false unless a non-empty password was typed and then accepted when the dialog
        /// closed.
        /// </summary>
        private bool serviceModeActivated = false;

        private static readonly byte[] MD5reference = new byte[32];
        
        protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
                components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoDialog));
            this.seperatorActionArea = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            this.linklabelFieldconnex = new PFCoDIA.Components.GUI.NativeControls.AdvancedLinkLabel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.pictureboxPfLogo = new System.Windows.Forms.PictureBox();
            this.panelTextLayout = new System.Windows.Forms.Panel();
            this.labelCompany = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelProductVersion = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelProductName = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.seperatorActionArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxPfLogo)).BeginInit();
            this.panelTextLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // seperatorActionArea
            // 
            this.seperatorActionArea.Controls.Add(this.linklabelFieldconnex);
            this.seperatorActionArea.Controls.Add(this.buttonClose);
            this.seperatorActionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.seperatorActionArea.Location = new System.Drawing.Point(4, 106);
            this.seperatorActionArea.Name = "seperatorActionArea";
            this.seperatorActionArea.Size = new System.Drawing.Size(346, 40);
            this.seperatorActionArea.TabIndex = 1;
            // 
            // linklabelFieldconnex
            // 
            this.linklabelFieldconnex.AutoSize = true;
            this.linklabelFieldconnex.Location = new System.Drawing.Point(8, 12);
            this.linklabelFieldconnex.Name = "linklabelFieldconnex";
            this.linklabelFieldconnex.Size = new System.Drawing.Size(0, 3);
            this.linklabelFieldconnex.TabIndex = 1;
            this.linklabelFieldconnex.TabStop = true;
            this.linklabelFieldconnex.Click += new System.EventHandler(this.linklabelFieldconnex_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(264, 8);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            // 
            // pictureboxPfLogo
            // 
            this.pictureboxPfLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureboxPfLogo.Image")));
            this.pictureboxPfLogo.Location = new System.Drawing.Point(8, 8);
            this.pictureboxPfLogo.Name = "pictureboxPfLogo";
            this.pictureboxPfLogo.Size = new System.Drawing.Size(64, 64);
            this.pictureboxPfLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureboxPfLogo.TabIndex = 1;
            this.pictureboxPfLogo.TabStop = false;
            // 
            // panelTextLayout
            // 
            this.panelTextLayout.Controls.Add(this.labelCompany);
            this.panelTextLayout.Controls.Add(this.labelProductVersion);
            this.panelTextLayout.Controls.Add(this.labelProductName);
            this.panelTextLayout.Location = new System.Drawing.Point(80, 16);
            this.panelTextLayout.Name = "panelTextLayout";
            this.panelTextLayout.Size = new System.Drawing.Size(264, 88);
            this.panelTextLayout.TabIndex = 0;
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelCompany.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCompany.Location = new System.Drawing.Point(0, 19);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(264, 16);
            this.labelCompany.TabIndex = 1;
            this.labelCompany.Text = "© Dordevel+Quadalio";
            // 
            // labelProductVersion
            // 
            this.labelProductVersion.AutoSize = true;
            this.labelProductVersion.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelProductVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProductVersion.Location = new System.Drawing.Point(0, 3);
            this.labelProductVersion.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.labelProductVersion.Name = "labelProductVersion";
            this.labelProductVersion.Size = new System.Drawing.Size(264, 16);
            this.labelProductVersion.TabIndex = 2;
            this.labelProductVersion.Text = "Version 1.0.0.XXX";
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.labelProductName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProductName.Location = new System.Drawing.Point(0, 0);
            this.labelProductName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(264, 3);
            this.labelProductName.TabIndex = 0;
            // 
            // InfoDialog
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(354, 146);
            this.Controls.Add(this.pictureboxPfLogo);
            this.Controls.Add(this.seperatorActionArea);
            this.Controls.Add(this.panelTextLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoDialog";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Closed += new System.EventHandler(this.InfoDialog_Closed);
            this.seperatorActionArea.ResumeLayout(false);
            this.seperatorActionArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxPfLogo)).EndInit();
            this.panelTextLayout.ResumeLayout(false);
            this.panelTextLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		public InfoDialog(bool isServiceModeActive)
		{
            // Assigned before InitializeComponent so the controls created there inherit the system
            // menu font.
            this.Font = SystemInformation.MenuFont;

            this.InitializeComponent();

            // Build strings in code only because otherwise localization does overwrite the strings.

            this.Text = MainForm.ResourceStrings.GetString("DialogAbout.Title");
            this.linklabelFieldconnex.Text = fieldConnexUrl;
            this.labelProductName.Text = MainForm.ResourceStrings.GetString("Application.Name");
            this.buttonClose.Text = MainForm.ResourceStrings.GetString("Application.ButtonClose.Text");

            Assembly assembly = Assembly.GetExecutingAssembly();
            object[] customCopyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if(customCopyright.Length == 1)
            {
                this.labelCompany.Text = ((AssemblyCopyrightAttribute)customCopyright[0]).Copyright;
            }
            this.labelProductVersion.Text = assembly.GetName().Version.ToString(4);
            DateTime buildTime = AssemblyBuildTimeExtractor.GetAssemblyBuildTime(assembly);
            if (buildTime != DateTime.MinValue)
            {
                this.labelProductVersion.Text += "  (" + buildTime.ToShortDateString() + ")";
            }

            // When service mode is already active the logo gets no handler, so the password box
            // never appears and ServiceModeActivated stays false.
            if (!isServiceModeActive)
            {
                pictureboxPfLogo.DoubleClick += new EventHandler(pictureboxPfLogo_DoubleClick);
            }
        }

        public bool ServiceModeActivated
        {
            get
            {
                return serviceModeActivated;
            }
        }

        private void linklabelFieldconnex_Click(object sender, System.EventArgs e)
        {
            Win32API.ShellExecute(this.Handle, "open", "http://www.devicetool.example/", null, null, 1);
        }

        private void pictureboxPfLogo_DoubleClick(object sender, EventArgs e)
        {
            // labelCompany is still in the panel only before the first double-click, so the box is
            // built and the labels are swapped just once; later double-clicks only refocus it.
            if (this.panelTextLayout.Controls.Contains(this.labelCompany))
            {
                this.labelProductName.Text = "Please enter password for service mode:";
                this.textboxPassword = new AdvancedTextBox();
                this.textboxPassword.UseSystemPasswordChar = true;
                this.textboxPassword.Dock = DockStyle.Top;
                this.textboxPassword.AutoSize = true;

                this.panelTextLayout.Controls.Remove(this.labelCompany);
                this.panelTextLayout.Controls.Remove(this.labelProductVersion);
                this.panelTextLayout.Controls.Add(this.textboxPassword);
                // Child index 0 is docked last, so the box sits below the prompt shown in
                // labelProductName.
                this.panelTextLayout.Controls.SetChildIndex(this.textboxPassword, 0);
            }
            this.textboxPassword.Focus();
        }
        private void InfoDialog_Closed(object sender, EventArgs e)
        {
            // The password check is skipped if the logo was never double-clicked, because the box
            // is then null, and also if nothing was typed; in both cases the flag keeps its false
            // value.
            if (this.textboxPassword != null && this.textboxPassword.Text.Length > 0)
            {
                serviceModeActivated = MD5Provider.IsPasswordValid(this.textboxPassword.Text, MD5reference);
            }
        }
    }
}
