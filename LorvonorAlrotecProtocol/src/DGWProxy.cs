using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FDS.Tools.Hessiancsharp.Client;
using FDS.Tools.HessianDiagGateway;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LorvonorCore;


namespace LorvonorAlrotecProtocol
{
    #region class DGWProxy

    /// <summary>
    /// Reaches devices through a diagnostic gateway over Hessian RPC. Gateway byte replies are
    /// turned into ordinary AlrotecResponse objects with the usual return codes.
    /// </summary>
    internal class DGWProxy : IAlrotecDeviceProxy
    {
        #region enum DGWError

        /// <summary>
        /// Error type returned by the Hessian interface of the
        /// Gateway. Must be in sync with the error listing of the gateway.
        /// </summary>
        private enum DGWError : uint
        {
            /// <summary> Operation performed successfully </summary>
            OK                      = 0x00,
            /// <summary> Client ID is invalid </summary>
            INVALID_CLIENT_ID       = 0x01,
            /// <summary> Request type is not supported by the gateway </summary>
            UNEXPECTED_REQ          = 0x02,
            /// <summary> Request queue is full </summary>
            REQ_QUEUE_FULL          = 0x03,
            /// <summary> No response is available </summary>
            NO_RESPONSE_AVAILABLE   = 0x04,
            /// <summary> An address in the Neighbour Discovery response does not match a previously found address on the other interfaces </summary>
            ADDRESS_CONFLICT        = 0x05,
            /// <summary> The request ID in the Gateway responses does not have an associated ALROTEC request </summary>
            INVALID_REQUEST_ID      = 0x06,
            /// <summary> The maximum number of requests per polling call was exceeded </summary>
            NO_MORE_POLL_REQ_PROVIDED = 0x07,
            /// <summary> The gateway response is corrupted (probably the connection to the base module is compromised) </summary>
            RESPONSE_CORRUPTED      = 0x08,
            /// <summary> The device is no longer available (has been removed meanwhile) </summary>
            DEVICE_NOT_AVAILABLE    = 0x09,
            /// <summary> The device is busy, so the request failed </summary>
            NOT_READY               = 0x0A,
            /// <summary> Too many requests for the same address are active, new request cannot be processed </summary>
            TOO_MANY_ADDRESSES      = 0x0B,
            /// <summary> A parameter of the request had an invalid value </summary>
            INVALID_VALUE           = 0x0C,
            /// <summary> A needed resource is already being blocked by another client service </summary>
            RESOURCE_BLOCKED        = 0x0D,
            /// <summary> Either a variable is not known or the operation is not supported by the tunnelled service </summary>
            NOT_SUPPORTED           = 0x0E,
            /// <summary> Undefined Error that did not fit into any other category </summary>
            UNDEFINED               = 0x0F
        }

        #endregion

        #region enum HessianALROTECVarType

        /// <summary>
        /// Identifiers for ALROTEC variables that are transmitted in the Hessian frames
        /// </summary>
        private enum HessianALROTECVarType : ushort
        {
            EMPTY   = 0x00,
            MAC     = 0x01,
            SERIAL  = 0x02,
            IPADDR  = 0x03,
            TAG     = 0x80,
            NETMASK = 0x81,
            GATEWAY = 0x82,
            LOCKEDBY = 0x83
        }

        #endregion

        #region Static and constant definitions

        /// <summary>
        /// Value passed to the tunnel request when multiple
        /// responses are expected.
        /// </summary>
        private const uint _RetryMultipleResponsesExpected = 0xffffff00;
        /// <summary>
        /// Shared by all instances, so Restart or ShutDown on any one of them closes the sockets of
        /// every DGWProxy.
        /// </summary>
        private static CHessianProxyFactory _ProxyFactory = new CHessianProxyFactory();

        #endregion

        #region Constructor

        /// <summary>
        /// The addresses are stored without checks. ShutDown resets them to the empty values.
        /// </summary>
        public DGWProxy(IPAddress proxyIpAddress, MacAddress proxyMacAddress, bool tunnelSupportsMultipleResponses)
        {
            this.proxyIpAddress = proxyIpAddress;
            this.proxyMacAddress = proxyMacAddress;
            this.tunnelSupportsMultipleResponses = tunnelSupportsMultipleResponses;
        }
        
        #endregion

        #region Properties

        #region IPAddress

        public IPAddress IPAddress
        {
            get { return proxyIpAddress; }
        }

        #endregion

        #region MACAddress

        public MacAddress MACAddress
        {
            get { return proxyMacAddress; }
        }

        #endregion

        #endregion Properties

        #region Hessian Proxy

