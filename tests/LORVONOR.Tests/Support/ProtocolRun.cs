/*
 * Event handlers are attached before the options are set and Start is called, so no device or scan
 * event raised once the protocol starts is missed. WaitForScan blocks on the scan signal and then
 * checks that the Dispatcher recorded no error. Device reads Found through Dispatcher.Run. Dispose
 * shuts the protocol down before it closes the manager and disposes the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORVINOR.FT.Net.NetworkInterfaceManager;
using LorvonorCore;
using Xunit;

namespace LORVONOR.Tests.Support
{
    /// <summary>
    /// A protocol started as MainForm starts it: options set first, then Start with a frame
    /// application and a NetworkInterfaceManager; its events are collected.
    /// </summary>
    internal sealed class ProtocolRun : IDisposable
    {
        /// <summary>
        /// Starts unset. Each ScanCompleted sets it and one successful WaitOne resets it, so a
        /// second WaitForScan needs another ScanCompleted.
        /// </summary>
        private readonly AutoResetEvent scanCompleted = new AutoResetEvent(false);
        public readonly Dispatcher Dispatcher = new Dispatcher();
        public readonly NetworkInterfaceManager Manager = new NetworkInterfaceManager(false);
        public readonly ILorvonorProtocol Protocol;
        public readonly List<ILorvonorDevice> Found = new List<ILorvonorDevice>();
        public readonly List<ILorvonorDevice> Lost = new List<ILorvonorDevice>();

        public ProtocolRun(ILorvonorProtocol protocol, Func<Dispatcher, ILorvonorFrameApplication> frameApplication = null)
        {
            Protocol = protocol;
            protocol.DeviceFound += (sender, e) => Found.Add(e.LorvonorDevice);
            protocol.DeviceLost += (sender, e) => Lost.Add(e.LorvonorDevice);
            protocol.ScanCompleted += (sender, e) => scanCompleted.Set();
            protocol.Options = LorvonorProtocolOptions.IgnoreServiceModeDevices;
            // With no factory, a HeadlessFrameApplication on this run's Dispatcher is used; a
            // given factory is passed that same Dispatcher.
            protocol.Start(frameApplication == null ? new HeadlessFrameApplication(Dispatcher) : frameApplication(Dispatcher), Manager);
        }

        public void WaitForScan(int timeoutMs = 15000)
        {
            // The default timeout is 15000 ms; the test fails if no ScanCompleted arrives within
            // it.
            Assert.True(scanCompleted.WaitOne(timeoutMs), "no ScanCompleted");
            Assert.Null(Dispatcher.Error);
        }

        public ILorvonorDevice Device(LORVINOR.FT.Net.IPAddress address)
        {
            // Single throws unless exactly one found device matches the address, so a duplicate or
            // missing device fails the test.
            return Dispatcher.Run(() => Found.Single(d => d.IPAddress == address));
        }

        public void Dispose()
        {
            Protocol.ShutDown();
            Manager.Close();
            Dispatcher.Dispose();
        }
    }
}
