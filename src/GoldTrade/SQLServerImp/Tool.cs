using System;

namespace SQLServerImp
{
    public class Tool
    {
        /// <summary>
        /// The DES key of the e-mails kept in the CRM orders: the platform's own key.
        /// </summary>
        public static string EmailKey { get; set; } = BLL.Common.Key;

        public static string DESDeString(string Email, string EmailKey)
        {
            return BLL.Common.DESDeCode(Email, EmailKey);
        }
    }
}
