/*
 * Runs the Alrotec protocol against a simulated Panos field device and follows one device through
 * login, cyclic status reads, token expiry and a firmware update. A scripted frame application
 * stands in for the user and answers each credential prompt with the answers the test gives it, in
 * order, before the call that asks. Swu builds an update archive so the firmware steps have a real
 * file to validate and upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Devices;
using DrataZa;
using LORVONOR.Tests.Support;
using LorvonorAlrotecProtocol;
using LorvonorCore;
using Xunit;

namespace LORVONOR.Tests.Protocols
{
    public class PanosDeviceTests
    {
        /// <summary>A .swu file: cpio in the "070702" format with sw-description and a payload.</summary>
        private static byte[] Swu(string version, int payloadSize)
        {
            // Each entry is a 110-byte ASCII header of the magic and thirteen 8-digit hex fields,
            // then the name with its NUL, then the data; the name and the data are each padded
            // with zeros to a multiple of 4.
            var archive = new MemoryStream();
            Action<string, byte[]> add = (name, data) =>
            {
                // Fields in order: inode 1, mode 0x81A4 (a regular file, 0644), uid, gid, one
                // link, mtime 0, the data size, four device numbers, the name size counting its
                // NUL, and a zero check field.
                string header = "070702" + string.Concat(new[] { 1, 0x81A4, 0, 0, 1, 0, data.Length, 0, 0, 0, 0, name.Length + 1, 0 }.Select(v => v.ToString("X8")));
                byte[] head = Encoding.ASCII.GetBytes(header + name + "\0");
                archive.Write(head, 0, head.Length);
                // (4 - n % 4) % 4 is the pad: sw-description makes 110 + 15 = 125 header bytes, so
                // 3 zeros follow; for a multiple of 4 it gives 4 % 4 = 0, not 4.
                archive.Write(new byte[(4 - head.Length % 4) % 4], 0, (4 - head.Length % 4) % 4);
                archive.Write(data, 0, data.Length);
                archive.Write(new byte[(4 - data.Length % 4) % 4], 0, (4 - data.Length % 4) % 4);
            };
            add("sw-description", Encoding.UTF8.GetBytes("software =\n{\n    version = \"" + version + "\";\n}\n"));
            add("rootfs.img", Enumerable.Range(0, payloadSize).Select(i => (byte)i).ToArray());
            // The TRAILER!!! entry with no data ends the archive.
            add("TRAILER!!!", new byte[0]);
            return archive.ToArray();
        }

        [Fact]
        public void LogsInReadsStatusCyclicallyAndUpdatesFirmware()
        {
            PanosLegacyDevice.Register();
            PanosDevice.Register();
            using (var panos = new PanosFieldDevice(new Settings("address=" + PlantNetwork.Device(13), "serial=1613", "mac=00-0D-81-00-16-13",
                "user=admin", "password=secret", "ne107=1", "connections=PLC-1,PLC-2", "firmware=1.0.0.0001", "rebootms=5000")))
            {
                panos.Start();
                ScriptedFrameApplication app = null;
                // The application is created inside ProtocolRun through this callback, so app is
                // set only once the run exists.
                using (var run = new ProtocolRun(new AlrotecProtocol(), dispatcher => app = new ScriptedFrameApplication(dispatcher)))
                {
                    ILorvonorDevice device = AlrotecProtocolTests.Reached(run, PlantNetwork.Device(13));
                    Assert.IsType<PanosDevice>(device);
                    Assert.Equal(LorvonorAuthentication.AuthenticationRequired, device.Authentication);

                    var results = new List<LorvonorAuthenticateResult>();
                    // A null user and password answer the first prompt as a cancel, which leaves
                    // the device NotAuthenticated.
                    app.Answer(null, null);
                    run.Dispatcher.Run(() => { device.Authenticate("login", (sender, result, message) => results.Add(result)); return 0; });
                    Wait.Until(() => results.Count == 1, 10000, "the canceled login");
                    Assert.Equal(LorvonorAuthenticateResult.Canceled, results[0]);
                    Assert.Equal(LorvonorAuthentication.NotAuthenticated, device.Authentication);

                    // Two answers for one login: the wrong password must be refused with the hint
                    // checked below before the second answer is taken.
                    app.Answer("admin", "wrong");
                    app.Answer("admin", "secret");
                    run.Dispatcher.Run(() => { device.Authenticate("login2", (sender, result, message) => results.Add(result)); return 0; });
                    Wait.Until(() => results.Count == 2, 10000, "the login");
                    Assert.Equal(LorvonorAuthenticateResult.Successful, results[1]);
                    Assert.Contains("Entered credentials are invalid for this device!", app.Hints);
                    Assert.Equal(LorvonorAuthentication.Authenticated, device.Authentication);
                    // The cyclic read turns the connections setting PLC-1,PLC-2 into PLC-1 /
                    // PLC-2.
                    Wait.Until(() => device.Data.IoConnectionDetails.State == LorvonorDeviceParameterState.Valid, 10000, "the cyclic read");
                    Assert.Equal("PLC-1 / PLC-2", device.Data.IoConnectionDetails.Value);
                    Assert.True(device.Data.IoConnectionActive.Value);
                    Assert.NotEqual(LorvonorFirmwareUpdateCapabilities.None, device.Data.FirmwareUpdateCapabilities & LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByLorvonor);

                    // The device's NE107 summary status (1 Good, 7 Failure, 0 Off) as the program shows it.
                    Assert.Equal(LorvonorNE107Status.Ok, device.Data.Ne107Status.Value);
                    panos.Rest.SummaryStatus = 7;
                    Wait.Until(() => device.Data.Ne107Status.Value == LorvonorNE107Status.Failure, 15000, "Failure");
                    panos.Rest.SummaryStatus = 0;
                    // This compares against a whole parameter holding Off, not against Value
                    // alone.
                    Wait.Until(() => device.Data.Ne107Status.Equals(new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.Off)), 15000, "Off");

                    // Tokens that expire at once: the renewed token is refused by the reads (401, counted,
                    // the values not available), then by the next renewal, which ends polling and asks
                    // for a new login.
                    panos.Rest.TokenLifetimeSeconds = 0;
                    Wait.Until(() => device.Data.Ne107Status.State == LorvonorDeviceParameterState.NotAvailable, 15000, "the refused reads");
                    Assert.Equal(LorvonorAuthentication.Authenticated, device.Authentication);
                    Assert.Equal(LorvonorDeviceParameterState.NotAvailable, device.Data.IoConnectionActive.State);
                    Wait.Until(() => device.Authentication == LorvonorAuthentication.AuthenticationRequired, 15000, "the refused renewal");
                    panos.Rest.TokenLifetimeSeconds = 600;

                    string notCpio = Path.GetTempFileName(), swu = Path.GetTempFileName();
                    try
                    {
                        File.WriteAllText(notCpio, "not a firmware file");
                        // The payload alone is (1 << 20) + 1000 = 1049576 bytes, just over 1 MiB
                        // and a multiple of 4, so it gets no padding.
                        File.WriteAllBytes(swu, Swu("1.2.3.0045", (1 << 20) + 1000));
                        // A plain text file must be reported invalid; the .swu file yields the
                        // version written in its sw-description.
                        Assert.False(run.Dispatcher.Run(() => device.ValidateFirmwareFile("check", notCpio)).IsValid);
                        ILorvonorFirmwareFileInfo info = run.Dispatcher.Run(() => device.ValidateFirmwareFile("update", swu));
                        Assert.True(info.IsValid);
                        Assert.Equal("1.2.3.0045", info.Version);

                        var progress = new List<double>();
                        string completion = null;
                        // Authentication was lost above, so the update prompts again and takes
                        // this answer.
                        app.Answer("admin", "secret");
                        Assert.True(run.Dispatcher.Run(() => device.UpdateFirmware("update", swu, info,
                            (sender, step, percentage) => progress.Add(percentage), (sender, success, description) => completion = success + " " + description)));
                        Wait.Until(() => completion != null, 240000, "the firmware update");

                        Assert.Equal("True Firmware successfully updated to version 1.2.3.0045", completion);
                        Assert.Equal("1.2.3.0045", panos.Rest.FirmwareVersion);
                        // The file takes exactly two chunk uploads, and only the three refused
                        // requests of the token phase ended in 401.
                        Assert.Equal(2, panos.Rest.Requests.Count(r => r == "POST pf-firmwareupdate/upload-chunk-base-64"));
                        Assert.Equal(new[] { "GET pf-deviceinformation/ioinfo 401", "GET pf-diagnosismanager 401", "POST auth/renew 401" },
                            panos.Rest.Requests.Where(r => r.EndsWith(" 401")));
                        Assert.True(progress.Count > 3);
                        Assert.Equal(progress.OrderBy(p => p), progress);
                    }
                    finally
                    {
                        // The temp files are removed even when an assertion fails.
                        File.Delete(notCpio);
                        File.Delete(swu);
                    }
                }
            }
        }
    }
}
