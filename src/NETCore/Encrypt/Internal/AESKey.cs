/*
 * Holds an AES key and initialization vector as strings, with no checks on their contents.
 */
namespace NETCore.Encrypt.Internal
{
    public class AESKey
    {
        public string Key { get; set; }

        public string IV { get; set; }
    }
}
