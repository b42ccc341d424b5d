using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Fenbevel.UIFramework.Core
{
    /// <summary>
    /// A file encryption algorithm; SysSettingForm lets the user pick a class implementing it.
    /// </summary>
    public interface ICryptography
    {
        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }

    /// <summary>
    /// The framework's default algorithm: AES with a key hashed from a pass phrase, and a random IV
    /// written in front of the encrypted bytes.
    /// </summary>
    public class DefaultCryptography : ICryptography
    {
        private readonly byte[] _Key;

        public DefaultCryptography() : this("Fenbevel.UIFramework")
        {
        }

        public DefaultCryptography(string passPhrase)
        {
            using (SHA256 sha = SHA256.Create())
            {
                _Key = sha.ComputeHash(Encoding.UTF8.GetBytes(passPhrase));
            }
        }

        public byte[] Encrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _Key;
                MemoryStream output = new MemoryStream();
                output.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    stream.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public byte[] Decrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                System.Array.Copy(data, iv, iv.Length);
                MemoryStream output = new MemoryStream();
                using (CryptoStream stream = new CryptoStream(output, aes.CreateDecryptor(_Key, iv), CryptoStreamMode.Write))
                {
                    stream.Write(data, iv.Length, data.Length - iv.Length);
                }
                return output.ToArray();
            }
        }
    }
}
