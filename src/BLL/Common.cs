/*
 * Shared business-layer helpers: a per-thread key/value store, two mode flags, permission filters,
 * DES text encryption, a year-month formatter and a telephone-prefix lookup. The thread store
 * keeps one Hashtable per thread, found through weak references under a single lock, and purges
 * entries of collected threads on every read and write. The two filters intersect a requested game
 * server or website selection with the user's allowed list. TelLocatorQuery posts the first seven
 * digits of a number to a configured web service and extracts two fields from the returned HTML.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Data;
using Model;
using System.Collections.Generic;
using System.Collections;
namespace BLL
{
    public class Common
    {
        public const string KEY_RPC_THREAD_DATA = "{6F69F3EC-4310-49c9-ADEB-22459DBC93E9}";
        private static bool runatform;
        private static bool runatcrm;

        public static object SetThreadData(object key, object value)
        {
            return SetThreadData(key, value, null);
        }
        /// <summary>
        /// Finds the thread's slot by scanning the live weak references for one whose target is
        /// this thread, creates a slot if none exists, then writes the key. The weak reference lets
        /// a finished Thread object be collected instead of being kept alive by this table. The
        /// value is returned unchanged so the call can be used inline.
        /// </summary>
        public static object SetThreadData(object key, object value, Thread thread)
        {
            if (thread == null) thread = Thread.CurrentThread;
            if (_ThreadData == null) _ThreadData = new Dictionary<WeakReference, Hashtable>();
            lock (_ThreadData)
            {
                WeakReference wr = null;
                foreach (WeakReference item in _ThreadData.Keys)
                {
                    if (!item.IsAlive) continue;
                    wr = item;
                    Thread thread2 = wr.Target as Thread;
                    if (thread2 == thread)
                    {
                        break;
                    }
                    // wr is reset on each mismatch, so after the loop it is non-null only when the
                    // thread's slot was found.
                    wr = null;
                }
                if (wr == null)
                {
                    wr = new WeakReference(thread);
                    _ThreadData[wr] = new Hashtable();
                }
                _ThreadData[wr][key] = value;

                // Dead references, whose threads were collected, are removed after every store so
                // their Hashtables can be freed. They are gathered first because a Dictionary
                // cannot be changed while its keys are being enumerated.
                List<WeakReference> removelist = new List<WeakReference>();
                foreach (WeakReference item in _ThreadData.Keys)
                {
                    if (!item.IsAlive)
                        removelist.Add(item);
                }
                foreach (WeakReference item in removelist)
                {
                    _ThreadData.Remove(item);
                }
            }
            return value;
        }
        public static object GetThreadData(object key)
        {
            return GetThreadData(key, null);
        }
        /// <summary>
        /// Returns null when no store exists yet, when the thread has no slot, or when the key is
        /// absent, so a missing key cannot be told apart from a stored null. The key parameter is
        /// reused to hold the result, and dead slots are purged as in SetThreadData.
        /// </summary>
        public static object GetThreadData(object key, Thread thread)
        {
            if (thread == null) thread = Thread.CurrentThread;
            if (_ThreadData == null) return null;
            lock (_ThreadData)
            {
                WeakReference wr = null;
                foreach (WeakReference item in _ThreadData.Keys)
                {
                    if (!item.IsAlive) continue;
                    wr = item;
                    Thread thread2 = wr.Target as Thread;
                    if (thread2 == thread)
                    {
                        break;
                    }
                    wr = null;
                }
                if (wr != null && _ThreadData[wr].ContainsKey(key))
                    key = _ThreadData[wr][key];
                else
                    key = null;

                List<WeakReference> removelist = new List<WeakReference>();
                foreach (WeakReference item in _ThreadData.Keys)
                {
                    if (!item.IsAlive)
                        removelist.Add(item);
                }
                foreach (WeakReference item in removelist)
                {
                    _ThreadData.Remove(item);
                }
            }
            return key;
        }
        private static Dictionary<WeakReference, Hashtable> _ThreadData;
        /// <summary>
        /// The setters are public but the getters internal, so other assemblies can set these flags
        /// while only this assembly can read them.
        /// </summary>
        public static bool RunAtForm
        {
            internal get { return runatform; }
            set { runatform = value; }
        }

        public static bool RunAtCrm
        {
            internal get { return runatcrm; }
            set { runatcrm = value; }
        }

        /// <summary>
        /// 用于oss back api接口的游戏服务器权限过滤（从用户的权限中过滤出当前调用的API中所需的游戏服务器的部分，该游戏服务器必须又在权限内！）
        /// </summary>
        /// <param name="selectvalue">当前调用需要的游戏服务器</param>
        /// <param name="selflist">用户游戏服务器权限</param>
        /// <returns>符合条件的权限（无权限或者无交集都返回空集）</returns>
        internal static List<string> UserGameServerFilter(object selectvalue, IList<string> selflist)
        {
            // Requested servers are matched against selflist exactly and case-sensitively, and
            // kept in request order, duplicates included; for example, selflist [s1,s2] with
            // request ["s2","s3"] gives ["s2"]. Any other request type returns an empty list, and
            // string[] is tested before IList<string>, which arrays also implement.
            List<string> returnlist = new List<string>();
            if (selflist == null || selflist.Count <= 0) return returnlist;
            // A null request means all of the user's servers. selflist itself is returned, not a
            // copy, and it must be a List<string> or the cast throws InvalidCastException.
            if (selectvalue == null) return (List<string>)selflist;
            if (selectvalue is string)
            {
                string s = selectvalue.ToString();
                if (selflist.Contains(s)) returnlist.Add(s);
                return returnlist;
            }
            else if (selectvalue is string[])
            {
                string[] ss = (string[])selectvalue;
                for (int i = 0; i < ss.Length; i++)
                    if (selflist.Contains(ss[i]))
                        returnlist.Add(ss[i]);
                return returnlist;
            }
            else if (selectvalue is IList<string>)
            {
                IList<string> ss = (IList<string>)selectvalue;
                for (int i = 0; i < ss.Count; i++)
                    if (selflist.Contains(ss[i]))
                        returnlist.Add(ss[i]);
                return returnlist;
            }
            else
                return returnlist;
        }
        #region 加密解密相关
        public static string Key
        {

            get
            {
                return "IOSS3Key";
            }
        }
        #region Des加密解密
        //DES解密
        public static string DESDeCode(string pToDecrypt, string sKey)
        {
            // Reads the input as two hex digits per byte, ignoring an odd trailing digit, and
            // decrypts with DES using sKey's ASCII bytes as both key and IV, then decodes the
            // result as UTF-8. sKey must be 8 ASCII characters to fit DES. Non-hex input throws
            // FormatException, and a wrong key or altered text usually fails the padding check in
            // FlushFinalBlock and throws.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();

            return Encoding.GetEncoding("UTF-8").GetString(ms.ToArray());
        }

        //DES加密
        public static string DESEnCode(string pToEncrypt, string sKey)
        {
            // Encrypts the UTF-8 bytes with DES, using sKey's ASCII bytes as key and IV, and
            // writes each ciphertext byte as two upper-case hex digits, the form DESDeCode reads
            // back. With the default PKCS7 padding the output is whole 8-byte blocks: "Hello" (5
            // bytes) becomes 8 bytes, which is 16 hex characters.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.GetEncoding("UTF-8").GetBytes(pToEncrypt);
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(),
            CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();
        }
        #endregion
        #endregion


        #region 静态方法

        /// <summary>
        /// 用于oss back api权限过滤 - 从当前用户的权限中过滤出需要操作的WebSite的部分，（不能超越权限，即操作的WebSite必须要又在权限中）
        /// </summary>
        /// <param name="selectvalue">当前调用需要的网站</param>
        /// <param name="selflist">用户网站权限</param>
        /// <returns>符合条件的网站权限（无权限或者无交集都返回空集）</returns>
        internal static List<string> UserWebSiteFilter(object selectvalue, IList<string> selflist)
        {
            // Works like UserGameServerFilter, including returning selflist for a null request,
            // but lower-cases each requested site before matching and adds the lower-cased form.
            // selflist is not lowered, so it must already be lower-case: "SiteA" matches ["sitea"]
            // and yields "sitea", but does not match ["SiteA"].
            List<string> returnlist = new List<string>();
            if (selflist == null || selflist.Count <= 0) return returnlist;
            if (selectvalue == null) return (List<string>)selflist;
            if (selectvalue is string)
            {
                string s = selectvalue.ToString().ToLower();
                if (selflist.Contains(s)) returnlist.Add(s);
                return returnlist;
            }
            else if (selectvalue is string[])
            {
                string[] ss = (string[])selectvalue;
                for (int i = 0; i < ss.Length; i++)
                    if (selflist.Contains(ss[i].ToLower()))
                        returnlist.Add(ss[i].ToLower());
                return returnlist;
            }
            else if (selectvalue is IList<string>)
            {
                IList<string> ss = (IList<string>)selectvalue;
                for (int i = 0; i < ss.Count; i++)
                    if (selflist.Contains(ss[i].ToLower()))
                        returnlist.Add(ss[i].ToLower());
                return returnlist;
            }
            else
                return returnlist;

        }



        /// <summary>
        /// 取得年月某月取当月
        /// </summary>
        /// <param name="datetime">DateTime</param>
        /// <returns>年月</returns>
        public static string GetYearMonth(DateTime datetime)
        {
            // Produces a four-digit year followed by a two-digit month, so any day in March yields
            // that year followed by "03".
            string yearmonth = datetime.ToString("yyyyMM");
            return yearmonth;
        }

        #endregion
    }
    /// <summary>
    /// 固话归属查询
    /// </summary>
    internal class TelLocatorQuery
    {
        static Regex m_RegEx = new Regex(@"[^0-9]");
        static ASCIIEncoding m_ASCIIEncoding = new ASCIIEncoding();
        public static string QueryTel(string m_strTelNumber)
        {
            if (m_strTelNumber == null || m_strTelNumber == string.Empty)
            {
                return string.Empty;
            }

            // Only digits are kept; for example, "(123) 456-7890" becomes "1234567890", giving npa
            // 123, nxx 456 and thou 7, and digits past the seventh are ignored. Fewer than 7
            // digits returns the format-error message.
            string str = m_RegEx.Replace(m_strTelNumber, "");
            if (str.Length < 7) 
                return "错误的电话号码格式！";
            string npa = str.Substring(0, 3);
            string nxx = str.Substring(3, 3);
            string thou = str.Substring(6, 1);
            // 创建WebRequest实例.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["TelLocatorUrl"]);

            //post参数
            string postStr = "npa=" + npa + "&nxx=" + nxx + "&thoublock=" + thou + "&usaquerytype=Search by Number";

            // The body holds only digits and fixed text, so ASCII covers it, and ContentLength is
            // set from the encoded byte count.
            byte[] bytes = m_ASCIIEncoding.GetBytes(postStr);

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bytes.Length;
            Stream requestStream;

            // Any failure while writing the request or reading the response, including the
            // WebException GetResponse raises for error statuses, returns the fixed failure
            // message. Creating the request happens before this block, so a missing or malformed
            // TelLocatorUrl setting throws to the caller.
            try
            {
                //向当前流中写入内容
                requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();

                // 声明网络响应实例.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                // 获取相应网页数据.
                StreamReader datastream = new StreamReader(response.GetResponseStream(), Encoding.ASCII);
                string strSource = datastream.ReadToEnd();
                datastream.Close();

                return GetKey(strSource);
            }
            catch
            {
                return "服务器连接失败，请稍后尝试！";
            }
        }

        /// <summary>
        /// Uses the first row, matched case-insensitively, that has a linked first cell, then two
        /// plain cells, then a cell ending in a link. Group 1 is the third cell's text and group 2
        /// is the fourth cell's link text. If no row matches, or the third cell is empty, the
        /// not-found message is returned; otherwise the two values are returned on two labelled
        /// lines joined by CRLF.
        /// </summary>
        private static string GetKey(string m_strSource)
        {
            // 正则表达式.
            Regex Regex = new Regex("<table .*<th>Area.*Code.*Prefix.*</table>", RegexOptions.IgnoreCase);
            string resultString = Regex.Match(m_strSource).Value;
            Regex = new Regex("<TR><TD><A[^>]*>[^<]*</a>[^<]*<TD>[^<]*<TD>([^<]*)<TD>[^<]*<A[^<]*>([^<]*)<", RegexOptions.IgnoreCase);
            Match match = Regex.Match(m_strSource);
            if (match.Groups[1].Value == string.Empty)
            {
                return "未查找到相关结果";
            }
            else
                return "City/Switch Name:" + match.Groups[1].Value + "\r\nState/Prov.Area Map:" + match.Groups[2].Value;
        }
    }
}