        /// <summary>
        /// Gets the existing Hessian Proxy for given requester or
        /// creates a new one, if it does not exist yet.
        /// </summary>
        /// <param name="requester">The object, for which the Hessian Proxy   
        /// should be returned.</param>
        /// <returns>The Hessian Proxy for the requester.</returns>
        private IDgwGeneric GetHessianProxy(object requester)
        {
            IDgwGeneric proxy;

            lock (proxies)
            {
                if (!proxies.TryGetValue(requester, out proxy))
                {
                    // Each new requester opens a connection to the gateway on port 25064.
                    proxy = (IDgwGeneric) _ProxyFactory.CreateSocketProxy(typeof(IDgwGeneric),
                                                                          proxyIpAddress.ToString(),
                                                                          25064);
                    proxies.Add(requester, proxy);
                }
            }

            return proxy;
        }

        #endregion

        #region Hessian to ALROTEC conversion

        /// <summary> 
        /// Decodes the given Hessian ALROTEC Find Neighbours response and
        /// builds a corresponding ALROTEC Response frame.
        /// </summary>
        /// <param name="requester">The requester object</param>
        /// <param name="request">ALROTEC Request frame containing the FindNeighbours Request</param>
        /// <param name="hessianData">Hessian ALROTEC Find Neighbours response as binary data</param>
        /// <returns>A ALROTEC response frame containing the results of the Find Neighbours request</returns>
        private static AlrotecResponse ConvertHessianFindNeighboursToAlrotecResponse(object requester,
                                                                                 AlrotecRequest request,
                                                                                 byte[] hessianData)
        {
            AlrotecResponse response = null;

            // Replies shorter than the 4-byte return code give a null response, not an empty one.
            if (hessianData.Length >= 4)
            {
                response = new AlrotecResponse(request);
                AlrotecReader reader = new AlrotecReader(hessianData);
                // First, extract the return code
                uint responseCode = reader.ReadUInt32();
                // Extract the responses, if any
                if (responseCode == (uint) DGWError.OK)
                {
                    // Each entry is a list of type/length/value variables ended by an EMPTY type.
                    // Every branch must consume exactly varLength bytes, or all the fields after
                    // it are misread.
                    uint responseCount = reader.ReadUInt32();
                    for (int i = 0; i < responseCount; i++)
                    {
                        // Build a list of those variables that are of interest
                        AlrotecFrame fakeResponse = new AlrotecFrame();

                        bool varsFound;
                        do
                        {
                            // Read the variable and length
                            ushort varType = reader.ReadUInt16();
                            ushort varLength = reader.ReadUInt16();
                            // The loop ends only on an EMPTY marker; a reply that lacks one runs
                            // past the buffer.
                            varsFound = varType != (uint) HessianALROTECVarType.EMPTY;

                            switch (varType)
                            {
                                case (ushort) HessianALROTECVarType.SERIAL:
                                    fakeResponse.Variables.Add
                                        (new AlrotecVarString("Serial",
                                                            Encoding.ASCII.GetString(reader.ReadBytes(varLength))));
                                    break;

                                case (ushort) HessianALROTECVarType.TAG:
                                    fakeResponse.Variables.Add
                                        (new AlrotecVarString("Tag",
                                                            Encoding.ASCII.GetString(reader.ReadBytes(varLength))));
                                    break;

                                case (ushort) HessianALROTECVarType.MAC:
                                    // A MAC or an IPv4 value of unexpected length is skipped
                                    // rather than rejected, so the entry simply lacks that
                                    // variable.
                                    if (varLength == 6)
                                    {
                                        fakeResponse.Variables.Add
                                            (new AlrotecVarMacAddress(AlrotecKeys.Ethernet.MacAddress(),
                                                                    new MacAddress(reader.ReadBytes(varLength))));
                                    }
                                    else
                                    {
                                        reader.ReadBytes(varLength);
                                    }
                                    break;

                                case (ushort) HessianALROTECVarType.IPADDR:
                                    if (varLength == 4)
                                    {
                                        fakeResponse.Variables.Add
                                            (new AlrotecVarIPAddress
                                                 (AlrotecKeys.IP.AddrIpv4(),
                                                  new IPAddress(reader.ReadUInt32(false))));
                                    }
                                    else
                                    {
                                        reader.ReadBytes(varLength);
                                    }
                                    break;

                                case (ushort) HessianALROTECVarType.NETMASK:
                                    if (varLength == 4)
                                    {
                                        fakeResponse.Variables.Add
                                            (new AlrotecVarIPAddress
                                                 (AlrotecKeys.IP.NetmaskIpv4(),
                                                  new IPAddress(reader.ReadUInt32(false))));
                                    }
                                    else
                                    {
                                        reader.ReadBytes(varLength);
                                    }
                                    break;

                                case (ushort) HessianALROTECVarType.GATEWAY:
                                    if (varLength == 4)
                                    {
                                        fakeResponse.Variables.Add
                                            (new AlrotecVarIPAddress
                                                 (AlrotecKeys.IP.GatewayIpv4(),
                                                  new IPAddress(reader.ReadUInt32(false))));
                                    }
                                    else
                                    {
                                        reader.ReadBytes(varLength);
                                    }
                                    break;

                                case (ushort) HessianALROTECVarType.EMPTY:
                                    break;

                                default:
                                    reader.ReadBytes(varLength);
                                    break;
                            }
                        } while (varsFound);

                        // The header is set up like a regular successful response (type 1, status
                        // 0), matching what the network proxy path delivers.
                        fakeResponse.Header.ProtocolVersion = new Version(); 
                        fakeResponse.Header.PacketType = AlrotecFrame.PacketTypeResponse;
                        fakeResponse.Header.Status = 0;

                        AlrotecVarIPAddress ipVariable =
                            fakeResponse.GetVariable<AlrotecVarIPAddress>(AlrotecKeys.IP.AddrIpv4());

                        // Devices reported without an IPv4 address get IPAddress.None as their
                        // source endpoint.
                        System.Net.IPAddress ipAddress = (ipVariable != null)
                                                             ? ipVariable.Value.DotNetIpAddress
                                                             : System.Net.IPAddress.None;

                        // The ALROTEC port is used as the device's source port on the synthetic endpoint.
                        response.AddResponse(new System.Net.IPEndPoint(System.Net.IPAddress.None, 0),
                                             new System.Net.IPEndPoint(ipAddress, AlrotecClient.DefaultPort),
                                             fakeResponse,
                                             (TimeSpan?)null,
                                             (DateTime?)null);
                    }
                }
                else if (responseCode != (uint) DGWError.NO_RESPONSE_AVAILABLE)
                {
                    // An error occurred at the gateway, no response available.
                    Log.Error(requester, "Received unexpected response code in Hessian FindNeighbours response!" +
                                         responseCode, new object[0]);
                }
            }

            return response;
        }

