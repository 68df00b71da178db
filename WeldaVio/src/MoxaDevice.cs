/*
 * Wraps one device found by a discovery response and reads its settings through a request/response
 * client, one request at a time. Each read builds a frame carrying the device's APID, device ID
 * and MAC address plus a fresh sequence number, and its callback later fetches the reply by that
 * sequence number. RefreshData starts a fixed chain: device data, tag, IP mode, subnet mask,
 * default gateway, DNS servers, where each callback parses its reply into Data_ and then starts
 * the next read. A missing or empty reply ends the chain early; either way the end moves State
 * from LoadingData to DataLoaded and raises the change events. Locate sends a separate
 * enable/disable request and reports the outcome through a one-shot callback.
 */
using System;
using System.ComponentModel;
using System.Text;

using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LorvonorCore;

namespace WeldaVio
{
    /// <summary>
    /// Device that represents a Moxa device
    /// </summary>
    public partial class MoxaDevice : ILorvonorDevice
    {
        /// <summary>
        /// Identity values copied from the discovery header and written into the header of every
        /// request this device sends, in both Read and Locate.
        /// </summary>
        private uint apid;
        private ushort deviceId;

        /// <summary>
        /// Handed unchanged to every Send call made in Read and Locate.
        /// </summary>
        private ISynchronizeInvoke invokeRoot;

        private MoxaClient moxaClient;

        /// <summary>
        /// Holds the caller's callback between Locate and LocateCallback; only one is kept, so a
        /// second Locate before the first reply replaces it, and LocateCallback clears it after one
        /// use.
        /// </summary>
        private LorvonorDeviceLocateCallback locateCompletedCallback;

        /// <summary>
        /// Takes its identity from the discovery header and its current IP address from the
        /// response; every other setting stays unset until the read chain fills it, and State is
        /// left at its default.
        /// </summary>
        internal MoxaDevice(DiscoveryResponse discoveryResponse, MoxaClient moxaClient, ISynchronizeInvoke invokeRoot)
        {
            this.apid = discoveryResponse.Header.APID;
            this.deviceId = discoveryResponse.Header.DeviceID;
            this.moxaClient = moxaClient;
            this.invokeRoot = invokeRoot;

            SubnetId = null;

            Data_ = new MoxaDeviceData();
            Data_.Manufacturer = "Moxa";
            // The product type comes from the numeric device ID alone, not from any later reply.
            Data_.ProductType = MoxaIdent.GetProductFromDeviceId(deviceId);

            Data_.EthernetInterface_.MacAddress = discoveryResponse.Header.MacAddress;
            Data_.EthernetInterface_.IpConfiguration_.AddressAct = discoveryResponse.DeviceIPAddress;
        }

        /// <summary>
        /// Builds a frame for the given function code, stamps it with the client's next sequence
        /// number and this device's identity, and sends it to the current IPAddress. The completed
        /// delegate gets the request back, and each callback uses its header sequence number to
        /// look up the matching response with GetResponse.
        /// </summary>
        public void Read(MoxaFunctionCode functionCode, SimpleProtocolClient<MoxaFrame>.RequestCompletedDelegate completedDelegate)
        {
            MoxaFrame requestFrame = new MoxaFrame((byte)functionCode);
            requestFrame.Header.SequenceNumber = moxaClient.NextSequenceNumber;

            requestFrame.Header.APID = apid;
            requestFrame.Header.DeviceID = deviceId;
            requestFrame.Header.MacAddress = Data_.EthernetInterface_.MacAddress;

            SimpleProtocolClient<MoxaFrame>.Request request = new SimpleProtocolClient<MoxaFrame>.Request(this.IPAddress, requestFrame);
            moxaClient.Send(request, invokeRoot, completedDelegate);
        }

        /// <summary>
        /// Starts the read chain; each callback that gets a reply calls the next read, so calling
        /// this alone still runs the whole sequence.
        /// </summary>
        public void ReadDeviceData()
        {
            // Read version information
            this.Read(MoxaFunctionCode.ReadDeviceData, ReadDeviceDataCallback);
        }

        /// <summary>
        /// A null response or one with no entries stops the chain here and finishes loading; a
        /// reply shorter than 16 bytes changes no field, and the chain still goes on to the tag.
        /// </summary>
        private void ReadDeviceDataCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            SimpleProtocolClient<MoxaFrame>.Response response = moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

