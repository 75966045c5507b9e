/*
 * Encrypts and decrypts text as AES with a fixed 32-byte key and 16-byte IV, carrying ciphertext
 * as Base64 strings. Encrypt and Decrypt are each other's inverse, and each maps null or empty
 * input to an empty string. So a null value comes back from a round trip as empty.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace time.track.logic
{
    /// <summary>
    /// Cipher of the encrypted columns: AES-256 with a key and IV held in the class, stored as Base64.
    /// </summary>
    public static class CryptorEngine
    {
        /// <summary>
        /// SHA-256 yields 32 bytes, which makes this an AES-256 key.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("time.track.CryptorEngine.Key"));
        /// <summary>
        /// MD5 yields 16 bytes, the AES block size the IV must match.
        /// </summary>
        private static readonly byte[] IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("time.track.CryptorEngine.IV"));

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // Aes.Create defaults to CBC mode with PKCS7 padding, and Decrypt relies on the same
            // defaults.
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV))
            {
                // Text that is not valid Base64 throws FormatException here, and bytes that fail
                // padding throw CryptographicException on the next line.
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