        /// <summary>
        /// Decodes the given Hessian ALROTEC TunnelALROTEC response frame.
        /// Usually, the ALROTEC frame can be decoded directly.
        /// </summary>
        /// <param name="requester"></param>
        /// <param name="hessianData"></param>
        /// <returns>The decoded ALROTEC response frame containing the tunnel request answer.</returns>
        private static IEnumerable<AlrotecResponseFrame> ConvertHessianTunnelResponseToAlrotecResponse(object requester,
                                                                                                    byte[] hessianData)
        {
            List<AlrotecResponseFrame> responses = new List<AlrotecResponseFrame>();

            // Unlike the FindNeighbours conversion, a short or failed reply yields an empty list
            // here, never null.
            if (hessianData.Length >= 4)
            {
                AlrotecReader reader = new AlrotecReader(hessianData);
                
                // First, extract the return code
                uint responseCode = reader.ReadUInt32();
                // Extract the responses, if any
                // But only if it is OK or no answer. Otherwise, return empty response
                if (responseCode == (uint) DGWError.OK)
                {
                    uint responseCount = reader.ReadUInt32();
                    for (; responseCount > 0; --responseCount)
                    {
                        uint ipAddress;
                        
                        // The responder address is length-prefixed; anything other than 4 bytes is
                        // skipped and recorded as address 0.
                        uint responderAddressLength = reader.ReadUInt32();
                        if (responderAddressLength == 4)
                        {
                            ipAddress = reader.ReadUInt32(false);
                        }
                        else
                        {
                            ipAddress = 0;
                            reader.ReadBytes((int) responderAddressLength);
                        }
                        uint responseLength = reader.ReadUInt32();
                        // A frame that fails to parse is logged and dropped, and the loop goes on
                        // with the next entry. The bytes were already consumed, so the offsets
                        // stay aligned.
                        try
                        {
                            responses.Add(new AlrotecResponseFrame(new System.Net.IPEndPoint(System.Net.IPAddress.None, 0),
                                                                 new System.Net.IPEndPoint(ipAddress, AlrotecClient.DefaultPort),
                                                                 new AlrotecFrame(reader.ReadBytes((int) responseLength))));
                        }
                        catch
                        {
                            Log.Error(requester, "Received invalid AlrotecData in Hessian TunnelRequest response!" +
                                                 BitConverter.ToString(hessianData), new object[0]);
                        }
                    }
                }
                else if (responseCode != (uint) DGWError.NO_RESPONSE_AVAILABLE)
                {
                    // An error occurred at the gateway, no response available.
                    Log.Error(requester, "Received unexpected response code in Hessian TunnelRequest response!" +
                                         responseCode, new object[0]);
                }
            }

            return responses;
        }

