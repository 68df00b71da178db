/*
 * Nested helper types for the main form. Two menu actions work on the device grid: one keeps a
 * column's visibility and a check mark in step, and the other copies one column's display text
 * from the tagged rows to the clipboard. DeviceData links a device to its grid row, state and
 * timestamps. DeviceIdentity is a key that matches by MAC, then serial, then record reference, and
 * has a one-letter-prefixed string form. DiscoveryData counts outstanding discovery callbacks and
 * collects per-protocol results, and the remaining types group column definitions and combine
 * device actions as flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using LORVINOR.FT.Net;
using LorvonorCore;
using PFCoDIA.Components.GUI.NativeControls.Classes;
using PFCoDIA.Components.GUI.Xceed.Grid;
using Xceed.Grid;

namespace LORVONOR {
	/// <summary>
	/// Representation of the application's main form.
	/// </summary>
	public partial class MainForm : Form {
		#region Data

		#region nested types
		/// <summary>
		/// Keeps a checkable action and a grid column in two-way sync: a column visibility change
		/// sets Checked, and executing the action sets Visible from Checked.
		/// </summary>
		private class GridColumnVisibilityAction : UICheckableAction {
			private readonly Column column;

			protected GridColumnVisibilityAction(Column column, string name, IUICheckableActionItem[] assignedUiElements, bool initializeUiElements)
				: base(name, null, true, false, null, assignedUiElements, initializeUiElements)
			{
				this.column = column;
				this.column.VisibleChanged += column_VisibleChanged;
				// Calling the handler once here copies the column's current visibility into
				// Checked, so the check mark is right before any change event fires.
				column_VisibleChanged(this.column, EventArgs.Empty);
			}

			public static GridColumnVisibilityAction Create(
				Column column, string name, params ToolStripMenuItem[] assignedUiElements)
			{
				IUICheckableActionItem[] actionItems = null;
				// With null or no menu items, actionItems stays null and the action is built
				// without UI elements.
				if((assignedUiElements != null) && (assignedUiElements.Length > 0)) {
					actionItems = new IUICheckableActionItem[assignedUiElements.Length];
					for(int i = 0; i < assignedUiElements.Length; ++i) {
						actionItems[i] = new UIActionToolStripMenuItemItem(assignedUiElements[i]);
					}
				}
				return new GridColumnVisibilityAction(column, name, actionItems, true);
			}

			private void column_VisibleChanged(object sender, EventArgs e) {
				// The handler is only subscribed to this column, so any other sender means a
				// wiring error.
				Trace.Assert(sender == (object)(column));
				Checked = column.Visible;
			}

			protected override void OnExecute(ExecutionEventArgs e) {
				// The base runs first, so Visible takes whatever Checked holds after it.
				base.OnExecute(e);
				column.Visible = Checked;
			}
		}

		/// <summary>
		/// Copies the display text of one fixed column for every tagged row, one line per row.
		/// </summary>
		private class GridCellCopyAction : UIAction {
			private readonly Column column;
			private readonly ExtendedGridControl gridControl;

			protected GridCellCopyAction(
				ExtendedGridControl gridControl, Column column, string name, IUIActionItem[] assignedUiElements, bool initializeUiElements)
				: base(name, null, true, null, assignedUiElements, initializeUiElements)
			{
				this.gridControl = gridControl;
				this.column = column;
			}

			public static GridCellCopyAction Create(
				ExtendedGridControl gridControl, Column column, string name, params ToolStripMenuItem[] assignedUiElements)
			{
				IUIActionItem[] actionItems = null;
				if((assignedUiElements != null) && (assignedUiElements.Length > 0)) {
					actionItems = new IUIActionItem[assignedUiElements.Length];
					for(int i = 0; i < assignedUiElements.Length; ++i) {
						actionItems[i] = new UIActionToolStripMenuItemItem(assignedUiElements[i]);
					}
				}
				return new GridCellCopyAction(gridControl, column, name, actionItems, true);
			}

			protected override void OnExecute(ExecutionEventArgs e) {
				base.OnExecute(e);
				StringBuilder clipboardText = new StringBuilder();
				var taggedRowsEnum = gridControl.GetTaggedRowsEnumerator<DeviceData>(true);
				while(taggedRowsEnum.MoveNext()) {
					// Reads the cell through the row's AssignedRow at the column's index, so each
					// tagged DeviceData needs its AssignedRow set.
					clipboardText.Append(taggedRowsEnum.Current.AssignedRow.Cells[column.Index].GetDisplayText());
					clipboardText.Append(Environment.NewLine);
				}
				if(clipboardText.Length > 0) {
					// Drops the trailing separator: rows "A" and "B" build "A" + NewLine + "B" +
					// NewLine and end as "A" + NewLine + "B".
					clipboardText.Length -= Environment.NewLine.Length;
				}
				// Checked again because a single row with empty text trims to length 0. In that
				// case, as with no tagged rows, the clipboard is left unchanged.
				if(clipboardText.Length > 0) {
					Clipboard.SetText(clipboardText.ToString());
				}
			}
		}

		/// <summary>
		/// Per-device record that starts as NotConnected. DateTime.MinValue marks each timestamp as
		/// never set, and the identity starts empty.
		/// </summary>
		private class DeviceData {
			public DeviceData(ILorvonorDevice assignedDevice) {
				Trace.Assert(assignedDevice != null);
				AssignedDevice = assignedDevice;
				CachedDeviceState = LorvonorDeviceState.NotConnected;
				ConnectionEstablishedAt = DateTime.MinValue;
				ConnectionLostAt = DateTime.MinValue;
				LastDataChange = DateTime.MinValue;
				LastDataUpdate = DateTime.MinValue;
				Identity = new DeviceIdentity();
			}

			public string Protocol { get; set; }
			public string Subnet { get; set; }
			public ILorvonorDevice AssignedDevice { get; private set; }
			public LorvonorDeviceState CachedDeviceState { get; set; }
			public DateTime ConnectionEstablishedAt { get; set; }
			public DateTime ConnectionLostAt { get; set; }
			public DateTime LastDataChange { get; set; }
			public DateTime LastDataUpdate { get; set; }
			public DeviceIdentity Identity { get; set; }
			public MacOui MacVendor { get; set; }
			public DataRow AssignedRow { get; set; }
		}

		/// <summary>
		/// Equality key for devices. The MAC takes priority over the serial, and the serial over
		/// the DeviceData reference.
		/// </summary>
		private class DeviceIdentity {
			public DeviceIdentity() {
				MacAddress = MacAddress.EmptyMACAddress;
				Serial = null;
				DeviceData = null;
			}

			public MacAddress MacAddress { get; set; }
			public string Serial { get; set; }
			public DeviceData DeviceData { get; set; }

			/// <summary>
			/// False means the identity can only match through its DeviceData reference.
			/// </summary>
			public bool HasRealDeviceData {
				get { return (!MacAddress.IsEmpty || !String.IsNullOrEmpty(Serial)); }
			}

			/// <summary>
			/// Uses the same field priority as Equals, so equal identities produce equal hashes.
			/// </summary>
			public override int GetHashCode() {
				if(!MacAddress.IsEmpty) {
					return MacAddress.GetHashCode();
				} else if(!String.IsNullOrEmpty(Serial)) {
					return Serial.GetHashCode();
				} else if(DeviceData != null) {
					return DeviceData.GetHashCode();
				} else {
					return 0;
				}
			}

			public override bool Equals(object obj) {
				DeviceIdentity other = obj as DeviceIdentity;
				if(other == null) {
					return false;
				}
				// If either side has a MAC, only the MACs decide, so a MAC-only identity never
				// equals a serial-only one. Two fully empty identities compare unequal, and an
				// empty identity is not even equal to itself.
				if(!other.MacAddress.IsEmpty || !MacAddress.IsEmpty) {
					return (other.MacAddress == MacAddress);
				} else if(!String.IsNullOrEmpty(other.Serial) || !String.IsNullOrEmpty(Serial)) {
					return (other.Serial == Serial);
				} else if((other.DeviceData != null) || (DeviceData != null)) {
					return Object.ReferenceEquals(other.DeviceData, DeviceData);
				} else {
					return false;
				}
			}

			/// <summary>
			/// Reads 'M' followed by MAC text, or 'S' followed by Base64 of the UTF-8 serial. It
			/// returns null for null or empty input, an unknown prefix or an unparsable MAC, while
			/// bad Base64 after 'S' throws FormatException.
			/// </summary>
			public static DeviceIdentity Deserialize(string serializedValue) {
				if(!String.IsNullOrEmpty(serializedValue)) {
					if(serializedValue[0] == 'M') {
						MacAddress macAddress;
						if(MacAddress.TryParse(serializedValue.Substring(1), out macAddress)) {
							return new DeviceIdentity() {
								MacAddress = macAddress
							};
						}
					} else if(serializedValue[0] == 'S') {
						byte[] tmp = Convert.FromBase64String(serializedValue.Substring(1));
						return new DeviceIdentity() {
							Serial = Encoding.UTF8.GetString(tmp)
						};
					}
				}
				return null;
			}

			public string Serialize() {
				// The MAC wins over the serial, so only one of them survives a round trip. An
				// identity holding only DeviceData yields null.
				if(!MacAddress.IsEmpty) {
					return "M" + MacAddress.ToString();
				} else if(!String.IsNullOrEmpty(Serial)) {
					return "S" + Convert.ToBase64String(Encoding.UTF8.GetBytes(Serial));
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Tracks one discovery round: it starts with the expected callback count, and each result
		/// lowers that count by one.
		/// </summary>
		private class DiscoveryData {
			public DiscoveryData(int pendingCallbacks) {
				PendingCallbacks = pendingCallbacks;
				Results = new Dictionary<ILorvonorProtocol, LorvonorDiscoverResult>();
			}

			public Dictionary<ILorvonorProtocol, LorvonorDiscoverResult> Results { get; private set; }
			public int PendingCallbacks { get; private set; }

			public void AddResult(ILorvonorProtocol lorvonorProtocol, LorvonorDiscoverResult result) {
				--PendingCallbacks;
				// The count drops before Add, so a duplicate protocol still decrements it even
				// though Add then throws ArgumentException.
				Results.Add(lorvonorProtocol, result);
			}
		}

		/// <summary>
		/// Pairs a grid column with its display title.
		/// </summary>
		private class ColumnDef {
			public ColumnDef(Column column, string title) {
				Column = column;
				Title = title;
			}

			public Column Column { get; set; }
			public string Title { get; set; }
		}

		/// <summary>
		/// An ordered group of column definitions built from the given array.
		/// </summary>
		private class ColumnGroup : List<ColumnDef> {
			public ColumnGroup(params ColumnDef[] columnDefs)
				: base(columnDefs)
			{
			}
		}

		/// <summary>
		/// An ordered list of column groups built from the given array.
		/// </summary>
		private class ColumnGroups : List<ColumnGroup> {
			public ColumnGroups(params ColumnGroup[] columnGroups)
				: base(columnGroups) {
			}
		}

		/// <summary>
		/// Each action has its own bit, so several combine with | and None (0) means no action.
		/// </summary>
		[Flags]
		private enum DeviceActions {
			None                 = 0x00000000,
			ViewDetails          = 0x00000001,
			EditConfig           = 0x00000002,
			FirmwareUpdate       = 0x00000004,
			Locate               = 0x00000008,
			OpenWebInterface     = 0x00000010,
			ReadLogs             = 0x00000020,
			Reset                = 0x00000040,
			Reboot               = 0x00000080,
			ClearInactive        = 0x00000100,
			Highlight            = 0x00000200,
			Unhighlight          = 0x00000400,
			CopyDeviceData       = 0x00000800,
			RefreshData          = 0x00001000,
			ExecuteCustomActions = 0x00002000,
			Authenticate         = 0x00004000
		}
		#endregion

		#endregion
	} // end class
} // end namespace
