using LORVINOR.FT.Net;
using System;

namespace LorvonorCore
{
    /// <summary>
    /// Contains config data for ip configurations
    /// </summary>
    public class LorvonorConfigIpConfiguration : ICloneable
    {
        /// <summary>
        /// Contains the config data
        /// </summary>
        public bool Dhcp;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public IPAddress Address = IPAddress.EmptyIPv4Address;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public IPAddress SubnetMask = IPAddress.EmptyIPv4Address;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public IPAddress DefaultGateway = IPAddress.EmptyIPv4Address;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public bool AcdEnabled;


        /// <summary>
        /// Whether the ip configuration was applicable to the device
        /// </summary>
        public bool IpConfigurationApplicable;
        /// <summary>
        /// Whether the dhcp setting was applicable to the device
        /// </summary>
        public bool DhcpApplicable;
        /// <summary>
        /// Whether the address was applicable to the device
        /// </summary>
        public bool AddressApplicable;
        /// <summary>
        /// Whether the subnet mask was applicable to the device
        /// </summary>
        public bool SubnetMaskApplicable;
        /// <summary>
        /// Whether the default gateway was applicable to the device
        /// </summary>
        public bool DefaultGatewayApplicable;
        /// <summary>
        /// Whether the acd enabled setting was applicable to the device
        /// </summary>
        public bool AcdEnabledApplicable;


        /// <summary>
        /// A memberwise copy is enough only while IPAddress values are not changed in place, since
        /// clone and original share those references.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }


    /// <summary>
    /// Contains config data for ethernet interfaces
    /// </summary>
    public class LorvonorConfigEthernetInterface : ICloneable
    {
        /// <summary>
        /// Contains the config data
        /// </summary>
        public bool IfUp;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public uint Speed;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public bool FullDuplex;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public bool AutoNegEnabled;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public LorvonorConfigIpConfiguration[] IpConfigurations = new LorvonorConfigIpConfiguration[0];


        /// <summary>
        /// Whether any of the interface settings or one of the containing ip configurations was applicable to the device
        /// </summary>
        public bool InterfaceApplicable;
        /// <summary>
        /// Whether the if-up setting was applicable to the device
        /// </summary>
        public bool IfUpApplicable;
        /// <summary>
        /// Whether the speed setting was applicable to the device
        /// </summary>
        public bool SpeedApplicable;
        /// <summary>
        /// Whether the full-duplex setting was applicable to the device
        /// </summary>
        public bool FullDuplexApplicable;
        /// <summary>
        /// Whether the auto-neg enabled setting was applicable to the device
        /// </summary>
        public bool AutoNegEnabledApplicable;

        /// <summary>
        /// The array is rebuilt and each IP configuration cloned, so editing the clone's
        /// configurations leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            LorvonorConfigEthernetInterface clone = (LorvonorConfigEthernetInterface)this.MemberwiseClone();
            // A null IpConfigurations array throws here, because Length is read without a check.
            clone.IpConfigurations = new LorvonorConfigIpConfiguration[this.IpConfigurations.Length];
            for (int i = 0; i < this.IpConfigurations.Length; i++)
            {
                clone.IpConfigurations[i] = (LorvonorConfigIpConfiguration)IpConfigurations[i].Clone();
            }
            return clone;
        }
    }


    /// <summary>
    /// Contains config data for a LORVONOR device
    /// </summary>
    public class LorvonorConfigData : ICloneable
    {
        /// <summary>
        /// Contains the config data
        /// </summary>
        public string Tag;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public LorvonorConfigEthernetInterface[] EthernetInterfaces = new LorvonorConfigEthernetInterface[0];
        /// <summary>
        /// Contains the config data
        /// </summary>
        public IPAddress NameServer1 = IPAddress.EmptyIPv4Address;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public IPAddress NameServer2 = IPAddress.EmptyIPv4Address;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public string DefaultDomain;
        /// <summary>
        /// Contains the config data
        /// </summary>
        public string Hostname;


        /// <summary>
        /// Whether the tag was applicable to the device
        /// </summary>
        public bool TagApplicable;
        /// <summary>
        /// Whether the name server 1 was applicable to the device
        /// </summary>
        public bool NameServer1Applicable;
        /// <summary>
        /// Whether the name server 2 was applicable to the device
        /// </summary>
        public bool NameServer2Applicable;
        /// <summary>
        /// Whether the default domain was applicable to the device
        /// </summary>
        public bool DefaultDomainApplicable;
        /// <summary>
        /// Whether the hostname was applicable to the device
        /// </summary>
        public bool HostnameApplicable;


