/*
 * An exception that reports an RSA length limit, together with the key size and padding mode it
 * applies to and an optional message.
 */
using System;
using System.Security.Cryptography;

namespace NETCore.Encrypt
{
    public class OutofMaxlengthException : Exception
    {

        public int MaxLength { get; private set; }

        /// <summary>
        /// Null when the three-argument constructor is used.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public int KeySize { get; private set; }

        public RSAEncryptionPadding RSAEncryptionPadding { get; private set; }

        public OutofMaxlengthException(int maxLength, int keySize, RSAEncryptionPadding rsaEncryptionPadding)
        {
            MaxLength = maxLength;
            KeySize = keySize;
            RSAEncryptionPadding = rsaEncryptionPadding;
        }

        /// <summary>
        /// The message is stored only in ErrorMessage; the base Exception is never given it, so
        /// Exception.Message keeps its default text.
        /// </summary>
        public OutofMaxlengthException(string message, int maxLength, int keySize, RSAEncryptionPadding rsaEncryptionPadding) : this(maxLength, keySize, rsaEncryptionPadding)
        {
            ErrorMessage = message;
        }
    }
}
