using System;
using System.Diagnostics;
using System.Threading;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LorvonorCore;


namespace LorvonorAlrotecProtocol
{
    #region class AlrotecDeviceProxy

    /// <summary>
    /// Sends requests through another device on the network that forwards them to the target. All
    /// sends are serialized on lockGuard, so only one proxied request is in flight per instance.
    /// </summary>
    internal class AlrotecDeviceProxy : IAlrotecDeviceProxy
    {
        public AlrotecDeviceProxy(AlrotecDevice proxyDevice, AlrotecClient alrotecClient)
        {
            Trace.Assert(proxyDevice != null, "proxyDevice != null");
            Trace.Assert(alrotecClient != null, "alrotecClient != null");
            this.proxyDevice = proxyDevice;
            this.alrotecClient = alrotecClient;
        }

        #region Properties

        #region IPAddress

        public IPAddress IPAddress
        {
            get { return proxyDevice.IPAddress; }
        }

        #endregion

        #region MACAddress

        public MacAddress MACAddress
        {
            // Takes the MAC of the first Ethernet interface; a device with no listed interfaces
            // makes this throw.
            get { return proxyDevice.Data.EthernetInterfaces[0].MacAddress; }
        }

        #endregion

        #region IsValid

        /// <summary>
        /// Only an operational or discovered proxy device may relay. After ShutDown proxyDevice is
        /// null, so this turns false.
        /// </summary>
        private bool IsValid
        {
            get
            {
                return proxyDevice != null &&
                    (proxyDevice.State == LorvonorDeviceState.Operational ||
                     proxyDevice.State == LorvonorDeviceState.Discovered);
            }
        }

        #endregion

        #endregion Properties


        #region Functions

        #region Send

        public ErrorCode Send(ICommTask requester, AlrotecRequest request, out AlrotecResponse response)
        {
            response = null;

            // Quick exit without taking the lock. The check is repeated inside the lock because
            // ShutDown may clear the device in between.
            if (!IsValid)
            {
                return ErrorCode.AlrotecNoAnswer;
            }

            lock (lockGuard)
            {
                if (!IsValid)
                {
                    return ErrorCode.AlrotecNoAnswer;
                }

                // Rewrites the request in place so it is addressed to the proxy. Resending the
                // same request object goes through the conversion a second time.
                request.ConvertToProxyRequest(IPAddress, new AlrotecAddressMac(MACAddress));

                // Get average response delay of this device
                TimeSpan averageResponseDelayAddon = proxyDevice.GetAverageResponseDelay();
                // Response timeout to wait for devices own response
                uint deviceResponseTimeout = 1000;
                if (averageResponseDelayAddon != TimeSpan.MinValue)
                {
                    // Doubles the measured average, clamped to 300..3000 ms. For example, an
                    // average of 120 ms gives 240, which is raised to 300; an average of 900 ms
                    // gives 1800. TimeSpan.MinValue means no average exists yet, and the default
                    // of 1000 ms is kept.
                    deviceResponseTimeout = Convert.ToUInt32(averageResponseDelayAddon.TotalMilliseconds * 2);
                    // Values below 300ms are never used
                    deviceResponseTimeout = Math.Max(deviceResponseTimeout, 300);
                    // Values above 3 seconds are never used
                    deviceResponseTimeout = Math.Min(deviceResponseTimeout, 3000);
                }
                // Build sum: Proxies own response timeout + Proxies average own response means that we
                // we can wait a maximum of [Total timeout - Proxies average own response]
                request.TimeoutMs += deviceResponseTimeout;

                // Send request via communication client
                WaitHandle sendHandle = alrotecClient.Send(request);
                // Wait until the response is there or we got canceled
                if (requester.WaitForHandle(sendHandle) == AlrotecCommunicationBaseClass.CommTaskWaitResult.Canceled)
                {
                    // The response stays null when the wait is canceled.
                    return ErrorCode.Canceled;
                }
                // Get the responses from the comm client
                response = alrotecClient.GetResponse(request.Frame.Header.RequestId);
                // Remove all responses that are neither proxied device responses (packet type 0x00010001)
                // nor regular responses (packet type 0x0001)
                // In addition, responses with invalid status must be removed
                if (response != null)
                {
                    // Iterates backwards so that RemoveAt does not shift entries that have not
                    // been visited yet.
                    for (int i = response.Responses.Count - 1; i >= 0; --i)
                    {
                        AlrotecResponseFrame frame = response.Responses[i];
                        // Check for the responses from directly accessed devices
                        if (frame.Frame.Header.PacketType == 0x00010001)
                        {
                            // Replies relayed by the proxy are rewritten as regular responses.
                            // Callers therefore only ever see packet type 0x0001 with status 0.
                            frame.ConvertToRegularResponse();
                        }
                            // Remove invalid responses
                        if (frame.Frame.Header.PacketType != AlrotecFrame.PacketTypeResponse || frame.Frame.Header.Status != 0)
                        {
                            Log.Info(requester.Owner, string.Format("Received invalid response to a proxy " +
                                                                    "request (invalid packet type ({0}) or response " +
                                                                    "code ({1}))!", frame.Frame.Header.PacketType,
                                                                    frame.Frame.Header.Status));
                            response.Responses.RemoveAt(i);
                        }
                    }
                }
            }


            return ErrorCode.None;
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
        }

        #endregion

        #region ShutDown

        /// <summary>
        /// Clearing both references under the lock makes any later Send return AlrotecNoAnswer
        /// through IsValid.
        /// </summary>
        public void ShutDown()
        {
            lock (lockGuard)
            {
                proxyDevice = null;
                alrotecClient = null;
            }
        }

        #endregion

        #endregion Functions

        #region Member variables

        private object lockGuard = new object();
        private AlrotecDevice proxyDevice;
        private AlrotecClient alrotecClient;

        #endregion Member variables
    }

    #endregion class AlrotecDeviceProxy
}
