// Stand-in (not part of the program): starts the device stand-ins named on the command line and
// runs until it is stopped.
//   Devices KIND key=value ... [KIND key=value ...]...
// KIND: hartip (HART-IP device on UDP 5094), eip (EtherNet/IP device on UDP 44818),
// moxa (Moxa device server on UDP 4800), panosrest (the REST API of a Panos device on HTTP),
// alrotec (ALROTEC device on UDP 25062; a proxy device with relay=...), dgw (diagnostic gateway,
// ALROTEC and Hessian on TCP 25064, relay=...), panos (Panos device: alrotec and panosrest on one address),
// hartslave (HART device on a serial line, port=...).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Devices
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var devices = new List<IDisposable>();
            int i = 0;
            while (i < args.Length)
            {
                string kind = args[i++];
                var pairs = new List<string>();
                while (i < args.Length && args[i].Contains("="))
                    pairs.Add(args[i++]);
                var settings = new Settings(pairs.ToArray());

                IDisposable device;
                switch (kind)
                {
                    case "panosrest":
                        var rest = new PanosRestApi(settings);
                        rest.Start();
                        device = rest;
                        break;
                    case "hartip": device = Started(new HartIpDevice(settings)); break;
                    case "hartslave":
                        var slave = new HartSlave(settings);
                        slave.Start();
                        device = slave;
                        break;
                    case "eip": device = Started(new EthernetIpDevice(settings)); break;
                    case "moxa": device = Started(new MoxaDeviceServer(settings)); break;
                    case "alrotec": device = Started(new AlrotecFieldDevice(settings)); break;
                    case "panos":
                        var panos = new PanosFieldDevice(settings);
                        panos.Start();
                        device = panos;
                        break;
                    case "dgw":
                        var gateway = new DiagnosticGateway(settings);
                        gateway.Start();
                        device = gateway;
                        break;
                    default:
                        Console.Error.WriteLine("Unknown device kind: " + kind);
                        return 2;
                }
                devices.Add(device);
                Console.WriteLine("{0} started: {1}", kind, string.Join(" ", pairs));
            }

            if (devices.Count == 0)
            {
                Console.Error.WriteLine("usage: Devices KIND key=value ... [KIND key=value ...]...");
                return 2;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static UdpDevice Started(UdpDevice device)
        {
            device.Start();
            return device;
        }
    }
}
