/*
 * A dialog that lists a device's named logs and lets the user fetch one over UDP, clear it, copy
 * the shown text or save it to a file. To fetch a log it binds a UDP socket to a port the system
 * picks and asks the device to dump the selected log to the local target address and that port. It
 * then reads datagrams until one second passes with nothing received or a packet shorter than 4
 * bytes arrives. Each packet starts with a 4-byte big-endian offset into the log, and its payload
 * is split into lines. The Show and Clear buttons follow the device's log capability flags, while
 * Copy and Save stay disabled until a fetch yields text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LORVINOR.FT.Net;
using System.Net;
using System.Net.Sockets;
using System.Text;
using PFCoDIA.Components.GUI.NativeControls;
using LorvonorCore;
using System.IO;

namespace LORVONOR {
	public class LogDialog : Form {

        /// <summary>
        /// Bytes read per datagram; the first 4 of them are the offset header.
        /// </summary>
        private const int ReceiveBufferSize = 2000;
        /// <summary>
        /// Wait for each datagram; the first wait that times out ends the read, so every fetch ends
        /// with at least this delay.
        /// </summary>
        private const int ReceiveTimeoutMs = 1000;

        private LorvonorCore.ILorvonorDevice device;
        /// <summary>
        /// Address the device is told to send the log to; the port comes from the socket bound in
        /// buttonShowLog_Click.
        /// </summary>
        private LORVINOR.FT.Net.IPAddress localTargetAddress;
    
		#region Designer
		private System.ComponentModel.Container components = null;
		private PFCoDIA.Components.GUI.NativeControls.Seperator seperatorLogs;
		private System.Windows.Forms.ListBox listboxLogs;
		private PFCoDIA.Components.GUI.NativeControls.Seperator seperatorActionArea;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox textboxLogContent;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedButton buttonShowLog;
        private PFCoDIA.Components.GUI.NativeControls.AdvancedButton buttonClearLog;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedButton buttonClose;
		private System.Windows.Forms.SaveFileDialog dialogSaveFile;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedPanel panelContent;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedButton buttonSaveAs;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedButton buttonCopyClipboard;

		#endregion

		public LogDialog(LorvonorCore.ILorvonorDevice device, LORVINOR.FT.Net.IPAddress localTargetAddress) {
            // Set before InitializeComponent so the controls created there inherit this font; the
            // log text box is switched to a monospace font later.
            this.Font = System.Windows.Forms.SystemInformation.MenuFont;
			InitializeComponent();
            
            Text = MainForm.ResourceStrings.GetString("DialogLogs.Title");
            buttonShowLog.Text = MainForm.ResourceStrings.GetString("DialogLogs.ButtonShowLog.Text");
            buttonClearLog.Text = MainForm.ResourceStrings.GetString("DialogLogs.ButtonClearLog.Text");
            buttonCopyClipboard.Text = MainForm.ResourceStrings.GetString("DialogLogs.ButtonCopyClipboard.Text");
            buttonSaveAs.Text = MainForm.ResourceStrings.GetString("DialogLogs.ButtonSaveAs.Text") + "...";
            buttonClose.Text = MainForm.ResourceStrings.GetString("Application.ButtonClose.Text");
            dialogSaveFile.Filter = string.Format("{0} (*.log; *.txt)|*.log;*.txt|{1} (*.*)|*.*",
                MainForm.ResourceStrings.GetString("Application.FileFilters.LogFiles"),
                MainForm.ResourceStrings.GetString("Application.FileFilters.AllFiles"));

            this.device = device;
            this.localTargetAddress = localTargetAddress;

            listboxLogs.Items.Clear();
            // The log names shown here are the values passed back to DumpLog and ClearLog through
            // SelectedItem.
            listboxLogs.Items.AddRange(device.Data.LogNames);

            textboxLogContent.Font = new Font(FontFamily.GenericMonospace, 8);
            // Each button is enabled only if its capability bit is set in the device's flags.
            buttonShowLog.Enabled = (device.Data.LogCapabilities & LorvonorLogCapabilities.DumpToIp) != 0;
            buttonClearLog.Enabled = (device.Data.LogCapabilities & LorvonorLogCapabilities.ClearLog) != 0;
		}

        private void buttonShowLog_Click(object sender, EventArgs e) {
            // Nothing is selected, so nothing is sent to the device.
            if (listboxLogs.SelectedIndex < 0) {
                MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogLogs.Msg.NoLogSelected"), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Socket socket;
            bool success;
            
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Port 0 lets the system choose a free port, which is read back from LocalEndPoint and
            // sent to the device.
            socket.Bind(new IPEndPoint(System.Net.IPAddress.Any, 0));
            // The receive buffer is raised to 1 MB so that datagrams arriving between reads can
            // queue in the system.
            socket.ReceiveBufferSize = 1024 * 1024;

            // Each request carries a new GUID string. Receiving starts only if the device reports
            // success.
            success = device.DumpLog(Guid.NewGuid().ToString(),
                listboxLogs.SelectedItem.ToString(),
                this.localTargetAddress, 
                (ushort)((IPEndPoint)socket.LocalEndPoint).Port);

            if (!success) {
                MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogLogs.Msg.ReadFailed"), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else {

                byte[] rxBuffer; 
                
                int previousOffset;
                IAsyncResult asyncResult;
                int received;
                
                int currentOffset;
                int start;
                int c;

                textboxLogContent.Text = "";

                rxBuffer = new byte[ReceiveBufferSize]; 
                // Offset the next packet is expected to start at; it begins at 0.
                previousOffset = 0;
                StringBuilder logBuilder = new StringBuilder();

                while (true) {
                    // This runs on the UI thread, so the dialog stays busy until the read ends.
                    asyncResult = socket.BeginReceive(rxBuffer, 0, ReceiveBufferSize, SocketFlags.None, null, null);
                    if (!asyncResult.AsyncWaitHandle.WaitOne(ReceiveTimeoutMs, false)) break;
                    received = socket.EndReceive(asyncResult);
                    if (received < 4) break;

                    // The first 4 bytes form a big-endian offset, so bytes 00 00 01 00 give 256.
                    currentOffset = (rxBuffer[0] << 24) | (rxBuffer[1] << 16) | (rxBuffer[2] << 8) | (rxBuffer[3]);

                    // A packet that starts past the expected offset means bytes were missed, so a
                    // "[...]" line marks the gap. For example, if 256 is expected and 300 arrives,
                    // a gap is marked. A packet with an offset below the expected one fails the
                    // next test and is skipped.
                    if (currentOffset > previousOffset) {
                        logBuilder.Append(Environment.NewLine);
                        logBuilder.Append("[...]");
                        logBuilder.Append(Environment.NewLine);
                    }

                    if (currentOffset >= previousOffset) {
                        // start holds the index of the last separator found, beginning just before
                        // the payload at byte 4. Each CR, LF or NUL at c closes a line from
                        // start+1 to c-1, and empty pieces such as the gap inside CR LF are
                        // dropped. For example, with payload "ab\r\ncd", CR at c=6 emits "ab" and
                        // LF at c=7 emits nothing.
                        start = 3;
                        for (c = 4; c < received; c++) {
                            if (rxBuffer[c] == 10 || rxBuffer[c] == 13 || rxBuffer[c] == 0) {
                                if (c > start + 1) {
                                    logBuilder.Append(Encoding.ASCII.GetString(rxBuffer, start + 1, c - start - 1));
                                    logBuilder.Append(Environment.NewLine);
                                }

                                start = c;
                            }
                        }

                        // Text after the last separator ("cd" in the example above) is appended
                        // with no newline, so it runs into the first line of the next packet.
                        if (start + 1 < received) {
                            logBuilder.Append(Encoding.ASCII.GetString(rxBuffer, start + 1, received - start - 1));
                        }

                        // The next expected offset is this offset plus the payload length. For
                        // example, 256 plus (100 - 4) gives 352.
                        previousOffset = currentOffset + (received - 4);
                    }
                }

                // The text box is filled once, after the loop ends.
                textboxLogContent.Text = logBuilder.ToString();

                // An empty dump disables both buttons again, even if an earlier fetch had enabled
                // them.
                buttonCopyClipboard.Enabled = textboxLogContent.Text.Length != 0;
                buttonSaveAs.Enabled = textboxLogContent.Text.Length != 0;

            }

            socket.Close();
        }

        private void buttonClearLog_Click(object sender, EventArgs e) {
            if (listboxLogs.SelectedIndex < 0) {
                MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogLogs.Msg.NoLogSelected"), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            // Asks the device to clear the selected log, using a new GUID string for the request,
            // and reports success or failure in a message box.
            bool success = device.ClearLog(Guid.NewGuid().ToString(),
                listboxLogs.SelectedItem.ToString());

            if (!success) {
                MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogLogs.Msg.ClearFailed"), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else {
                MessageBox.Show(this, MainForm.ResourceStrings.GetString("DialogLogs.Msg.ClearSuccessful"), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

		private void buttonCopyClipboard_Click(object sender, EventArgs e) {
			// Selects all the text and copies it. The selection stays visible because
			// HideSelection is false.
			textboxLogContent.SelectAll();
			textboxLogContent.Copy();
		}

		private void buttonSave_Click(object sender, EventArgs e) {
			if (dialogSaveFile.ShowDialog(this) == DialogResult.OK) {
				try {
					// Overwrites the chosen file with the shown text. Any exception is logged, and
					// the resource format string receives a newline and the exception message as
					// its two arguments.
					StreamWriter writer = new StreamWriter(dialogSaveFile.FileName);
					writer.Write(textboxLogContent.Text);
					writer.Close();
				} 
                catch (Exception ex) {
					Log.Error(this, ex.ToString());
                    MessageBox.Show(this, string.Format(MainForm.ResourceStrings.GetString("DialogLogs.Msg.ErrorSavingLog"),Environment.NewLine,ex.Message), MainForm.ResourceStrings.GetString("Application.Name"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

        /// <summary>
        /// As in the tab control, components are released only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// buttonClose returns DialogResult.OK and is also the CancelButton, so pressing Escape
		/// closes the dialog the same way.
		/// </summary>
		private void InitializeComponent() {
            this.listboxLogs = new System.Windows.Forms.ListBox();
            this.buttonShowLog = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
            this.buttonClearLog = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
            this.seperatorLogs = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            this.seperatorActionArea = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            this.buttonClose = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
            this.textboxLogContent = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.dialogSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.panelContent = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.buttonSaveAs = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
            this.buttonCopyClipboard = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
            this.seperatorLogs.SuspendLayout();
            this.seperatorActionArea.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // listboxLogs
            // 
            this.listboxLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listboxLogs.Location = new System.Drawing.Point(8, 8);
            this.listboxLogs.Margin = new System.Windows.Forms.Padding(0, 0, 144, 0);
            this.listboxLogs.Name = "listboxLogs";
            this.listboxLogs.Size = new System.Drawing.Size(424, 96);
            this.listboxLogs.TabIndex = 0;
            // 
            // buttonShowLog
            // 
            this.buttonShowLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowLog.Location = new System.Drawing.Point(440, 8);
            this.buttonShowLog.Name = "buttonShowLog";
            this.buttonShowLog.Size = new System.Drawing.Size(136, 23);
            this.buttonShowLog.TabIndex = 1;
            this.buttonShowLog.Click += new System.EventHandler(this.buttonShowLog_Click);
            // 
            // buttonClearLog
            // 
            this.buttonClearLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClearLog.Location = new System.Drawing.Point(440, 39);
            this.buttonClearLog.Name = "buttonClearLog";
            this.buttonClearLog.Size = new System.Drawing.Size(136, 23);
            this.buttonClearLog.TabIndex = 2;
            this.buttonClearLog.Click += new System.EventHandler(this.buttonClearLog_Click);
            // 
            // seperatorLogs
            // 
            this.seperatorLogs.Controls.Add(this.buttonClearLog);
            this.seperatorLogs.Controls.Add(this.buttonShowLog);
            this.seperatorLogs.Controls.Add(this.listboxLogs);
            this.seperatorLogs.Dock = System.Windows.Forms.DockStyle.Top;
            this.seperatorLogs.Location = new System.Drawing.Point(0, 0);
            this.seperatorLogs.Name = "seperatorLogs";
            this.seperatorLogs.Padding = new System.Windows.Forms.Padding(8);
            this.seperatorLogs.SeperatorAlign = System.Windows.Forms.AnchorStyles.Bottom;
            this.seperatorLogs.Size = new System.Drawing.Size(584, 112);
            this.seperatorLogs.TabIndex = 0;
            // 
            // seperatorActionArea
            // 
            this.seperatorActionArea.Controls.Add(this.buttonClose);
            this.seperatorActionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.seperatorActionArea.Location = new System.Drawing.Point(0, 349);
            this.seperatorActionArea.Name = "seperatorActionArea";
            this.seperatorActionArea.Size = new System.Drawing.Size(584, 40);
            this.seperatorActionArea.TabIndex = 2;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(501, 8);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            // 
            // textboxLogContent
            // 
            this.textboxLogContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textboxLogContent.HideSelection = false;
            this.textboxLogContent.Location = new System.Drawing.Point(8, 8);
            this.textboxLogContent.Margin = new System.Windows.Forms.Padding(0, 0, 144, 0);
            this.textboxLogContent.Multiline = true;
            this.textboxLogContent.Name = "textboxLogContent";
            this.textboxLogContent.ReadOnly = true;
            this.textboxLogContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textboxLogContent.Size = new System.Drawing.Size(424, 221);
            this.textboxLogContent.TabIndex = 0;
            this.textboxLogContent.WordWrap = false;
            // 
            // dialogSaveFile
            // 
            this.dialogSaveFile.DefaultExt = "txt";
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.buttonSaveAs);
            this.panelContent.Controls.Add(this.textboxLogContent);
            this.panelContent.Controls.Add(this.buttonCopyClipboard);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 112);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new System.Windows.Forms.Padding(8);
            this.panelContent.Size = new System.Drawing.Size(584, 237);
            this.panelContent.TabIndex = 1;
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveAs.Enabled = false;
            this.buttonSaveAs.Location = new System.Drawing.Point(440, 39);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(136, 23);
            this.buttonSaveAs.TabIndex = 2;
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCopyClipboard
            // 
            this.buttonCopyClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopyClipboard.Enabled = false;
            this.buttonCopyClipboard.Location = new System.Drawing.Point(440, 8);
            this.buttonCopyClipboard.Name = "buttonCopyClipboard";
            this.buttonCopyClipboard.Size = new System.Drawing.Size(136, 23);
            this.buttonCopyClipboard.TabIndex = 1;
            this.buttonCopyClipboard.Click += new System.EventHandler(this.buttonCopyClipboard_Click);
            // 
            // LogDialog
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(584, 389);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.seperatorActionArea);
            this.Controls.Add(this.seperatorLogs);
            this.MinimizeBox = false;
            this.Name = "LogDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.seperatorLogs.ResumeLayout(false);
            this.seperatorActionArea.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.ResumeLayout(false);

		}

	}
}
