/*
 * A three-page wizard dialog that checks one chosen firmware file against each device it was
 * given, starts updates on the devices that accepted the file, follows their progress through two
 * callbacks and ends on a summary of failures. The devices dictionary is the shared state: each
 * device maps first to the file info returned by validation, then to a ProgressInfo once its
 * update starts, and finally to a ResultInfo when it completes or fails to start.
 * UpdateProgressPage rebuilds the overall figures from these values and moves to the result page
 * once no update is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LorvonorCore;
using PFCoDIA.Components.GUI.NativeControls;

namespace LORVONOR
{
	public class FWUpdateDialog : Form
	{
		#region Member Fields

		/// <summary>
		/// Static, so the animation is loaded once and shared by every instance of the dialog.
		/// </summary>
		private static APNG					_updateAnimation;
		/// <summary>
		/// Image order is fixed: 0 is the tick, 1 the cross and 2 the active marker. These are the
		/// ImageIndex values that all three lists use.
		/// </summary>
		private static ImageList			_imageList;

		private Seperator					seperatorActionArea;
		private AdvancedButton				buttonCancel;
		private AdvancedButton				buttonClose;
		private AdvancedPictureBox			pictureboxCompletedFailed;
		private AdvancedLabel				labelCompletedSuccessfully;
		private AdvancedLabel				labelCompletedFailed;
		private APNGPictureBox				pictureboxDownloadAnimation;
		private Seperator					seperatorDialogBar;
		private AdvancedPanel				panelProgressPage;
		private AdvancedButton				buttonStart;
		private AdvancedPanel				panelStartPage;
		private AdvancedPanel				panelFinalPage;
		private AdvancedLabel				labelFirmwareFileValue;
		private AdvancedLabel				labelUpdateStep;
		private AdvancedButton				buttonSelectFirmwareFile;
		/// <summary>
		/// Devices the dialog was opened for. Each one gets a row on the start page, whether or not
		/// the file validates for it.
		/// </summary>
		private IEnumerable<ILorvonorDevice>	devicesToUpdate;
		/// <summary>
		/// Keyed by device. Only devices that accepted the current file are added here, and each
		/// value is replaced as the device moves from validated to running to finished.
		/// </summary>
		private IndexedListDictionary		devices					= new PFCoDIA.Components.GUI.NativeControls.IndexedListDictionary();
		private OpenFileDialog				dialogOpenFirmwareFile;
		private ListView					listviewDevicesFileStatus;
		private ColumnHeader				columnSerial;
		private ColumnHeader				columnTag;
		private ColumnHeader				columnFileVersion;
		private ColumnHeader				columnDescription;
		private ColumnHeader				columnStatusIcon;

		/// <summary>
		/// A new GUID is created for every file selection. The same id is passed to validation and
		/// to the update, so both calls refer to the same selection.
		/// </summary>
		private string						actionId;

		private ListView					listviewDeviceProgress;
		private ColumnHeader				columnheaderProgressIcon;
		private ColumnHeader				columnheaderProgressTag;
		private ColumnHeader				columnheaderProgressSerial;
		private ColumnHeader				columnheaderProgressPercentage;
		private AdvancedProgressBar			progressbarOverallProgress;
		private AdvancedLabel				labelOverallProgress;
		private ColumnHeader				columnheaderProgressStep;

		private ListView					listviewDeviceResults;
		private ColumnHeader				columnheaderResultsStatus;
		private ColumnHeader				columnheaderResultsTag;
		private ColumnHeader				columnheaderResultsSerial;
		private ColumnHeader				columnheaderResultsDetails;
		private AdvancedPictureBox			pictureboxCompletedSuccessfully;
		private AdvancedPanel				panelFirmwareFile;
		private AdvancedPanel				panelCompletedSuccessfully;
		private AdvancedPanel				panelCompletedFailed;
		private PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip advancedTooltip;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Construction

		static FWUpdateDialog()
		{
		}

		/// <summary>
		/// The resourceManager is used only for the three small list icons, and only on the first
		/// construction, because the image list is static. All texts come from
		/// MainForm.ResourceStrings.
		/// </summary>
		public FWUpdateDialog( System.Resources.ResourceManager resourceManager, IEnumerable<ILorvonorDevice> devicesToUpdate )
		{
			// Set before InitializeComponent so the controls it creates, which set no font of
			// their own, inherit it as the ambient font.
			Font = SystemInformation.MenuFont;

			InitializeComponent();

			Text												= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Title");

			buttonSelectFirmwareFile.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ButtonSelectFirmwareFile.Text") + "...";
			buttonStart.Text									= "> " + MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ButtonStart.Text");
			buttonClose.Text									= MainForm.ResourceStrings.GetString("Application.ButtonClose.Text");
			buttonCancel.Text									= MainForm.ResourceStrings.GetString("Application.ButtonCancel.Text");

			dialogOpenFirmwareFile.Title						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.OpenFileDialog.Title");
			// Produces a single filter entry of the form "label (*.*)|*.*", so any file can be
			// chosen.
			dialogOpenFirmwareFile.Filter						= String.Format("{0} (*.*)|*.*", MainForm.ResourceStrings.GetString("Application.FileFilters.AllFiles"));

			columnStatusIcon.Text								= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnStatusIcon.Title");
			columnTag.Text										= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnDeviceTag.Title");
			columnSerial.Text									= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnDeviceSerial.Title");
			columnFileVersion.Text								= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ListFileDeviceStatus.ColumnFileVersion.Title");
			columnDescription.Text								= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ListFileDeviceStatus.ColumnFileDescription.Title");

			columnheaderProgressIcon.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnStatusIcon.Title");
			columnheaderProgressTag.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnDeviceTag.Title");
			columnheaderProgressSerial.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnDeviceSerial.Title");
			columnheaderProgressPercentage.Text					= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ListProgress.ColumnPercentage.Title");
			columnheaderProgressStep.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ListProgress.ColumnStep.Title");

			columnheaderResultsStatus.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnStatusIcon.Title");
			columnheaderResultsTag.Text							= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnDeviceTag.Title");
			columnheaderResultsSerial.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Lists.ColumnDeviceSerial.Title");
			columnheaderResultsDetails.Text						= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ListResults.ColumnDetails.Title");

			labelUpdateStep.Font								= new Font(Font, Font.Style | FontStyle.Bold);

			// The first manifest resource whose name ends in ".Resources.Compile.apng" is used. If
			// none matches, the field stays null and the scan runs again on the next construction.
			if ( _updateAnimation == null ) {
				foreach ( var resourceName in System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames() ) {
					if ( resourceName.EndsWith(".Resources.Compile.apng") ) {
						using ( var imageStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName) ) {
							_updateAnimation									= new APNG(imageStream);
							imageStream.Close();
						}
						break;
					}
				}
			}
			pictureboxDownloadAnimation.Image									= _updateAnimation;

			// The add order below defines the image indices 0, 1 and 2 used throughout the dialog,
			// so it must not change.
			if ( _imageList == null ) {
				_imageList														= new ImageList();
				_imageList.ColorDepth											= ColorDepth.Depth32Bit;
				_imageList.ImageSize											= new System.Drawing.Size(16, 16);

				_imageList.Images.Add(resourceManager.GetObject("TickSmall")	as System.Drawing.Bitmap);
				_imageList.Images.Add(resourceManager.GetObject("CrossSmall")	as System.Drawing.Bitmap);
				_imageList.Images.Add(resourceManager.GetObject("ActiveSmall")	as System.Drawing.Bitmap);
			}
			listviewDevicesFileStatus.SmallImageList							= _imageList;
			listviewDeviceProgress.SmallImageList								= _imageList;
			listviewDeviceResults.SmallImageList								= _imageList;

			this.devicesToUpdate												= devicesToUpdate;

			(panelFirmwareFile.LayoutEngine as PFCoDIA.Components.GUI.NativeControls.Classes.AdvancedLayoutEngine).BeforeSettingBounds += new EventHandler<PFCoDIA.Components.GUI.NativeControls.Classes.AdvancedLayoutEngine.BeforeSettingBoundsEventArgs>(FWUpdateDialog_BeforeSettingBounds);
		}

		#endregion

		#region Operations

		/// <summary>
		/// Declared with new, so this hides Form.ShowDialog. A call made through a Form-typed
		/// reference runs the base method and skips the page reset and row filling.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}

		public new DialogResult ShowDialog( IWin32Window owner )
		{
			// Page 1 clears the file-status list and the devices dictionary, so each showing
			// starts with one unmarked row per device.
			SwitchToPage(1);

			foreach ( var device in devicesToUpdate )
				listviewDevicesFileStatus.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { "", device.Data.Tag, device.Data.SerialNo, "", "" }));

			return base.ShowDialog(owner);
		}

		/// <summary>
		/// Vertically centres the file-name label inside its panel when the label is shorter than
		/// the area. For example, a height of 15 in an area 24 high gives Y = (24 - 15) / 2 = 4,
		/// using integer division.
		/// </summary>
		void FWUpdateDialog_BeforeSettingBounds( object sender, PFCoDIA.Components.GUI.NativeControls.Classes.AdvancedLayoutEngine.BeforeSettingBoundsEventArgs e )
		{
			if ( e.Control == labelFirmwareFileValue ) {
				if ( e.Bounds.Height < e.DisplayRect.Height ) {
					var newBounds								= e.Bounds;
					newBounds.Y									= (e.DisplayRect.Height - e.Bounds.Height) / 2;
					e.Bounds									= newBounds;
				}
			}
		}

		/// <summary>
		/// Hides every page and action button first, then shows only what pageNo asks for. Any
		/// number other than 1 to 3 leaves all of them hidden. Layout is suspended so these changes
		/// are applied in one pass.
		/// </summary>
		void SwitchToPage(int pageNo)
		{
			SuspendLayout();

			panelStartPage.Visible				= false;
			panelProgressPage.Visible			= false;
			panelFinalPage.Visible				= false;

			buttonStart.Visible					= false;
			buttonCancel.Visible				= false;
			buttonClose.Visible					= false;
			// Close is also the form's CancelButton. Leaving it hidden and disabled on page 2
			// stops the dialog from being closed through it while updates run.
			buttonClose.Enabled					= false;

			switch ( pageNo ) {
				case 1:
					labelUpdateStep.Text			= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.WizardPageSelectFile.HeaderText");

					pictureboxDownloadAnimation.Enabled		= false;
					// Disabled and rewound to its first frame, the animation shows as a still
					// image.
					pictureboxDownloadAnimation.Reset(APNGPictureBox.APNGFrame.First);

					labelFirmwareFileValue.Text				= "";
					listviewDevicesFileStatus.Items.Clear();

					panelStartPage.Visible					= true;

					buttonStart.Visible						= true;
					buttonStart.Enabled						= false;
					buttonClose.Visible						= true;
					buttonClose.Enabled						= true;

					devices.Clear();
					break;

				case 2:
					labelUpdateStep.Text					= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.WizardPageUpdate.HeaderText");

					// Rewinding and then enabling the control starts the animation from the
					// beginning.
					pictureboxDownloadAnimation.Reset();	//	Start animation
					pictureboxDownloadAnimation.Enabled	= true;

					progressbarOverallProgress.Reset();
					labelOverallProgress.Text				= "";
					listviewDeviceProgress.Items.Clear();

					panelProgressPage.Visible				= true;

					buttonCancel.Visible					= true;
					break;

				case 3:
					labelUpdateStep.Text					= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.WizardPageResult.HeaderText");

					pictureboxDownloadAnimation.FadeOut();

					// The summary controls stay hidden until FillResultPage sets their texts.
					labelCompletedSuccessfully.Visible		= false;
					pictureboxCompletedSuccessfully.Enabled = false;
					panelCompletedFailed.Visible			= false;
					listviewDeviceResults.Items.Clear();

					panelFinalPage.Visible					= true;

					buttonClose.Visible						= true;
					buttonClose.Enabled						= true;
					break;
			}

			ResumeLayout(true);
		}

		/// <summary>
		/// Each accepted file selection restarts validation from scratch under a new actionId. If
		/// the file dialog is cancelled, the previous selection and its results are kept.
		/// </summary>
		void buttonSelectFirmwareFile_Click( object sender, EventArgs e )
		{
			if ( dialogOpenFirmwareFile.ShowDialog(this) == DialogResult.OK ) {
				labelFirmwareFileValue.Text = dialogOpenFirmwareFile.FileName;

				var atLeastOneFileIsValid = false;
				devices.Clear();
				listviewDevicesFileStatus.Items.Clear();
				actionId = Guid.NewGuid().ToString();

				foreach ( var device in devicesToUpdate ) {
					var info = device.ValidateFirmwareFile(actionId, dialogOpenFirmwareFile.FileName);
					// A null info and an invalid info are treated the same: a cross icon (index 1)
					// and the validation error, or an empty text when there is no info.
					if ( info == null || !info.IsValid ) {
						listviewDevicesFileStatus.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { "", device.Data.Tag, device.Data.SerialNo, "", info != null ? info.ValidationError : "" }, 1));
					}
					else {
						// Valid devices get the tick icon (index 0) and their version and
						// description, and only these are added to devices.
						listviewDevicesFileStatus.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { "", device.Data.Tag, device.Data.SerialNo, info.Version, info.Description }, 0));

						devices.Add(device, info);

						atLeastOneFileIsValid							= true;
					}
				}

				// Start is enabled only when at least one device accepted the file.
				buttonStart.Enabled										= atLeastOneFileIsValid;
			}
		}

		void buttonStart_Click( object sender, EventArgs e )
		{
			// The warning text receives a line break as its {0} argument. Cancel is the default
			// button, so pressing Enter does not confirm.
			var userConfirmed				= MessageBox.Show(this, String.Format(MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.SafetyRequest.Text"), Environment.NewLine), MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			if ( userConfirmed != DialogResult.OK )
				return;

			//	Show tab page
			SwitchToPage(2);

			//
			//	Construct progress devices
			//
			//	ATTENTION: add this to the list BEFORE calling ILorvonorDevice.UpdateFirmware!
			//	Else a quick entry of the "CompletedCallback" can raise an exception because the device is not
			//	yet part of the list.
			for ( int i = 0; i < devices.Count; i++ ) {
				// At this point the value is still the file info stored by validation. It is read
				// into info before the entry is overwritten below.
				var device						= devices.GetKeyAt(i) as ILorvonorDevice;
				var info						= devices.GetValueAt(i) as ILorvonorFirmwareFileInfo; 

				var progressItem				= new System.Windows.Forms.ListViewItem(new string[] { "", device.Data.Tag, device.Data.SerialNo, "", "" });
				listviewDeviceProgress.Items.Add(progressItem);

				devices.SetValueAt(i, new ProgressInfo(progressItem));

				bool started					= device.UpdateFirmware(actionId, labelFirmwareFileValue.Text, info, ILorvonorDevice_ProgressNotification, ILorvonorDevice_CompletedCallback);

				// A device that did not start is stored as a ResultInfo with its defaults, which
				// count as a failure with the default description.
				if ( !started )
					devices.SetValueAt(i, new ResultInfo(progressItem));
			}

			// Passing null refreshes every row. If no device started, no update is open, and the
			// dialog goes straight to the result page.
			UpdateProgressPage(null);
		}

		void buttonCancel_Click( object sender, EventArgs e )
		{
			// Disabled at once, so the cancel request is sent only one time.
			buttonCancel.Enabled													= false;
			for ( int i = 0; i < devices.Count; i++ ) {
				// Only devices still in the ProgressInfo state are asked to cancel. Finished
				// devices and those that never started are skipped.
				if ( devices.GetValueAt(i) is ProgressInfo ) {
					var device														= (devices.GetKeyAt(i) as ILorvonorDevice);
					device.CancelFirmwareUpdate();
				}
			}
		}

		/// <summary>
		/// Ignored unless the device's entry is a ProgressInfo, so late notifications that arrive
		/// after completion do not change anything.
		/// </summary>
		public void ILorvonorDevice_ProgressNotification( ILorvonorDevice sender, string step, double percentage )
		{
			var progressInfo		= devices[sender] as ProgressInfo;
			if ( progressInfo != null ) {
				// Clamped to the range 0 to 100: a value of 120 becomes 100, and -5 becomes 0.
				progressInfo.Percentage	= Math.Max(Math.Min(percentage, 100), 0);
				progressInfo.Step		= step;

				UpdateProgressPage(sender);
			}
		}

		/// <summary>
		/// The ResultInfo reuses the device's existing progress row. A second completion for the
		/// same device finds a ResultInfo and is ignored.
		/// </summary>
		public void ILorvonorDevice_CompletedCallback( ILorvonorDevice sender, bool success, string description )
		{
			var progressInfo		= devices[sender] as ProgressInfo;
			if ( progressInfo != null ) {
				var resultInfo		= new ResultInfo(progressInfo.ListViewItem);
				resultInfo.Success	= success;
				resultInfo.Description	= description;
				devices[sender]		= resultInfo;

				UpdateProgressPage(sender);
			}
		}

		/// <summary>
		/// Overall progress is the mean across all devices, and a finished device counts as 100.
		/// For example, with three devices at 40, at 70 and finished, the result is (40 + 70 + 100)
		/// / 3 = 70. Only the changed device's row is redrawn, or every row when changedDevice is
		/// null.
		/// </summary>
		private void UpdateProgressPage(ILorvonorDevice changedDevice)
		{
			double totalProgress		= 0;
			int openUpdates				= 0;
			for ( int i = 0; i < devices.Count; i++ ) {
				var item				= devices.GetValueAt(i);

				if ( item is ProgressInfo ) {
					var progressInfo				= item as ProgressInfo;
					++openUpdates;
					totalProgress					+= progressInfo.Percentage;

					if ( changedDevice == null || devices.GetKeyAt(i) == changedDevice ) {
						progressInfo.ListViewItem.ImageIndex				= 2;
						// The "0%" format multiplies by 100 and rounds, so a percentage of 42.3
						// becomes 0.423 and is shown as "42%".
						progressInfo.ListViewItem.SubItems[3].Text			= String.Format("{0:0%}", progressInfo.Percentage / 100.0);
						progressInfo.ListViewItem.SubItems[4].Text			= progressInfo.Step;
					}
				}
				else if ( !(item is ResultInfo) ) {
					++openUpdates;
				}
				else {
					totalProgress					+= 100.0;

					if ( changedDevice == null || devices.GetKeyAt(i) == changedDevice ) {
						var resultInfo					= item as ResultInfo;
						resultInfo.ListViewItem.ImageIndex					= resultInfo.Success ? 0 : 1;
						// A finished device always shows "100%", whether it succeeded or failed.
						resultInfo.ListViewItem.SubItems[3].Text			= String.Format("{0:0%}", 1);
						resultInfo.ListViewItem.SubItems[4].Text			= resultInfo.Description;
					}
				}
			}

			// Floored, so an average of 69.9 shows as 69 on the bar.
			progressbarOverallProgress.Value			= (int)Math.Floor(totalProgress / devices.Count);
			labelOverallProgress.Text					= String.Format(MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.LabelOverallProgress.Text"), openUpdates, devices.Count);

			// SwitchToPage clears the result list and hides the summary before FillResultPage
			// fills them. Reversing these two calls would wipe the results.
			if ( openUpdates == 0 ) {
				SwitchToPage(3);
				FillResultPage();
			}
		}

		/// <summary>
		/// Reached only when no update is open, which means every value is a ResultInfo. Only
		/// failed devices get a row. For example, with 5 devices and 2 failures, the texts receive
		/// (3, 5) and (2, 5).
		/// </summary>
		private void FillResultPage()
		{
			for ( int i = 0; i < devices.Count; i++ ) {
				var resultInfo						= devices.GetValueAt(i) as ResultInfo;
				if ( !resultInfo.Success ) {
					var device						= devices.GetKeyAt(i) as ILorvonorDevice;
					listviewDeviceResults.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { "", device.Data.Tag, device.Data.SerialNo, resultInfo.Description }, 1));
				}
			}

			labelCompletedSuccessfully.Text				= String.Format(MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.LabelCompletedSuccessfully.Text"), devices.Count - listviewDeviceResults.Items.Count, devices.Count);
			labelCompletedSuccessfully.Visible			= true;
			// The success picture is enabled only when at least one device succeeded.
			pictureboxCompletedSuccessfully.Enabled		= ((devices.Count - listviewDeviceResults.Items.Count) > 0);

			if ( listviewDeviceResults.Items.Count > 0 ) {
				labelCompletedFailed.Text				= String.Format(MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.LabelCompletedFailed.Text"), listviewDeviceResults.Items.Count, devices.Count);
				panelCompletedFailed.Visible			= true;
			}
		}

		/// <summary>
		/// Live state of one running update. Step shows the default text until the first
		/// notification, and ListViewItem is the row on the progress page that this state updates.
		/// </summary>
		private class ProgressInfo
		{
			public string						Step			= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ProgressInfo.DefaultStepText");
			public double						Percentage;
			public System.Windows.Forms.ListViewItem	ListViewItem;

			public ProgressInfo(System.Windows.Forms.ListViewItem listViewItem)
			{
				ListViewItem					= listViewItem;
			}
		}

		/// <summary>
		/// Outcome of one device. Success defaults to false, so an entry created for a device that
		/// did not start reads as failed with the default description.
		/// </summary>
		private class ResultInfo
		{
			public bool							Success;
			public string						Description		= MainForm.ResourceStrings.GetString("DialogFirmwareUpdate.ResultInfo.DefaultDescriptionText");
			public System.Windows.Forms.ListViewItem	ListViewItem;

			public ResultInfo(System.Windows.Forms.ListViewItem listViewItem)
			{
				ListViewItem					= listViewItem;
			}
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container holds the tooltip created with it, so disposing the
			// container releases the tooltip too.
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FWUpdateDialog));
			this.progressbarOverallProgress = new PFCoDIA.Components.GUI.NativeControls.AdvancedProgressBar();
			this.seperatorActionArea = new PFCoDIA.Components.GUI.NativeControls.Seperator();
			this.buttonStart = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
			this.buttonClose = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
			this.buttonCancel = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
			this.labelOverallProgress = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.pictureboxCompletedFailed = new PFCoDIA.Components.GUI.NativeControls.AdvancedPictureBox();
			this.labelCompletedSuccessfully = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.labelCompletedFailed = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.seperatorDialogBar = new PFCoDIA.Components.GUI.NativeControls.Seperator();
			this.labelUpdateStep = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.pictureboxDownloadAnimation = new PFCoDIA.Components.GUI.NativeControls.APNGPictureBox();
			this.panelProgressPage = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.listviewDeviceProgress = new System.Windows.Forms.ListView();
			this.columnheaderProgressIcon = new System.Windows.Forms.ColumnHeader();
			this.columnheaderProgressTag = new System.Windows.Forms.ColumnHeader();
			this.columnheaderProgressSerial = new System.Windows.Forms.ColumnHeader();
			this.columnheaderProgressPercentage = new System.Windows.Forms.ColumnHeader();
			this.columnheaderProgressStep = new System.Windows.Forms.ColumnHeader();
			this.panelStartPage = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.listviewDevicesFileStatus = new System.Windows.Forms.ListView();
			this.columnStatusIcon = new System.Windows.Forms.ColumnHeader();
			this.columnTag = new System.Windows.Forms.ColumnHeader();
			this.columnSerial = new System.Windows.Forms.ColumnHeader();
			this.columnFileVersion = new System.Windows.Forms.ColumnHeader();
			this.columnDescription = new System.Windows.Forms.ColumnHeader();
			this.panelFirmwareFile = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.buttonSelectFirmwareFile = new PFCoDIA.Components.GUI.NativeControls.AdvancedButton();
			this.labelFirmwareFileValue = new PFCoDIA.Components.GUI.NativeControls.AdvancedLabel();
			this.panelFinalPage = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.panelCompletedFailed = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.listviewDeviceResults = new System.Windows.Forms.ListView();
			this.columnheaderResultsStatus = new System.Windows.Forms.ColumnHeader();
			this.columnheaderResultsTag = new System.Windows.Forms.ColumnHeader();
			this.columnheaderResultsSerial = new System.Windows.Forms.ColumnHeader();
			this.columnheaderResultsDetails = new System.Windows.Forms.ColumnHeader();
			this.panelCompletedSuccessfully = new PFCoDIA.Components.GUI.NativeControls.AdvancedPanel();
			this.pictureboxCompletedSuccessfully = new PFCoDIA.Components.GUI.NativeControls.AdvancedPictureBox();
			this.dialogOpenFirmwareFile = new System.Windows.Forms.OpenFileDialog();
			this.advancedTooltip = new PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip.AdvancedTooltip(this.components);
			this.seperatorActionArea.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxCompletedFailed)).BeginInit();
			this.seperatorDialogBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxDownloadAnimation)).BeginInit();
			this.panelProgressPage.SuspendLayout();
			this.panelStartPage.SuspendLayout();
			this.panelFirmwareFile.SuspendLayout();
			this.panelFinalPage.SuspendLayout();
			this.panelCompletedFailed.SuspendLayout();
			this.panelCompletedSuccessfully.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxCompletedSuccessfully)).BeginInit();
			this.SuspendLayout();
			// 
			// progressbarOverallProgress
			// 
			this.progressbarOverallProgress.Dock = System.Windows.Forms.DockStyle.Top;
			this.progressbarOverallProgress.Location = new System.Drawing.Point(8, 8);
			this.progressbarOverallProgress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.progressbarOverallProgress.Name = "progressbarOverallProgress";
			this.progressbarOverallProgress.Size = new System.Drawing.Size(602, 20);
			this.progressbarOverallProgress.TabIndex = 0;
			// 
			// seperatorActionArea
			// 
			this.seperatorActionArea.AutoSize = true;
			this.seperatorActionArea.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.seperatorActionArea.Controls.Add(this.buttonStart);
			this.seperatorActionArea.Controls.Add(this.buttonClose);
			this.seperatorActionArea.Controls.Add(this.buttonCancel);
			this.seperatorActionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.seperatorActionArea.Location = new System.Drawing.Point(0, 302);
			this.seperatorActionArea.Name = "seperatorActionArea";
			this.seperatorActionArea.Padding = new System.Windows.Forms.Padding(8);
			this.seperatorActionArea.Size = new System.Drawing.Size(618, 39);
			this.seperatorActionArea.TabIndex = 4;
			// 
			// buttonStart
			// 
			this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonStart.Location = new System.Drawing.Point(450, 8);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(75, 23);
			this.buttonStart.TabIndex = 0;
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(533, 8);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 2;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(533, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelOverallProgress
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelOverallProgress, true);
			this.labelOverallProgress.AutoSize = true;
			this.labelOverallProgress.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelOverallProgress.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelOverallProgress.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelOverallProgress.ForceSingleLine = true;
			this.labelOverallProgress.Location = new System.Drawing.Point(8, 36);
			this.labelOverallProgress.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.labelOverallProgress.Name = "labelOverallProgress";
			this.labelOverallProgress.Size = new System.Drawing.Size(602, 3);
			this.labelOverallProgress.TabIndex = 1;
			// 
			// pictureboxCompletedFailed
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.pictureboxCompletedFailed, true);
			this.pictureboxCompletedFailed.Image = ((System.Drawing.Image)(resources.GetObject("pictureboxCompletedFailed.Image")));
			this.pictureboxCompletedFailed.Location = new System.Drawing.Point(0, 0);
			this.pictureboxCompletedFailed.Name = "pictureboxCompletedFailed";
			this.pictureboxCompletedFailed.Size = new System.Drawing.Size(24, 24);
			this.pictureboxCompletedFailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureboxCompletedFailed.TabIndex = 2;
			this.pictureboxCompletedFailed.TabStop = false;
			// 
			// labelCompletedSuccessfully
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelCompletedSuccessfully, true);
			this.labelCompletedSuccessfully.AutoSize = true;
			this.labelCompletedSuccessfully.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelCompletedSuccessfully.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelCompletedSuccessfully.Location = new System.Drawing.Point(32, 8);
			this.labelCompletedSuccessfully.Margin = new System.Windows.Forms.Padding(32, 8, 0, 0);
			this.labelCompletedSuccessfully.Name = "labelCompletedSuccessfully";
			this.labelCompletedSuccessfully.Size = new System.Drawing.Size(570, 3);
			this.labelCompletedSuccessfully.TabIndex = 0;
			// 
			// labelCompletedFailed
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelCompletedFailed, true);
			this.labelCompletedFailed.AutoSize = true;
			this.labelCompletedFailed.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelCompletedFailed.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelCompletedFailed.Location = new System.Drawing.Point(32, 8);
			this.labelCompletedFailed.Margin = new System.Windows.Forms.Padding(32, 8, 0, 8);
			this.labelCompletedFailed.Name = "labelCompletedFailed";
			this.labelCompletedFailed.Size = new System.Drawing.Size(570, 3);
			this.labelCompletedFailed.TabIndex = 0;
			// 
			// seperatorDialogBar
			// 
			this.seperatorDialogBar.AutoSize = true;
			this.seperatorDialogBar.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.seperatorDialogBar.BackColor = System.Drawing.SystemColors.Window;
			this.seperatorDialogBar.Controls.Add(this.labelUpdateStep);
			this.seperatorDialogBar.Controls.Add(this.pictureboxDownloadAnimation);
			this.seperatorDialogBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.seperatorDialogBar.Location = new System.Drawing.Point(0, 0);
			this.seperatorDialogBar.Name = "seperatorDialogBar";
			this.seperatorDialogBar.Padding = new System.Windows.Forms.Padding(16);
			this.seperatorDialogBar.SeperatorAlign = System.Windows.Forms.AnchorStyles.Bottom;
			this.seperatorDialogBar.Size = new System.Drawing.Size(618, 48);
			this.seperatorDialogBar.TabIndex = 0;
			// 
			// labelUpdateStep
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelUpdateStep, true);
			this.labelUpdateStep.AutoSize = true;
			this.labelUpdateStep.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelUpdateStep.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelUpdateStep.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelUpdateStep.ForceSingleLine = true;
			this.labelUpdateStep.Location = new System.Drawing.Point(16, 16);
			this.labelUpdateStep.Margin = new System.Windows.Forms.Padding(0, 0, 32, 0);
			this.labelUpdateStep.Name = "labelUpdateStep";
			this.labelUpdateStep.Size = new System.Drawing.Size(554, 3);
			this.labelUpdateStep.TabIndex = 1;
			// 
			// pictureboxDownloadAnimation
			// 
			this.pictureboxDownloadAnimation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureboxDownloadAnimation.Enabled = false;
			this.pictureboxDownloadAnimation.GrayscalePictureWhenDisabled = false;
			this.pictureboxDownloadAnimation.Location = new System.Drawing.Point(586, 16);
			this.pictureboxDownloadAnimation.Name = "pictureboxDownloadAnimation";
			this.pictureboxDownloadAnimation.Size = new System.Drawing.Size(16, 16);
			this.pictureboxDownloadAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			// 
			// panelProgressPage
			// 
			this.panelProgressPage.Controls.Add(this.listviewDeviceProgress);
			this.panelProgressPage.Controls.Add(this.labelOverallProgress);
			this.panelProgressPage.Controls.Add(this.progressbarOverallProgress);
			this.panelProgressPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelProgressPage.Location = new System.Drawing.Point(0, 48);
			this.panelProgressPage.Name = "panelProgressPage";
			this.panelProgressPage.Padding = new System.Windows.Forms.Padding(8);
			this.panelProgressPage.Size = new System.Drawing.Size(618, 254);
			this.panelProgressPage.TabIndex = 2;
			// 
			// listviewDeviceProgress
			// 
			this.listviewDeviceProgress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnheaderProgressIcon,
            this.columnheaderProgressTag,
            this.columnheaderProgressSerial,
            this.columnheaderProgressPercentage,
            this.columnheaderProgressStep});
			this.listviewDeviceProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listviewDeviceProgress.FullRowSelect = true;
			this.listviewDeviceProgress.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listviewDeviceProgress.Location = new System.Drawing.Point(8, 55);
			this.listviewDeviceProgress.Margin = new System.Windows.Forms.Padding(0);
			this.listviewDeviceProgress.Name = "listviewDeviceProgress";
			this.listviewDeviceProgress.Size = new System.Drawing.Size(602, 191);
			this.listviewDeviceProgress.TabIndex = 2;
			this.listviewDeviceProgress.UseCompatibleStateImageBehavior = false;
			this.listviewDeviceProgress.View = System.Windows.Forms.View.Details;
			// 
			// columnheaderProgressIcon
			// 
			this.columnheaderProgressIcon.Text = "";
			this.columnheaderProgressIcon.Width = 24;
			// 
			// columnheaderProgressTag
			// 
			this.columnheaderProgressTag.Text = "";
			this.columnheaderProgressTag.Width = 140;
			// 
			// columnheaderProgressSerial
			// 
			this.columnheaderProgressSerial.Text = "";
			this.columnheaderProgressSerial.Width = 120;
			// 
			// columnheaderProgressPercentage
			// 
			this.columnheaderProgressPercentage.Text = "";
			// 
			// columnheaderProgressStep
			// 
			this.columnheaderProgressStep.Text = "";
			this.columnheaderProgressStep.Width = 234;
			// 
			// panelStartPage
			// 
			this.panelStartPage.Controls.Add(this.listviewDevicesFileStatus);
			this.panelStartPage.Controls.Add(this.panelFirmwareFile);
			this.panelStartPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelStartPage.Location = new System.Drawing.Point(0, 48);
			this.panelStartPage.Name = "panelStartPage";
			this.panelStartPage.Padding = new System.Windows.Forms.Padding(8);
			this.panelStartPage.Size = new System.Drawing.Size(618, 254);
			this.panelStartPage.TabIndex = 1;
			// 
			// listviewDevicesFileStatus
			// 
			this.listviewDevicesFileStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnStatusIcon,
            this.columnTag,
            this.columnSerial,
            this.columnFileVersion,
            this.columnDescription});
			this.listviewDevicesFileStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listviewDevicesFileStatus.FullRowSelect = true;
			this.listviewDevicesFileStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listviewDevicesFileStatus.Location = new System.Drawing.Point(8, 40);
			this.listviewDevicesFileStatus.Margin = new System.Windows.Forms.Padding(0);
			this.listviewDevicesFileStatus.Name = "listviewDevicesFileStatus";
			this.listviewDevicesFileStatus.Size = new System.Drawing.Size(602, 206);
			this.listviewDevicesFileStatus.TabIndex = 1;
			this.listviewDevicesFileStatus.UseCompatibleStateImageBehavior = false;
			this.listviewDevicesFileStatus.View = System.Windows.Forms.View.Details;
			// 
			// columnStatusIcon
			// 
			this.columnStatusIcon.Text = "";
			this.columnStatusIcon.Width = 24;
			// 
			// columnTag
			// 
			this.columnTag.Text = "";
			this.columnTag.Width = 140;
			// 
			// columnSerial
			// 
			this.columnSerial.Text = "";
			this.columnSerial.Width = 120;
			// 
			// columnFileVersion
			// 
			this.columnFileVersion.Text = "";
			this.columnFileVersion.Width = 80;
			// 
			// columnDescription
			// 
			this.columnDescription.Text = "";
			this.columnDescription.Width = 210;
			// 
			// panelFirmwareFile
			// 
			this.panelFirmwareFile.AutoSize = true;
			this.panelFirmwareFile.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelFirmwareFile.Controls.Add(this.buttonSelectFirmwareFile);
			this.panelFirmwareFile.Controls.Add(this.labelFirmwareFileValue);
			this.panelFirmwareFile.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFirmwareFile.Location = new System.Drawing.Point(8, 8);
			this.panelFirmwareFile.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.panelFirmwareFile.Name = "panelFirmwareFile";
			this.panelFirmwareFile.Size = new System.Drawing.Size(602, 24);
			this.panelFirmwareFile.TabIndex = 0;
			// 
			// buttonSelectFirmwareFile
			// 
			this.buttonSelectFirmwareFile.Location = new System.Drawing.Point(0, 0);
			this.buttonSelectFirmwareFile.Name = "buttonSelectFirmwareFile";
			this.buttonSelectFirmwareFile.Size = new System.Drawing.Size(156, 24);
			this.buttonSelectFirmwareFile.TabIndex = 0;
			this.buttonSelectFirmwareFile.Click += new System.EventHandler(this.buttonSelectFirmwareFile_Click);
			// 
			// labelFirmwareFileValue
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.labelFirmwareFileValue, true);
			this.labelFirmwareFileValue.AutoSize = true;
			this.labelFirmwareFileValue.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.labelFirmwareFileValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelFirmwareFileValue.Ellipsis = PFCoDIA.Components.GUI.NativeControls.AdvancedLabelEllipsis.End;
			this.labelFirmwareFileValue.ForceSingleLine = true;
			this.labelFirmwareFileValue.Location = new System.Drawing.Point(172, 0);
			this.labelFirmwareFileValue.Margin = new System.Windows.Forms.Padding(172, 0, 0, 0);
			this.labelFirmwareFileValue.Name = "labelFirmwareFileValue";
			this.labelFirmwareFileValue.Padding = new System.Windows.Forms.Padding(0);
			this.labelFirmwareFileValue.Size = new System.Drawing.Size(430, 0);
			this.labelFirmwareFileValue.TabIndex = 1;
			// 
			// panelFinalPage
			// 
			this.panelFinalPage.Controls.Add(this.panelCompletedFailed);
			this.panelFinalPage.Controls.Add(this.panelCompletedSuccessfully);
			this.panelFinalPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFinalPage.Location = new System.Drawing.Point(0, 48);
			this.panelFinalPage.Name = "panelFinalPage";
			this.panelFinalPage.Padding = new System.Windows.Forms.Padding(8);
			this.panelFinalPage.Size = new System.Drawing.Size(618, 254);
			this.panelFinalPage.TabIndex = 3;
			// 
			// panelCompletedFailed
			// 
			this.panelCompletedFailed.Controls.Add(this.listviewDeviceResults);
			this.panelCompletedFailed.Controls.Add(this.labelCompletedFailed);
			this.panelCompletedFailed.Controls.Add(this.pictureboxCompletedFailed);
			this.panelCompletedFailed.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCompletedFailed.Location = new System.Drawing.Point(8, 48);
			this.panelCompletedFailed.Name = "panelCompletedFailed";
			this.panelCompletedFailed.Size = new System.Drawing.Size(602, 198);
			this.panelCompletedFailed.TabIndex = 1;
			// 
			// listviewDeviceResults
			// 
			this.listviewDeviceResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnheaderResultsStatus,
            this.columnheaderResultsTag,
            this.columnheaderResultsSerial,
            this.columnheaderResultsDetails});
			this.listviewDeviceResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listviewDeviceResults.FullRowSelect = true;
			this.listviewDeviceResults.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listviewDeviceResults.Location = new System.Drawing.Point(32, 19);
			this.listviewDeviceResults.Margin = new System.Windows.Forms.Padding(32, 0, 0, 0);
			this.listviewDeviceResults.Name = "listviewDeviceResults";
			this.listviewDeviceResults.Size = new System.Drawing.Size(570, 179);
			this.listviewDeviceResults.TabIndex = 1;
			this.listviewDeviceResults.UseCompatibleStateImageBehavior = false;
			this.listviewDeviceResults.View = System.Windows.Forms.View.Details;
			// 
			// columnheaderResultsStatus
			// 
			this.columnheaderResultsStatus.Text = "";
			this.columnheaderResultsStatus.Width = 24;
			// 
			// columnheaderResultsTag
			// 
			this.columnheaderResultsTag.Text = "";
			this.columnheaderResultsTag.Width = 140;
			// 
			// columnheaderResultsSerial
			// 
			this.columnheaderResultsSerial.Text = "";
			this.columnheaderResultsSerial.Width = 120;
			// 
			// columnheaderResultsDetails
			// 
			this.columnheaderResultsDetails.Text = "";
			this.columnheaderResultsDetails.Width = 256;
			// 
			// panelCompletedSuccessfully
			// 
			this.panelCompletedSuccessfully.AutoSize = true;
			this.panelCompletedSuccessfully.AutoSizeDirection = PFCoDIA.Components.GUI.NativeControls.AutoSizeDirection.Vertical;
			this.panelCompletedSuccessfully.Controls.Add(this.pictureboxCompletedSuccessfully);
			this.panelCompletedSuccessfully.Controls.Add(this.labelCompletedSuccessfully);
			this.panelCompletedSuccessfully.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCompletedSuccessfully.Location = new System.Drawing.Point(8, 8);
			this.panelCompletedSuccessfully.Margin = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.panelCompletedSuccessfully.Name = "panelCompletedSuccessfully";
			this.panelCompletedSuccessfully.Size = new System.Drawing.Size(602, 24);
			this.panelCompletedSuccessfully.TabIndex = 0;
			// 
			// pictureboxCompletedSuccessfully
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.pictureboxCompletedSuccessfully, true);
			this.pictureboxCompletedSuccessfully.Enabled = false;
			this.pictureboxCompletedSuccessfully.Image = ((System.Drawing.Image)(resources.GetObject("pictureboxCompletedSuccessfully.Image")));
			this.pictureboxCompletedSuccessfully.Location = new System.Drawing.Point(0, 0);
			this.pictureboxCompletedSuccessfully.Name = "pictureboxCompletedSuccessfully";
			this.pictureboxCompletedSuccessfully.Size = new System.Drawing.Size(24, 24);
			this.pictureboxCompletedSuccessfully.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureboxCompletedSuccessfully.TabIndex = 5;
			this.pictureboxCompletedSuccessfully.TabStop = false;
			// 
			// advancedTooltip
			// 
			this.advancedTooltip.SetAdvancedTooltipClientDetected(this.advancedTooltip, true);
			this.advancedTooltip.VisibilityTime = ((uint)(5000u));
			// 
			// FWUpdateDialog
			// 
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(618, 341);
			this.ControlBox = false;
			this.Controls.Add(this.panelStartPage);
			this.Controls.Add(this.panelFinalPage);
			this.Controls.Add(this.panelProgressPage);
			this.Controls.Add(this.seperatorDialogBar);
			this.Controls.Add(this.seperatorActionArea);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWUpdateDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " ";
			this.seperatorActionArea.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureboxCompletedFailed)).EndInit();
			this.seperatorDialogBar.ResumeLayout(false);
			this.seperatorDialogBar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxDownloadAnimation)).EndInit();
			this.panelProgressPage.ResumeLayout(false);
			this.panelProgressPage.PerformLayout();
			this.panelStartPage.ResumeLayout(false);
			this.panelStartPage.PerformLayout();
			this.panelFirmwareFile.ResumeLayout(false);
			this.panelFirmwareFile.PerformLayout();
			this.panelFinalPage.ResumeLayout(false);
			this.panelFinalPage.PerformLayout();
			this.panelCompletedFailed.ResumeLayout(false);
			this.panelCompletedFailed.PerformLayout();
			this.panelCompletedSuccessfully.ResumeLayout(false);
			this.panelCompletedSuccessfully.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxCompletedSuccessfully)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();


		}
		#endregion

	}
}
