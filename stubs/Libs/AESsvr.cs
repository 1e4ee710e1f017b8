// Stand-in for the maker's cryptography library (JALBETIX.Cryptography.AESsvr): AES-128 in CBC mode
// with PKCS7 padding, handed on to System.Security.Cryptography.
using System;
using System.Security.Cryptography;

namespace JALBETIX.Cryptography
{
    public class AESsvr
    {
        public byte[] Key { get; set; }

        public byte[] IV { get; set; }

        public byte[] Encrypt(byte[] data)
        {
            using (Aes aes = this.CreateAes())
            using (ICryptoTransform transform = aes.CreateEncryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary>Null when the data does not decrypt with this key and IV.</summary>
        public byte[] Decrypt(byte[] data)
        {
            try
            {
                using (Aes aes = this.CreateAes())
                using (ICryptoTransform transform = aes.CreateDecryptor())
                {
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = this.Key;
            aes.IV = this.IV;
            return aes;
        }
    }
}
