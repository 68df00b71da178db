using System.Collections.Generic;
using System.Threading;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;

namespace LorvonorAlrotecProtocol
{
    #region class AlrotecProxy

    /// <summary>
    /// The way to the devices behind a proxy device or a diagnostic gateway. Users of the proxy
    /// hold sessions; reconfiguring the proxy device itself takes a configuration session, which
    /// waits for the other sessions to end and holds the proxy exclusively: meanwhile requests of
    /// other owners are refused with NoProxySession.
    /// </summary>
    public class AlrotecProxy
    {
        private const int ConfigurationSessionWaitMs = 30000;

        private readonly object lockGuard = new object();
        private readonly List<object> sessionOwners = new List<object>();
        private IAlrotecDeviceProxy deviceProxy;
        private object configurationOwner;

        public AlrotecProxy(IAlrotecDeviceProxy deviceProxy)
        {
            this.deviceProxy = deviceProxy;
            deviceProxy.Initialize();
        }

        public bool ProxyDeviceAssigned
        {
            get { return deviceProxy != null; }
        }

        public bool IsProxyDevice(IPAddress ipAddress, MacAddress macAddress)
        {
            IAlrotecDeviceProxy proxy = deviceProxy;
            return proxy != null && (proxy.IPAddress == ipAddress || (!macAddress.IsEmpty && proxy.MACAddress == macAddress));
        }

        public ErrorCode Send(ICommTask requester, AlrotecRequest request, out AlrotecResponse response)
        {
            response = null;
            IAlrotecDeviceProxy proxy;
            lock (lockGuard)
            {
                if (configurationOwner != null && configurationOwner != requester.Owner)
                    return ErrorCode.NoProxySession;
                proxy = deviceProxy;
            }
            if (proxy == null)
                return ErrorCode.AlrotecNoAnswer;
            return proxy.Send(requester, request, out response);
        }

        /// <summary>
        /// False while the proxy device is being reconfigured by another owner.
        /// </summary>
        public bool StartSession(object owner)
        {
            lock (lockGuard)
            {
                if (configurationOwner != null && configurationOwner != owner)
                    return false;
                sessionOwners.Add(owner);
                return true;
            }
        }

        public void EndSession(object owner)
        {
            lock (lockGuard)
            {
                sessionOwners.Remove(owner);
                Monitor.PulseAll(lockGuard);
            }
        }

        /// <summary>
        /// Waits up to 30 s for the sessions of other owners to end; false when another
        /// configuration session is running or the wait times out.
        /// </summary>
        public bool StartConfigurationSession(object owner)
        {
            lock (lockGuard)
            {
                if (configurationOwner != null)
                    return false;
                configurationOwner = owner;
                while (sessionOwners.Exists(o => o != owner))
                {
                    if (!Monitor.Wait(lockGuard, ConfigurationSessionWaitMs))
                    {
                        configurationOwner = null;
                        return false;
                    }
                }
                return true;
            }
        }

        public void EndConfigurationSession(object owner)
        {
            lock (lockGuard)
            {
                if (configurationOwner == owner)
                    configurationOwner = null;
            }
        }

        /// <summary>
        /// The proxy device is gone; later requests get no answer.
        /// </summary>
        internal void ShutDown()
        {
            IAlrotecDeviceProxy proxy;
            lock (lockGuard)
            {
                proxy = deviceProxy;
                deviceProxy = null;
            }
            if (proxy != null)
                proxy.ShutDown();
        }
    }

    #endregion
}
