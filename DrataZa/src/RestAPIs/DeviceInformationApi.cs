/*
 * Client for the device information REST service, rooted at "pf-deviceinformation". It offers
 * three child interfaces for system, PROFINET and I/O information, each rooted at a sub-path of
 * that base. Every call hands its own reflected method to GetRestMethodName to get the remote
 * function name, so renaming a method or changing how it implements its interface changes which
 * name GetRestMethodName receives. Replies come back either wrapped in a data object, as with
 * StringData or UintData, or deserialized directly into the return type.
 */
using System.Collections.Generic;
using System;
using LORVINOR.FT.Communication.Rest;

namespace DrataZa.RestAPIs
{
    public class DeviceInformationApi : PanosRestApiBase, DeviceInformation.IDeviceInformation
    {
        public DeviceInformationApi(RestClient restClient) : base(restClient, "pf-deviceinformation") { }

        public DeviceInformation.Properties GetProperties()
        {
            return base.GetProperties<DeviceInformation.Properties>();
        }

        public string GetDeviceData(string key)
        {
            // The key is sent wrapped in GetDeviceDataParams, and only the data member of the
            // StringData reply is returned.
            string res = CallFunction<IDeviceInformationRest.GetDeviceDataParams, StringData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new IDeviceInformationRest.GetDeviceDataParams { key = key }).data;
            return res;
        }

        #region sys info interface

        /// <summary>
        /// Each read builds a new child client on the same RestClient, rooted at the base path
        /// combined with "sysinfo".
        /// </summary>
        public DeviceInformation.ISystemInformation sysinfo
        {
            get { return new SystemInformationInterface(base.DefaultClient, base.BasePath); }
        }

        /// <summary>
        /// The members are explicit interface implementations, so they are reachable only through
        /// an ISystemInformation reference. Their reflected names are interface-qualified, and that
        /// qualified form is what GetRestMethodName receives.
        /// </summary>
        public class SystemInformationInterface : RestApiBase, DeviceInformation.ISystemInformation
        {
            public SystemInformationInterface(RestClient restClient, string basePath) : base(restClient, UriExtensions.Combine(basePath, "sysinfo")) { }

            DeviceInformation.SystemInformationProperties DeviceInformation.ISystemInformation.GetProperties()
            {
                return base.GetProperties<DeviceInformation.SystemInformationProperties>();
            }

            void DeviceInformation.ISystemInformation.ResetCpuLoad(byte cpu_idx)
            {
                // The CPU index goes in ResetCpuLoadParams, and no reply value is read.
                base.CallFunction<IDeviceInformationRest.ResetCpuLoadParams>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()), new IDeviceInformationRest.ResetCpuLoadParams { cpu_idx = cpu_idx });
            }

            UInt32 DeviceInformation.ISystemInformation.GetCpuLoadHistorySnapshotIntervalMs()
            {
                // The reply is UintData, and only its number is returned.
                return CallFunction<UintData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod())).data;
            }

            IList<IList<float>> DeviceInformation.ISystemInformation.GetCpuLoadHistory()
            {
                // The reply is deserialized directly as a list of float lists, with no wrapper
                // object.
                return CallFunction<IList<IList<float>>>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
            }

            IList<IList<float>> DeviceInformation.ISystemInformation.GetCpuRTLoadHistory()
            {
                return CallFunction<IList<IList<float>>>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
            }

            void DeviceInformation.ISystemInformation.ResetRTCpuLoad()
            {
                // This call takes no parameters and reads no result.
                CallFunction(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
            }

            IList<DeviceInformation.SysCpuLoad> DeviceInformation.ISystemInformation.GetRTCpuLoad()
            {
                return CallFunction<IList<DeviceInformation.SysCpuLoad>>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
            }

            DeviceInformation.ValueHistoryData DeviceInformation.ISystemInformation.GetValueHistoryData()
            {
                return CallFunction<DeviceInformation.ValueHistoryData>(RestApiBase.GetRestMethodName(System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        #region profinet interface
        /// <summary>
        /// Like sysinfo, each read creates a new client, here rooted at the "pnio" sub-path.
        /// </summary>
        public DeviceInformation.IProfinet pnio
        {
            get { return new ProfinetInterface(base.DefaultClient, base.BasePath); }
        }

        public class ProfinetInterface : RestApiBase, DeviceInformation.IProfinet
        {
            public ProfinetInterface(RestClient restClient, string basePath) : base(restClient, UriExtensions.Combine(basePath, "pnio")) { }

            DeviceInformation.ProfinetProperties DeviceInformation.IProfinet.GetProperties()
            {
                return base.GetProperties<DeviceInformation.ProfinetProperties>();
            }
        }
        #endregion

        #region io info interface
        /// <summary>
        /// Each read creates a new IoIntoInterface rooted at the "ioinfo" sub-path.
        /// </summary>
        public DeviceInformation.IIoInformation ioinfo
        {
            get { return new IoIntoInterface(base.DefaultClient, base.BasePath); }
        }

        public class IoIntoInterface : RestApiBase, DeviceInformation.IIoInformation
        {
            public IoIntoInterface(RestClient restClient, string basePath) : base(restClient, UriExtensions.Combine(basePath, "ioinfo")) { }

            DeviceInformation.IoInfoProperties DeviceInformation.IIoInformation.GetProperties()
            {
                return base.GetProperties<DeviceInformation.IoInfoProperties>();
            }
        }
        #endregion
    }
}
