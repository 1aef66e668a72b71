/*
 * Chooses, by year, which base tables have a summary table and which of them carry the PFL field.
 * The two public arrays are parallel: _haveFLField[i] describes _tableName[i].
 */
namespace BLL.RangeCalc
{
    /// <summary>
    /// 年度中有汇总表（表名加 S，只含最终数据）的基表，及其是否有分类字段 PFL
    /// </summary>
    public class clsRangeCalcParse
    {
        /// <summary>
        /// 有汇总表的基表名
        /// </summary>
        public string[] _tableName;

        /// <summary>
        /// 对应基表是否有 PFL 字段
        /// </summary>
        public bool[] _haveFLField;

        /// <summary>
        /// aYear is compared as a string, which orders years correctly only when all of them have
        /// four digits, as with 2011 against 2010.
        /// </summary>
        public clsRangeCalcParse(string aYear)
        {
            // 2010 年起增加了补充资料表（基补1-3）
            if (string.Compare(aYear, "2010") >= 0)
            {
                // In both year sets only T_JB1_2 and T_JB2_3 are marked as having PFL.
                _tableName = new string[] { "T_JB1_2", "T_JB2_1", "T_JB2_2", "T_JB2_3", "T_JB3_2", "T_JBBC1", "T_JBBC2", "T_JBBC3" };
                _haveFLField = new bool[] { true, false, false, true, false, false, false, false };
            }
            else
            {
                _tableName = new string[] { "T_JB1_2", "T_JB2_1", "T_JB2_2", "T_JB2_3", "T_JB3_2" };
                _haveFLField = new bool[] { true, false, false, true, false };
            }
        }
    }
}
