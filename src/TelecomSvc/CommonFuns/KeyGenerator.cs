using System;
using System.Data;
using BLL;
using Websharp.Base;

namespace CommonFuns
{
    /// <summary>
    /// Hands out the next number of a named key sequence (REQUESTID, FUNCTIONID...), kept in the
    /// ekeygenerator table; a sequence starts at 1.
    /// </summary>
    public class KeyGenerator
    {
        private static readonly KeyGenerator instance = new KeyGenerator();

        public static KeyGenerator getInstance()
        {
            return instance;
        }

        /// <summary>The next key of the sequence, as ten digits (0000000001...).</summary>
        public string getNextKey(string keyName, string operatorId)
        {
            lock (this)
            {
                QueryParameterCollection parameters = new QueryParameterCollection();
                parameters.Add("@keyname", keyName);
                parameters.Add("@lasteditby", operatorId);
                object value = new BLLBase().DBConn.ExecuteScalar(CommandType.Text,
                    "insert or ignore into ekeygenerator (keyname, keyvalue) values (@keyname, 0);" +
                    "update ekeygenerator set keyvalue = keyvalue + 1, lasteditby = @lasteditby, lasteditdt = getdate() where keyname = @keyname;" +
                    "select keyvalue from ekeygenerator where keyname = @keyname", parameters);
                return Convert.ToInt64(value).ToString("D10");
            }
        }
    }
}
