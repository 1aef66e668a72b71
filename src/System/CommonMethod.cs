using System;
using System.Windows.Forms;
using System.Reflection;
namespace System
{
    public class CommonMethod
    {
        private static readonly Random signCodeRandom = new Random();

        /// <summary>
        /// 取得10位单号编码
        /// </summary>
        /// <param name="codeType">单名前二位</param>
        public static string GetSignCode(string codeType)
        {
            // The clock is read once, so all parts describe the same moment.
            // The hour has no zero padding, and Random yields 1 to 98, so
            // the length varies: prefix "PO" at 9:05:07 gives "PO202401019" + "0507-42".
            DateTime now = DateTime.Now;
            int rndValue;
            lock (signCodeRandom)
            {
                rndValue = signCodeRandom.Next(1, 99);
            }
            string rtResult = codeType + now.ToString("yyyyMMdd") + now.Hour.ToString()
                              + now.ToString("mmss") + "-" + rndValue;
            return rtResult;
        }
        /// <summary>
        /// 修改特殊label背影色为标签栏的背景色
        /// </summary>
        public static void ChangeLblBackColor(Label lbl)
        {
            lbl.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
        }
        /// <summary>
        /// 修改DataGridView的标题文本色
        /// </summary>
        public static void ChangeLblForeColor(Label lbl)
        {
            lbl.ForeColor = System.Drawing.Color.FromArgb(24, 121, 173);
        }

        /// <summary>
        /// 调整DataGridView自动调节列宽
        /// </summary>
        public static void AutoSiseDGV(DataGridView dgv)
        {
            for (int i = 0; i < dgv.ColumnCount; i++)
            {
                dgv.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        /// <summary>
        /// 将字符串转换成全角
        /// </summary>
        /// <param name="input">输入的字符串</param>
        /// <returns>转换后的字符串</returns>
        public string ToSBC(string input)
        {
            //半角转全角：
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // 32 is the ASCII space; it maps to the ideographic space 12288, not by the fixed
                // offset.
                if (c[i] == 32)
                {
                    c[i] = (char)12288;
                    continue;
                }
                // Other characters below 127, control characters included, move up by 65248 into
                // the full-width block; 'A' (65) becomes 65313.
                if (c[i] < 127)
                    c[i] = (char)(c[i] + 65248);
            }

            return new string(c);
        }

        /// <summary>
        /// 将字符串转换成半角
        /// </summary>
        /// <param name="input">输入的字符串</param>
        /// <returns>转换后的字符串</returns>
        public string ToDBC(string input)
        {
            //全角转半角：
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                // Only 65281 to 65374 map back; 65375 and above stay unchanged, so this is not an
                // exact inverse of ToSBC.
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }

            return new string(c);
        }

        /// <summary>
        /// 取系统当前路径
        /// </summary>
        public static string GetSystemRunPath()
        {
            string systemPath = "";

            Assembly objExcutingAssembly = Assembly.GetExecutingAssembly();
            // Keeps the trailing separator, so callers can append a file name directly.
            systemPath = objExcutingAssembly.Location.Substring(0, objExcutingAssembly.Location.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
           
            return systemPath;
        }

        //---判断URL是否正确
        public static bool ValidateUrl(string _strUrl)
        {
            string myStr = "^http://(www\\.){0,1}.";

            System.Text.RegularExpressions.Regex myReg = new System.Text.RegularExpressions.Regex(myStr);

            System.Text.RegularExpressions.Match myMatch = myReg.Match(_strUrl);

            if (myMatch.Success)
            {
                return true;
            }
            else
            {
                return false;

            }
        }

    }
}
