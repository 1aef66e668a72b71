/*
 * Builds the row keys of the main income-category list from a space-separated list of codes,
 * adding three leading total rows and an eighth total row; the attached list uses the same Keys
 * method.
 */
namespace BLL.RangeCalc
{
    /// <summary>
    /// 收入类别主表的 19 个键：键索引即行号加 1，第 1、2、3、8 行为合计行（各计算类的 SumRowAndCol 按此汇总），
    /// 其余各行为收入类别代码
    /// </summary>
    public class clsSRLB_Main : clsSRLBListInfo
    {
        public clsSRLB_Main()
        {
            _arrKey = Keys("01 02 03 04 05 06 07 09 10 11 13 14 15 16 17", "支出类汇总");
        }

        /// <summary>
        /// 由各类别代码生成键，第 8 行的合计行标题为 sTotal8
        /// </summary>
        internal static SRKey[] Keys(string sCodes, string sTotal8)
        {
            System.Collections.Generic.List<string> captions = new System.Collections.Generic.List<string>(sCodes.Split(' '));
            captions.InsertRange(0, new string[] { "地区合计", "本级合计", "按类补充和自行补充" });
            // This goes in after the first four codes, so the main list's 15 codes give 3 + 15 + 1
            // = 19 keys with this row at index 7; the attached list's 13 codes give 17.
            captions.Insert(7, sTotal8);
            SRKey[] keys = new SRKey[captions.Count];
            for (int i = 0; i < keys.Length; i++)
            {
                // The test i < 3 || i == 7 marks exactly the inserted total captions as total
                // rows.
                keys[i] = new SRKey(captions[i], i + 1, i < 3 || i == 7);
            }
            return keys;
        }
    }
}
