/*
 * Distinguishes XML and JSON forms of RSA keys, valued 0 and 1.
 */
namespace NETCore.Encrypt.Internal
{
    public enum RsaKeyType
    {
        XML = 0,
        JSON = 1
    }
}
