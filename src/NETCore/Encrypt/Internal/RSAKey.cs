/*
 * A plain holder for an RSA key pair plus its exponent and modulus as strings; it does no parsing
 * or validation.
 */
namespace NETCore.Encrypt.Internal
{
    public class RSAKey
    {
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }
        public string Exponent { get; set; }
        public string Modulus { get; set; }
    }
}
