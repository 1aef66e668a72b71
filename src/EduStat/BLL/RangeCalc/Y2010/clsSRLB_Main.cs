/*
 * Builds the 20 row keys of the main income-category list used from 2010 on; the attached list
 * calls the same Keys method for 18 keys.
 */
namespace BLL.RangeCalc.Y2010
{
    /// <summary>
    /// 2010 起收入类别主表的 20 个键：键索引即行号加 1，第 1、2、3、8 行为合计行
    /// </summary>
    public class clsSRLB_Main : clsSRLBListInfo
    {
        public clsSRLB_Main()
        {
            _arrKey = Keys(20, "支出类汇总");
        }

        /// <summary>
        /// nCount 个键，非合计行以其编号为标题，第 8 行的合计行标题为 sTotal8
        /// </summary>
        internal static SRKey[] Keys(int nCount, string sTotal8)
        {
            SRKey[] keys = new SRKey[nCount];
            for (int i = 0; i < keys.Length; i++)
            {
                // For i = 9 the key gets caption 10 and number 10 and is not a total row; i from 0
                // to 2 and i = 7 are totals, and their captions are replaced below.
                keys[i] = new SRKey((i + 1).ToString("00"), i + 1, i < 3 || i == 7);
            }
            keys[0].Caption = "地区合计";
            keys[1].Caption = "本级合计";
            keys[2].Caption = "按类补充和自行补充";
            keys[7].Caption = sTotal8;
            return keys;
        }
    }
}
