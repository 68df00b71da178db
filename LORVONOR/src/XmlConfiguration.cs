using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LORVINOR.FT.Net;
using LorvonorCore;

namespace LORVONOR
{
    /// <summary>
    /// The optional configuration file LORVONOR.xml next to the program:
    /// <code>
    /// &lt;Configuration UseHttps="true"&gt;
    ///   &lt;DefaultRemoteSubnet&gt;192.0.2.1&lt;/DefaultRemoteSubnet&gt;
    ///   &lt;Action Caption="Ping" Help="Pings the device" ProductTypes="type1;type2"
    ///           Program="ping" Arguments="-c 3 {IPAddress}" /&gt;
    /// &lt;/Configuration&gt;
    /// </code>
    /// UseHttps (default true) allows HTTPS web access; the first DefaultRemoteSubnet is a device
    /// the program connects to after its first scan; each Action is a custom action that runs Program
    /// with Arguments, in which {IPAddress}, {Tag}, {SerialNo} and {ProductType} stand for the
    /// device's values. ProductTypes (';'-separated) limits it to those product types.
    /// </summary>
    public class XmlConfiguration
    {
        public const string FileName = "LORVONOR.xml";

        public interface IAction
        {
            string Caption { get; }
            string Help { get; }
            bool IsApplicableFor(string productType);

            /// <summary>Runs the action for a device; returns an error text, or null on success.</summary>
            string Execute(ILorvonorDevice device);
        }

        /// <summary>The configuration file's path, or null if there is none.</summary>
        public static string GetConfigurationFile()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
            return File.Exists(path) ? path : null;
        }

        public XmlConfiguration(string path)
        {
            XElement root = XDocument.Load(path).Root;
            UseHttps = (bool?)root.Attribute("UseHttps");
            var addresses = new List<IPAddress>();
            foreach (XElement subnet in root.Elements("DefaultRemoteSubnet"))
            {
                IPAddress address;
                if (!IPAddress.TryParse(subnet.Value.Trim(), out address))
                    throw new FormatException("Not an IP address: '" + subnet.Value + "'");
                addresses.Add(address);
            }
            DefaultRemoteSubnetIPs = addresses;
            Actions = root.Elements("Action").Select(a => (IAction)new ProgramAction(a)).ToList();
        }

        public IList<IAction> Actions { get; private set; }
        public bool? UseHttps { get; private set; }
        public IEnumerable<IPAddress> DefaultRemoteSubnetIPs { get; private set; }

        /// <summary>A custom action that runs a program with the device's values as arguments.</summary>
        private class ProgramAction : IAction
        {
            private readonly string program;
            private readonly string arguments;
            private readonly string[] productTypes;

            public ProgramAction(XElement action)
            {
                Caption = (string)action.Attribute("Caption") ?? "";
                Help = (string)action.Attribute("Help");
                program = (string)action.Attribute("Program");
                if (string.IsNullOrEmpty(program))
                    throw new FormatException("Action '" + Caption + "' names no Program");
                arguments = (string)action.Attribute("Arguments") ?? "";
                productTypes = ((string)action.Attribute("ProductTypes") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }

            public string Caption { get; private set; }
            public string Help { get; private set; }

            public bool IsApplicableFor(string productType)
            {
                return productTypes.Length == 0 || productTypes.Contains(productType, StringComparer.OrdinalIgnoreCase);
            }

            public string Execute(ILorvonorDevice device)
            {
                string args = arguments.Replace("{IPAddress}", device.IPAddress.ToString()).Replace("{Tag}", device.Data.Tag ?? "")
                    .Replace("{SerialNo}", device.Data.SerialNo ?? "").Replace("{ProductType}", device.Data.ProductType ?? "");
                try
                {
                    using (Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false }))
                        return null;
                }
                catch (Win32Exception ex)
                {
                    return "'" + program + "': " + ex.Message;
                }
            }
        }
    }
}
