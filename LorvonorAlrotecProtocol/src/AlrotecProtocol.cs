/*
 * Entry point of the ALROTEC protocol for the frame application: Start creates the client and one
 * device manager for the local subnet, and each Discover call adds a manager that probes one
 * address. The managers' events are passed on as this object's events, and their
 * DeviceIdentification is answered here by choosing a device class, plugin devices first. ShutDown
 * shuts the managers down in turn; each manager's ShutDownCompleted unsubscribes and removes it,
 * and the last removal raises this object's ShutDownCompleted. Option changes are pushed to every
 * manager.
 */
using System;
using System.Collections.Generic;

using LorvonorCore;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;

namespace LorvonorAlrotecProtocol
{
    #region class AlrotecProtocol
    /// <summary>
    /// Protocol entry point; Start must run before Discover, since both pass alrotecHandler to new
    /// device managers and it is null until Start.
    /// </summary>
    public class AlrotecProtocol : ILorvonorProtocol, IDisposable
    {
        public const string ProtName = "Dordevel+Quadalio Discovery and Configuration Protocol";
        public const string ProtNameShort = "P+F DCP";

        /// <summary>
        /// Null before Start and after ShutDown.
        /// </summary>
        private AlrotecClient alrotecHandler;
        private ILorvonorFrameApplication frameApplication;
        private NetworkInterfaceManager networkIfManager;

        private readonly List<AlrotecDeviceManager> deviceManagers = new List<AlrotecDeviceManager>();
        /// <summary>
        /// Maps each probing manager to its caller's callback; the entry is removed when that
        /// callback runs.
        /// </summary>
        private readonly Dictionary<AlrotecDeviceManager, LorvonorDiscoverCompletedCallback> discoverCallbacks = new Dictionary<AlrotecDeviceManager, LorvonorDiscoverCompletedCallback>();

        public string ProtocolName { get { return ProtName; } }
        public string ProtocolNameShort { get { return ProtNameShort; } }

        private LorvonorProtocolOptions options;
        public LorvonorProtocolOptions Options
        {
            get { return options; }
            set
            {
                // Only a different value is pushed to the managers.
                if (value != options)
                {
                    options = value;

                    foreach (var deviceManager in deviceManagers)
                    {
                        // Clear rejected devices if we are no longer in 'show none' mode (meaning we can show them)
                        if ((options & LorvonorProtocolOptions.ShowNoDevices) == 0)
                        {
                            deviceManager.ClearRejectedDevices();
                        }

                        // Update configured only flag
                        deviceManager.ShowConfiguredDevicesOnly = ((options & LorvonorProtocolOptions.ShowConfiguredDevicesOnly) != 0);
                    }
                }
            }
        }

        #region Public controls
        /// <summary>
        /// Always returns true; the outcome comes through the callback once the probe answers or
        /// fails.
        /// </summary>
        public bool Discover(IPAddress address, LorvonorDiscoverCompletedCallback discoverCompletedCallback)
        {
            // No proxy, so the address is probed directly; the manager reports to
            // alrotecDeviceManager_DiscoverCompleted, which finds the caller's callback by sender.
            AlrotecDeviceManager deviceManager = new AlrotecDeviceManager(alrotecHandler, frameApplication, null, ((options & LorvonorProtocolOptions.ShowConfiguredDevicesOnly) != 0), address, alrotecDeviceManager_DiscoverCompleted);
            deviceManager.DeviceIdentification += alrotecDeviceManager_DeviceIdentification;
            deviceManager.DeviceAdded += alrotecDeviceManager_DeviceAdded;
            deviceManager.DeviceRemoved += alrotecDeviceManager_DeviceRemoved;
            deviceManager.ScanCompleted += alrotecDeviceManager_ScanCompleted;
            deviceManager.ShutDownCompleted += alrotecDeviceManager_ShutDownCompleted;
            deviceManagers.Add(deviceManager);
            discoverCallbacks.Add(deviceManager, discoverCompletedCallback);
            return true;
        }

        public void Start(ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkInterfaceManager = null)
        {
            this.frameApplication = frameApplication;
            
            if (networkInterfaceManager == null)
            {
                alrotecHandler = new AlrotecClient(true);
            }
            else
            {
                alrotecHandler = new AlrotecClient();
                // Kept and passed to every new device, which uses it to tell local addresses and
                // subnet titles.
                networkIfManager = networkInterfaceManager;

                // Register at the network interface manager
                networkIfManager.RegisterProtocolClient(alrotecHandler);
            }

            // Add local devices
            AlrotecDeviceManager deviceManager = new AlrotecDeviceManager(alrotecHandler, this.frameApplication, null, ((options & LorvonorProtocolOptions.ShowConfiguredDevicesOnly) != 0));
            deviceManager.DeviceIdentification += alrotecDeviceManager_DeviceIdentification;
            deviceManager.DeviceAdded += alrotecDeviceManager_DeviceAdded;
            deviceManager.DeviceRemoved += alrotecDeviceManager_DeviceRemoved;
            deviceManager.ScanCompleted += alrotecDeviceManager_ScanCompleted;
            deviceManager.ShutDownCompleted += alrotecDeviceManager_ShutDownCompleted;
            // Same handlers as in Discover, but no discover callback is stored.
            deviceManagers.Add(deviceManager);
        }

