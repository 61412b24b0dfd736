/*
 * Encrypts and decrypts strings with AES, using a key derived by PBKDF2 from a passphrase and
 * salt. Each Encrypt draws a fresh random IV, puts it in front of the ciphertext and
 * Base64-encodes the whole. Decrypt splits the same number of leading bytes back off. Both sides
 * must therefore be built with an iv string of the same UTF-8 length. The constructor uses only
 * that string's length, never its bytes.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Galdario.Common
{
    public class StringEncrypter
    {
        /// <summary>
        /// 32 bytes, so AES runs with a 256-bit key.
        /// </summary>
        private readonly byte[] key;
        /// <summary>
        /// Number of IV bytes written at the front of each ciphertext and read back from there; AES
        /// takes a 16-byte IV, so any other length makes creating the transform throw.
        /// </summary>
        private readonly int ivLength;

        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public StringEncrypter(string passphrase, string salt, string iv)
        {
            // The same passphrase and salt always derive the same key, which lets a separate
            // instance decrypt what this one encrypted.
            using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(passphrase, Encoding.UTF8.GetBytes(salt)))
            {
                this.key = keyBytes.GetBytes(32);
            }
            this.ivLength = Encoding.UTF8.GetBytes(iv).Length;
        }

        /*****************************************************************************************
         * Encrypt()
         *****************************************************************************************/
        public string Encrypt(string text)
        {
            byte[] messageIV = new byte[this.ivLength];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                // A new IV on every call means that encrypting the same text twice gives different
                // output.
                random.GetBytes(messageIV);
            }
            // Layout is IV bytes, then ciphertext with PKCS7 padding, all in Base64; for example,
            // a 16-byte IV plus 5 bytes of text padded to 16 gives 32 bytes, which is 44
            // characters.
            return Convert.ToBase64String(messageIV.Concat(this.Transform(Encoding.UTF8.GetBytes(text), messageIV, true)).ToArray());
        }

        /*****************************************************************************************
         * Decrypt()
         *****************************************************************************************/
        public string Decrypt(string text)
        {
            // Text that is not Base64 throws FormatException here.
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(this.Transform(data.Skip(this.ivLength).ToArray(), data.Take(this.ivLength).ToArray(), false));
        }

        /*****************************************************************************************
         * Transform()
         *****************************************************************************************/
        private byte[] Transform(byte[] data, byte[] iv, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(this.key, iv) : aes.CreateDecryptor(this.key, iv))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
