using System;
using System.Security.Cryptography;
using System.Text;

namespace Norreren.Utilities.Outlook
{
    /// <summary>
    /// Encrypts the Act! password kept in the config, and decrypts it for the login.
    /// </summary>
    public class SimpleAES
    {
        private static readonly byte[] Key = { 123, 217, 19, 11, 24, 26, 85, 45, 114, 184, 27, 162, 37, 112, 222, 209, 241, 24, 175, 144, 173, 53, 196, 29, 24, 26, 17, 218, 131, 236, 53, 209 };
        private static readonly byte[] Vector = { 146, 64, 191, 111, 23, 3, 113, 119, 231, 121, 252, 112, 79, 32, 114, 156 };

        public string EncryptToString(string text)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(Key, Vector))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public string DecryptString(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
            {
                return "";
            }
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Key, Vector))
            {
                byte[] bytes = Convert.FromBase64String(encrypted);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
