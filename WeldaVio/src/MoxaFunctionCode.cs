/*
 * Request function codes; ParseResponse2 accepts only replies coded 0x80 or above.
 */
namespace WeldaVio
{
	public enum MoxaFunctionCode
	{
		Discover = 0x01,
		Locate = 0x02,
		ReadTag = 0x10,
		ReadDeviceData = 0x16,
		ReadSubnetMask = 0x22,
		ReadDefaultGateway = 0x23,
		ReadIpMode = 0x24,
		ReadDnsServer = 0x27,
	}
}
