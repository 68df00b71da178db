/*
 * Shows an animated waiting dialog while a list of devices runs a locate action. The constructor
 * starts locating on each device under one new action id and listens for the devices' data
 * changes. Failed devices are reported, unsubscribed and dropped from the list, and the dialog
 * closes itself once every remaining device is back in the Normal state. However the dialog
 * closes, it stops the locate action, under the same id, on the devices still in the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using PFCoDIA.Components.GUI.NativeControls;

namespace LORVONOR
{
    public class LocateDialog : Form
    {
        private System.ComponentModel.Container components = null;

        private Button buttonCloseDialog;
        private AdvancedLabel labelMsg;
        private Seperator seperatorActionArea;
        private APNGPictureBox pictureboxLocateAnimation;

        /// <summary>
        /// Static, so the animation is read from the manifest once and shared by every dialog; if
        /// no resource matches, it stays null and the search runs again for the next dialog.
        /// </summary>
        private static APNG _locateAnimation = null;

        /// <summary>
        /// Holds the caller's own list, not a copy, so the caller also sees the removals made when
        /// a device fails.
        /// </summary>
        private List<LorvonorCore.ILorvonorDevice> locatingDevices;
        /// <summary>
        /// One id per dialog instance, passed both when locating starts and when it is stopped.
        /// </summary>
        private string actionId;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.buttonCloseDialog = new System.Windows.Forms.Button();
            this.pictureboxLocateAnimation = new PFCoDIA.Components.GUI.NativeControls.APNGPictureBox();
            this.labelMsg = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.seperatorActionArea = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxLocateAnimation)).BeginInit();
            this.seperatorActionArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCloseDialog
            // 
            this.buttonCloseDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCloseDialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCloseDialog.Location = new System.Drawing.Point(208, 8);
            this.buttonCloseDialog.Name = "buttonCloseDialog";
            this.buttonCloseDialog.Size = new System.Drawing.Size(104, 23);
            this.buttonCloseDialog.TabIndex = 0;
            // 
            // pictureboxLocateAnimation
            // 
            this.pictureboxLocateAnimation.Location = new System.Drawing.Point(24, 16);
            this.pictureboxLocateAnimation.Name = "pictureboxLocateAnimation";
            this.pictureboxLocateAnimation.Size = new System.Drawing.Size(16, 32);
            this.pictureboxLocateAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            // 
            // labelMsg
            // 
            this.labelMsg.AutoSize = true;
            this.labelMsg.Location = new System.Drawing.Point(64, 16);
            this.labelMsg.MaximumSize = new System.Drawing.Size(256, 56);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new System.Drawing.Size(0, 3);
            this.labelMsg.TabIndex = 0;
            // 
            // seperatorActionArea
            // 
            this.seperatorActionArea.Controls.Add(this.buttonCloseDialog);
            this.seperatorActionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.seperatorActionArea.Location = new System.Drawing.Point(4, 74);
            this.seperatorActionArea.Name = "seperatorActionArea";
            this.seperatorActionArea.Size = new System.Drawing.Size(322, 40);
            this.seperatorActionArea.TabIndex = 1;
            // 
            // LocateDialog
            // 
            this.AcceptButton = this.buttonCloseDialog;
            this.CancelButton = this.buttonCloseDialog;
            this.ClientSize = new System.Drawing.Size(330, 114);
            this.Controls.Add(this.seperatorActionArea);
            this.Controls.Add(this.labelMsg);
            this.Controls.Add(this.pictureboxLocateAnimation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocateDialog";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxLocateAnimation)).EndInit();
            this.seperatorActionArea.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public LocateDialog(List<LorvonorCore.ILorvonorDevice> locatingDevices)
        {
            this.Font = SystemInformation.MenuFont;
            
            this.InitializeComponent();

            this.Text = MainForm.ResourceStrings.GetString("DialogLocate.Title");
            labelMsg.Text = MainForm.ResourceStrings.GetString("DialogLocate.LabelMsg.Text");
            this.buttonCloseDialog.Text = MainForm.ResourceStrings.GetString("DialogLocate.ButtonClose.Text");

            if (_locateAnimation == null)
            {
                string[] manifestResourceNames = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
                foreach (string resourceName in manifestResourceNames)
                {
                    // Matched by suffix because manifest resource names carry the default
                    // namespace as a prefix.
                    if (resourceName.EndsWith(".Resources.DgwLocateAni.apng"))
                    {
                        System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                        _locateAnimation = new PFCoDIA.Components.GUI.NativeControls.APNG(resourceStream);
                        resourceStream.Close();
                        break;
                    }
                }
            }
            this.pictureboxLocateAnimation.Image = _locateAnimation;

            this.locatingDevices = locatingDevices;
            actionId = System.Guid.NewGuid().ToString();

            foreach(LorvonorCore.ILorvonorDevice device in this.locatingDevices)
            {
                device.DataChanged += new System.EventHandler(this.LocatingDevice_DataChanged);
                device.Locate(actionId, true, new LorvonorCore.LorvonorDeviceLocateCallback(this.LocatingDevice_LocateCallback));
            }
        }

        private void LocatingDevice_LocateCallback(LorvonorCore.ILorvonorDevice sender, LorvonorCore.LorvonorLocateResult result)
        {
            // Only failures are handled here; closing on success is driven by DataChanged.
            if (result != LorvonorCore.LorvonorLocateResult.Success)
            {
                sender.DataChanged -= new System.EventHandler(this.LocatingDevice_DataChanged);
                this.locatingDevices.Remove(sender);

                MessageBox.Show(this, string.Format(
                    MainForm.ResourceStrings.GetString("DialogLocate.Msg.LocateFailed"), 
                    Environment.NewLine, 
                    sender.ToString()),
                    MainForm.ResourceStrings.GetString("Application.Name"), 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // With no device left, setting DialogResult closes the modal dialog, and OnClosed
                // then loops over an empty list.
                if (this.locatingDevices.Count == 0)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }

        private void LocatingDevice_DataChanged(object sender, EventArgs e)
        {
            // Any device not yet Normal keeps the dialog open; if the list is empty, the loop
            // finds nothing and the dialog closes at once.
            foreach(LorvonorCore.ILorvonorDevice device in this.locatingDevices)
            {
                if(device.State != LorvonorCore.LorvonorDeviceState.Normal)
                {
                    return;
                }
            }
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            foreach (LorvonorCore.ILorvonorDevice device in this.locatingDevices)
            {
                // A new delegate for the same method and instance compares equal, so this removes
                // the handler added in the constructor. Devices that failed were already
                // unsubscribed and removed, so they get no stop call.
                device.DataChanged -= new System.EventHandler(this.LocatingDevice_DataChanged);
                device.Locate(actionId, false, null);
            }
            base.OnClosed(e);
        }
    }
}
