// Example: reads a HART device on a serial line with LORVINOR.FT.Communication.Hart's HartMaster (1200 baud, 8 data bits, odd
// parity, 1 stop bit): command 0 to polling address 0, then command 20 to the long address it gave,
// and prints the unique identifier and the long tag.
//   HartMasterRead PORT      e.g. HartMasterRead /dev/ttyUSB0, or COM3 on Windows
using System;
using LORVINOR.FT.Communication.Hart;

namespace HartMasterRead
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: HartMasterRead PORT");
                return 2;
            }
            using (var master = new HartMaster(MasterType.Primary, args[0], 1200))
            {
                HartResponse response = Request(master, new HartShortAddress(0), (ushort)HartCommands.ReadUniqueIdentifier.CommandNumber);
                HartCommands.ReadUniqueIdentifier identifier;
                string error;
                if (response == null || !HartCommands.ReadUniqueIdentifier.TryParseResponse(response.Data, out identifier, out error))
                {
                    Console.Error.WriteLine("Command 0: no valid answer from polling address 0");
                    return 1;
                }
                var longAddress = new HartLongAddress(identifier.UniqueId);
                Console.WriteLine("Unique identifier: " + longAddress.ToString("-", true));

                response = Request(master, longAddress, (ushort)HartCommands.LongTag.CommandNumber);
                HartCommands.LongTag tag;
                if (response == null || !HartCommands.LongTag.TryParseResponse(response.Data, out tag, out error))
                {
                    Console.Error.WriteLine("Command 20: no valid answer from " + longAddress);
                    return 1;
                }
                Console.WriteLine("Tag: " + tag.Tag);
            }
            return 0;
        }

        /// <summary>The device's answer, or null when it did not answer or answered with an error.</summary>
        private static HartResponse Request(HartMaster master, HartAddress address, ushort command)
        {
            var request = new HartRequest(master.NextRequestId, address, command);
            master.Send(request).WaitOne();
            HartResponse response = master.GetResponse(request.RequestId);
            return response != null && response.CommunicationError == CommunicationError.None && response.ResponseCode == 0 ? response : null;
        }
    }
}
