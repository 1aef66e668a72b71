/*
 * Encrypts and decrypts strings with DES, using the provider defaults of CBC mode and PKCS7
 * padding. One key string supplies both the key and the IV. The public one-argument methods pass
 * the class constant to the private two-argument ones. Ciphertext travels as uppercase hex, two
 * characters per byte, and DesDecrypt reverses that path: hex to bytes, decrypt, bytes to text.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;


namespace BLL
{
    public class Security
    {
        /// <summary>
        /// DES needs an 8-byte key and IV, and the ASCII bytes of this string serve as both, so it
        /// must stay exactly 8 ASCII characters.
        /// </summary>
        private const string crypt = "PLACEHLD";
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string DesEncrypt(string Value)
        {

            return DesEncrypt(Value, crypt);
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string DesDecrypt(string Value)
        {

            return DesDecrypt(Value, crypt);
        }


        //DES 密钥加密字符串***********************

        /// <summary>
        /// 密钥加密字符串
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        private static string DesEncrypt(string pToEncrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Encoding.Default is the machine's ANSI code page, so characters outside it become
            // '?', and decryption must run under the same default to restore the text.
            byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block, so 5 input bytes give 8 cipher bytes
            // and 16 hex characters; without it the tail would be missing from ms.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();
        }


        //DES 密钥解密字符串*****************************
        /// <summary>
        /// 密钥解密字符串
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        private static string DesDecrypt(string pToDecrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
            // Each two hex characters become one byte, so an odd trailing character is dropped by
            // the integer division, and a non-hex pair makes Convert.ToInt32 throw
            // FormatException.
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }

            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // A wrong key or damaged input fails here, where the padding is checked, with a
            // CryptographicException.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();

            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
    }
}
