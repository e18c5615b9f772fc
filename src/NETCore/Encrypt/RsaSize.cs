/*
 * Each member's value is the RSA key size in bits that it names.
 */
namespace NETCore.Encrypt
{
    public enum RsaSize
    {
        R2048 = 2048, R3072 = 3072, R4096 = 4096
    }
}
