/*
 * Shows a modal dialog that asks for a user name and a password, with an optional message, hint,
 * "cancel all" button and a timed lockout of the OK button. The caller sets Message, Hint,
 * IsCancelAllVisible and IsBlockedUntil before showing the dialog. When it is shown, the blocking
 * timer disables OK and counts down once per second until the lockout time has passed. The buttons
 * close the dialog with OK, Cancel or Abort, and on close the typed text is copied into User and
 * Password for the caller to read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PFCoDIA.Components.GUI.NativeControls;

namespace LORVONOR
{
    /// <summary>
    /// Summary description for CredentialsDialog.
    /// </summary>
    public class CredentialsDialog : Form
    {
        #region Members
        /// <summary>
        /// Stays null until the form closes, then holds the text box contents whatever button
        /// closed the dialog.
        /// </summary>
        private string user = null;
        private string password = null;
        /// <summary>
        /// Null means no lockout; only read when the dialog is shown and on each timer tick.
        /// </summary>
        private DateTime? isBlockedUntil = null;
        private bool isCancelAllVisible = false;
        private Button buttonCancel;
        private Seperator seperatorActionArea;
        private Button buttonOk;
        private AdvancedLabel labelUser;
        private AdvancedLabel labelPassword;
        private AdvancedTextBox textboxUser;
        private AdvancedTextBox textboxPassword;
        private AdvancedLabel labelMsg;
        private AdvancedPanel panelContent;
        private AdvancedPanel panelPassword;
        private AdvancedPanel panelUser;
        private Button buttonCancelAll;
        private AdvancedLabel labelHint;
        private Timer timerBlock;
        private System.ComponentModel.IContainer components;
        private AdvancedPanel panelRoot;
        private ImageOfficeXpButton buttonTogglePasswordVisibility;
        #endregion

        #region Constructor
        public CredentialsDialog()
        {
            // Set before InitializeComponent so the child controls are created with the menu font.
            Font = SystemInformation.MenuFont;
            InitializeComponent();
            labelHint.Font = new System.Drawing.Font(this.Font, this.Font.Style | System.Drawing.FontStyle.Bold);
            
            // Localize
            labelUser.Text = MainForm.ResourceStrings.GetString("CredentialsDialog.InputUser.Label") + ":";
            labelPassword.Text = MainForm.ResourceStrings.GetString("CredentialsDialog.InputPassword.Label") + ":";
            buttonOk.Text = MainForm.ResourceStrings.GetString("CredentialsDialog.ButtonOk.Text");
            buttonCancel.Text = MainForm.ResourceStrings.GetString("Application.ButtonCancel.Text");
            buttonCancelAll.Text = MainForm.ResourceStrings.GetString("Application.ButtonCancelAll.Text");
            // Flips the masking once so that the masking state and the button image agree from the
            // start; with masking initially off, the password starts hidden and the "show" image
            // is set.
            buttonTogglePasswordVisibility_Click(this, System.EventArgs.Empty);
        }
        #endregion

        #region Properties
        public string User
        {
            get
            {
                return user;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
        }

        /// <summary>
        /// Null is stored as an empty string, and an empty message hides the label so the
        /// auto-sized layout gives it no space.
        /// </summary>
        public string Message
        {
            set
            {
                value = value ?? "";
                // Skips the update when the text is unchanged, which avoids a needless layout
                // pass.
                if (value != labelMsg.Text)
                {
                    labelMsg.Text = value;
                    labelMsg.Visible = (value.Length > 0);
                }
            }
            get
            {
                return labelMsg.Text;
            }
        }

        public string Hint
        {
            set
            {
                value = value ?? "";
                if (value != labelHint.Text)
                {
                    labelHint.Text = value;
                    labelHint.Visible = (value.Length > 0);
                }
            }
            get
            {
                return labelHint.Text;
            }
        }

        /// <summary>
        /// The field mirrors the button's visibility, so the getter still answers correctly before
        /// the form is shown.
        /// </summary>
        public bool IsCancelAllVisible
        {
            set
            {
                isCancelAllVisible = value;
                buttonCancelAll.Visible = value;
            }
            get
            {
                return isCancelAllVisible;
            }
        }

        /// <summary>
        /// Only stored; the OK button reacts when the dialog is shown or on the next timer tick, so
        /// a value set after the countdown has ended does not disable OK again.
        /// </summary>
        public DateTime? IsBlockedUntil
        {
            set
            {
                isBlockedUntil = value;
            }
            get
            {
                return isBlockedUntil;
            }
        }
        #endregion

        #region Form Events
        private void CredentialsDialog_Shown(object sender, EventArgs e)
        {
            UpdateAndStartBlockingTimer();
        }

        private void CredentialsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Copied on every close, including Cancel and Abort, so callers must check
            // DialogResult before using User and Password.
            user = textboxUser.Text;
            password = textboxPassword.Text;
        }
        #endregion

        #region Events receiver
        private void panelRoot_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the client height equal to the auto-sized root panel plus the form's vertical
            // padding (4 top, 0 bottom), e.g. a root height of 167 gives a client height of 171.
            ClientSize = new System.Drawing.Size(ClientSize.Width, panelRoot.Height + Padding.Vertical);
        }
        #endregion

        private void buttonTogglePasswordVisibility_Click(object sender, EventArgs e)
        {
            textboxPassword.UseSystemPasswordChar = !textboxPassword.UseSystemPasswordChar;

            if (textboxPassword.UseSystemPasswordChar)
            {
                buttonTogglePasswordVisibility.Image = (System.Drawing.Bitmap)MainForm.ResourceImages.GetObject("PasswordShow");
            }
            else
            {
                buttonTogglePasswordVisibility.Image = (System.Drawing.Bitmap)MainForm.ResourceImages.GetObject("PasswordHide");
            }
        }

        /// <summary>
        /// Update and start blocking timer.
        /// </summary>
        void UpdateAndStartBlockingTimer()
        {
            DateTime now = System.DateTime.Now;
            if (isBlockedUntil != null && isBlockedUntil.Value > now)
            {
                TimeSpan timeSpanBlocked = isBlockedUntil.Value - now;
                // Rounds up so the label never shows 0s while still blocked, e.g. 2.3 s left shows
                // "3s".
                uint intSecondsBlocked = Convert.ToUInt32(Math.Ceiling(timeSpanBlocked.TotalSeconds));

                buttonOk.Enabled = false;
                buttonOk.Text = String.Format("{0} [{1}s]", MainForm.ResourceStrings.GetString("CredentialsDialog.ButtonOk.Text"), intSecondsBlocked);

                // The timer fires once after 1000 ms; the tick handler stops it and calls back
                // here, so it keeps running only while the block lasts.
                timerBlock.Start();
            }
            else
            {
                // Update form
                buttonOk.Enabled = true;
                // Restores the plain caption without the seconds counter.
                buttonOk.Text = MainForm.ResourceStrings.GetString("CredentialsDialog.ButtonOk.Text");
            }
        }

        private void timerBlock_Tick(object sender, EventArgs e)
        {
            // Stopped first so that it is restarted only when the recheck finds the block still
            // active; once the time has passed, the else branch re-enables OK and the timer stays
            // off.
            timerBlock.Stop();
            UpdateAndStartBlockingTimer();
        }

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The container owns timerBlock, so the timer is disposed here as well.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.seperatorActionArea = new PFCoDIA.Components.GUI.NativeControls.Seperator();
            this.buttonCancelAll = new System.Windows.Forms.Button();
            this.panelContent = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.buttonTogglePasswordVisibility = new PFCoDIA.Components.GUI.NativeControls.ImageOfficeXpButton();
            this.panelPassword = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.textboxPassword = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.labelPassword = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.panelUser = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.textboxUser = new PFCoDIA.Components.GUI.NativeControls.AdvancedTextBox();
            this.labelUser = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelHint = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.labelMsg = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
            this.timerBlock = new System.Windows.Forms.Timer(this.components);
            this.panelRoot = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
            this.seperatorActionArea.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelPassword.SuspendLayout();
            this.panelUser.SuspendLayout();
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
            this.seperatorActionArea.Location = new System.Drawing.Point(0, 122);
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
            this.panelContent.Controls.Add(this.panelPassword);
            this.panelContent.Controls.Add(this.panelUser);
            this.panelContent.Controls.Add(this.labelHint);
            this.panelContent.Controls.Add(this.labelMsg);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelContent.Location = new System.Drawing.Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Padding = new System.Windows.Forms.Padding(4, 4, 4, 24);
            this.panelContent.Size = new System.Drawing.Size(346, 122);
            this.panelContent.TabIndex = 0;
            // 
            // buttonTogglePasswordVisibility
            // 
            this.buttonTogglePasswordVisibility.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonTogglePasswordVisibility.Location = new System.Drawing.Point(314, 0);
            this.buttonTogglePasswordVisibility.Name = "buttonTogglePasswordVisibility";
            this.buttonTogglePasswordVisibility.Size = new System.Drawing.Size(24, 20);
            this.buttonTogglePasswordVisibility.TabIndex = 6;
            this.buttonTogglePasswordVisibility.Click += new System.EventHandler(this.buttonTogglePasswordVisibility_Click);
            // 
            // panelPassword
            // 
            this.panelPassword.AutoSize = true;
            this.panelPassword.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelPassword.Controls.Add(this.buttonTogglePasswordVisibility);
            this.panelPassword.Controls.Add(this.textboxPassword);
            this.panelPassword.Controls.Add(this.labelPassword);
            this.panelPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPassword.Location = new System.Drawing.Point(4, 78);
            this.panelPassword.Name = "panelPassword";
            this.panelPassword.Size = new System.Drawing.Size(338, 20);
            this.panelPassword.TabIndex = 3;
            // 
            // textboxPassword
            // 
            this.textboxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxPassword.Location = new System.Drawing.Point(140, 0);
            this.textboxPassword.Name = "textboxPassword";
            this.textboxPassword.Size = new System.Drawing.Size(166, 20);
            this.textboxPassword.TabIndex = 1;
            // 
            // labelPassword
            // 
            this.labelPassword.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelPassword.Location = new System.Drawing.Point(0, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(136, 20);
            this.labelPassword.TabIndex = 0;
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelUser
            // 
            this.panelUser.AutoSize = true;
            this.panelUser.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
            this.panelUser.Controls.Add(this.textboxUser);
            this.panelUser.Controls.Add(this.labelUser);
            this.panelUser.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUser.Location = new System.Drawing.Point(4, 50);
            this.panelUser.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.panelUser.Name = "panelUser";
            this.panelUser.Size = new System.Drawing.Size(338, 20);
            this.panelUser.TabIndex = 2;
            // 
            // textboxUser
            // 
            this.textboxUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxUser.Location = new System.Drawing.Point(140, 0);
            this.textboxUser.Name = "textboxUser";
            this.textboxUser.Size = new System.Drawing.Size(198, 20);
            this.textboxUser.TabIndex = 1;
            // 
            // labelUser
            // 
            this.labelUser.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelUser.Location = new System.Drawing.Point(0, 0);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(136, 20);
            this.labelUser.TabIndex = 0;
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // timerBlock
            // 
            this.timerBlock.Interval = 1000;
            this.timerBlock.Tick += new System.EventHandler(this.timerBlock_Tick);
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
            this.panelRoot.Size = new System.Drawing.Size(346, 167);
            this.panelRoot.TabIndex = 0;
            this.panelRoot.SizeChanged += new System.EventHandler(this.panelRoot_SizeChanged);
            // 
            // CredentialsDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(354, 231);
            this.Controls.Add(this.panelRoot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CredentialsDialog";
            this.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CredentialsDialog_FormClosed);
            this.Shown += new System.EventHandler(this.CredentialsDialog_Shown);
            this.seperatorActionArea.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.panelPassword.ResumeLayout(false);
            this.panelPassword.PerformLayout();
            this.panelUser.ResumeLayout(false);
            this.panelUser.PerformLayout();
            this.panelRoot.ResumeLayout(false);
            this.panelRoot.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion



    } // class CredentialsDialog
} // namespace LORVONOR
