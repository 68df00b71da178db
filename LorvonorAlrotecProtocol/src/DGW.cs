/*
 * Represents a diagnostic gateway as an ALROTEC device that hands out a DGWProxy for reaching the
 * devices behind it and reports who holds its lock as a custom value. GetReadKeys adds the lock
 * key to every read. After the base processing, ProcessVariables keeps one custom value with the
 * LockedBy id up to date from each response that carries that key.
 */
using System.Collections.Generic;
using System.Linq;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LorvonorCore;

namespace LorvonorAlrotecProtocol
{
    #region class DGW

    /// <summary>
    /// A diagnostic gateway: an ALROTEC device that reaches the devices behind it over Hessian
    /// (DGWProxy), and tells who holds its lock.
    /// </summary>
    public class DGW : AlrotecDevice
    {
        private const string LockedByValueId = "LockedBy";

        public DGW(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkIfManager)
            : base(alrotecHandler, frameApplication, networkIfManager)
        {
        }

        public override IAlrotecDeviceProxy GetDeviceProxy()
        {
            // The proxy is addressed by the device's IP address and the MAC address of its first
            // Ethernet interface, so Data must list at least one interface when this is called.
            return new DGWProxy(IPAddress, Data.EthernetInterfaces[0].MacAddress, false);
        }

        protected override IEnumerable<string> GetReadKeys(IEnumerable<string> keys)
        {
            // The lock key is appended after the caller's keys, so every read also fetches the
            // lock holder.
            return keys.Concat(new[] { DgwAlrotecKeys.LockedBy });
        }

        protected override void ProcessVariables(AlrotecVariableList variables, ref bool dataChanged)
        {
            base.ProcessVariables(variables, ref dataChanged);
            // A response without the lock key leaves the stored custom value as it was.
            if (variables[DgwAlrotecKeys.LockedBy] == null)
                return;

            // The value is created on the first response that carries the key and found again on
            // later ones, so repeated responses update one entry instead of adding more.
            var lockedBy = DataInternal.CustomValues_.OfType<AlrotecCustomValue>().FirstOrDefault(v => v.Id == LockedByValueId);
            if (lockedBy == null)
            {
                lockedBy = new AlrotecCustomValue(LockedByValueId, "Locked by", "Diagnostic gateway");
                DataInternal.CustomValues_.Add(lockedBy);
            }
            lockedBy.Value = ReadAndProcessStringValue(this, variables, DgwAlrotecKeys.LockedBy, true, (string)lockedBy.Value, ref dataChanged);
        }
    }

    #endregion

    #region class AlrotecCustomValue

    internal class AlrotecCustomValue : ILorvonorCustomValue
    {
        public AlrotecCustomValue(string id, string label, string group)
        {
            Id = id;
            Label = label;
            Group = group;
        }

        public string Id { get; private set; }
        public string Label { get; private set; }
        public string Group { get; private set; }
        public object Value { get; set; }
    }

    #endregion
}
