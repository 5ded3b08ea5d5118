// Stand-in (see README): decodes the raw form of a magnetic stripe track into its characters.
//
// The raw form of a track (what the printer SDK's get_MagData returns): the bits in the order the read head meets
// them, written as the characters '0' and '1' (other characters are ignored); clocking zeros may lead and trail.
// Each character is its data bits, least significant first, then its parity bit where the format has one (odd
// parity: the data and parity bits hold an odd number of ones). A recorded track is: start sentinel, data, end
// sentinel, LRC. The LRC's data bits are the exclusive or of the data bits of all characters before it; its parity
// bit is its own odd parity (with a full LRC, the exclusive or of their parity bits).
// Character values: 6-bit (ISO track 1) value + 0x20; 4-bit (ISO tracks 2 and 3, VING) value + 0x30; JIS 8-bit
// (7 data bits) the character code itself, with 0x7F as sentinel. JIS II is recorded with reversed character bits
// (each character: parity bit, then the data bits most significant first).
// Example, ISO track 2 ";1?": 11010 10000 11111 10101 (the last group is the LRC).
using System.Text;

namespace DecodeMagData
{
    public class DecodeMag
    {
        public enum EncodingFormatType { DO_NOT_DECODE, DEC_SIX_BIT_PLUS_PARITY, ABA_FOUR_BIT_PLUS_PARITY, JIS_EIGHT_BIT_PLUS_PARITY, VING_FOUR_BIT_NO_PARITY }

        public enum ParityType { NO_PARITY, ODD_PARITY }

        /// <summary>
        /// Decodes a raw track. rawModeParity: each character carries a parity bit (checked with ODD_PARITY).
        /// reverseBitOrder: the data bits come most significant first. reverseCharacterBits: all bits of a character,
        /// parity included, come in the reverse of that order. With sentinels the text runs from the start to the
        /// end sentinel (both shown) and the LRC is checked; without, or on a track that does not begin with the start
        /// sentinel, the characters are framed from the first 1 bit and shown up to the trailing clocking zeros. DO_NOT_DECODE gives the raw text.
        /// </summary>
        public string Decode(string rawTrack, bool rawModeParity, bool reverseBitOrder, bool reverseCharacterBits, bool checkFullLRC,
            string startSentinel, string endSentinel, ParityType parityType, EncodingFormatType encodingFormat)
        {
            if (encodingFormat == EncodingFormatType.DO_NOT_DECODE || string.IsNullOrEmpty(rawTrack))
                return rawTrack;
            StringBuilder bits = new StringBuilder();
            foreach (char c in rawTrack)
                if (c == '0' || c == '1')
                    bits.Append(c);
            string stream = bits.ToString();
            int size = encodingFormat == EncodingFormatType.DEC_SIX_BIT_PLUS_PARITY ? 6 : encodingFormat == EncodingFormatType.JIS_EIGHT_BIT_PLUS_PARITY ? 7 : 4;
            int offset = size == 6 ? 0x20 : size == 7 ? 0 : 0x30;
            int width = size + (rawModeParity ? 1 : 0);
            int first = reverseCharacterBits && rawModeParity ? 1 : 0;
            bool msbFirst = reverseBitOrder != reverseCharacterBits;
            int value = 0, parity = 0, ones = 0;
            // Reads the character at a bit position into value, parity and ones.
            System.Func<int, string> read = at =>
            {
                value = 0;
                ones = 0;
                for (int i = 0; i < size; i++)
                {
                    if (stream[at + first + i] == '1')
                    {
                        value |= 1 << (msbFirst ? size - 1 - i : i);
                        ones++;
                    }
                }
                parity = rawModeParity && stream[at + (first == 1 ? 0 : size)] == '1' ? 1 : 0;
                return ((char)(value + offset)).ToString();
            };
            int pos = stream.IndexOf('1');
            if (pos < 0)
                return "";
            if (startSentinel != "")
            {
                // The start sentinel is the first character after the clocking zeros; a track without it (a raw
                // one) is read without sentinels.
                int start = 0;
                for (; start <= pos && start + width <= stream.Length && read(start) != startSentinel; start++) { }
                if (start <= pos && start + width <= stream.Length)
                    pos = start;
                else
                    startSentinel = endSentinel = "";
            }
            StringBuilder text = new StringBuilder();
            int lrc = 0, lrcParity = 0;
            bool ended = false;
            for (; pos + width <= stream.Length; pos += width)
            {
                string ch = read(pos);
                bool parityOk = parityType != ParityType.ODD_PARITY || !rawModeParity || (ones + parity) % 2 == 1;
                if (ended)
                    return value != lrc || (checkFullLRC ? parity != lrcParity : !parityOk) ? "LRC error" : text.ToString();
                if (startSentinel == "" && value == 0 && parity == 0)
                    break;
                if (!parityOk)
                    return "Parity error in character " + (text.Length + 1);
                text.Append(ch);
                lrc ^= value;
                lrcParity ^= parity;
                ended = endSentinel != "" && ch == endSentinel && text.Length > 1;
            }
            if (endSentinel != "")
                return ended ? "LRC missing" : "End sentinel not found";
            return text.ToString();
        }
    }
}
