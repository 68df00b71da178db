/*
 * A modal form that asks for a remote device's IP address and offers a drop-down of recently used
 * addresses. The caller passes in a list of addresses, which the constructor loads into the combo
 * box, preselecting the first one. On Connect, the combo box text is parsed and the result is
 * exposed through RemoteIPAddress. The caller's list is then updated in place so the chosen
 * address comes first. Invalid text shows a message and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using LORVINOR.FT.Net;
using PFCoDIA.Components.GUI.NativeControls;
using PFCoDIA.Components.GUI.Xceed;

namespace LORVONOR
{
    public class RemoteDeviceDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller owns this list, and buttonConnect_Click reorders it in place. When it is
        /// null, no history is shown or recorded.
        /// </summary>
        private List<IPAddress> remoteSubnetIpMruList;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the empty IPv4 address until Connect succeeds in parsing the entered text.
        /// </summary>
        private LORVINOR.FT.Net.IPAddress remoteIPAddress = LORVINOR.FT.Net.IPAddress.EmptyIPv4Address;
        private PFCoDIA.Components.GUI.NativeControls.Seperator seperator1;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonCancel;
        private PFCoDIA.Components.GUI.NativeControls.AdvancedLabel labelPrompt;
        private System.Windows.Forms.ComboBox comboboxIp;

        /// <summary>
        /// Leaves the captions unset and uses no address history.
        /// </summary>
        public RemoteDeviceDialog()
        {
            Font = SystemInformation.MenuFont;
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        public RemoteDeviceDialog(List<IPAddress> remoteSubnetIpMruList)
        {
            Font = SystemInformation.MenuFont;
            this.remoteSubnetIpMruList = remoteSubnetIpMruList;

            // Required for Windows Form Designer support
            InitializeComponent();

            // Must follow InitializeComponent, because the controls being captioned are only
            // created there.
            this.Text =  MainForm.ResourceStrings.GetString("DialogRemoteDevice.Title");
            this.labelPrompt.Text = MainForm.ResourceStrings.GetString("DialogRemoteDevice.LabelPrompt.Text");
            this.buttonConnect.Text =  MainForm.ResourceStrings.GetString("DialogRemoteDevice.ButtonConnect.Text");
            this.buttonCancel.Text =  MainForm.ResourceStrings.GetString("Application.ButtonCancel.Text");

            if(this.remoteSubnetIpMruList != null && this.remoteSubnetIpMruList.Count > 0)
            {
                foreach(IPAddress ipAddress in this.remoteSubnetIpMruList)
                {
                    this.comboboxIp.Items.Add(ipAddress);
                }
                // Index 0 is the most recently used address. SelectAll highlights its text so that
                // typing replaces it.
                this.comboboxIp.SelectedItem = this.comboboxIp.Items[0];
                this.comboboxIp.SelectAll();
            }


        }
        public IPAddress RemoteIPAddress
        {
            get 
            { 
                return remoteIPAddress; 
            }
        }



        private void buttonConnect_Click(object sender, System.EventArgs e)
        {
            // Parses the editable text rather than SelectedItem, so both typed and picked
            // addresses are accepted.
            if(!IPAddress.TryParse(this.comboboxIp.Text, true, false, out remoteIPAddress))
            {
                MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogRemoteDevice.Msg.InvalidIpFormat"),  MainForm.ResourceStrings.GetString("Application.Name"));
                // Leaving DialogResult unset keeps the dialog open so the user can correct the
                // entry.
                return;
            }
            if(this.remoteSubnetIpMruList != null)
            {
                bool found = false;
                for(int i = 0; i< this.remoteSubnetIpMruList.Count; ++i)
                {
                    if(remoteSubnetIpMruList[i] == remoteIPAddress)
                    {
                        // An address that is already listed moves to the front. For example,
                        // picking C from [A, B, C] gives [C, A, B], while picking A leaves the
                        // list unchanged.
                        if(i != 0)
                        {
                            remoteSubnetIpMruList.RemoveAt(i);
                            remoteSubnetIpMruList.Insert(0,remoteIPAddress);
                        }
                        found = true;
                        break;
                    }
                }

                if(!found)
                {
                    remoteSubnetIpMruList.Insert(0,remoteIPAddress);

                    // Trimming is needed only after an insert, because only an insert grows the
                    // list. With a maximum of 5 and 5 stored entries, the insert makes 6, and
                    // RemoveRange(5, 1) drops the oldest entry.
                    if(remoteSubnetIpMruList.Count>MainForm.LorvonorRemoteIpMruListMaxSize)
                    {
                        remoteSubnetIpMruList.RemoveRange(MainForm.LorvonorRemoteIpMruListMaxSize, remoteSubnetIpMruList.Count - MainForm.LorvonorRemoteIpMruListMaxSize);
                    }
                }
            }
            // Set only after the list is updated. Assigning it closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.seperator1 = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.labelPrompt = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.comboboxIp = new System.Windows.Forms.ComboBox();
            this.seperator1.SuspendLayout();
            this.SuspendLayout();
            // 
            // seperator1
            // 
            this.seperator1.Controls.Add(this.buttonCancel);
            this.seperator1.Controls.Add(this.buttonConnect);
            this.seperator1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.seperator1.Location = new System.Drawing.Point(4, 90);
            this.seperator1.Name = "seperator1";
            this.seperator1.Size = new System.Drawing.Size(298, 40);
            this.seperator1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(216, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnect.Location = new System.Drawing.Point(128, 8);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 0;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // labelPrompt
            // 
            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Location = new System.Drawing.Point(16, 16);
            this.labelPrompt.MaximumSize = new System.Drawing.Size(280, 10000);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(0, 3);
            this.labelPrompt.TabIndex = 0;
            // 
            // comboboxIp
            // 
            this.comboboxIp.FormattingEnabled = true;
            this.comboboxIp.Location = new System.Drawing.Point(16, 48);
            this.comboboxIp.Name = "comboboxIp";
            this.comboboxIp.Size = new System.Drawing.Size(200, 21);
            this.comboboxIp.TabIndex = 1;
            // 
            // RemoteDeviceDialog
            // 
            this.AcceptButton = this.buttonConnect;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(306, 130);
            this.Controls.Add(this.comboboxIp);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.seperator1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoteDeviceDialog";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.seperator1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
