using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Common.Strings
{
    /// <summary>String helpers of the site: password hashing and the client's address.</summary>
    public class Strings
    {
        /// <summary>The MD5 hash of the UTF-8 text, in Base64.</summary>
        public static string GetStrByMd5Base64(string str)
        {
            using (MD5 md5 = MD5.Create())
                return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(str)));
        }

        /// <summary>The address of the current request's client.</summary>
        public static string GetClientIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
