/*
 * Runs a HART master against a simulated slave over a serial line made from a pseudo-terminal
 * pair. The master reads the identity with command 0 at polling address 0, then reads the long tag
 * with command 20 at the long address built from the returned unique ID. Finally it sends to an
 * unused address, to check that the master retries and then ends with an empty response. Request
 * sends one request, waits for it to complete, and fetches the stored response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Devices;
using LORVONOR.Tests.Support;
using LORVINOR.FT.Communication.Hart;
using Xunit;

namespace LORVONOR.Tests.Hart
{
    public class HartMasterTests
    {
        [Fact]
        public void TheMasterReadsIdentityAndTagAndARequestNobodyAnswersEndsEmptyAfterItsRetries()
        {
            // Stops at once unless the test runs with the pty stub library preloaded.
            Assert.True((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("libptymodem"), "The HART line test runs under stubs/serial-pty.");
            string masterPort = Path.Combine(Path.GetTempPath(), "lorvonor-hart-" + Process.GetCurrentProcess().Id);
            string slavePort = masterPort + "-slave";
            // socat links two raw, echo-free pseudo terminals at the two temporary paths, and the
            // process ID in the names keeps parallel runs apart.
            using (Process line = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + masterPort + " pty,raw,echo=0,link=" + slavePort) { UseShellExecute = false }))
            {
                try
                {
                    Wait.Until(() => File.Exists(masterPort) && File.Exists(slavePort), 5000, "the pseudo-terminal pair");
                    using (var slave = new HartSlave(new Settings("port=" + slavePort, "polling=0", "devicetype=0xE1B2", "deviceid=0x654321", "tag=LT-7 Tank")))
                    using (var master = new HartMaster(MasterType.Primary, masterPort, 1200))
                    {
                        slave.Start();
                        var sent = new List<HartFrame>();
                        // The log callback can run on another thread, so every use of the list
                        // takes its lock.
                        master.LogProtocol(frame => { lock (sent) sent.Add(frame); });

                        HartResponse identity = Request(master, new HartShortAddress(0), 0);
                        HartCommands.ReadUniqueIdentifier identifier;
                        Assert.True(HartCommands.ReadUniqueIdentifier.TryParseResponse(identity.Data, out identifier));
                        Assert.Equal((uint)0x654321, identifier.DeviceId);
                        Assert.Equal(MasterType.Primary, identity.MasterType);

                        HartResponse tagResponse = Request(master, new HartLongAddress(identifier.UniqueId), 20);
                        HartCommands.LongTag tag;
                        Assert.True(HartCommands.LongTag.TryParseResponse(tagResponse.Data, out tag));
                        Assert.Equal("LT-7 Tank", tag.Tag);

                        // Cleared so that only the frames of the unanswered request are counted.
                        lock (sent)
                            sent.Clear();
                        // Nothing answers at polling address 5, so the response has no raw data,
                        // its error is the indicator bit, and the request went out once plus once
                        // for each retry.
                        HartResponse none = Request(master, new HartShortAddress(5), 0);
                        Assert.Null(none.RawData);
                        Assert.Equal(CommunicationError.IndicatorBit, none.CommunicationError);
                        lock (sent)
                            Assert.Equal(1 + master.CommErrorRetries, sent.OfType<HartRequest>().Count());
                    }
                }
                finally
                {
                    // Kills socat even when an assertion fails, so no pty pair is left behind.
                    line.Kill();
                }
            }
        }

        private static HartResponse Request(HartMaster master, HartAddress address, ushort command)
        {
            // NextRequestId supplies the ID under which the response is fetched later, and the
            // wait for completion is limited to ten seconds.
            var request = new HartRequest(master.NextRequestId, address, command);
            Assert.True(master.Send(request).WaitOne(10000), "no completion of command " + command);
            HartResponse response = master.GetResponse(request.RequestId);
            Assert.NotNull(response);
            return response;
        }
    }
}
