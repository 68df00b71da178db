// Stand-in (not part of the program): a Panos device, that is an ALROTEC device (product group
// MOLDAU_REST and the web-server and REST-login capability bits, or an "ARS11-..." product type
// for the older devices) and the REST API of a Panos device on the same address. After a firmware
// update it is silent on both for the REST API's rebootms.
using System;
using System.Linq;

namespace Devices
{
    public class PanosFieldDevice : IDisposable
    {
        /// <summary>WebIFSupported (16) and RestAuthentication (1 &lt;&lt; 15) of the program's generic capabilities.</summary>
        private const uint PanosCapabilities = 16 | 1 << 15;

        /// <summary>The settings of both: those of alrotec and of panosrest.</summary>
        public PanosFieldDevice(Settings settings)
        {
            Alrotec = new AlrotecFieldDevice(new Settings(new[] { "productgroup=MOLDAU_REST", "producttype=Panos", "capabilities=" + PanosCapabilities }
                .Where(d => settings.Get(d.Split('=')[0], null) == null).Concat(settings.Pairs).ToArray()));
            Rest = new PanosRestApi(settings);
            Rest.Rebooting += (sender, e) => Alrotec.Restart((int)Rest.RebootMs);
        }

        public AlrotecFieldDevice Alrotec { get; private set; }

        public PanosRestApi Rest { get; private set; }

        public void Start()
        {
            Alrotec.Start();
            Rest.Start();
        }

        public void Dispose()
        {
            Rest.Dispose();
            Alrotec.Dispose();
        }
    }
}
