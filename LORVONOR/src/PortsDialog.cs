/*
 * Collects a port number from 1 to 65535 in a modal dialog whose OK, Cancel and hidden Cancel All
 * buttons close it with OK, Cancel or Abort. Each edit of the text box is re-parsed by
 * textboxPort_TextChanged, which stores a valid value in port, enables OK only then, and shows
 * either the caller's hint or a validation message in the bold hint label. The window height
 * follows the auto-sized root panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls;

namespace LORVONOR
{
	/// <summary>
	/// Dialog for manually set up an used port.
	/// </summary>
	public class PortsDialog : Form
	{

		#region FIELDS

		/// <summary>
		/// Container for any components.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Control buttons.
		/// </summary>
		private System.Windows.Forms.Button buttonCancel;
		private Seperator seperatorActionArea;
		private System.Windows.Forms.Button buttonOk;
		private AdvancedLabel labelPort;
		private AdvancedTextBox textboxPort;
		private AdvancedLabel labelMsg;
		private AdvancedPanel panelContent;
		private AdvancedPanel panelPort;
		private System.Windows.Forms.Button buttonCancelAll;
		private AdvancedLabel labelHint;
		private AdvancedPanel panelRoot;

		private ushort port;
		private bool isCancelAllVisible;
		private string externalHint;

		#endregion //FIELDS



		#region CREATE/DESTROY/DISPOSE

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.seperatorActionArea = new PFCoDIA.Components.GUI.NativeControls.Seperator();
			this.buttonCancelAll = new System.Windows.Forms.Button();
			this.panelContent = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.panelPort = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.textboxPort = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
			this.labelPort = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelHint = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelMsg = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelRoot = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.seperatorActionArea.SuspendLayout();
			this.panelContent.SuspendLayout();
			this.panelPort.SuspendLayout();
			this.panelRoot.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonOk.Location = new System.Drawing.Point(98, 11);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonCancel.Location = new System.Drawing.Point(179, 11);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			// 
			// seperatorActionArea
			// 
			this.seperatorActionArea.Controls.Add(this.buttonOk);
			this.seperatorActionArea.Controls.Add(this.buttonCancel);
			this.seperatorActionArea.Controls.Add(this.buttonCancelAll);
			this.seperatorActionArea.Dock = System.Windows.Forms.DockStyle.Top;
			this.seperatorActionArea.Location = new System.Drawing.Point(0, 94);
			this.seperatorActionArea.Name = "seperatorActionArea";
			this.seperatorActionArea.Padding = new System.Windows.Forms.Padding(8);
			this.seperatorActionArea.Size = new System.Drawing.Size(346, 45);
			this.seperatorActionArea.TabIndex = 1;
			// 
			// buttonCancelAll
			// 
			this.buttonCancelAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.buttonCancelAll.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonCancelAll.Location = new System.Drawing.Point(260, 11);
			this.buttonCancelAll.Name = "buttonCancelAll";
			this.buttonCancelAll.Size = new System.Drawing.Size(75, 23);
			this.buttonCancelAll.TabIndex = 2;
			this.buttonCancelAll.Visible = false;
			// 
			// panelContent
			// 
			this.panelContent.AutoSize = true;
			this.panelContent.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelContent.Controls.Add(this.panelPort);
			this.panelContent.Controls.Add(this.labelHint);
			this.panelContent.Controls.Add(this.labelMsg);
			this.panelContent.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelContent.Location = new System.Drawing.Point(0, 0);
			this.panelContent.Name = "panelContent";
			this.panelContent.Padding = new System.Windows.Forms.Padding(4, 4, 4, 24);
			this.panelContent.Size = new System.Drawing.Size(346, 94);
			this.panelContent.TabIndex = 0;
			// 
			// panelPort
			// 
			this.panelPort.AutoSize = true;
			this.panelPort.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelPort.Controls.Add(this.textboxPort);
			this.panelPort.Controls.Add(this.labelPort);
			this.panelPort.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPort.Location = new System.Drawing.Point(4, 50);
			this.panelPort.Name = "panelPort";
			this.panelPort.Size = new System.Drawing.Size(338, 20);
			this.panelPort.TabIndex = 2;
			// 
			// textboxPort
			// 
			this.textboxPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textboxPort.Location = new System.Drawing.Point(140, 0);
			this.textboxPort.Name = "textboxPort";
			this.textboxPort.Size = new System.Drawing.Size(198, 20);
			this.textboxPort.TabIndex = 1;
			this.textboxPort.TextChanged += new System.EventHandler(this.textboxPort_TextChanged);
			// 
			// labelPort
			// 
			this.labelPort.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelPort.Location = new System.Drawing.Point(0, 0);
			this.labelPort.Name = "labelPort";
			this.labelPort.Size = new System.Drawing.Size(136, 20);
			this.labelPort.TabIndex = 0;
			this.labelPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelHint
			// 
			this.labelHint.AutoSize = true;
			this.labelHint.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelHint.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelHint.Location = new System.Drawing.Point(4, 39);
			this.labelHint.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.labelHint.Name = "labelHint";
			this.labelHint.Size = new System.Drawing.Size(338, 3);
			this.labelHint.TabIndex = 1;
			this.labelHint.Visible = false;
			// 
			// labelMsg
			// 
			this.labelMsg.AutoSize = true;
			this.labelMsg.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelMsg.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelMsg.Location = new System.Drawing.Point(4, 4);
			this.labelMsg.Margin = new System.Windows.Forms.Padding(0, 0, 0, 32);
			this.labelMsg.Name = "labelMsg";
			this.labelMsg.Size = new System.Drawing.Size(338, 3);
			this.labelMsg.TabIndex = 0;
			this.labelMsg.Visible = false;
			// 
			// panelRoot
			// 
			this.panelRoot.AutoSize = true;
			this.panelRoot.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelRoot.Controls.Add(this.seperatorActionArea);
			this.panelRoot.Controls.Add(this.panelContent);
			this.panelRoot.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRoot.Location = new System.Drawing.Point(4, 4);
			this.panelRoot.Name = "panelRoot";
			this.panelRoot.Size = new System.Drawing.Size(346, 139);
			this.panelRoot.TabIndex = 0;
			this.panelRoot.SizeChanged += new System.EventHandler(this.panelRoot_SizeChanged);
			// 
			// PortsDialog
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(354, 190);
			this.Controls.Add(this.panelRoot);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PortsDialog";
			this.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.seperatorActionArea.ResumeLayout(false);
			this.panelContent.ResumeLayout(false);
			this.panelContent.PerformLayout();
			this.panelPort.ResumeLayout(false);
			this.panelPort.PerformLayout();
			this.panelRoot.ResumeLayout(false);
			this.panelRoot.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public PortsDialog()
		{
			this.Font = System.Windows.Forms.SystemInformation.MenuFont;

			// initialize gui
			InitializeComponent();

			// The bold hint font is derived from the menu font set on the form before
			// InitializeComponent.
			labelHint.Font = new System.Drawing.Font(this.Font, this.Font.Style | System.Drawing.FontStyle.Bold);
			labelPort.Text = MainForm.ResourceStrings.GetString("PortDialog.InputPort.Label") + ":";
			buttonOk.Text = MainForm.ResourceStrings.GetString("Application.ButtonOk.Text");
			buttonCancel.Text = MainForm.ResourceStrings.GetString("Application.ButtonCancel.Text");
			buttonCancelAll.Text = MainForm.ResourceStrings.GetString("Application.ButtonCancelAll.Text");

		}

		#endregion //CREATE/DESTROY/DISPOSE



		#region PROPERTIES

		/// <summary>
		/// Port.
		/// </summary>
		public ushort Port
		{
			get { return port; }
			set
			{
				port = value;
				// Setting Text re-runs the validation handler, so Port = 0 shows "0", disables OK
				// and shows the validation message while port stays 0.
				textboxPort.Text = port.ToString();
			}
		}


		/// <summary>
		/// Additional message.
		/// </summary>
		public string Message
		{
			get { return labelMsg.Text; }
			set
			{
				value = value ?? "";
				if(value != labelMsg.Text)
				{
					labelMsg.Text = value;
					// A null or empty message hides the label, and the panels shrink with it.
					labelMsg.Visible = !value.Equals("");
				}
			}
		}


		public string Hint
		{
			get { return externalHint; }
			set
			{
				value = value ?? "";
				if (value != externalHint)
				{
					// Keeping the caller's hint separately lets the handler restore it after a
					// validation message has replaced the label text; before Hint is set it is
					// null, which HintInternal turns into an empty, hidden label.
					externalHint = value;
					HintInternal = value;
				}
			}
		}


		public string HintInternal
		{
			get { return labelHint.Text; }
			set
			{
				value = value ?? "";
				if (value != labelHint.Text)
				{
					labelHint.Text = value;
					labelHint.Visible = !value.Equals("");
				}
			}
		}


		public bool IsCancelAllVisible
		{
			get { return isCancelAllVisible; }
			set
			{
				isCancelAllVisible = value;
				buttonCancelAll.Visible = value;
			}
		}


		#endregion //PROPERTIES



		private void panelRoot_SizeChanged(object sender, EventArgs e)
		{
			// The client height is the root panel height plus the vertical padding (4 + 0), e.g.
			// 139 gives 143.
			ClientSize = new Size(ClientSize.Width, panelRoot.Height + Padding.Vertical);
		}

		private void textboxPort_TextChanged(object sender, EventArgs e)
		{
			// Disabling OK first leaves it disabled on every early return; empty text also leaves
			// port unchanged.
			buttonOk.Enabled = false;
			if (textboxPort.Text.Length == 0)
			{
				HintInternal = externalHint;
				return;
			}
			ushort newPort;
			// TryParse fails for signs, non-digits and values above 65535 such as "70000"; zero
			// fails the lower bound.
			if(!ushort.TryParse(textboxPort.Text, out newPort) || newPort < 1 || newPort > 0xFFFF)
			{
				HintInternal = string.Format(MainForm.ResourceStrings.GetString("PortDialog.InputPort.ValidationMsg"), (ushort)1, (ushort)0xFFFF);
				return;
			}
			// port changes only on valid input, so Port keeps the last valid value while invalid
			// text is shown.
			port = newPort;
			HintInternal = externalHint;
			buttonOk.Enabled = true;
		}
	}
}
