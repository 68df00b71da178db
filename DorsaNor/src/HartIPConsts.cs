/*
 * Shared constants for HART-IP: default server port, discovery interval in milliseconds, minimum
 * discovery response size and discovery identifier.
 */
using System;

namespace DorsaNor
{
	public static class HartIPConsts
	{
		public const int					DefaultServerPort = 5094;
		public const int					DiscoverIntervalMs = 10000;
		public const int					DiscoverResponseMinSize = 38;
		public static readonly Guid			DiscoveryGuid = new Guid("4C0F38AC-48AE-4935-B689-8F21F85FC030");		
	}
}