            if (response == null || response.Responses.Count <= 0)
            {
                // Only a load started by RefreshData is moved to DataLoaded here, while
                // DeviceDataChanged is raised on this path in any state.
                if (State == LorvonorDeviceState.LoadingData)
                {
                    State = LorvonorDeviceState.DataLoaded;
                    OnDataChanged(EventArgs.Empty);
                }

                OnDeviceDataChanged(EventArgs.Empty);
            }
            else
            {
                if (response.Response.Frame.Payload.Length >= 16)
                {
                    // The same 4-byte buffer holds the version from payload offsets 0 to 3 first,
                    // then is overwritten with the serial number from offsets 8 to 11.
                    byte[] versionBytes = new byte[4];
                    Array.Copy(response.Response.Frame.Payload, 0, versionBytes, 0, versionBytes.Length);

                    string softwareRevision = String.Format("{0}.{1}",
                        (char)(versionBytes[3] + '0'), (char)(versionBytes[2] + '0'));
                    if (versionBytes[0] != 0 || versionBytes[1] != 0)
                    {
                        softwareRevision += String.Format(".{0}", (char)(versionBytes[1] + '0'));
                        if (versionBytes[0] != 0)
                        {
                            softwareRevision += String.Format(".{0}", (char)(versionBytes[0] + '0'));
                        }
                    }

                    this.Data_.SoftwareRevision = softwareRevision;

                    Array.Copy(response.Response.Frame.Payload, 8, versionBytes, 0, versionBytes.Length);
                    // Bytes are combined little-endian: {0x01,0x02,0x00,0x00} give 1 + 2*256 =
                    // 513, stored as the decimal string "513".
                    this.Data_.SerialNo = ((versionBytes[3] << 24) + (versionBytes[2] << 16) + (versionBytes[1] << 8) + versionBytes[0]).ToString();
                }

                // Reached even when the payload was too short, so a short reply does not stop the
                // chain.
                this.ReadDeviceTag();
            }
        }

        public void ReadDeviceTag()
        {
            this.Read(MoxaFunctionCode.ReadTag, ReadDeviceTagCallback);
        }

        private void ReadDeviceTagCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            SimpleProtocolClient<MoxaFrame>.Response response = moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

