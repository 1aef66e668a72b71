/*
 * Turns text into Base64 Triple DES ciphertext and back with one fixed key and IV, so a value
 * encoded anywhere this class runs decodes anywhere else it runs.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonFuns
{
    /// <summary>
    /// Reversible encryption of settings and passwords (Triple DES, Base64 text):
    /// Decode(Encode(x)) gives x back.
    /// </summary>
    public class Encrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("eServices#CommonFuns@Key");
        /// <summary>
        /// Triple DES needs an 8-byte IV, one cipher block; another length makes CreateEncryptor
        /// throw.
        /// </summary>
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("eSvc@IV1");

        public string Encode(string text)
        {
            using (TripleDES des = TripleDES.Create())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor(Key, IV).TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decode(string text)
        {
            using (TripleDES des = TripleDES.Create())
            {
                byte[] cipher = Convert.FromBase64String(text);
                // Text that is not Base64 throws FormatException, and ciphertext made with another
                // key usually fails its padding and throws CryptographicException.
                return Encoding.UTF8.GetString(des.CreateDecryptor(Key, IV).TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
