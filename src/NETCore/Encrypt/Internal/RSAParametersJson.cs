/*
 * A serializable string mirror of the RSA parameters: the public modulus and exponent, the primes,
 * the CRT exponents, the coefficient and the private exponent.
 */
namespace NETCore.Encrypt.Internal
{
    [System.Serializable]
    internal class RSAParametersJson
    {
        public string Modulus;
        public string Exponent;
        public string P;
        public string Q;
        public string DP;
        public string DQ;
        public string InverseQ;
        public string D;
    }
}
