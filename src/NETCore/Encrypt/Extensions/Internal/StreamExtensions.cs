/*
 * Writes a whole byte array to a stream in one Write call, starting at offset zero.
 */
using System.IO;

namespace NETCore.Encrypt.Extensions.Internal
{
    internal static class StreamExtensions
    {
        public static void WriteAll(this Stream stream, byte[] byts)
        {
            stream.Write(byts, 0, byts.Length);
        }
    }
}
