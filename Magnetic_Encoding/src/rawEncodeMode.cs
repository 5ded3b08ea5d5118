/*
 * Per-track encoding settings shared as static fields. Character sizes start at zero, and bit
 * reversal starts on for every track.
 */
namespace Garderio.Workbench
{
    internal class rawEncodeMode
    {
        public static int characterSizeTrack1 = 0;
        public static int characterSizeTrack2 = 0;
        public static int characterSizeTrack3 = 0;
        public static bool reverseCharBitsTrack1 = true;
        public static bool reverseCharBitsTrack2 = true;
        public static bool reverseCharBitsTrack3 = true;
    }
}
