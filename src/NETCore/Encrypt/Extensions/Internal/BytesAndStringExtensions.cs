/*
 * Converts between byte arrays and uppercase hexadecimal strings, using two characters per byte.
 */
using System.Text;
using System.Linq;
using System.Globalization;

namespace NETCore.Encrypt.Extensions.Internal
{
    internal static class BytesAndStringExtensions
    {
        internal static string ToHexString(this byte[] bytes)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("X2"));
            }

            return sb.ToString();
        }

        internal static byte[] ToBytes(this string hex)
        {
            // An empty string yields a single zero byte, not an empty array.
            if (hex.Length == 0)
            {
                return new byte[] { 0 };
            }

            // Pads an odd length on the left; for example, "ABC" becomes "0ABC", which gives the
            // bytes 0x0A and 0xBC.
            if (hex.Length % 2 == 1)
            {
                hex = "0" + hex;
            }

            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length / 2; i++)
            {
                // Any non-hex character makes byte.Parse throw FormatException.
                result[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier);
            }

            return result;
        }
    }
}