        /// <summary>
        /// True when any manager holds a device at this address.
        /// </summary>
        public bool IsKnown(IPAddress address)
        {
            foreach (var deviceManager in deviceManagers)
            {
                if (deviceManager.Contains(address))
                {
                    return true;
                }
            }

            return false;
        }

        public IList<ILorvonorDevice> GetDeviceList()
        {
            // A new list on each call, collected from every manager in order.
            List<ILorvonorDevice> deviceList = new List<ILorvonorDevice>();

            foreach (var deviceManager in deviceManagers)
            {
                deviceList.AddRange(deviceManager.GetDeviceList());
            }

            return deviceList;
        }

        public void ShutDown()
        {
            // Clean up
            for (int i = deviceManagers.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards because a manager's ShutDown raises ShutDownCompleted,
                // whose handler removes it from deviceManagers during the loop.
                deviceManagers[i].ShutDown();
            }

            // Close client
            alrotecHandler.Close();

            // Unregister at the network interface manager
            if (networkIfManager != null)
            {
                // Unregistered only when Start registered it.
                networkIfManager.UnregisterProtocolClient(alrotecHandler);
            }
            // Null afterwards, so Dispose does not close the client again.
            alrotecHandler = null;
        }
        #endregion

        #region Event handling
        private void alrotecDeviceManager_ScanCompleted(object sender, EventArgs e)
        {
            OnScanCompleted(EventArgs.Empty);
        }

        private void alrotecDeviceManager_DeviceIdentification(object sender, AlrotecDeviceIdentificationEventArgs e)
        {
            // Only protocol major version 1 is handled; any other version gets no device, and the
            // manager then rejects the MAC address.
            if (e.IdentificationData.AlrotecVersion.Major == 1)
            {
                if (e.IdentificationData.ProductGroup != null)
                {
                    // Create event args, fire it for each plugin device and fill back the device instance
                    AlrotecPluginDeviceIdentificationEventArgs pluginArgs = new AlrotecPluginDeviceIdentificationEventArgs(e.IdentificationData, alrotecHandler, frameApplication, networkIfManager);
                    // Plugins are asked in registration order; the first to set an instance wins.
                    foreach (IAlrotecPluginDevice pluginDevice in _pluginDevices)
                    {
                        pluginDevice.IdentifyDevice(this, pluginArgs);

                        if (pluginArgs.AlrotecDeviceInstance != null)
                        {
                            e.AlrotecDeviceInstance = pluginArgs.AlrotecDeviceInstance;
                            break;
                        }
                    }

                    // If the device identification by the plugin didn't work, check if we know it here
                    if (e.AlrotecDeviceInstance == null)
                    {
                        // Diagnosis Gateway
                        if ((Array.IndexOf(e.IdentificationData.ProductGroup, "DGW_V1") >= 0)
                            || (Array.IndexOf(e.IdentificationData.ProductGroup, "FieldConnex Diagnostic Gateway") >= 0))
                        {
                            // Either of the two listed product groups gets the DGW class.
                            e.AlrotecDeviceInstance = new DGW(alrotecHandler, frameApplication, networkIfManager);
                        }
                        // AplField Device 2.0/2.1
                        else if (e.IdentificationData.ProductType.ToLowerInvariant().StartsWith("apl field device 2"))
                        {
                            // The product type is matched by its start, case-insensitively.
                            e.AlrotecDeviceInstance = new AplFieldDevice2(alrotecHandler, frameApplication, networkIfManager);
                        }
                        // Generic
                        else if (e.IdentificationData.Manufacturer.ToLowerInvariant().Contains("dordevel"))
                        {
                            // Otherwise a case-insensitive manufacturer match gives the generic
                            // class.
                            e.AlrotecDeviceInstance = new AlrotecDevice(alrotecHandler, frameApplication, networkIfManager);
                        }
                    }
                }

                // The device is still not recognized and can be automatically configured
                if (e.AlrotecDeviceInstance == null && e.IdentificationData.AlrotecVersion.Minor >= 1 && (options & LorvonorProtocolOptions.ShowNoDevices) == 0)
                {
                    // Protocol minor version 1 or higher gets the generic class unless
                    // ShowNoDevices is set.
                    e.AlrotecDeviceInstance = new AlrotecDevice(alrotecHandler, frameApplication, networkIfManager);
                }
            }

            // Give event "Device Identification" to information product
            if (e.AlrotecDeviceInstance != null)
            {
                // Create the event
                AlrotecExtDeviceIdentificationEventArgs extEventArgs = new AlrotecExtDeviceIdentificationEventArgs(e.IdentificationData);
                // Listeners may set AddDevice to false to refuse the device; it is then treated as
                // unidentified, and its MAC address stays rejected until ClearRejectedDevices.
                OnDeviceIdentification(extEventArgs);

                if (!extEventArgs.AddDevice)
                {
                    e.AlrotecDeviceInstance = null;
                }
            }
        }

