/*
 * Encrypts a string with a 256-bit AES key and IV that PBKDF2 derives from the caller's key, a
 * fixed salt and 1000 iterations, and returns Base64. The same text and key always give the same
 * output.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Melralia.ERPiU.Security
{
    /// <summary>
    /// 업데이트 서비스로 보내는 값의 암호화
    /// </summary>
    public static class SecurityFactory
    {
        private static readonly byte[] SALT = Encoding.ASCII.GetBytes("Melralia.ERPiU.Security");

        /// <summary>
        /// key에서 얻은 AES 키로 암호화하여 Base64 문자열로 돌려준다.
        /// </summary>
        public static string EncryptString(string plain, string key)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, SALT, 1000))
            using (RijndaelManaged aes = new RijndaelManaged())
            {
                // The key takes the first 32 derived bytes and the IV the next 16; swapping these
                // calls changes every result.
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);

                byte[] data = Encoding.UTF8.GetBytes(plain);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    // Default CBC mode with PKCS7 padding: 5 bytes pad to 16, which become 24
                    // Base64 characters.
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}
