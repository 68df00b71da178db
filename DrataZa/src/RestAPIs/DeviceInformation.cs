using LORVINOR.FT.Communication.Rest;
using LORVINOR.FT.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrataZa.RestAPIs
{
    /// <summary>
    /// Models and contracts for the device information endpoints.
    /// </summary>
    public static class DeviceInformation
    {
        /// <summary>
        /// IO Info properties
        /// </summary>
        public class IoInfoProperties : JsonObjectBase
        {
            /// <summary>
            /// List of ip addresses of ongoing connections
            /// </summary>
            public IList<string> connection_info { get; set; }

            /// <summary>
            /// Boolean representing of there exists an active connection
            /// </summary>
            public bool io_connection_active { get; set; }
        }

        /// <summary>
        /// System information properties
        /// </summary>
        public class SystemInformationProperties : JsonObjectBase
        {
            /// <summary>
            /// the average cpu load in percent, measured over all cpus.
            /// </summary>
            public byte cpu_load_percent { get; set; }

            /// <summary>
            /// Cpu load for each CPU, value of 0 to 100 percent.
            /// </summary>
            public IList<DeviceInformation.SysCpuLoad> cpu_load { get; set; }

            /// <summary>
            /// A and B supply presence.
            /// </summary>
            public DeviceInformation.BulkPowerSupply bulk_power_supply { get; set; }
        }

        /// <summary>
        /// Per-CPU load figures. All three are in percent.
        /// </summary>
        public class SysCpuLoad : JsonObjectBase
        {
            /// <summary>
            /// in percent
            /// </summary>
            public float act { get; set; }

            /// <summary>
            /// in percent
            /// </summary>
            public float avg { get; set; }

            /// <summary>
            /// in percent
            /// </summary>
            public float max { get; set; }
        }

        public class BulkPowerSupply : JsonObjectBase
        {
            /// <summary>
            /// Is A-power supply connected. 
            /// </summary>
            public bool a_available { get; set; }

            /// <summary>
            /// Is B-power supply connected. 
            /// </summary>
            public bool b_available { get; set; }
        }

        /// <summary>
        /// Snapshot of several histories returned by GetValueHistoryData.
        /// </summary>
        public class ValueHistoryData : JsonObjectBase
        {
            /// <summary>
            ///  Memory usage in percent of the total available memory, in percent 0-100
            /// </summary>
            public byte relative_mem_usage { get; set; }

            /// <summary>
            /// Array of CPU load values for each CPU, non-RT part, value from 0-100 percent
            /// </summary>
            public IList<byte> cpu_load { get; set; }

            /// <summary>
            /// Array of CPU load values for each CPU, RT part, value from 0-100 percent
            /// </summary>
            public IList<byte> cpu_rt_load { get; set; }

            /// <summary>
            /// Current size of persistence partition in bytes
            /// </summary>
            public UInt64 persistence_capacity_bytes { get; set; }

            /// <summary>
            /// Free space of persistence partition in bytes
            /// </summary>
            public UInt64 persistence_free_bytes { get; set; }

            /// <summary>
            /// Kilobytes of I/O bandwidth utilization, since the last measurement was ordered.
            /// </summary>
            public UInt32 io_kbytes_written { get; set; }
        }

        /// <summary>
        /// IDeviceInformation interface
        /// </summary>
        public interface IDeviceInformation
        {
            /// <summary>
            /// To query the model information provided by the interface.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            Properties GetProperties();

            /// <summary>
            /// To query data from the device. Supported keys are given in \ref GetDeviceDataKeys . <br>
            /// Querying unknown or not available data will result in an error and set the error flag. <br>
            /// Querying data may or may not work during Bootup.
            /// </summary>
            [HiddenMethod]
            string GetDeviceData( string key );

            /// <summary>
            /// SystemInformation interface.
            /// </summary>
            ISystemInformation sysinfo { get; }

            /// <summary>
            /// Profinet interface.
            /// </summary>
            IProfinet pnio { get; }
        }

        /// <summary>
        /// Interface providing access to various system information.
        /// </summary>
        public interface ISystemInformation
        {
            /// <summary>
            /// Get SystemInformationProperties
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            DeviceInformation.SystemInformationProperties GetProperties();

            /// <summary>
            /// Resets the load statistics of the CPU given by a zero-based index.
            /// </summary>
            [HiddenMethod]
            void ResetCpuLoad( Byte cpu_idx );

            /// <summary>
            /// the interval in ms for storing the cpu_load_history.
            /// New values are available via IProperty::GetProperty()
            /// </summary>
            [HiddenMethod]
            UInt32 GetCpuLoadHistorySnapshotIntervalMs();

            /// <summary>
            /// List of cpu load values for one minute for each CPU, value from 0-100 percent
            /// </summary>
            [HiddenMethod]
            IList<IList<float>> GetCpuLoadHistory();

            /// <summary>
            /// List of cpu load values for each CPU, RT part, value from 0-100 percent
            /// </summary>
            [HiddenMethod]
            IList<IList<float>> GetCpuRTLoadHistory();

            /// <summary>
            /// Resets the real-time CPU load statistics.
            /// </summary>
            [HiddenMethod]
            void ResetRTCpuLoad();

            /// <summary>
            /// Real-time load per CPU.
            /// </summary>
            [HiddenMethod]
            IList<SysCpuLoad> GetRTCpuLoad();

            /// <summary>
            /// returns a list of value histroies
            /// </summary>
            [HiddenMethod]
            ValueHistoryData GetValueHistoryData();
        }

        /// <summary>
        /// PROFINET related device information.
        /// It provides access to some profinet related information in I&M structure.
        /// Allocation to the respective fields: <action href="..\..\code\html\pndevice_8h_source_8html#l00045">pndevice.h</action><br>
        /// I&M 0: manufacturer id -> manufacturer_id<br>
        /// I&M 1: tag -> tag <br>
        /// I&M 2: date -> date <br>
        /// I&M 3: descriptor -> descriptor <br>
        /// I&M 4: global index -> local_index<br>
        /// I&M 5: function -> function<br>
        /// I&M 6: location -> location<br>
        /// I&M 7: device_id -> device_id<br>
        /// </summary>
        public interface IProfinet
        {
            /// <summary>
            /// To query the information on the interface.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            ProfinetProperties GetProperties();
        }

        /// <summary>
        /// Only usable when the device lists the "pf-deviceinformation/ioinfo" capability.
        /// </summary>
        public interface IIoInformation
        {
            /// <summary>
            /// To query the information on the interface.
            /// </summary>
            [AllowedByRoleAttribute( EUserRole.Admin, EUserRole.Engineer, EUserRole.Maintainer, EUserRole.Observer )]
            IoInfoProperties GetProperties();
        }

        /// <summary>
        /// PROFINET I&amp;M data. The byte sizes are the field limits on the device.
        /// </summary>
        public class ProfinetProperties : JsonObjectBase
        {
            /// <summary>
            /// 2 byte vendor identifier
            /// </summary>
            public UInt16 manufacturer_id { get; set; }
            /// <summary>
            /// 2 byte
            /// </summary>
            public UInt16 device_id { get; set; }
            /// <summary>
            /// 2 byte (configured by the engineering tool via global index)
            /// </summary>
            public UInt16 local_index { get; set; }
            /// <summary>
            /// string 32 byte
            /// </summary>
            public string tag { get; set; }
            /// <summary>
            /// string 32 byte
            /// </summary>
            public string function { get; set; }
            /// <summary>
            /// string 22 byte
            /// </summary>
            public string location { get; set; }
            /// <summary>
            /// YYYY-MM-DD HH:mm , string 16 byte
            /// </summary>
            public string date { get; set; }
            /// <summary>
            /// string 54 byte
            /// </summary>
            public string descriptor { get; set; }
        }

        /// <summary>
        /// Provides standard identifying information
        /// </summary>
        public class Properties : JsonObjectBase
        {
            /// <summary>
            /// Holds strings from the Capabilities constants and decides which optional interfaces
            /// can be used.
            /// </summary>
            public IList<string> capabilities { get; set; }

            public string device_type { get; set; }

            public string hw_revision { get; set; }

            public string hw_subtype { get; set; }

            public string hw_type { get; set; }

            public string product_name { get; set; }

            public string serial_number { get; set; }

            public string sw_revision { get; set; }
        }

        /// <summary>
        /// Capabilities of the device information interface.
        /// </summary>
        public static class Capabilities
        {
            /// <summary>
            /// Supports the firmware update library
            /// </summary>
            public const string Firmwareupdate = "pf-firmwareupdate";
            /// <summary>
            /// Supports the diagnosis manager library.
            /// </summary>
            public const string DiagnosisManager = "pf-diagnosismanager";

            /// <summary>
            /// Supports IO connection degredation detection
            /// </summary>
            public const string IoInformation = "pf-deviceinformation/ioinfo";
        }

        /// <summary>
        /// Keys to query data via the IDeviceInformation::GetDeviceData()
        /// </summary>
        public static class GetDeviceDataKeys
        {
            /// <summary>
            /// device type.
            /// </summary>
            public const string DeviceType = "devicetype";

            /// <summary>
            /// product name.
            /// </summary>
            public const string ProductName = "productname";

            /// <summary>
            /// hw type.
            /// </summary>
            public const string HardwareType = "hwtype";

            /// <summary>
            /// hw subtype.
            /// </summary>
            public const string HardwareSubtype = "hwsubtype";

            /// <summary>
            /// serial number.
            /// </summary>
            public const string SerialNumber = "serialnumber";

            /// <summary>
            /// software revision.
            /// </summary>
            public const string SoftwareRevision = "swrevision";

            /// <summary>
            /// hardware revision.
            /// </summary>
            public const string HardwareRevision = "hwrevision";
        }
    }
}