        private void alrotecDeviceManager_DiscoverCompleted(AlrotecDeviceManager sender, LorvonorDiscoverResult result)
        {
            // The manager passes itself as sender, so the caller's callback is found by that key.
            LorvonorDiscoverCompletedCallback callback = discoverCallbacks[sender];
            if ((callback != null))
            {
                // Removed before the call, so the callback runs only once.
                discoverCallbacks.Remove(sender);
                callback(this, result);
            }
        }
        
        private void alrotecDeviceManager_DeviceAdded(object sender, AlrotecDeviceEventArgs e)
        {
            OnDeviceFound(new LorvonorDeviceEventArgs(e.AlrotecDevice));
        }

        private void alrotecDeviceManager_DeviceRemoved(object sender, AlrotecDeviceEventArgs e)
        {
            OnDeviceLost(new LorvonorDeviceEventArgs(e.AlrotecDevice));
        }

        private void alrotecDeviceManager_ShutDownCompleted(object sender, EventArgs e)
        {
            (sender as AlrotecDeviceManager).DeviceIdentification -= alrotecDeviceManager_DeviceIdentification;
            (sender as AlrotecDeviceManager).DeviceAdded -= alrotecDeviceManager_DeviceAdded;
            (sender as AlrotecDeviceManager).DeviceRemoved -= alrotecDeviceManager_DeviceRemoved;
            (sender as AlrotecDeviceManager).ScanCompleted -= alrotecDeviceManager_ScanCompleted;
            (sender as AlrotecDeviceManager).ShutDownCompleted -= alrotecDeviceManager_ShutDownCompleted;
            // Removed after unsubscribing; the backward loop in ShutDown allows this removal
            // during its walk.
            deviceManagers.Remove(sender as AlrotecDeviceManager);

            if (deviceManagers.Count == 0)
            {
                // Raised once the last manager is gone.
                OnShutDownCompleted(EventArgs.Empty);
            }
        }
        #endregion

        #region Public events
        public event LorvonorDeviceEventHandler DeviceFound;
        public event LorvonorDeviceEventHandler DeviceLost;
        public event EventHandler ScanCompleted;
        public event EventHandler ShutDownCompleted;
        public event EventHandler<AlrotecExtDeviceIdentificationEventArgs> DeviceIdentification;

        private void OnDeviceFound(LorvonorDeviceEventArgs e)
        {
            if (DeviceFound != null)
                DeviceFound(this, e);
        }

        private void OnDeviceLost(LorvonorDeviceEventArgs e)
        {
            if (DeviceLost != null)
                DeviceLost(this, e);
        }
        
        private void OnDeviceIdentification(AlrotecExtDeviceIdentificationEventArgs e)
        {
            if (DeviceIdentification != null)
                DeviceIdentification(this, e);
        }

        private void OnScanCompleted(EventArgs e)
        {
            if (ScanCompleted != null)
                ScanCompleted(this, e);
        }

        private void OnShutDownCompleted(EventArgs e)
        {
            if (ShutDownCompleted != null)
                ShutDownCompleted(this, e);
        }
        #endregion

        #region plugin devices
        /// <summary>
        /// Shared by every protocol instance; duplicates are ignored and null throws.
        /// </summary>
        private static List<IAlrotecPluginDevice> _pluginDevices = new List<IAlrotecPluginDevice>();
        public static void RegisterPluginDevice(IAlrotecPluginDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (!_pluginDevices.Contains(device))
            {
                _pluginDevices.Add(device);
            }
        }
        #endregion

        #region ADD dispose
        public virtual void Dispose()
        {
            // Null before Start and after ShutDown, so Close runs only in between.
            if (alrotecHandler != null)
            {
                alrotecHandler.Close();
            }
        }
        #endregion
    }
    #endregion
}
