/*
 * Turns Chinese text into its initial letters. ASCII letters and digits are kept and uppercased.
 * Any other character is encoded in code page 936, and its two-byte code is placed in one of the
 * ranges bounded by s_nStart, whose letter is appended.
 */
using System.Text;

namespace CommonLib
{
    /// <summary>
    /// 汉字拼音
    /// </summary>
    public class clsIME
    {
        // GB2312 一级汉字按拼音排序，每个声母的起始区位码
        private static readonly int[] s_nStart = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        /// <summary>
        /// Has one letter fewer than s_nStart has bounds, so s_nStart[i + 1] is always a valid
        /// upper bound for letter i.
        /// </summary>
        private const string s_sLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 取拼音首字母缩写，如“北京一中”得“BJYZ”；字母和数字原样（字母大写），其他字符略去
        /// </summary>
        public static string GetSpellAbbr(string sText)
        {
            Encoding gb = Encoding.GetEncoding(936);
            StringBuilder sb = new StringBuilder();
            foreach (char c in sText)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c))
                    {
                        sb.Append(char.ToUpper(c));
                    }
                    continue;
                }
                byte[] b = gb.GetBytes(c.ToString());
                // Characters that do not encode to two bytes are skipped; an unmappable character
                // normally becomes a single '?' byte and is dropped here.
                if (b.Length != 2)
                {
                    continue;
                }
                // The lead and trail bytes combine big-endian, so bytes 200 and 100 give 200 × 256
                // + 100 = 51300.
                int nCode = b[0] * 256 + b[1];
                for (int i = 0; i < s_sLetters.Length; i++)
                {
                    // A code below the first bound, or at or above the last one, falls in no range
                    // and adds nothing.
                    if (nCode >= s_nStart[i] && nCode < s_nStart[i + 1])
                    {
                        sb.Append(s_sLetters[i]);
                        break;
                    }
                }
            }
            return sb.ToString();
        }
    }
}
