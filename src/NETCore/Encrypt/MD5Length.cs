/*
 * Each MD5Length member's value equals its suffix, 16 or 32.
 */
namespace NETCore.Encrypt
{
    public enum MD5Length
    {
        L16 = 16, L32 = 32
    }
}
