using System;
using System.Linq;
using LorvonorCore;
using Xunit;

namespace LORVONOR.Tests.Core
{
    public class EnumTests
    {
        [Fact]
        public void AliasesCarryTheLabelOfTheValueTheyName()
        {
            Assert.Equal("Lorvonor.Values.Caps.Generic.RebootSupported", LorvonorGenericCapabilities.Restart.GetEnumEntryLabel());
            Assert.Equal(LorvonorGenericCapabilities.RebootSupported.GetEnumEntryLabel(), EnumAttributeExtractor.GetEnumEntryLabel(LorvonorGenericCapabilities.CanReboot));
            Assert.Equal("Lorvonor.Values.IpConfigSource.ManualStable", LorvonorIpAddressSource.Static.GetEnumEntryLabel());
            Assert.Equal("Lorvonor.Values.AutoNegotiation.State.Successful", EnumAttributeExtractor.GetEnumEntryLabel(LorvonorAutoNegState.Complete));
            Assert.Equal("Lorvonor.Values.Caps.Logs.DeviceLog", LorvonorLogCapabilities.HasDeviceLog.GetEnumEntryLabel());

            // Every single value of a labelled enum has a label, whichever of its names ToString picks.
            foreach (Type type in new[] { typeof(LorvonorGenericCapabilities), typeof(LorvonorLogCapabilities), typeof(LorvonorIpAddressSource), typeof(LorvonorAutoNegState), typeof(LorvonorAcdState) })
                foreach (Enum value in Enum.GetValues(type))
                    Assert.False(string.IsNullOrEmpty(value.GetEnumEntryLabel()), type.Name + "." + value);
        }

        [Fact]
        public void TheOptionTheProgramSetsSwitchesOnNoProtocolsOwnFilter()
        {
            // 003 starts every protocol with IgnoreServiceModeDevices; 005–009 test their own bits with & as below.
            LorvonorProtocolOptions options = LorvonorProtocolOptions.IgnoreServiceModeDevices;
            var own = new[]
            {
                LorvonorProtocolOptions.ShowConfiguredDevicesOnly, LorvonorProtocolOptions.ShowKnownVendorsOnly, LorvonorProtocolOptions.KeepLostDevicesInList,
                LorvonorProtocolOptions.OnlySupportedDevices, LorvonorProtocolOptions.OnlyReadyDevices,
                LorvonorProtocolOptions.OnlyDiscoverWhenNoDevicesFoundByOtherProtocols, LorvonorProtocolOptions.IgnoreUnknownDevices, LorvonorProtocolOptions.ShowNoDevices,
            };
            Assert.All(own, flag => Assert.False((options & flag) > 0, flag.ToString()));
            Assert.Equal(own.Length, own.Distinct().Count());

            options |= LorvonorProtocolOptions.OnlyReadyDevices;
            Assert.True((options & LorvonorProtocolOptions.OnlyReadyDevices) > 0);
            Assert.False((options & LorvonorProtocolOptions.OnlySupportedDevices) > 0);
        }

        [Fact]
        public void NamesThatTheProgramEnablesAndHandlesUnderDifferentWordsAreOneValue()
        {
            // GetDeviceActions enables by the first name, the action handler acts on the second.
            Assert.Equal(LorvonorDeviceState.Active, LorvonorDeviceState.Operational);
            Assert.Equal(LorvonorDeviceState.Operational, LorvonorDeviceState.UnicastConnection);
            Assert.Equal(LorvonorDeviceState.NoConnection, LorvonorDeviceState.Inactive);
            Assert.NotEqual(LorvonorDeviceState.Locating, LorvonorDeviceState.Normal);
            Assert.Equal(LorvonorAuthentication.NoAuthToDevice, LorvonorAuthentication.AuthenticationRequired);
            Assert.Equal(LorvonorUserInteractionResult.CancelAll, LorvonorUserInteractionResult.AllCanceled);
            Assert.Equal(LorvonorDiscoverResult.NoResponse, LorvonorDiscoverResult.NoDevice);
            Assert.NotEqual(LorvonorDiscoverResult.Pending, LorvonorDiscoverResult.Success);
            Assert.Equal(LorvonorLogCapabilities.Device | LorvonorLogCapabilities.Application,
                LorvonorLogCapabilities.HasDeviceLog | LorvonorLogCapabilities.HasNetworkManagementLog);
            Assert.NotEqual(LorvonorFirmwareUpdateCapabilities.None, LorvonorFirmwareUpdateCapabilities.OfflineViaJson & LorvonorFirmwareUpdateCapabilities.FirmwareUpdateByLorvonor);
        }
    }
}
