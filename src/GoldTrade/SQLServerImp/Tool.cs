using System;

namespace SQLServerImp
{
    public class Tool
    {
        public static string EmailKey { get; set; }

        public static string DESDeString(string Email, string EmailKey)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }
    }
}
