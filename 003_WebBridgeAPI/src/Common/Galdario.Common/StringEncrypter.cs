using System;
using System.Security.Cryptography;
using System.Text;

namespace Galdario.Common
{
    public class StringEncrypter
    {
        private readonly byte[] key;
        private readonly byte[] iv;

        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public StringEncrypter(string passphrase, string salt, string iv)
        {
            using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(passphrase, Encoding.UTF8.GetBytes(salt)))
            {
                this.key = keyBytes.GetBytes(32);
            }
            this.iv = Encoding.UTF8.GetBytes(iv);
        }

        /*****************************************************************************************
         * Encrypt()
         *****************************************************************************************/
        public string Encrypt(string text)
        {
            return Convert.ToBase64String(this.Transform(Encoding.UTF8.GetBytes(text), true));
        }

        /*****************************************************************************************
         * Decrypt()
         *****************************************************************************************/
        public string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(this.Transform(Convert.FromBase64String(text), false));
        }

        /*****************************************************************************************
         * Transform()
         *****************************************************************************************/
        private byte[] Transform(byte[] data, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(this.key, this.iv) : aes.CreateDecryptor(this.key, this.iv))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
