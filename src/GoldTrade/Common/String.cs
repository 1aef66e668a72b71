/*
 * Hashes text to an upper-case hex MD5 and builds random strings from a fixed alphabet using a
 * cryptographic random generator.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// String helpers: password hashes and generated passwords.
    /// </summary>
    public static class String
    {
        private const string RandomChars = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes, as 32 upper-case hex digits.
        /// </summary>
        public static string MD5(string text)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // Null text hashes as the empty string, so MD5(null) equals MD5 of "".
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        public static string Random(int length)
        {
            // A length of 0 gives an empty string, and a negative length throws when the array is
            // created.
            byte[] bytes = new byte[length];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            StringBuilder sb = new StringBuilder();
            // Each random byte picks one character by b % 56. For example, byte 60 gives index 4,
            // which is 'e'.
            foreach (byte b in bytes) sb.Append(RandomChars[b % RandomChars.Length]);
            return sb.ToString();
        }
    }
}
