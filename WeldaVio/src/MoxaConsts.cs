/*
 * Server port, minimum frame size and the 10-second pause between discovery broadcasts.
 */
namespace WeldaVio
{
	public static class MoxaConsts
	{
		public const int DefaultServerPort = 4800;
		public const int FrameMinSize = 8;
		public const int DiscoverIntervalMs = 10000;
	}
}
