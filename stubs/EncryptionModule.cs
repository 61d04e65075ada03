// Stand-in for the outside encryption module (EncryptionModule.Encrypter): the program keeps passwords, user names and
// server names of its settings encrypted through it. This one encrypts for real with AES under a key of its own, so values
// it wrote read back; values written by the original module can't be read with it.
using System;
using System.Security.Cryptography;
using System.Text;

namespace EncryptionModule
{
    public static class Encrypter
    {
        static readonly byte[] s_key = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("EncryptionModule stand-in key"));

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all);
            }
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            byte[] all = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_key;
                byte[] iv = new byte[16];
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }

        // SMTP passwords go through the same scheme here.
        public static string DecryptSMTPPass(string text)
        {
            return Decrypt(text);
        }
    }
}