        #endregion

        #region Functions

        #region Scan

        public ErrorCode Scan(ICommTask commThread, AlrotecRequest request, out AlrotecResponse response)
        {
            // Every 3 requested retries become one extra scan round of 3 s. For example, Retries 7
            // gives 2 scan retries, a 9000 ms scan and a 12000 ms receive timeout. The extra 3 s
            // allows for gateway and transport delay.
            uint scanRetries = request.Retries / 3;
            uint scanDuration = (scanRetries + 1) * 3000;
            uint maxHessianwait = scanDuration + 3000;

            IDgwGeneric proxy = GetHessianProxy(commThread);
            _ProxyFactory.SetReceiveTimeout(proxy, maxHessianwait);

            try
            {
                byte[] hessianData = proxy.FindNeighbours(scanDuration, scanRetries);
                // This may be null on a short reply even though the return value is None.
                response = ConvertHessianFindNeighboursToAlrotecResponse(commThread.Owner, request, hessianData);
            }
            catch
            {
                // Any exception, including a timeout, is reported as no answer.
                response = null;
                return ErrorCode.AlrotecNoAnswer;
            }
            
            return ErrorCode.None;
        }

        #endregion


        #region Send

        public ErrorCode Send(ICommTask commThread, AlrotecRequest request, out AlrotecResponse response)
        {
            // Requests that expect multiple responses are handled by the FindNeighbours() call,
            // if the tunnel does not support more than 1 response
            if (request.MultipleResponsesExpected &&
                !tunnelSupportsMultipleResponses)
            {
                return Scan(commThread, request, out response);
            }

            // Update request frame with the proxy address
            request.Frame.Header.SourceAddress = new AlrotecAddressMac(MACAddress);

            // Convert request to hessian binary data
            byte[] hessianRequestData;
            using (MemoryStream stream = new MemoryStream()) {
                AlrotecWriter writer = new AlrotecWriter(stream);
                request.Frame.Serialize(writer);
                // GetBuffer returns the whole internal buffer, which can be longer than the bytes
                // actually written.
                hessianRequestData = stream.GetBuffer();
            }

            uint timeout = request.TimeoutMs;
            uint maxHessianwait = timeout + 3000;
            // With multiple responses expected, every attempt runs and the replies accumulate.
            // Otherwise the loop stops at the first non-empty response.
            uint attempts = 1 + request.Retries;

            response = new AlrotecResponse(request);

            IDgwGeneric proxy = GetHessianProxy(commThread);
            _ProxyFactory.SetReceiveTimeout(proxy, maxHessianwait);

            try
            {
                // Repeat the tunnel request until a response arrives,
                // or for all attempts if multiple responses are expected.
                while (attempts > 0 &&
                       !commThread.Canceled &&
                       (AlrotecResponse.IsEmpty(response) || request.MultipleResponsesExpected))
                {
                    byte[] hessianResponseData = proxy.TunnelALROTEC(request.TargetAddress.AddressBytes,
                                                                   timeout,
                                                                   request.MultipleResponsesExpected
                                                                       ? _RetryMultipleResponsesExpected
                                                                       : 0,
                                                                   hessianRequestData);
                    response.AddResponses(ConvertHessianTunnelResponseToAlrotecResponse(commThread.Owner, hessianResponseData));

                    --attempts;
                }
            }
            catch
            {
                // Communication errors are ignored
            }

            // If we were canceled during the procedure, the response is useless
            if (!commThread.Canceled)
            {
                return ErrorCode.None;

            }
            
            return ErrorCode.Canceled;
        }

        #endregion

        #region Initialize

        public void Initialize()
        {
        }

        #endregion

        #region Restart

        public void Restart()
        {
            // Close all proxies to trigger a reconnect
            _ProxyFactory.CloseAll();
            proxies.Clear();  // well this might disconnect somebodies DGW connection if (s)he still holds a reference to a proxy..
        }

        #endregion

        #region ShutDown

        public void ShutDown()
        {
            _ProxyFactory.CloseAll();
            proxies.Clear();  // well this might disconnect somebodies DGW connection if (s)he still holds a reference to a proxy..
            // Later sends would target the empty address until a new instance is created.
            proxyIpAddress = IPAddress.EmptyIPv4Address;
            proxyMacAddress = MacAddress.EmptyMACAddress;
        }

        #endregion

        #endregion

        #region Member variables

        private Dictionary<object, IDgwGeneric> proxies = new Dictionary<object, IDgwGeneric>();
        private IPAddress proxyIpAddress;
        private MacAddress proxyMacAddress;
        private bool tunnelSupportsMultipleResponses;

        #endregion
    }

    #endregion class DGWProxy
}
