/*
 * Turns numeric device type and vendor ids into display names by looking them up in XML documents
 * embedded in the assembly. Each document is loaded on first use from the first manifest resource
 * whose name ends with the expected file name, then cached in a static field for later calls.
 */
using System;
using System.Xml;
using System.Diagnostics;

namespace LORVINOR.FT.Communication.EthernetIP
{
	public static class EthernetIPSupport
	{
		static XmlDocument _eipDeviceTypesDoc;
		static XmlDocument _eipVendorsDoc;

		public static bool ResolveDeviceType(UInt16 deviceTypeNumber, out string deviceType)
		{
			System.Reflection.Assembly resAssembly = null;
			string[] resNames = null;

			if (_eipDeviceTypesDoc == null)
			{
				resAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				resNames = resAssembly.GetManifestResourceNames();
				foreach (string resName in resNames)
				{
					if (resName.EndsWith("EipDeviceTypes.xml"))
					{
						_eipDeviceTypesDoc = new XmlDocument();
						// With no resolver set, the loader does not fetch external entities or
						// DTDs that the document references.
						_eipDeviceTypesDoc.XmlResolver = null;
						_eipDeviceTypesDoc.Load(resAssembly.GetManifestResourceStream(resName));
						break;
					}
				}
				// Reports an assertion failure when no embedded resource has that name suffix.
				Trace.Assert(_eipDeviceTypesDoc != null);
			}

			// The number is formatted as four uppercase hex digits, so 0x000C matches
			// number='000C'.
			XmlNode deviceTypeNode = _eipDeviceTypesDoc.SelectSingleNode(string.Format("/EthernetIpDeviceTypes/DeviceType[@number='{0:X4}']", deviceTypeNumber));
			if (deviceTypeNode != null)
			{
				deviceType = deviceTypeNode["Name"].InnerText;
				return true;
			}
			else
			{
				deviceType = null;
				return false;
			}
		}

		public static bool ResolveVendor(UInt16 vendorId, out string vendor)
		{
			System.Reflection.Assembly resAssembly = null;
			string[] resNames = null;

			if (_eipVendorsDoc == null)
			{
				resAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				resNames = resAssembly.GetManifestResourceNames();
				foreach (string resName in resNames)
				{
					if (resName.EndsWith("EipVendors.xml"))
					{
						_eipVendorsDoc = new XmlDocument();
						_eipVendorsDoc.XmlResolver = null;
						_eipVendorsDoc.Load(resAssembly.GetManifestResourceStream(resName));
						break;
					}
				}
				Trace.Assert(_eipVendorsDoc != null);
			}

			// Unlike device types, vendor ids are matched as zero-padded decimal: 42 becomes
			// '0042', while 12345 keeps all five digits.
			XmlNode vendorNode = _eipVendorsDoc.SelectSingleNode(string.Format("/EthernetIpVendors/Vendor[@id='{0:0000}']", vendorId));
			// An entry named reserved, in any letter case, counts as unresolved and returns false.
			if (vendorNode != null && vendorNode["Name"].InnerText.ToLowerInvariant() != "reserved")
			{
				vendor = vendorNode["Name"].InnerText;
				return true;
			}
			else
			{
				vendor = null;
				return false;
			}
		}
	}
}