            if (response == null || response.Responses.Count <= 0)
            {
                if (State == LorvonorDeviceState.LoadingData)
                {
                    State = LorvonorDeviceState.DataLoaded;
                    OnDataChanged(EventArgs.Empty);
                }

                OnDeviceDataChanged(EventArgs.Empty);
            }
            else
            {
                if (response.Response.Frame.Payload.Length > 0)
                {
                    // Decodes the whole payload as ASCII and strips trailing NUL padding; an empty
                    // payload leaves the previous Tag in place.
                    Data_.Tag = Encoding.ASCII.GetString(response.Response.Frame.Payload).TrimEnd('\x00');
                }

                this.ReadIpMode();
            }
        }

        public void ReadIpMode()
        {
            this.Read(MoxaFunctionCode.ReadIpMode, ReadIpModeCallback);
        }

        private void ReadIpModeCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            SimpleProtocolClient<MoxaFrame>.Response response = moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

            if (response == null || response.Responses.Count <= 0)
            {
                if (State == LorvonorDeviceState.LoadingData)
                {
                    State = LorvonorDeviceState.DataLoaded;
                    OnDataChanged(EventArgs.Empty);
                }

                OnDeviceDataChanged(EventArgs.Empty);
            }
            else
            {
                // Only a 1-byte payload is read; any other length leaves AddressSource unchanged.
                // Value 0 maps to Static, 1 through 3 to DHCP, and anything above 3 to Unknown, so
                // 2 yields DHCP and 7 yields Unknown.
                if (response.Response.Frame.Payload.Length == 1)
                {
                    if (response.Response.Frame.Payload[0] == 0)
                    {
                        Data_.EthernetInterface_.IpConfiguration_.AddressSource = LorvonorIpAddressSource.Static;
                    }
                    else if (response.Response.Frame.Payload[0] <= 3)
                    {
                        Data_.EthernetInterface_.IpConfiguration_.AddressSource = LorvonorIpAddressSource.DHCP;
                    }
                    else
                    {
                        Data_.EthernetInterface_.IpConfiguration_.AddressSource = LorvonorIpAddressSource.Unknown;
                    }
                }

                this.ReadSubnetMask();
            }
        }

        public void ReadSubnetMask()
        {
            this.Read(MoxaFunctionCode.ReadSubnetMask, ReadSubnetMaskCallback);
        }

        private void ReadSubnetMaskCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            SimpleProtocolClient<MoxaFrame>.Response response = moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

            if (response == null || response.Responses.Count <= 0)
            {
                if (State == LorvonorDeviceState.LoadingData)
                {
                    State = LorvonorDeviceState.DataLoaded;
                    OnDataChanged(EventArgs.Empty);
                }

                OnDeviceDataChanged(EventArgs.Empty);
            }
            else
            {
                // Exactly 4 bytes are required; otherwise the subnet mask keeps its previous value
                // and the chain still continues.
                if (response.Response.Frame.Payload.Length == 4)
                {
                    Data_.EthernetInterface_.IpConfiguration_.SubnetMaskAct = 
                        new IPAddress(response.Response.Frame.Payload);
                }

                this.ReadDefaultGateway();
            }
        }

        public void ReadDefaultGateway()
        {
            this.Read(MoxaFunctionCode.ReadDefaultGateway, ReadDefaultGatewayCallback);
        }

        private void ReadDefaultGatewayCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            SimpleProtocolClient<MoxaFrame>.Response response = moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

            if (response == null || response.Responses.Count <= 0)
            {
                if (State == LorvonorDeviceState.LoadingData)
                {
                    State = LorvonorDeviceState.DataLoaded;
                    OnDataChanged(EventArgs.Empty);
                }

                OnDeviceDataChanged(EventArgs.Empty);
            }
            else
            {
                if (response.Response.Frame.Payload.Length == 4)
                {
                    Data_.EthernetInterface_.IpConfiguration_.DefaultGatewayAct = 
                        new IPAddress(response.Response.Frame.Payload);
                    // A gateway that IPAddress reports as broadcast is replaced with
                    // EmptyIPv4Address instead of being kept.
                    if (Data_.EthernetInterface_.IpConfiguration_.DefaultGatewayAct.IsBroadcast)
                        Data_.EthernetInterface_.IpConfiguration_.DefaultGatewayAct = IPAddress.EmptyIPv4Address; 
                }

                this.ReadDnsServer();
            }
        }

        public void ReadDnsServer()
        {
            this.Read(MoxaFunctionCode.ReadDnsServer, ReadDnsServerCallback);
        }

        /// <summary>
        /// Last step of the chain: unlike the earlier callbacks, it finishes loading whether or not
        /// a reply arrived, so every path through the chain leaves LoadingData.
        /// </summary>
        private void ReadDnsServerCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            SimpleProtocolClient<MoxaFrame>.Response response = moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

            if (response != null && response.Responses.Count > 0)
            {
                // Both servers come from one 8-byte payload, the first four bytes giving
                // NameServer1Act and the next four NameServer2Act; any other length leaves both
                // unchanged.
                if (response.Response.Frame.Payload.Length == 8)
                {
                    byte[] dnsServer = new byte[4];

                    Array.Copy(response.Response.Frame.Payload, 0, dnsServer, 0, dnsServer.Length);
                    Data_.NameServer1Act = new IPAddress(dnsServer);

                    Array.Copy(response.Response.Frame.Payload, 4, dnsServer, 0, dnsServer.Length);
                    Data_.NameServer2Act = new IPAddress(dnsServer);
                }
            }

            if (State == LorvonorDeviceState.LoadingData)
            {
                State = LorvonorDeviceState.DataLoaded;
                OnDataChanged(EventArgs.Empty);
            }

            OnDeviceDataChanged(EventArgs.Empty);
        }

        #region ILorvonorDevice Member

        /// <summary>
        /// Always None, matching Authenticate, which throws.
        /// </summary>
        public virtual LorvonorAuthentication Authentication
        {
            get { return LorvonorAuthentication.None; }
        }

        /// <summary>
        /// Set only in the constructor; Data returns this same object through the interface type.
        /// </summary>
        public MoxaDeviceData Data_
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads and writes the address stored in Data_, so setting it changes where later Read and
        /// Locate requests are sent.
        /// </summary>
        public IPAddress IPAddress
        {
            get { return Data_.EthernetInterface_.IpConfiguration_.AddressAct; }
            set { Data_.EthernetInterface_.IpConfiguration_.AddressAct = value; }
        }

        public string Subnet
        {
            get;
            set;
        }

        public object SubnetId
        {
            get;
            set;
        }

        public LorvonorDeviceState State
        {
            get;
            set;
        }

        public object Tag
        {
            get;
            set;
        }

        public ILorvonorData Data
        {
            get { return Data_; }
        }

        /// <summary>
        /// Does nothing unless State is DataLoaded, so a refresh cannot start while one is already
        /// loading. DataChanged is raised for the switch to LoadingData before the first request
        /// goes out.
        /// </summary>
        public void RefreshData(string actionId)
        {
            if (State == LorvonorDeviceState.DataLoaded)
            {
                State = LorvonorDeviceState.LoadingData;
                OnDataChanged(EventArgs.Empty);
                ReadDeviceData();
            }
        }

        public virtual void Authenticate(string actionId, LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback = null)
        {
            throw new NotSupportedException("Authentication is not supported for this device!");
        }

        /// <summary>
        /// Any non-empty response counts as Success without its payload being inspected, and a null
        /// or empty one gives Error. When no callback is held, the response is not looked up at
        /// all.
        /// </summary>
        private void LocateCallback(SimpleProtocolClient<MoxaFrame>.Request request)
        {
            if (locateCompletedCallback != null)
            {
                SimpleProtocolClient<MoxaFrame>.Response response = this.moxaClient.GetResponse(request.Frame.Header.SequenceNumber);

                if (response != null && response.Responses.Count > 0)
                {
                    locateCompletedCallback(this, LorvonorLocateResult.Success);
                }
                else
                {
                    locateCompletedCallback(this, LorvonorLocateResult.Error);
                }

                locateCompletedCallback = null;
            }
        }

        /// <summary>
        /// Sends a 2-byte payload: the first byte is 1 to turn locating on or 0 to turn it off, the
        /// second is 0 for no timeout. The frame is built as in Read, except that it passes 2 to
        /// the MoxaFrame constructor where Read passes the function code, and it sets its own
        /// payload.
        /// </summary>
        public void Locate(string actionId, bool locate, LorvonorDeviceLocateCallback locateCompletedCallback = null)
        {
            byte[] payload = new byte[2];
            payload[0] = (byte)(locate ? 1 : 0); // enable/disable
            payload[1] = 0; // timeout (0 == none)

            MoxaFrame requestFrame = new MoxaFrame(2);
            requestFrame.Header.SequenceNumber = moxaClient.NextSequenceNumber;

            requestFrame.Header.APID = apid;
            requestFrame.Header.DeviceID = deviceId;
            requestFrame.Header.MacAddress = Data_.EthernetInterface_.MacAddress;

            requestFrame.Payload = payload;

            SimpleProtocolClient<MoxaFrame>.Request request = new SimpleProtocolClient<MoxaFrame>.Request(this.IPAddress, requestFrame);

            // Stored before Send so the field is already set when LocateCallback runs.
            this.locateCompletedCallback = locateCompletedCallback;

            moxaClient.Send(request, invokeRoot, LocateCallback);
        }

        /// <summary>
        /// DataChanged follows State switching between loading and loaded, while DeviceDataChanged
        /// marks the end of a read chain.
        /// </summary>
        public event EventHandler DataChanged;

        public event EventHandler DeviceDataChanged;

        public event EventHandler DeviceDataUpdated;

        /// <summary>
        /// Each of these methods raises its event only when a handler is attached.
        /// </summary>
        protected internal virtual void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        protected internal virtual void OnDeviceDataChanged(EventArgs e)
        {
            if (DeviceDataChanged != null)
                DeviceDataChanged(this, e);
        }

        protected internal virtual void OnDeviceDataUpdated(EventArgs e)
        {
            if (DeviceDataUpdated != null)
                DeviceDataUpdated(this, e);
        }

        #endregion
    }
}
