/*
 * Helpers for HART data: conversion between .NET strings and packed ASCII, where four 6-bit
 * characters share three bytes, and a lookup of manufacturer and device names in XML lists
 * embedded as assembly resources. The packing functions keep no state and work on any multiple of
 * three bytes or four characters. The lookup keeps the parsed XML documents in static fields after
 * first use.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;


namespace LORVINOR.FT.Communication.Hart
{
    public static class HartSupport
    {
        /// <summary>
        /// Returns null rather than throwing when offset is past the end, the range runs past the
        /// array, or length is not a multiple of 3; a length of -1 means up to the end. Each 3
        /// bytes yield 4 characters, so 6 bytes give an 8-character string.
        /// </summary>
        public static string UnpackPackedAscii(byte[] packedBytes, int offset = 0, int length = -1)
        {
            if (packedBytes == null)
                throw new ArgumentException("'packedBytes' must not be null!", "packedBytes");
            if (offset < 0)
                throw new ArgumentException("'offset' has to be greater than or equal to 0!", "offset");
            if (length < -1)
                throw new ArgumentException("'length' must not be smaller than -1!", "length");

            if ((packedBytes == null) || (offset >= packedBytes.Length))
                return null;

            if (length < 0)
                length = packedBytes.Length - offset;
            if ((offset + length > packedBytes.Length) || (length % 3 != 0))
                return null;

            var result = new byte[(length / 3) * 4];
            int i = 0;
            while (length > 0)
            {
                // build next four ASCII characters from three packed bytes
                result[i] = (byte)((packedBytes[offset] & 0xFC) >> 2);
                i++;
                result[i] = (byte)(((packedBytes[offset] & 0x03) << 4) | ((packedBytes[offset + 1] & 0xF0) >> 4));
                i++;
                result[i] = (byte)(((packedBytes[offset + 1] & 0x0F) << 2) | ((packedBytes[offset + 2] & 0xC0) >> 6));
                i++;
                result[i] = (byte)(packedBytes[offset + 2] & 0x3F);
                i++;

                // to next set of bytes
                offset += 3;
                length -= 3;
            }
            // turn bit 5 to ones (ISO 646 -> ASCII is not required because char-code is already fitting)
            for (int n = 0; n < result.Length; n++)
            {
                // Codes 0x00 to 0x1F get 0x40 added and become '@' to '_', while codes 0x20 to
                // 0x3F already equal ' ' to '?'; for example, 0x01 becomes 'A'.
                if ((result[n] & 0x20) == 0)
                    result[n] |= 0x40;
            }

            return System.Text.Encoding.ASCII.GetString(result);
        }


        /// <summary>
        /// Returns null for null or a length that is not a multiple of 4. Characters outside 32 to
        /// 95, including lowercase letters, become '?'. Only the low six bits are then kept, so 'A'
        /// (0x41) packs as 0x01.
        /// </summary>
        public static byte[] PackUnpackedAscii(string unpackedBytes)
        {
            if ((unpackedBytes == null) || (unpackedBytes.Length % 4 != 0))
                return null;

            byte[] unpackedAscii = System.Text.Encoding.ASCII.GetBytes(unpackedBytes);
            byte[] result = new byte[(unpackedAscii.Length / 4) * 3];

            int i;
            for (i = 0; i < unpackedAscii.Length; i++)
            {
                if ((unpackedAscii[i] < 32) || (unpackedAscii[i] > 95))
                    unpackedAscii[i] = (byte)'?';
                unpackedAscii[i] &= 0x3F;
            }

            int j = 0;
            for (i = 0; i < unpackedAscii.Length; i += 4)
            {
                // Four 6-bit values are packed big-endian into 24 bits, with the byte casts
                // dropping the bits shifted out; 'ABCD' packs to 0x04, 0x20, 0xC4.
                result[j++] = (byte)((unpackedAscii[i] << 2) | (unpackedAscii[i + 1] >> 4));
                result[j++] = (byte)((unpackedAscii[i + 1] << 4) | (unpackedAscii[i + 2] >> 2));
                result[j++] = (byte)((unpackedAscii[i + 2] << 6) | unpackedAscii[i + 3]);
            }
            return result;
        }

        static private XmlDocument _hartDevicesDoc, _hartCompaniesDoc;

        /// <summary>
        /// First looks for a device entry whose ExpandedDeviceCode equals the code as four
        /// uppercase hex digits (0x1122 becomes '1122') and returns its Company and Name. Otherwise
        /// it looks up the company by manufacturerId in the same format and returns only its name,
        /// with deviceType null. Returns false with both outputs null when neither matches.
        /// </summary>
        static public bool ResolveDeviceData(UInt16 expandedDeviceCode, UInt16 manufacturerId, out string manufacturer, out string deviceType)
        {
            string[] resources = null;
            System.Reflection.Assembly assembly = null;
            // The device list is loaded once, from the first resource whose name ends in
            // HARTDeviceList.xml; Trace.Assert reports if none exists.
            if (_hartDevicesDoc == null)
            {
                assembly = System.Reflection.Assembly.GetExecutingAssembly();
                resources = assembly.GetManifestResourceNames();
                foreach (string resource in resources)
                {
                    if (resource.EndsWith("HARTDeviceList.xml"))
                    {
                        _hartDevicesDoc = new XmlDocument();
                        _hartDevicesDoc.Load(assembly.GetManifestResourceStream(resource));
                        break;
                    }
                }
                System.Diagnostics.Trace.Assert(_hartDevicesDoc != null);
            }

            XmlNode deviceNode = _hartDevicesDoc.SelectSingleNode(string.Format("/HARTDeviceList/Device[ExpandedDeviceCode='{0:X4}']", expandedDeviceCode));
            if (deviceNode != null)
            {
                manufacturer = deviceNode["Company"].InnerText;
                deviceType = deviceNode["Name"].InnerText;
                return true;
            }

            // The company list is loaded only after a device lookup misses; the resource names are
            // fetched here if the device list was already cached.
            if (_hartCompaniesDoc == null)
            {
                if (assembly == null)
                {
                    assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    resources = assembly.GetManifestResourceNames();
                }
                foreach (string resource in resources)
                {
                    if (resource.EndsWith("HARTCompanyList.xml"))
                    {
                        _hartCompaniesDoc = new XmlDocument();
                        _hartCompaniesDoc.Load(assembly.GetManifestResourceStream(resource));
                        break;
                    }
                }
                System.Diagnostics.Trace.Assert(_hartCompaniesDoc != null);
            }

            XmlNode companyNode = _hartCompaniesDoc.SelectSingleNode(string.Format("/HARTCompanyList/Company[Code='{0:X4}']", manufacturerId));
            if (companyNode != null)
            {
                manufacturer = companyNode["Name"].InnerText;
                deviceType = null;
                return true;
            }

            manufacturer = null;
            deviceType = null;
            return false;
        }
    }
}
