using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RushBike_Library.Crypto
{
    /// <summary>
    /// AES-256 with a key hashed from the key string; the random IV is written before the data.
    /// </summary>
    public class AES256
    {
        public string key;

        Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }

        public byte[] AESEncrypt(byte[] data)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                    }
                    return ms.ToArray();
                }
            }
        }

        public byte[] AESDecrypt(byte[] data)
        {
            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[16];
                System.Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                }
            }
        }
    }
}
