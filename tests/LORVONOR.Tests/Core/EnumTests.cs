/*
 * Checks that enum names which alias another value return that value's label, through both the
 * extension method and the static call, and that every value of five labelled enums has a
 * non-empty label.
 */
using System;
using LorvonorCore;
using Xunit;

namespace LORVONOR.Tests.Core
{
    public class EnumTests
    {
        [Fact]
        public void AliasesCarryTheLabelOfTheValueTheyName()
        {
            // Restart and CanReboot are aliases, so both give the label of RebootSupported.
            Assert.Equal("Lorvonor.Values.Caps.Generic.RebootSupported", LorvonorGenericCapabilities.Restart.GetEnumEntryLabel());
            Assert.Equal(LorvonorGenericCapabilities.RebootSupported.GetEnumEntryLabel(), EnumAttributeExtractor.GetEnumEntryLabel(LorvonorGenericCapabilities.CanReboot));
            // The label follows the value being named, not the alias's own name: Static gives
            // ManualStable, and Complete gives Successful.
            Assert.Equal("Lorvonor.Values.IpConfigSource.ManualStable", LorvonorIpAddressSource.Static.GetEnumEntryLabel());
            Assert.Equal("Lorvonor.Values.AutoNegotiation.State.Successful", EnumAttributeExtractor.GetEnumEntryLabel(LorvonorAutoNegState.Complete));
            Assert.Equal("Lorvonor.Values.Caps.Logs.DeviceLog", LorvonorLogCapabilities.HasDeviceLog.GetEnumEntryLabel());

            // Every single value of a labelled enum has a label, whichever of its names ToString picks.
            foreach (Type type in new[] { typeof(LorvonorGenericCapabilities), typeof(LorvonorLogCapabilities), typeof(LorvonorIpAddressSource), typeof(LorvonorAutoNegState), typeof(LorvonorAcdState) })
                foreach (Enum value in Enum.GetValues(type))
                    Assert.False(string.IsNullOrEmpty(value.GetEnumEntryLabel()), type.Name + "." + value);
        }
    }
}
