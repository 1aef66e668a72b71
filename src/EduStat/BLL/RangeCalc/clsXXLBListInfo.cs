/*
 * Builds the rows of the school-type list: a leading total row, then either three rows for codes
 * ending in 1, 2 or 3, or one row for each code read from the year's school-category table. Each
 * key carries a condition template in which $ stands for the PXXLBDM column.
 */
using System.Collections;
using System.Data;
using DataAcc;

namespace BLL.RangeCalc
{
    /// <summary>
    /// 学校类型清册的行：主表按年度学校类别表 T_XXLB_年度 的各类别，附表按城市、县镇、农村
    /// （学校类别代码末位 1、2、3）；第一行为合计行
    /// </summary>
    public class clsXXLBListInfo
    {
        private ArrayList _keys = new ArrayList();

        /// <summary>
        /// Private, so lists come only from GetXXLBListInfo; every list starts with the total key
        /// at index 0, which has an empty condition.
        /// </summary>
        private clsXXLBListInfo()
        {
            _keys.Add(new XXLBKey(0, true, ""));
        }

        /// <summary>
        /// 类工厂方法
        /// </summary>
        public static clsXXLBListInfo GetXXLBListInfo(bool isMain, string aYear)
        {
            clsXXLBListInfo info = new clsXXLBListInfo();
            if (!isMain)
            {
                // RTRIM removes trailing blanks before the LIKE test, so a padded code such as '21
                // ' still matches '%1'.
                info._keys.Add(new XXLBKey(1, false, "RTRIM($) LIKE '%1'"));
                info._keys.Add(new XXLBKey(2, false, "RTRIM($) LIKE '%2'"));
                info._keys.Add(new XXLBKey(3, false, "RTRIM($) LIKE '%3'"));
                return info;
            }
            // The main list reads its category codes here; each key's index is its position in the
            // list, so the first code gets 1, after the total row.
            OleDataAcc oda = new OleDataAcc(ConstString.GetConnectString());
            // aYear is joined into the table name, so 2010 reads T_XXLB_2010.
            DataSet ds = oda.GetDataSet("SELECT PLBDM FROM T_XXLB_" + aYear + " ORDER BY PLBDM", "T_XXLB");
            oda.Dispose();
            // GetDataSet returns null on error, which leaves a list holding only the total row.
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Quotes inside a code are doubled so the literal stays one SQL string; for
                    // example, code 21 gives the condition $ = '21'.
                    info._keys.Add(new XXLBKey(info._keys.Count, false, "$ = '" + dr["PLBDM"].ToString().Replace("'", "''") + "'"));
                }
            }
            return info;
        }

        public int GetKeyCount()
        {
            return _keys.Count;
        }

        public XXLBKey GetKeyAt(int aIndex)
        {
            return (XXLBKey)_keys[aIndex];
        }
    }

    /// <summary>
    /// 学校类型清册的键
    /// </summary>
    public struct XXLBKey
    {
        public XXLBKey(int aIndex, bool aIsTotalRow, string aXXLBDM)
        {
            Index = aIndex;
            IsTotalRow = aIsTotalRow;
            XXLBDM = aXXLBDM;
        }

        /// <summary>
        /// 查询结果中 PKEY 的值
        /// </summary>
        public int Index;
        /// <summary>
        /// True only for the key at index 0 in every list built here.
        /// </summary>
        public bool IsTotalRow;
        /// <summary>
        /// 学校类别条件，$ 代表 PXXLBDM
        /// </summary>
        public string XXLBDM;
    }
}