        /// <summary>
        /// Returns true if any flag at device, interface or IP configuration level is set. Each
        /// loop stops as soon as one is found.
        /// </summary>
        public bool ContainsApplicableValues()
        {
            bool result = TagApplicable || NameServer1Applicable || NameServer2Applicable || DefaultDomainApplicable || HostnameApplicable;

            // The !result guard makes the scan stop at the first applicable interface or
            // configuration.
            for (int i = 0; i < EthernetInterfaces.Length && !result; i++)
            {
                result = EthernetInterfaces[i].InterfaceApplicable || EthernetInterfaces[i].IfUpApplicable || EthernetInterfaces[i].FullDuplexApplicable || EthernetInterfaces[i].SpeedApplicable || EthernetInterfaces[i].AutoNegEnabledApplicable;

                for (int j = 0; j < EthernetInterfaces[i].IpConfigurations.Length && !result; j++)
                {
                    result = EthernetInterfaces[i].IpConfigurations[j].IpConfigurationApplicable || EthernetInterfaces[i].IpConfigurations[j].AcdEnabledApplicable || EthernetInterfaces[i].IpConfigurations[j].DhcpApplicable || EthernetInterfaces[i].IpConfigurations[j].AddressApplicable || EthernetInterfaces[i].IpConfigurations[j].SubnetMaskApplicable || EthernetInterfaces[i].IpConfigurations[j].DefaultGatewayApplicable;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks only the InterfaceApplicable summary flag, not the per-setting flags of each
        /// interface.
        /// </summary>
        public bool AnyEthernetInterfaceApplicable()
        {
            for (int i = 0; i < EthernetInterfaces.Length; i++)
            {
                if (EthernetInterfaces[i].InterfaceApplicable)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Narrows each Applicable flag to settings that were requested, are writable on the device
        /// and differ from its current value. Flags can only be cleared here, never set, except
        /// InterfaceApplicable, which is rebuilt. Interfaces and configurations are matched to
        /// deviceData by index, so deviceData must have at least as many entries, or indexing
        /// throws.
        /// </summary>
        public void CreateDiffData(ILorvonorData deviceData)
        {
            // Example: TagApplicable stays true only if it was true, the TagWritable bit is set
            // and Tag differs from the device tag.
            TagApplicable = TagApplicable && ((deviceData.GenericCapabilities & LorvonorGenericCapabilities.TagWritable) != 0) && (Tag != deviceData.Tag);
            NameServer1Applicable = NameServer1Applicable && ((deviceData.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0) && (NameServer1 != deviceData.NameServer1);
            NameServer2Applicable = NameServer2Applicable && ((deviceData.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0) && (NameServer2 != deviceData.NameServer2);
            DefaultDomainApplicable = DefaultDomainApplicable && ((deviceData.IpCapabilities & LorvonorIpCapabilities.DnsWritable) != 0) && (DefaultDomain != deviceData.DefaultDomain);
            HostnameApplicable = HostnameApplicable && ((deviceData.IpCapabilities & LorvonorIpCapabilities.HostnameWritable) != 0) && (Hostname != deviceData.Hostname);

            for (int i = 0; i < EthernetInterfaces.Length; i++)
            {
                if (EthernetInterfaces[i].InterfaceApplicable)
                {
                    // The comparison is with InterfaceUp, the configured value on the device, not
                    // with any actual state.
                    EthernetInterfaces[i].IfUpApplicable = EthernetInterfaces[i].IfUpApplicable && ((deviceData.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.InterfaceCanBeTurnedOff) != 0) && !(EthernetInterfaces[i].IfUp == deviceData.EthernetInterfaces[i].InterfaceUp);
                    // Auto-negotiation is resolved before speed and duplex because the branch
                    // below depends on its final flag.
                    EthernetInterfaces[i].AutoNegEnabledApplicable = EthernetInterfaces[i].AutoNegEnabledApplicable && ((deviceData.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationWritable) != 0) && !(EthernetInterfaces[i].AutoNegEnabled == deviceData.EthernetInterfaces[i].AutoNegEnabled);
                    
                    // When auto-negotiation is writable but speed and duplex cannot be written
                    // while it is on, they are dropped if auto-negotiation will end up enabled.
                    // That holds when the device keeps it on (no change) or the wanted change
                    // turns it on.
                    if ((deviceData.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.AutoNegotiationWritable) != 0 && (deviceData.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteableWhileAutoNeg) == 0 && (!EthernetInterfaces[i].AutoNegEnabledApplicable && deviceData.EthernetInterfaces[i].AutoNegEnabled || EthernetInterfaces[i].AutoNegEnabledApplicable && EthernetInterfaces[i].AutoNegEnabled))
                    {
                        EthernetInterfaces[i].SpeedApplicable = false;
                        EthernetInterfaces[i].FullDuplexApplicable = false;
                    }
                    else
                    {
                        EthernetInterfaces[i].SpeedApplicable = EthernetInterfaces[i].SpeedApplicable && ((deviceData.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) != 0) && !(EthernetInterfaces[i].Speed == deviceData.EthernetInterfaces[i].Speed);
                        EthernetInterfaces[i].FullDuplexApplicable = EthernetInterfaces[i].FullDuplexApplicable && ((deviceData.EthernetInterfaces[i].EthernetCapabilities & LorvonorEthernetCapabilities.EthernetParamsWriteable) != 0) && !(EthernetInterfaces[i].FullDuplex == deviceData.EthernetInterfaces[i].FullDuplex);
                    }
                    
                    // Rebuilt from the per-setting flags. The loop below may set it again if an IP
                    // configuration still has changes.
                    EthernetInterfaces[i].InterfaceApplicable = EthernetInterfaces[i].IfUpApplicable || EthernetInterfaces[i].AutoNegEnabledApplicable || EthernetInterfaces[i].SpeedApplicable || EthernetInterfaces[i].FullDuplexApplicable;

                    for (int j = 0; j < EthernetInterfaces[i].IpConfigurations.Length; j++)
                    {
                        // Configurations not marked applicable are left as they are and do not add
                        // to InterfaceApplicable.
                        if (EthernetInterfaces[i].IpConfigurations[j].IpConfigurationApplicable)
                        {
                            EthernetInterfaces[i].IpConfigurations[j].AcdEnabledApplicable = EthernetInterfaces[i].IpConfigurations[j].AcdEnabledApplicable && ((deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.AcdWritable) != 0) && !(EthernetInterfaces[i].IpConfigurations[j].AcdEnabled == deviceData.EthernetInterfaces[i].IpConfigurations[j].AcdEnabled);
                            // DHCP is resolved before the manual address fields because the branch
                            // below depends on its final flag.
                            EthernetInterfaces[i].IpConfigurations[j].DhcpApplicable = EthernetInterfaces[i].IpConfigurations[j].DhcpApplicable && ((deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpWritable) != 0) && !(EthernetInterfaces[i].IpConfigurations[j].Dhcp == deviceData.EthernetInterfaces[i].IpConfigurations[j].Dhcp);
                            
                            // Follows the same rule as auto-negotiation: manual address, mask and
                            // gateway are dropped if DHCP will be on and they cannot be written in
                            // automatic mode.
                            if ((deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.DhcpWritable) != 0 && (deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigWritableInAuto) == 0 && (!EthernetInterfaces[i].IpConfigurations[j].DhcpApplicable && deviceData.EthernetInterfaces[i].IpConfigurations[j].Dhcp || EthernetInterfaces[i].IpConfigurations[j].DhcpApplicable && EthernetInterfaces[i].IpConfigurations[j].Dhcp))
                            {
                                EthernetInterfaces[i].IpConfigurations[j].AddressApplicable = false;
                                EthernetInterfaces[i].IpConfigurations[j].SubnetMaskApplicable = false;
                                EthernetInterfaces[i].IpConfigurations[j].DefaultGatewayApplicable = false;
                            }
                            else
                            {
                                EthernetInterfaces[i].IpConfigurations[j].AddressApplicable = EthernetInterfaces[i].IpConfigurations[j].AddressApplicable && ((deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) != 0) && (EthernetInterfaces[i].IpConfigurations[j].Address != deviceData.EthernetInterfaces[i].IpConfigurations[j].Address);
                                EthernetInterfaces[i].IpConfigurations[j].SubnetMaskApplicable = EthernetInterfaces[i].IpConfigurations[j].SubnetMaskApplicable && ((deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) != 0) && (EthernetInterfaces[i].IpConfigurations[j].SubnetMask != deviceData.EthernetInterfaces[i].IpConfigurations[j].SubnetMask);
                                EthernetInterfaces[i].IpConfigurations[j].DefaultGatewayApplicable = EthernetInterfaces[i].IpConfigurations[j].DefaultGatewayApplicable && ((deviceData.EthernetInterfaces[i].IpConfigurations[j].IpConfigCapabilities & LorvonorIpConfigCapabilities.ManualIpConfigSupported) != 0) && (EthernetInterfaces[i].IpConfigurations[j].DefaultGateway != deviceData.EthernetInterfaces[i].IpConfigurations[j].DefaultGateway);
                            }
                            
                            // Computed before it is ORed into the interface flag, so one remaining
                            // change keeps the whole interface applicable.
                            EthernetInterfaces[i].IpConfigurations[j].IpConfigurationApplicable = EthernetInterfaces[i].IpConfigurations[j].AcdEnabledApplicable || EthernetInterfaces[i].IpConfigurations[j].DhcpApplicable || EthernetInterfaces[i].IpConfigurations[j].AddressApplicable || EthernetInterfaces[i].IpConfigurations[j].SubnetMaskApplicable || EthernetInterfaces[i].IpConfigurations[j].DefaultGatewayApplicable;
                            EthernetInterfaces[i].InterfaceApplicable |= EthernetInterfaces[i].IpConfigurations[j].IpConfigurationApplicable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deep copy down to IP configurations, so CreateDiffData can run on the clone without
        /// changing the original flags.
        /// </summary>
        public object Clone()
        {
            LorvonorConfigData clone = (LorvonorConfigData)this.MemberwiseClone();
            clone.EthernetInterfaces = new LorvonorConfigEthernetInterface[EthernetInterfaces.Length];
            for (int i = 0; i < EthernetInterfaces.Length; i++)
            {
                clone.EthernetInterfaces[i] = (LorvonorConfigEthernetInterface)EthernetInterfaces[i].Clone();
            }
            return clone;
        }
    }
}
