/*
 * Discovers Moxa devices by broadcasting a Discover request from a background thread every ten
 * seconds, keeping a list of devices matched by MAC address. Each round's replies go to
 * ProcessDiscoverResult, which re-posts itself so that reconciliation and its events run on the
 * invokeRoot thread. Start must run before the options can restart the thread. ShutDown stops the
 * thread by signalling its cancel event and clearing commThread, which also makes late results be
 * ignored. A device's Tag marks whether it answered in the current round.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Threading;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LorvonorCore;
using IPAddress = LORVINOR.FT.Net.IPAddress;

namespace WeldaVio
{
	public class MoxaProtocol: ILorvonorProtocol
	{
		private ISynchronizeInvoke invokeRoot;
		private NetworkInterfaceManager networkIfManager;
		private MoxaClient moxaClient;
		private List<MoxaDevice> moxaDevices = new List<MoxaDevice>();
		private LorvonorProtocolOptions options;
		/// <summary>
		/// Lets ProcessDiscoverResult be queued to the invoke root through BeginInvoke.
		/// </summary>
		private delegate void ProcessDiscoverResultDelegate(IEnumerable<KeyValuePair<IPEndPoint, DiscoveryResponse>> discoveryResponses);

		public MoxaProtocol()
		{
		}

		#region ProtocolName

		public string ProtocolName { get { return "Moxa Discovery Protocol"; } }

		#endregion

		#region ProtocolNameShort

		public string ProtocolNameShort { get { return "Moxa"; } }

		#endregion

		#region Options

		public LorvonorProtocolOptions Options
		{
			get { return options; }
			set
			{
				if (value != options)
				{
					options = value;

					// Setting this flag stops scanning and drops every device with a DeviceLost
					// event. Clearing it restarts the thread, but only once Start has created the
					// client.
					if ((options & LorvonorProtocolOptions.OnlyDiscoverWhenNoDevicesFoundByOtherProtocols) != 0)
					{
						if (commThread != null)
						{
							//No need to detect devices if other protocols already do so
							ShutDown();
						}

						//Drop all devices found so far
						for (var i = moxaDevices.Count - 1; i >= 0; i--)
						{
							// Walks backwards so that RemoveAt does not shift entries still
							// waiting to be visited.
							var device = moxaDevices[i];
							moxaDevices.RemoveAt(i);
							OnDeviceLost(new LorvonorDeviceEventArgs(device));
						}
					}
					else
					if (commThread == null && moxaClient != null)
					{
						StartInternal();
					}

					// When unknown devices are to be ignored, devices whose state is anything
					// other than DataRead are dropped.
					if ((options & LorvonorProtocolOptions.IgnoreUnknownDevices) != 0)
					{
						for (var i = moxaDevices.Count - 1; i >= 0; i--)
						{
							var device = moxaDevices[i];
							if (device.State != LorvonorDeviceState.DataRead)
							{
								moxaDevices.RemoveAt(i);
								OnDeviceLost(new LorvonorDeviceEventArgs(device));
							}
						}
					}
				}
			}
		}

		#endregion

		#region Discover

		/// <summary>
		/// The callback runs synchronously on the caller's thread before true is returned.
		/// </summary>
		public bool Discover(IPAddress address, LorvonorDiscoverCompletedCallback discoverCompletedCallback)
		{
			//Discovery doesn't support discovery at a specific address
			discoverCompletedCallback(this, LorvonorDiscoverResult.NotSupported);
			return true;
		}

		#endregion

		#region Start

		public void Start(ILorvonorFrameApplication invokeRoot, NetworkInterfaceManager networkInterfaceManager)
		{
			this.invokeRoot = invokeRoot;
			moxaClient = new MoxaClient();
			networkIfManager = networkInterfaceManager;

			networkInterfaceManager.RegisterProtocolClient(moxaClient);

			if ((options & LorvonorProtocolOptions.OnlyDiscoverWhenNoDevicesFoundByOtherProtocols) == 0)
			{
				StartInternal();
			}
			else
			{
				// With scanning disabled no round will ever run, so ScanCompleted is raised at
				// once.
				OnScanCompleted(EventArgs.Empty);
			}
		}

		private void StartInternal()
		{
			Log.Info(this, "Starting communication thread");

			cancelCommThreadEvent = new ManualResetEvent(false);
			cancelCommThreadEvent.Reset();
			// A background thread does not keep the process alive. The event is passed as the
			// thread argument so each thread watches its own event, even after ShutDown clears the
			// field.
			commThread = new Thread(CommThreadFunction);
			commThread.IsBackground = true;
			commThread.Name = ToString();
			commThread.Start(cancelCommThreadEvent);
		}

		#endregion

		#region IsKnown

		public bool IsKnown(IPAddress address)
		{
			foreach (var moxaDevice in moxaDevices)
			{
				if (moxaDevice.Data_.EthernetInterface_.IpConfiguration_.AddressAct == address)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region GetDeviceList

		public IList<ILorvonorDevice> GetDeviceList()
		{
			// Returns a new list, so later additions and removals in moxaDevices don't affect the
			// caller's copy.
			var copy = new List<ILorvonorDevice>();
			foreach (ILorvonorDevice device in moxaDevices)
			{
				copy.Add(device);
			}
			return copy;
		}

		#endregion

		#region ShutDown

		public void ShutDown()
		{
			Log.Info(this, "Terminating communication thread");
			if (commThread != null)
			{
				// Only signals the thread, which exits after its current wait. ShutDownCompleted
				// is raised without waiting for that exit.
				cancelCommThreadEvent.Set();

				commThread = null;
				cancelCommThreadEvent = null;
			}
			OnShutDownCompleted(EventArgs.Empty);
		}

		#endregion

		private void CommThreadFunction(object param)
		{
			var cancelCommThreadEvent = param as ManualResetEvent;
			Log.Info(this, "Communication thread started");
			do
			{
				//Request devices
				var requestFrame = new MoxaFrame((byte)MoxaFunctionCode.Discover, null);

				requestFrame.Header.SequenceNumber = moxaClient.NextSequenceNumber;

				// Sent as a broadcast with no retries; several devices may answer, so the client
				// gathers multiple responses for this one request.
				var request = new MoxaClient.Request(IPAddress.BroadcastIPv4Address, requestFrame);
				request.MultipleResponsesExpected = true;
				request.Retries = 0;

				var asyncWaitHandle = moxaClient.Send(request);

				// Index 0 means the send finished. Index 1 means cancel, and the loop condition
				// then exits without processing anything.
				var index = WaitHandle.WaitAny(new WaitHandle[]
				{
					asyncWaitHandle,
					cancelCommThreadEvent,
				});

				if (index == 0)
				{
					var response = moxaClient.GetResponse(requestFrame.Header.SequenceNumber);
					if (!MoxaClient.Response.IsEmpty(response))
					{
						var discoveryResponses = new List<KeyValuePair<IPEndPoint, DiscoveryResponse>>();
						foreach (var responseFrame in response.Responses)
						{
							// Each reply is paired with the local endpoint it arrived on, which
							// later selects the network interface.
							discoveryResponses.Add(new KeyValuePair<IPEndPoint, DiscoveryResponse>(responseFrame.LocalEndPoint, new DiscoveryResponse(responseFrame.Frame)));
						}

						ProcessDiscoverResult(discoveryResponses);
					}
					else
					{
						// An empty round still runs reconciliation, so every listed device is
						// marked disconnected or removed.
						ProcessDiscoverResult(new KeyValuePair<IPEndPoint, DiscoveryResponse>[0]);
					}

					// Pauses between rounds; a cancel cuts the 10000 ms wait short.
					WaitHandle.WaitAny(new WaitHandle[] { cancelCommThreadEvent }, MoxaConsts.DiscoverIntervalMs, false);
				}
			} while (!cancelCommThreadEvent.WaitOne(0, false));

			Log.Info(this, "Communication thread terminated");
		}

		private void ProcessDiscoverResult(IEnumerable<KeyValuePair<IPEndPoint, DiscoveryResponse>> discoveryResponses)
		{
			if (invokeRoot.InvokeRequired)
			{
				// Re-enters this method on the invoke root's thread and returns at once, leaving
				// the list untouched here.
				invokeRoot.BeginInvoke(new ProcessDiscoverResultDelegate(ProcessDiscoverResult), new object[] { discoveryResponses });
			}
			else
			{
				// Results posted before a ShutDown arrive after commThread is cleared, and they
				// are discarded here.
				if (commThread == null)
				{
					return;
				}

				foreach (var device in moxaDevices)
				{
					// Clearing Tag marks every device as unseen for this round; devices that
					// answer get a new object below.
					device.Tag = null;
				}

				foreach (var discoveryResponseKvp in discoveryResponses)
				{
					var discoveryFrame = discoveryResponseKvp.Value;

					var discoveredNew = false;
					foreach (var moxaDevice in moxaDevices)
					{
						// Devices are matched by MAC rather than IP, so an address change updates
						// the existing entry. If a MAC repeats within one round, the later reply
						// matches the device just added and only raises DeviceDataUpdated.
						if (moxaDevice.Data_.EthernetInterface_.MacAddress.Equals(discoveryFrame.Header.MacAddress))
						{
							//Device already discovered
							var stateChanged = false;

							if (moxaDevice.State != LorvonorDeviceState.Connected && moxaDevice.State != LorvonorDeviceState.DataRead)
							{
								//Device connected
								stateChanged = true;
							}

							if (!moxaDevice.IPAddress.Equals(discoveryFrame.DeviceIPAddress))
							{
								moxaDevice.IPAddress = discoveryFrame.DeviceIPAddress;
								stateChanged = true;
							}

							if (stateChanged)
							{
								moxaDevice.State = LorvonorDeviceState.Connected;
								moxaDevice.OnDataChanged(EventArgs.Empty);
								moxaDevice.ReadDeviceData();
							}
							else
							{
								moxaDevice.OnDeviceDataUpdated(EventArgs.Empty);
							}

							moxaDevice.Tag = new object();
							discoveredNew = true;
							break;
						}
					}

					if (!discoveredNew)
					{
						var discoverOtherProtoIfNoneFound = true;
						// With this option set, replies only refresh known devices and no new ones
						// are added.
						if ((options & LorvonorProtocolOptions.OnlyDiscoverWhenNoDevicesFoundByOtherProtocols) != 0)
						{
							discoverOtherProtoIfNoneFound = false;
						}
						if (discoverOtherProtoIfNoneFound)
						{
							var moxaDevice = new MoxaDevice(discoveryFrame, moxaClient, invokeRoot);
							moxaDevice.State = LorvonorDeviceState.Connected;
							moxaDevice.Tag = new object();
							// The local address the reply arrived on picks the network interface.
							// If that address is missing or empty, the IP the device reported is
							// used instead.
							var endpointAddress = discoveryResponseKvp.Key.Address == null ? IPAddress.EmptyIPv4Address : new IPAddress(discoveryResponseKvp.Key.Address);
							if (endpointAddress.IsEmpty)
							{
								endpointAddress = moxaDevice.IPAddress;
							}
							var relatedInterface = networkIfManager.GetRelatedInterface(endpointAddress);
							moxaDevice.SubnetId = relatedInterface == null ? null : relatedInterface.Id;
							// A device with no matching interface is grouped under Local, with a
							// null SubnetId.
							moxaDevice.Subnet = relatedInterface == null ? "Local" : relatedInterface.GetTitle("Local");
							moxaDevices.Add(moxaDevice);
							OnDeviceFound(new LorvonorDeviceEventArgs(moxaDevice));
							moxaDevice.ReadDeviceData();
						}
					}
				}

				//Remove all unconnected devices
				for (var i = moxaDevices.Count - 1; i >= 0; i--)
				{
					var ethernetInterface = moxaDevices[i];
					// A null Tag means the device did not answer this round. It is removed when
					// unknown devices are ignored; otherwise it is marked Disconnected, and
					// DataChanged is raised only when the state actually changes.
					if (ethernetInterface.Tag == null)
					{
						if ((options & LorvonorProtocolOptions.IgnoreUnknownDevices) != 0)
						{
							moxaDevices.RemoveAt(i);
							OnDeviceLost(new LorvonorDeviceEventArgs(ethernetInterface));
						}
						else
						if (ethernetInterface.State != LorvonorDeviceState.Disconnected)
						{
							ethernetInterface.State = LorvonorDeviceState.Disconnected;
							ethernetInterface.OnDataChanged(EventArgs.Empty);
						}
					}
				}
				OnScanCompleted(EventArgs.Empty);
			}
		}

		#region DeviceFound

		public event LorvonorDeviceEventHandler DeviceFound;

		private void OnDeviceFound(LorvonorDeviceEventArgs e)
		{
			if (DeviceFound != null) { DeviceFound(this, e); }
		}

		#endregion

		#region DeviceLost

		public event LorvonorDeviceEventHandler DeviceLost;

		private void OnDeviceLost(LorvonorDeviceEventArgs e)
		{
			if (DeviceLost != null) { DeviceLost(this, e); }
		}

		#endregion

		#region ScanCompleted

		public event EventHandler ScanCompleted;

		private void OnScanCompleted(EventArgs e)
		{
			if (ScanCompleted != null) { ScanCompleted(this, e); }
		}

		#endregion

		#region ShutDownCompleted

		public event EventHandler ShutDownCompleted;

		private void OnShutDownCompleted(EventArgs e)
		{
			if (ShutDownCompleted != null) { ShutDownCompleted(this, e); }
		}

		#endregion

		private Thread commThread;
		private ManualResetEvent cancelCommThreadEvent;

		public override string ToString()
		{
			return ProtocolNameShort;
		}
	}
}
