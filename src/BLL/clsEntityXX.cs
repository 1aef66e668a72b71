/*
 * Maps rows of the per-year T_XX_<year> table to clsEntityXX objects. It also builds the SQL that
 * creates, updates and deletes those rows along with the rows sharing their POID in the per-year
 * report tables (T_JB*, T_JBBC*). Every query is a concatenated string with text values passed
 * through SqlText, and each method opens its own OleDataAcc on ConstString.p_sConn. Write paths
 * gather statements in ArrayLists that may nest, flatten them through GetSqlArrayFromArrayList and
 * GetArrayListFromObject, and send them in one ExecuteNonQuery call; a non-empty ErroMessage
 * afterwards becomes an exception. Instance methods read the entity's properties, so Year and the
 * code properties must be set, or loaded through a Get method, before Create, Update or the delete
 * builders run. The remaining static methods are checks and year-to-year comparison reports, some
 * of which build temporary tables and drop them again in a finally block.
 */
using System;
using System.Data;
using System.Collections;
using DataAcc;
using CommonLib;
namespace BLL
{
    /// <summary>
    /// 学校实体类
    /// </summary>
    public class clsEntityXX
    {
        /// <summary>
        /// _DQDM, _XXDM and _XXMC start as null, unlike the other text fields, which start as
        /// String.Empty. CheckGaoXiaoDaiMa, GetJiBiaoIndex and the create and update builders call
        /// string methods on them, so they throw NullReferenceException unless these are set first.
        /// </summary>
        private string _DQDM;
        private string _XXDM;
        private string _XXMC;
        private string _OID = string.Empty;
        private string _LSGXDM = string.Empty;
        private string _XXLBDM = string.Empty;
        private string _DQOID = string.Empty;
        private string _ZGBM = string.Empty;
        private string _TBR = string.Empty;
        private string _FZR = string.Empty;
        private string _LXDH = string.Empty;
        /// <summary>
        /// Captured once when the object is constructed, as text in the current culture's short
        /// date format. Create and CreateWithoutCheckLastYear write this text to PTBRQ unchanged,
        /// while GetUpdateXxSql leaves PTBRQ alone, so a later edit of this property is not stored
        /// by Update.
        /// </summary>
        private string _TBRQ = DateTime.Now.ToShortDateString();
        /// <summary>
        /// Only Create and CreateWithoutCheckLastYear write this value, to PSFJYTG. None of the
        /// loaders in this class read the column back, so an entity obtained from them holds false
        /// here until a caller sets it.
        /// </summary>
        private bool _PSFJYTG = false;
        /// <summary>
        /// 0 stands for no year: Create, CreateWithoutCheckLastYear and Update throw when they see
        /// it. Get_XXbyOID, Get_XXByOIDByDT, GetXXByLsgxXxdmDqdmXxlb and Get_XXbyXXDM fill it from
        /// their argument, while Get_XX and GetLastYearXxBy leave it at 0.
        /// </summary>
        private int _Year = 0;
        private string _PPYSZM = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public clsEntityXX() { }

        #region P_

        /// <summary>
        /// 学校的OID
        /// </summary>
        public string P_OID
        {
            get { return _OID; }
            set { _OID = value; }
        }

        /// <summary>
        /// 隶属关系代码
        /// </summary>
        public string P_LSGXDM
        {
            get { return _LSGXDM; }
            set { _LSGXDM = value; }
        }

        /// <summary>
        /// 学校类别代码
        /// </summary>
        public string P_XXLBDM
        {
            get { return _XXLBDM; }
            set { _XXLBDM = value; }
        }

        /// <summary>
        /// 学校所属地区的OID
        /// </summary>
        public string P_DQOID
        {
            get { return _DQOID; }
            set { _DQOID = value; }
        }

        /// <summary>
        /// 学校所属地区代码
        /// </summary>
        public string P_DQDM
        {
            get { return _DQDM; }
            set { _DQDM = value; }
        }

        /// <summary>
        /// 学校代码
        /// </summary>
        public string P_XXDM
        {
            get { return _XXDM; }
            set { _XXDM = value; }
        }

        /// <summary>
        /// 学校名称
        /// </summary>
        public string P_XXMC
        {
            get { return _XXMC; }
            set { _XXMC = value; }
        }
        /// <summary>
        /// 主管部门
        /// </summary>
        public string P_ZGBM
        {
            get { return _ZGBM; }
            set { _ZGBM = value; }
        }

        /// <summary>
        /// 填表人
        /// </summary>
        public string P_TBR
        {
            get { return _TBR; }
            set { _TBR = value; }
        }

        /// <summary>
        /// 负责人
        /// </summary>
        public string P_FZR
        {
            get { return _FZR; }
            set { _FZR = value; }
        }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string P_LXDH
        {
            get { return _LXDH; }
            set { _LXDH = value; }
        }

        /// <summary>
        /// 填表日期
        /// </summary>
        public string P_TBRQ
        {
            get { return _TBRQ; }
            set { _TBRQ = value; }
        }

        /// <summary>
        /// 是否已经校验检查成功
        /// </summary>
        public bool PSFJYTG
        {
            get { return _PSFJYTG; }
            set { _PSFJYTG = value; }
        }

        /// <summary>
        /// 统计年份
        /// </summary>
        public int Year
        {
            get { return _Year; }
            set { _Year = value; }
        }

        /// <summary>
        /// 名称拼音字母缩写
        /// </summary>
        public string PPYSZM
        {
            // Holds the PPYSZM column as loaded. The write paths ignore this property and store
            // clsIME.GetSpellAbbr of P_XXMC with its spaces removed, so setting only this property
            // changes nothing in the database.
            get { return _PPYSZM; }
            set { _PPYSZM = value; }
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Null is returned as is, and concatenating null between two quotes gives the empty
            // literal ''. Otherwise each single quote is doubled, e.g. a'b becomes a''b, so the
            // quote stays inside the single-quoted literal that every caller wraps around the
            // result.
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 根据年份和Oid得到一个学校的相关信息
        /// </summary>
        /// <param name="year"></param>
        /// <param name="OID"></param>
        /// <returns></returns>
        public static clsEntityXX Get_XXbyOID(int year, string OID)
        {
            // sTable is only the name handed to GetDataSet for the result table. The SQL itself
            // always reads T_XX_ followed by the year.
            string sTable = "T_XX";
            if (year != 0)
            {
                sTable = sTable + "_" + year.ToString();
            }
            // The OID is compared as quoted text. If several rows carried the same POID, only the
            // first one returned would be mapped.
            string ssql = "select * from T_XX_" + year + " where POID = '" + SqlText(OID) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);

            // A null DataSet, a DataSet with no tables and an empty result all lead to null, so
            // callers must test the return value before using it.
            if ((ds != null) && (ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                clsEntityXX xx = new clsEntityXX();
                DataRow dr = ds.Tables[0].Rows[0];
                //设置学校实体字段
                xx.P_OID = dr["POID"].ToString();
                // Each column is read with ToString, so a DBNull value becomes an empty string
                // rather than null. PTBRQ and PSFJYTG are not mapped: P_TBRQ keeps the date taken
                // at construction and PSFJYTG stays false.
                xx.P_LSGXDM = dr["PLSGXDM"].ToString();
                xx.P_XXLBDM = dr["PXXLBDM"].ToString();
                xx.P_DQOID = dr["PDQOID"].ToString();
                xx.P_DQDM = dr["PDQDM"].ToString();
                xx.P_XXDM = dr["PXXDM"].ToString();
                xx.P_XXMC = dr["PXXMC"].ToString();
                xx.P_ZGBM = dr["PZGBM"].ToString();
                xx.P_TBR = dr["PTBR"].ToString();
                xx.P_FZR = dr["PFZR"].ToString();
                xx.P_LXDH = dr["PLXDH"].ToString();
                // _Year comes from the argument, not from the row, so the entity can be passed
                // straight to Update, Delete or GetDeleteSqls for that same year.
                xx._Year = year;
                xx.PPYSZM = dr["PPYSZM"].ToString();
                return xx;
            }
            return null;
        }
        /// <summary>
        /// 根据年份和数据集 得到具体matrix
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="oid"></param>
        public static clsEntityXX Get_XXByOIDByDT(DataTable dt, string oid, int year)
        {
            // A null table gives null. Otherwise no query is run: rows are scanned in order and
            // the first one whose POID text equals oid exactly (case-sensitive, no trimming) is
            // mapped. This suits callers that already hold a loaded T_XX table.
            if (dt != null)
            {
                dt.Select("POID = '" + SqlText(oid) + "'");
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["POID"].ToString().Equals(oid))
                    {
                        clsEntityXX xx = new clsEntityXX();
                        //设置学校实体字段
                        xx.P_OID = dr["POID"].ToString();
                        xx.P_LSGXDM = dr["PLSGXDM"].ToString();
                        xx.P_XXLBDM = dr["PXXLBDM"].ToString();
                        xx.P_DQOID = dr["PDQOID"].ToString();
                        xx.P_DQDM = dr["PDQDM"].ToString();
                        xx.P_XXDM = dr["PXXDM"].ToString();
                        xx.P_XXMC = dr["PXXMC"].ToString();
                        xx.P_ZGBM = dr["PZGBM"].ToString();
                        xx.P_TBR = dr["PTBR"].ToString();
                        xx.P_FZR = dr["PFZR"].ToString();
                        xx.P_LXDH = dr["PLXDH"].ToString();
                        // The year comes from the argument because the DataTable itself carries no
                        // year.
                        xx._Year = year;
                        xx.PPYSZM = dr["PPYSZM"].ToString();
                        return xx;
                    }
                }
                // Reached when no row matches, including when the table has no rows.
                return null;
            }
            return null;
        }
        /// <summary>
        /// 依据隶属关系代码 学校代码 地区代码 学校类型代码 得到一个唯一学校信息
        /// </summary>
        /// <returns></returns>
        public static clsEntityXX GetXXByLsgxXxdmDqdmXxlb(string lsgx, string xxdm, string dqdm, string xxlb, int year)
        {
            // All four codes must match exactly. Create calls this method with Year - 1 to find
            // the previous year's row for the same codes, so that row's POID can be reused.
            string sTable = "T_XX";
            if (year != 0)
            {
                sTable = sTable + "_" + year.ToString();
            }
            // Example: lsgx 12, xxdm 3001, dqdm 110101, xxlb 211 and year 2010 give select * from
            // T_XX_2010 where PLSGXDM = '12' and PXXDM = '3001' and PDQDM = '110101' and PXXLBDM =
            // '211'. A null argument turns into the empty literal ''.
            string ssql = "select * from T_XX_" + year + " where PLSGXDM = '" + SqlText(lsgx) + "' and PXXDM = '" + SqlText(xxdm) + "'  and PDQDM = '" + SqlText(dqdm) + "'  and PXXLBDM = '" + SqlText(xxlb) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);
            // When several rows share the four codes, only the first row returned is mapped.
            // IsHasRemoveItSelf is the method that detects such duplicates.
            if ((ds != null) && (ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                clsEntityXX xx = new clsEntityXX();
                DataRow dr = ds.Tables[0].Rows[0];
                //设置学校实体字段
                xx.P_OID = dr["POID"].ToString();
                xx.P_LSGXDM = dr["PLSGXDM"].ToString();
                xx.P_XXLBDM = dr["PXXLBDM"].ToString();
                xx.P_DQOID = dr["PDQOID"].ToString();
                xx.P_DQDM = dr["PDQDM"].ToString();
                xx.P_XXDM = dr["PXXDM"].ToString();
                xx.P_XXMC = dr["PXXMC"].ToString();
                xx.P_ZGBM = dr["PZGBM"].ToString();
                xx.P_TBR = dr["PTBR"].ToString();
                xx.P_FZR = dr["PFZR"].ToString();
                xx.P_LXDH = dr["PLXDH"].ToString();
                xx.PPYSZM = dr["PPYSZM"].ToString();
                xx._Year = year;
                return xx;
            }
            return null;
        }

        /// <summary>
        /// 根据年份得到所有的学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static clsEntityXX[] Get_XX(int year)
        {
            // Reads every row of the year's table with no filter and no ORDER BY, so the array
            // order is whatever order the database returns.
            string ssql = "select * from T_XX_" + year;
            string sTable = "T_XX";
            if (year != 0)
            {
                sTable = sTable + "_" + year.ToString();
            }
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);

            // Unlike the single-row loaders, an empty result gives a zero-length array rather than
            // null. Null comes back only when the DataSet is null or holds no tables.
            if ((ds != null) && (ds.Tables.Count != 0))
            {
                clsEntityXX[] xxs = new clsEntityXX[ds.Tables[0].Rows.Count];
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Year is not set on these entities, so it stays 0 and must be assigned before
                    // Create or Update is called on one of them.
                    clsEntityXX xx = new clsEntityXX();
                    DataRow dr = ds.Tables[0].Rows[i];
                    //设置学校实体字段
                    xx.P_OID = dr["POID"].ToString();
                    xx.P_LSGXDM = dr["PLSGXDM"].ToString();
                    xx.P_XXLBDM = dr["PXXLBDM"].ToString();
                    xx.P_DQOID = dr["PDQOID"].ToString();
                    xx.P_DQDM = dr["PDQDM"].ToString();
                    xx.P_XXDM = dr["PXXDM"].ToString();
                    xx.P_XXMC = dr["PXXMC"].ToString();
                    xx.P_ZGBM = dr["PZGBM"].ToString();
                    xx.P_TBR = dr["PTBR"].ToString();
                    xx.P_FZR = dr["PFZR"].ToString();
                    xx.P_LXDH = dr["PLXDH"].ToString();
                    xx.PPYSZM = dr["PPYSZM"].ToString();
                    xxs[i] = xx;
                }
                return xxs;
            }
            return null;
        }

        /// <summary>
        /// 根据年份得到所有的学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetXXAll(int year)
        {
            // Returns the raw DataTable with every column. The guard reads ds.Tables[0] directly,
            // so a non-null DataSet is expected to hold at least one table.
            string ssql = "select * from T_XX_" + year;
            string sTable = "T_XX";
            if (year != 0)
            {
                sTable = sTable + "_" + year.ToString();
            }
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);

            if (ds != null && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 根据年份和地区代码得到所有的学校
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dqdm"></param>
        /// <returns></returns>
        public static DataTable GetXXAllInnerOtherFilterByDQDMAndLSGXAndXXLB(int year,string dqdm,string lsgx,string xxlb)
        {
            // Each of dqdm, lsgx and xxlb adds a prefix LIKE filter only when it is not the empty
            // string. The filters present are joined with and in the order area, lsgx, type.
            string sTable = "T_XX_" + year.ToString();
            string sWhere = String.Empty;
            // Only String.Empty skips a filter. Null passes this test, SqlText returns it
            // unchanged and the concatenation gives like '%', which matches every non-null code.
            if (dqdm != String.Empty)
            {
                sWhere = sTable + ".PDQDM like '" + SqlText(dqdm) + "%'";
            }
            if (lsgx != String.Empty)
            {
                if (sWhere.Equals(String.Empty))
                {
                    sWhere = sTable + ".PLSGXDM like '" + SqlText(lsgx) + "%'";
                }
                else
                {
                    sWhere += " and " + sTable + ".PLSGXDM like '" + SqlText(lsgx) + "%'";
                }
            }
            // Example with year 2010, dqdm 11, lsgx empty and xxlb 21: sWhere becomes
            // T_XX_2010.PDQDM like '11%' and T_XX_2010.PXXLBDM like '21%'.
            if (xxlb != String.Empty)
            {
                if (sWhere.Equals(String.Empty))
                {
                    sWhere = sTable + ".PXXLBDM like '" + SqlText(xxlb) + "%'";
                }
                else
                {
                    sWhere += " and " + sTable + ".PXXLBDM like '" + SqlText(xxlb) + "%'";
                }
            }
            string ssql = string.Empty;
            // The two branches differ only in whether sWhere and an extra and come before the join
            // conditions. Both join PXXLBDM to PLBDM and PLSGXDM to T_LSGX, so rows whose codes
            // have no lookup entry are left out. Both sort by PDQDM.
            if (sWhere == String.Empty)
            {
                ssql = "select " + sTable + ".POID," + sTable + ".PDQDM," + sTable + ".PXXDM," + sTable + ".PXXMC" +
                    ",T_LSGX.PLSGXDM,T_LSGX.PLSGXMC,T_XXLB.PLBDM,T_XXLB.PLBMC," + sTable + ".PPYSZM " +
                    " from " + sTable + ",T_LSGX,T_XXLB " +
                    " where " + sTable + ".PXXLBDM = T_XXLB.PLBDM and " +
                    " " + sTable + ".PLSGXDM = T_LSGX.PLSGXDM ORDER BY " + sTable + ".PDQDM ";
            }
            else
            {
                ssql = "select " + sTable + ".POID," + sTable + ".PDQDM," + sTable + ".PXXDM," + sTable + ".PXXMC" +
                    ",T_LSGX.PLSGXDM,T_LSGX.PLSGXMC,T_XXLB.PLBDM,T_XXLB.PLBMC," + sTable + ".PPYSZM " +
                    " from " + sTable + ",T_LSGX,T_XXLB " +
                    " where " + sWhere + " and " + sTable + ".PXXLBDM = T_XXLB.PLBDM and " +
                    " " + sTable + ".PLSGXDM = T_LSGX.PLSGXDM ORDER BY " + sTable + ".PDQDM ";
            }
            // The SQL is written with the bare T_XXLB name, and every occurrence is then suffixed.
            // For 2010, T_XXLB.PLBDM becomes T_XXLB_2010.PLBDM and the FROM item becomes
            // T_XXLB_2010. T_LSGX keeps no year suffix.
            ssql = ssql.Replace("T_XXLB", "T_XXLB_" + year);
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);
            if (ds != null && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 得到同一地区内名称重复的学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetCFXX(string year)
        {
            // year is a string in this method and is used as the table suffix exactly as given.
            string sTable = "T_XX_" + year.ToString();
            //筛选地区前六位一样 学校名称一样 OID不一样的学校
            string ssql = "select distinct a.poid,a.pdqdm,a.pxxdm,a.pxxmc,a.plsgxdm,a.pxxlbdm,a.pzgbm,l.plsgxmc,lb.plbmc " +
                " from " + sTable + " a ," + sTable + " b,t_lsgx l,t_xxlb lb " +
                " where left(a.pdqdm,6) = left(b.pdqdm,6) " +
                " and a.pxxmc = b.pxxmc and a.poid <> b.poid " +
                " and a.plsgxdm = l.plsgxdm " +
                " and a.pxxlbdm = lb.plbdm ";
            // Each pair of matching rows meets twice in the self-join, once with each row as a, so
            // both members of a pair appear in the result. distinct keeps one line per row even
            // when a row matches several others with the same name.
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // Replace is case-sensitive and the query spells the type table in lower case, so only
            // t_xxlb is rewritten. For year 2010, t_xxlb lb becomes t_xxlb_2010 lb, while t_lsgx
            // keeps its name.
            ssql = ssql.Replace("t_xxlb", "t_xxlb_" + year);
            DataSet ds = da.GetDataSet(ssql, sTable);
            if (ds != null && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return null;

        }

        /// <summary>
        /// 存放重复数据
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetCFDataXX(string year)
        {
            // Merges the three per-table results into the first table. All three queries select
            // the same five columns in the same order, so copying ItemArray lines the values up by
            // position.
            DataTable dt1 = GetCFDataXXJ1(year);
            DataTable dt2 = GetCFDataXXJ2(year);
            DataTable dt3 = GetCFDataXXJ3(year);
            DataRow dr ;
            foreach (DataRow drtemp in dt2.Rows)
            {
                // NewRow on dt1 gives a row with dt1's schema. A DataRow that already belongs to
                // another table cannot be added directly, which is why the values are copied
                // through ItemArray. A POID found in more than one table appears once per table.
                dr = dt1.NewRow();
                dr.ItemArray = drtemp.ItemArray;
                dt1.Rows.Add(dr);
            }
            foreach (DataRow drtemp in dt3.Rows)
            {
                dr = dt1.NewRow();
                dr.ItemArray = drtemp.ItemArray;
                dt1.Rows.Add(dr);
            }

            return dt1;
        }
        /// <summary>
        /// Lists rows of T_JB1_1_&lt;year&gt; whose listed numeric columns all equal those of
        /// another row. The other row must have a different POID, the same PLSGXDM and PXXLBDM, and
        /// the same first six characters of PDQDM.
        /// </summary>
        public static DataTable GetCFDataXXJ1(string year)
        {
            string sTable = "T_JB1_1_" + year.ToString();
            string[] allfields ={ "PNCJZGRS_J","PNCJZGRS_ZRJS","PNMJZGRS_J","PNMJZGRS_ZRJS","PNMTXRY","PXSS_NCS",
                "PXSS_NMS","PNMXSMJ_J","PNMXSMJ_WF","PNMGDZCZZ_J","PNMGDZCZZ_JZW","PNMGDZCZZ_ZYSB",
                "PBNXJ_MJ","PBNXJ_JE","PBNGZZYSB","PBNG_YBTSSL","PBNG_YBTSJE","PBNG_DZTSSL","PBNG_DZTSJE",
                "PNM_YBTS","PNM_DZTS","PBCZL_JGS"};
            // GetSqlByField turns the field list into one equality per column with nulls counted
            // as 0, so a null value and a 0 compare as equal.
            string sWhere = GetSqlByField(allfields);
            // Because a and b swap roles, both rows of a matching pair are reported, and distinct
            // removes repeats when a row matches several others. The five selected columns must
            // stay the same in all three J methods for GetCFDataXX to merge them.
            string ssql = "select distinct a.pdqdm,a.pxxdm,a.plsgxdm,a.pxxlbdm,a.poid " +
                " from " + sTable + " a ," + sTable + " b " +
                " where " + sWhere + " and a.poid <> b.poid and a.plsgxdm = b.plsgxdm and a.pxxlbdm = b.pxxlbdm and left(a.pdqdm,6) = left(b.pdqdm,6) ";

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);
            if (ds != null && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 得到基表二中数据重复的学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetCFDataXXJ2(string year)
        {
            // Same check as GetCFDataXXJ1, run over T_JB2_1_<year> with that table's own column
            // names.
            string sTable = "T_JB2_1_" + year.ToString();
            string[] allfields ={ "PZZJZG_NCS","PZZJZG_NMS","PDKRY_NCS","PDKRY_NMS","PNMLTXRY","PXSS_NCS",
                "PXSS_NMS","PNMXSM_J","PNMXSMJ_WF","PNMGDZCZZ_J","PNMGDZCZZ_JZW","PNMGDZCZZ_ZYSB",
                "PBNXJ_MJ","PBNXJ_JE","PBNGZ_ZYSB","PBNGZTS_YBTS_SL","PBNGZTS_YBTS_JE","PBNGZTS_DZTS_SL","PBNGZTS_DZTS_JE",
                "PNMTS_YBTS_CS","PNMTS_DZTS_CS","PBCZL"};
            string sWhere = GetSqlByField(allfields);
            string ssql = "select distinct a.pdqdm,a.pxxdm,a.plsgxdm,a.pxxlbdm,a.poid " +
                " from " + sTable + " a ," + sTable + " b " +
                " where " + sWhere + " and a.poid <> b.poid and a.plsgxdm = b.plsgxdm and a.pxxlbdm =b.pxxlbdm and left(a.pdqdm,6) = left(b.pdqdm,6) ";

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);
            if (ds != null && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        ///  得到基表三中数据重复的学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetCFDataXXJ3(string year)
        {
            // Same check as GetCFDataXXJ1, run over T_JB3_1_<year> with that table's own column
            // names.
            string sTable = "T_JB3_1_" + year.ToString();
            string[] allfields ={ "PJZGS_NCS","PJZGS_NMS","PMNLTXRY","PXSS_NCS",
                "PXSS_NMS","PNMXS_J","PNMXS_WF","PNMGD_J","PNMGD_FWJZ","PNMGD_ZYSB",
                "PBNXJ_MJ","PBNXJ_JE","PBNGZZYSB","PBNGZ_YBTS_SL","PBNGZ_YBTS_JE","PBNGZ_DZTS_SL","PBNGZ_DZTS_JE",
                "PNMTS_YBTSS","PNMTS_DZTSS","PJGS","PPTGX_NC_BSS","PPTGX_NC_SSS"};
            string sWhere = GetSqlByField(allfields);
            string ssql = "select distinct a.pdqdm,a.pxxdm,a.plsgxdm,a.pxxlbdm,a.poid " +
                " from " + sTable + " a ," + sTable + " b " +
                " where " + sWhere + " and a.poid <> b.poid and a.plsgxdm = b.plsgxdm and a.pxxlbdm = b.pxxlbdm and left(a.pdqdm,6) = left(b.pdqdm,6) ";

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);
            if (ds != null && ds.Tables[0] != null)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 根据所有的字段去构造一个通用的查询条件
        /// </summary>
        /// <returns></returns>
        private static string GetSqlByField(string[] fieldlist)
        {
            // Picks the null-to-zero function according to OleDataAcc.dbType. The three branches
            // are exclusive, and for any other database type the result stays empty.
            string sSql = string.Empty;
            if (OleDataAcc.dbType == DBConnInfo.enumConnType.Access)
            {
                foreach (string tfied in fieldlist)
                {
                    if (sSql == string.Empty)
                    {
                        // Example on Access for fields X and Y: iif(isnull(a.X),0,a.X) =
                        // iif(isnull(b.X),0,b.X) and iif(isnull(a.Y),0,a.Y) =
                        // iif(isnull(b.Y),0,b.Y). The first field starts the string and every
                        // later field is prefixed with and.
                        sSql = "iif(isnull(a." + tfied + "),0,a." + tfied + ") = iif(isnull(b." + tfied + "),0,b." + tfied + ")";
                    }
                    else
                    {
                        sSql += " and iif(isnull(a." + tfied + "),0,a." + tfied + ") = iif(isnull(b." + tfied + "),0,b." + tfied + ")";
                    }
                }
            }
            if (OleDataAcc.dbType == DBConnInfo.enumConnType.SqlServer)
            {
                foreach (string tfied in fieldlist)
                {
                    if (sSql == string.Empty)
                    {
                        // SQL Server form for field X: ISNULL (a.X,0 ) = ISNULL (b.X,0 ), with
                        // each later field joined by and in the same way.
                        sSql = "ISNULL (a." + tfied + ",0 ) = ISNULL (b." + tfied + ",0 ) ";
                    }
                    else
                    {
                        sSql += " and ISNULL (a." + tfied + ",0 ) = ISNULL (b." + tfied + ",0 ) ";
                    }
                }
            }
            if (OleDataAcc.dbType == DBConnInfo.enumConnType.Oracle)
            {
                foreach (string tfied in fieldlist)
                {
                    if (sSql == string.Empty)
                    {
                        sSql = "IFNULL(a." + tfied + ",0 ) = IFNULL(b." + tfied + ",0 ) ";
                    }
                    else
                    {
                        sSql += " and IFNULL(a." + tfied + ",0 ) = IFNULL(b." + tfied + ",0 ) ";
                    }
                }
            }
            return sSql;
        }
        /// <summary>
        /// 检查学校是否有错误。
        /// </summary>
        /// <returns></returns>
        public bool Create()
        {
            try
            {
                // Year must be set first; 0 throws before any database access.
                if (Year == 0)
                {
                    throw new Exception("没有指定年份");
                }

                // Runs before anything is written, so a conflicting code stops the insert. It
                // throws an exception rather than returning false.
                CheckGaoXiaoDaiMa();

                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                string sTable = "T_XX_" + Year.ToString();
                // The POID = '0' filter is expected to return no rows. It yields an empty
                // DataTable with the table's columns, the new row is added to it, and
                // UpDateDataSet sends it back under the same SQL.
                string ssql = "select * from T_XX_" + Year + " where POID = '0'";
                // Looks in the previous year's table (T_XX_2009 when Year is 2010) for a row with
                // the same four codes. When one is found, its POID is reused so the record keeps
                // one identifier across years, and P_OID is ignored.
                clsEntityXX xxLast = GetXXByLsgxXxdmDqdmXxlb(P_LSGXDM, P_XXDM, P_DQDM, P_XXLBDM, Year - 1);
                DataSet ds = da.GetDataSet(ssql, sTable);
                DataTable dt = ds.Tables[0];
                DataRow dr = dt.NewRow();
                if (xxLast != null)
                {
                    dr["POID"] = xxLast.P_OID;
                }
                else
                {
                    dr["POID"] = P_OID;
                }

                // A POID that is still blank after both choices gets a fresh Guid, stored in the
                // row as a Guid object. The entity's P_OID is not updated in any branch, so a
                // caller that needs the stored id must read it back.
                if (dr["POID"].ToString().Trim() == String.Empty)
                {
                    dr["POID"] = Guid.NewGuid();
                }
                dr["PLSGXDM"] = P_LSGXDM;
                dr["PXXLBDM"] = P_XXLBDM;
                dr["PDQOID"] = P_DQOID;
                dr["PDQDM"] = P_DQDM;
                dr["PXXDM"] = P_XXDM;
                dr["PXXMC"] = P_XXMC;
                dr["PZGBM"] = P_ZGBM;
                dr["PTBR"] = P_TBR;
                dr["PFZR"] = P_FZR;
                dr["PLXDH"] = P_LXDH;
                // PSFJYTG takes the field's value as set by the caller; no check is performed in
                // this method.
                dr["PSFJYTG"] = _PSFJYTG;
                dr["PTBRQ"] = P_TBRQ;
                dr["PPYSZM"] = clsIME.GetSpellAbbr(P_XXMC.Replace(" ", ""));
                dt.Rows.Add(dr);
                // A false return from UpDateDataSet is turned into an exception carrying
                // ErroMessage, so callers see either true or an exception, never false.
                if (!da.UpDateDataSet(ds, ssql, sTable))
                {
                    throw new Exception(da.ErroMessage);
                }

                return true;
            }
            catch (Exception exp)
            {
                // throw exp rethrows the same exception object but restarts its stack trace at
                // this method.
                throw exp;
            }
        }

        /// <summary>
        /// 检查学校是否有错误。
        /// </summary>
        /// <returns></returns>
        public bool CreateWithoutCheckLastYear()
        {
            try
            {
                if (Year == 0)
                {
                    throw new Exception("没有指定年份");
                }

                CheckGaoXiaoDaiMa();

                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                string sTable = "T_XX_" + Year.ToString();
                string ssql = "select * from T_XX_" + Year + " where POID = '0'";
                DataSet ds = da.GetDataSet(ssql, sTable);
                DataTable dt = ds.Tables[0];
                DataRow dr = dt.NewRow();
                // Unlike Create, there is no previous-year lookup. The row takes P_OID, or a new
                // Guid when P_OID is blank, so a carried-over record keeps its old POID only if
                // the caller put it in P_OID.
                dr["POID"] = P_OID;
                if (dr["POID"].ToString().Trim() == String.Empty)
                {
                    dr["POID"] = Guid.NewGuid();
                }
                dr["PLSGXDM"] = P_LSGXDM;
                dr["PXXLBDM"] = P_XXLBDM;
                dr["PDQOID"] = P_DQOID;
                dr["PDQDM"] = P_DQDM;
                dr["PXXDM"] = P_XXDM;
                dr["PXXMC"] = P_XXMC;
                dr["PZGBM"] = P_ZGBM;
                dr["PTBR"] = P_TBR;
                dr["PFZR"] = P_FZR;
                dr["PLXDH"] = P_LXDH;
                dr["PSFJYTG"] = _PSFJYTG;
                dr["PTBRQ"] = P_TBRQ;
                dr["PPYSZM"] = clsIME.GetSpellAbbr(P_XXMC.Replace(" ", ""));
                dt.Rows.Add(dr);
                if (!da.UpDateDataSet(ds, ssql, sTable))
                {
                    throw new Exception(da.ErroMessage);
                }

                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 需要指定年份
        /// 填报修改学校信息的时候 需要修改 学校对应的几张表的临时表
        /// </summary>
        /// <returns></returns>
        public ArrayList GetSQLForSetBaseTableTemp(int nYear, string sPOID)
        {
            string[] sTableNames ={ "T_JB1_1_" + nYear.ToString(),
                "T_JB1_2_" + nYear.ToString(),
                "T_JB1_3_" + nYear.ToString(),
                "T_JB2_1_" + nYear.ToString(),
                "T_JB2_2_" + nYear.ToString(),
                "T_JB2_3_" + nYear.ToString(),
                "T_JB3_1_" + nYear.ToString(),
                "T_JB3_2_" + nYear.ToString(),
                "T_JB3_3_" + nYear.ToString() };
            // Year values up to 2008 use nine tables; above 2008, the _4 table of each group is
            // added for eleven in all. Two statements are produced per table, giving 18 or 22 in
            // total.
            if (nYear > 2008)
            {
                sTableNames = new string[] { "T_JB1_1_" + nYear.ToString(),
                "T_JB1_2_" + nYear.ToString(),
                "T_JB1_3_" + nYear.ToString(),
                "T_JB2_1_" + nYear.ToString(),
                "T_JB2_2_" + nYear.ToString(),
                "T_JB2_3_" + nYear.ToString(),
                "T_JB2_4_" + nYear.ToString(),
                "T_JB3_1_" + nYear.ToString(),
                "T_JB3_2_" + nYear.ToString(),
                "T_JB3_3_" + nYear.ToString(),
                "T_JB3_4_" + nYear.ToString()
                };
            }
            ArrayList allsql = new ArrayList();
            foreach (string tablename in sTableNames)
            {
                // The order within each pair matters. Rows with PSJLX '10' for this POID are
                // deleted before the rest are reset to '00'; run in reverse, the '10' rows would
                // first become '00' and would then survive the delete.
                allsql.Add("delete from " + tablename + " where poid = '" + SqlText(sPOID) + "' and PSJLX = '10'");
                allsql.Add("update " + tablename + " set PSJLX = '00' where poid = '" + SqlText(sPOID) + "'");

            }
            return allsql;
        }
        
        /// <summary>
        /// 更新了学校
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            try
            {
                if (Year == 0)
                {
                    throw new Exception("没有指定年份");
                }

                // The list mixes single strings and ArrayLists of strings.
                // GetSqlArrayFromArrayList flattens them in insertion order, so the T_XX update
                // runs first, then the delete and reset pairs per report table, then the code copy
                // into the report tables.
                ArrayList allsql = new ArrayList();  //需要执行的所有的sql
                //先得到修改学校信息的sql
                allsql.Add(GetUpdateXxSql(Year, P_OID));
                //修改临时表 为了重新检查
                allsql.Add(GetSQLForSetBaseTableTemp(Year, P_OID));
                // Copies the four codes onto every report-table row of this POID except those in
                // T_JBBC3, so the report tables carry the same codes as the updated T_XX row.
                allsql.Add(GetUpdateXXDMBuGuDingBiao(this, Year));
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                // T_TSXGSSM_<year> is only touched after TableExist confirms it exists. Only its
                // pdqdm column follows the new P_DQDM, trimmed.
                if (da.TableExist("T_TSXGSSM_" + Year.ToString()))
                {
                    allsql.Add("update T_TSXGSSM_" + Year.ToString() + " set pdqdm = '" + SqlText(P_DQDM.Trim()) + "'  where poid = '" + SqlText(P_OID) + "'");
                }
                string[] sqllist = GetSqlArrayFromArrayList(allsql);
                if (sqllist != null)
                {
                    // All statements go to ExecuteNonQuery in one call. Success is judged only by
                    // ErroMessage being empty afterwards.
                    da.ExecuteNonQuery(sqllist);
                    if (da.ErroMessage == "")
                    {
                        return true;
                    }
                    else
                    {
                        throw new Exception(da.ErroMessage);
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 删除学校
        /// </summary>
        /// <param name="id"></param>
        public bool DeleteByOID(string sYear, string sOID)
        {
            // The nine three-part base tables are listed here. From 2009 on, the year's full
            // report-table list is used instead. The school row is deleted last, after its report
            // rows.
            string[] sqllist = new string[]{
                "delete from T_Jb1_1_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb1_2_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb1_3_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb2_1_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb2_2_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb2_3_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb3_1_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb3_2_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_Jb3_3_" + sYear + " where poid = '" + SqlText(sOID) + "'",
                "delete from T_XX_" + sYear + " where poid = '" + SqlText(sOID) + "'"
                };
            int nYear;
            // A sYear that is not a number keeps the fixed nine-table list. Numeric years above
            // 2008 take their list from GetDeleteXXDMBuGuDingBiao: twelve report tables for 2009
            // and fourteen for other years, and T_JBBC3 is never among them.
            if (int.TryParse(sYear, out nYear) && nYear > 2008)
            {
                ArrayList al = GetDeleteXXDMBuGuDingBiao(string.Empty, nYear, sOID);
                // Only the final element of the fixed array, the T_XX delete, is kept. The nine
                // base-table deletes are dropped because the generated list already covers those
                // tables.
                al.Add(sqllist[sqllist.Length - 1]);
                sqllist = GetSqlArrayFromArrayList(al);
            }

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // sqllist always holds at least the T_XX delete here. A non-empty ErroMessage
            // afterwards is raised as an exception.
            da.ExecuteNonQuery(sqllist);
            if (da.ErroMessage == "")
            {
                return true;
            }
            else
            {
                throw new Exception(da.ErroMessage);
            }
        }

        /// <summary>
        /// 删除学校
        /// </summary>
        /// <param name="id"></param>
        public bool Delete()
        {
            // The statements come from this entity's P_OID, P_XXDM and Year through GetDeleteSqls:
            // report-table deletes first, then the T_XX delete, flattened from the nested list.
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            ArrayList al = new ArrayList();
            al.Add(GetDeleteSqls(Year));
            
            string[] sqllist = GetSqlArrayFromArrayList(al);

            da.ExecuteNonQuery(sqllist);
            if (sqllist != null)
            {
                da.ExecuteNonQuery(sqllist);
                if (da.ErroMessage != "")
                {
                    throw new Exception(da.ErroMessage);
                }
            }

            return true;
        }

        /// <summary>
        /// 此函数专门处理不固定表 删除或者修改
        /// </summary>
        /// <returns></returns>
        public bool UpdateAndDeleteBuGuDingData()
        {
            ArrayList allsql = new ArrayList();

            // Unlike Update, this method deletes the report rows for this POID outright instead of
            // resetting them and copying codes onto them, after the T_XX row has been updated.
            // Year is not checked here, so the caller must have set it.
            allsql.Add(GetUpdateXxSql(Year, P_OID));
            //删除所有波动表数据
            allsql.Add(GetDeleteXXDMBuGuDingBiao(string.Empty, Year, P_OID));
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            if (da.TableExist("T_TSXGSSM_" + Year.ToString()))
            {
                allsql.Add("update T_TSXGSSM_" + Year.ToString() + " set pdqdm = '" + SqlText(P_DQDM.Trim()) + "'  where poid = '" + SqlText(P_OID) + "'");
            }
            string[] sqllist = GetSqlArrayFromArrayList(allsql);
            if (sqllist != null)
            {
                da.ExecuteNonQuery(sqllist);
                if (da.ErroMessage == "")
                {
                    return true;
                }
                else
                {
                    throw new Exception(da.ErroMessage);
                }
            }
            return true;
        }

        /// <summary>
        /// 判断学校在地区中是否存在 存在学校信息 说明是不要撤销的
        /// </summary>
        /// <returns></returns>
        public bool IsHasRemoveItSelf()
        {
            try
            {
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                string tablename = "T_XX_" + Year.ToString();
                // Looks for another row (different POID) in the same year with the same PDQDM,
                // PXXDM, PXXLBDM and PLSGXDM. Example: this entity has POID A and codes
                // 110101/3001/211/12, and a row with POID B has the same codes, so the result is
                // true.
                string ssql = "select * from T_XX_" + Year + " where POID <> '" + SqlText(P_OID) + "' and PDQDM='"
                    + SqlText(P_DQDM) + "' and PXXDM='" + SqlText(P_XXDM) + "'  and PXXLBDM = '" + SqlText(P_XXLBDM)
                    + "' and PLSGXDM = '" + SqlText(P_LSGXDM) + "'";

                DataSet ds = da.GetDataSet(ssql, tablename);
                // A null DataSet counts as no duplicate. Exceptions from the query are caught and
                // rethrown.
                if (ds != null)
                {
                    if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 根据年份和OID 得到去年的相关学校信息
        /// </summary>
        /// <param name="year"></param>
        /// <param name="OID"></param>
        /// <returns></returns>
        public static clsEntityXX GetLastYearXxBy(int year, string OID)
        {
            int lastyear = year - 1;
            string sLastYearTable = "T_XX_" + lastyear;
            string ssql = "select * from " + sLastYearTable + " where POID = '" + SqlText(OID) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = null;
            // The previous year's table may not exist, for instance for the earliest year held.
            // TableExist is checked first, so a missing table gives null instead of a failed
            // query.
            if (da.TableExist(sLastYearTable))
            {
                ds = da.GetDataSet(ssql, sLastYearTable);
            }
            if ((ds != null) && (ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                clsEntityXX xx = new clsEntityXX();
                // BindXX fills the code and contact properties only. Year stays 0 on the returned
                // entity, so the caller must set it before passing the entity to a write method.
                xx.BindXX(ds.Tables[0].Rows[0]);
                //设置学校实体字段
                return xx;
            }
            return null;
        }

        /// <summary>
        /// 将DataRow Bind到 clsEntity上
        /// </summary>
        /// <param name="dr"></param>
        private void BindXX(DataRow dr)
        {
            //设置学校实体字段
            P_OID = dr["POID"].ToString();
            // Same column-to-property mapping as the static loaders, with ToString turning DBNull
            // into an empty string. Year, P_TBRQ and PSFJYTG are left as they were.
            P_LSGXDM = dr["PLSGXDM"].ToString();
            P_XXLBDM = dr["PXXLBDM"].ToString();
            P_DQOID = dr["PDQOID"].ToString();
            P_DQDM = dr["PDQDM"].ToString();
            P_XXDM = dr["PXXDM"].ToString();
            P_XXMC = dr["PXXMC"].ToString();
            P_ZGBM = dr["PZGBM"].ToString();
            P_TBR = dr["PTBR"].ToString();
            P_FZR = dr["PFZR"].ToString();
            P_LXDH = dr["PLXDH"].ToString();
            PPYSZM = dr["PPYSZM"].ToString();
        }

        /// <summary>
        /// 检查高校代码
        /// </summary>
        public void CheckGaoXiaoDaiMa()
        {
            // Only codes whose first character is 1 are checked. P_XXDM must be non-empty, since
            // Substring(0, 1) on an empty string throws ArgumentOutOfRangeException.
            if (P_XXDM.Substring(0, 1).Equals("1"))
            {
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                string sTable = "T_XX_" + Year.ToString();
                string ssql = "select * from T_XX_" + Year + " where PXXDM = '" + SqlText(P_XXDM) + "'";
                DataSet ds = da.GetDataSet(ssql, sTable);
                // The query matches every row of the year with the same PXXDM. That includes this
                // entity's own stored row, which is compared like any other.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The first two characters of PDQDM are compared. For example, P_DQDM
                        // 110101 against a stored 120105 compares 11 with 12 and throws, while a
                        // stored 110228 passes. Both codes need at least two characters, or
                        // Substring throws.
                        if (!dr["PDQDM"].ToString().Substring(0, 2).Equals(P_DQDM.Substring(0, 2)))
                        {
                            throw new Exception("省之间高校代码不允许重复");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除波动的  2008  2009 2010 2011 
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetDeleteXXDMBuGuDingBiao(string oldDM, int year, string poid)
        {
            try
            {
                ArrayList allsql = new ArrayList();
                string[] AllTableName = null;
                // Picks the year's report tables: 2008 has nine, and 2009 adds the _4 table of
                // each group for twelve. 2010, 2011 and every other year, including years before
                // 2008, use fifteen, with T_JBBC1 to T_JBBC3 added.
                switch (year)
                {
                    case 2011:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                    case 2010:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                    case 2009:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4".Split(',');
                        break;
                    case 2008:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3".Split(',');
                        break;
                    default:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                }
                string[] AllSql = new string[AllTableName.Length];
                for (int i = 0; i < AllSql.Length; i++)
                {
                    // T_JBBC3 is skipped, so each list gives one delete per remaining table: 9, 12
                    // or 14 statements. Example for 2009 and POID P: Delete From T_JB1_1_2009
                    // Where POID ='P'.
                    if (AllTableName[i].Trim() != "T_JBBC3")
                    {
                        allsql.Add("Delete From " + AllTableName[i] + "_" + year + " Where POID ='" + SqlText(poid) + "'");
                    }
                }
                return allsql;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 高校更新代码需要注意 基表上的学校只更改 名字 不改代码 所以暂时不使用此方法
        /// </summary>
        /// <param name="xx"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static ArrayList GetUpdateXXDMGuDingBiao(string oldDM, string newDM, int year, clsEntityXX xx)
        {
            try
            {
                return null;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 得到update学校的sql语句  非固定表
        /// </summary>
        /// <param name="xx"></param>
        /// <returns></returns>
        public static ArrayList GetUpdateXXDMBuGuDingBiao(clsEntityXX xx, int year)
        {
            try
            {
                string[] AllTableName = null;
                // Uses the same year-to-table choice as GetDeleteXXDMBuGuDingBiao.
                switch (year)
                {
                    case 2011:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                    case 2010:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                    case 2009:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4".Split(',');
                        break;
                    case 2008:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3".Split(',');
                        break;
                    default:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                }
                ArrayList allsql = new ArrayList();
                string[] AllSql = new string[AllTableName.Length];
                for (int i = 0; i < AllSql.Length; i++)
                {
                    // T_JBBC3 gets no update. The list is chosen by the year argument, but each
                    // table name takes its suffix from xx.Year, so the two must hold the same
                    // year; Update passes its own Year for both.
                    if (AllTableName[i].Trim() != "T_JBBC3")
                    {
                        // For xx.Year 2010 this yields 14 statements of the form Update
                        // T_JB1_1_2010 Set PXXDM = ..., PDQDM = ..., PLSGXDM = ..., PXXLBDM = ...
                        // Where POID = ..., one per table.
                        allsql.Add("Update " + AllTableName[i] + "_" + xx.Year + " Set PXXDM = '" + SqlText(xx.P_XXDM) +
                            "',PDQDM = '" + SqlText(xx.P_DQDM) + "',PLSGXDM ='" + SqlText(xx.P_LSGXDM)
                            + "',PXXLBDM ='" + SqlText(xx.P_XXLBDM) + "' Where POID = '" + SqlText(xx.P_OID) + "'");
                    }
                }
                return allsql;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Works like GetUpdateXXDMBuGuDingBiao but writes only PXXDM, PDQDM and PLSGXDM, leaving
        /// PXXLBDM as stored. It also covers T_JBBC3, so the fifteen-table lists give fifteen
        /// statements.
        /// </summary>
        public static ArrayList GetUpdateChaiFenXXDMBuGuDingBiao(clsEntityXX xx, int year)
        {
            try
            {
                string[] AllTableName = null;
                switch (year)
                {
                    case 2011:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                    case 2010:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                    case 2009:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4".Split(',');
                        break;
                    case 2008:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3".Split(',');
                        break;
                    default:
                        AllTableName = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3".Split(',');
                        break;
                }
                ArrayList allsql = new ArrayList();
                string[] AllSql = new string[AllTableName.Length];
                for (int i = 0; i < AllSql.Length; i++)
                {
                    allsql.Add("Update " + AllTableName[i] + "_" + xx.Year + " Set PXXDM = '" + SqlText(xx.P_XXDM) +
                        "',PDQDM = '" + SqlText(xx.P_DQDM) + "',PLSGXDM ='" + SqlText(xx.P_LSGXDM) + "' Where POID = '" + SqlText(xx.P_OID) + "'");
                }
                return allsql;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        /// <summary>
        /// 根据年份 学校代码 地区代码 隶属关系代码 学校类别 判断是否存在
        /// </summary>
        /// <returns></returns>
        public static bool IsHasInOneArea(string dqdm, string xxdm, string xxlbdm, string lsgxdm, int year)
        {
            string tablename = "T_XX_" + year;
            string ssql = "select * from " + tablename + " where PDQDM = '" + SqlText(dqdm) + "' and PXXDM = '" + SqlText(xxdm) + "' and PXXLBDM = '" + SqlText(xxlbdm) + "' and PLSGXDM = '" + SqlText(lsgxdm) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // The result is true whenever GetOnlyOneValue returns a non-null object for the exact
            // match on all four codes. Unlike IsHasRemoveItSelf, no POID is excluded, so the
            // entity's own stored row counts.
            object o = da.GetOnlyOneValue(ssql);
            if (o != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 当修改学校的时候 把所有的表数据全部删除
        /// </summary>
        /// <param name="year"></param>
        /// <param name="alist"></param>
        /// <returns></returns>
        public ArrayList DeleteOtherAll(int year, ArrayList alist)
        {
            try
            {
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                ArrayList al = new ArrayList();
                ArrayList allsql = new ArrayList();
                // Each element of alist is converted to text and used as a POID. The entity is
                // loaded for that year so GetDeleteSqls can read its P_OID and P_XXDM. A POID with
                // no T_XX row makes Get_XXbyOID return null, the next call throws
                // NullReferenceException, and that exception is rethrown.
                foreach (object ss in alist)
                {
                    clsEntityXX xx = clsEntityXX.Get_XXbyOID(year, ss.ToString());
                    allsql.Add(xx.GetDeleteSqls(year));
                }
                // The result nests one ArrayList per POID, each holding a list of report-table
                // deletes and a string. It must be flattened through GetSqlArrayFromArrayList or
                // GetArrayListFromObject before it is run.
                return allsql;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 指定专门的年份的时候去检测删除的sql
        /// </summary>
        /// <returns></returns>
        public ArrayList GetDeleteSqls(int year)
        {
            ArrayList allsql = new ArrayList();
            string[] sqlx = new string[1];
            sqlx[0] = "Delete from T_XX_" + year + " where POID = '" + SqlText(P_OID) + "'";
            // The report-table deletes go in as one nested ArrayList ahead of the T_XX delete, so
            // after flattening the report rows are removed before the T_XX row.
            ArrayList al = GetDeleteXXDMBuGuDingBiao(P_XXDM, year, P_OID);
            allsql.Add(al);
            allsql.Add(sqlx[0]);
            return allsql;
        }

        /// <summary>
        /// 获得Create学校的sql语句
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private string GetCreateXxSql(int year)
        {
            string ssql = "";
            // A positional INSERT with no column list. It holds fourteen values in the order POID,
            // PLSGXDM, PXXLBDM, PDQOID, PDQDM, PXXDM, PXXMC, PZGBM, PTBR, PFZR, PLXDH, PTBRQ, a
            // literal 0 and PPYSZM, which must match the physical column order of T_XX_<year>.
            ssql = "INSERT INTO T_XX_" + year + " VALUES "
                          + "( '" + SqlText(P_OID) + "','" + SqlText(P_LSGXDM) + "','" + SqlText(P_XXLBDM) + "','" + SqlText(P_DQOID) + "','" +
                          SqlText(P_DQDM) + "','"
                          + SqlText(P_XXDM) + "','" + SqlText(P_XXMC) + "','" + SqlText(P_ZGBM) + "','" + SqlText(P_TBR) + "','" + SqlText(P_FZR) + "','" + SqlText(P_LXDH) + "','" + SqlText(P_TBRQ) + "',0"
                          + ",'"
                          + SqlText(clsIME.GetSpellAbbr(P_XXMC.Replace(" ", ""))) + "')";
            return ssql;
        }

        /// <summary>
        /// 获得Update学校的Sql语句
        /// </summary>
        /// <param name="year"></param>
        /// <param name="poid"></param>
        /// <returns></returns>
        private string GetUpdateXxSql(int year, string poid)
        {
            // Sets the four codes, PDQOID, PXXMC, PZGBM and a recomputed PPYSZM on the row whose
            // POID equals P_OID. PTBR, PFZR, PLXDH, PTBRQ and PSFJYTG keep their stored values.
            string ssql = "Update T_XX_" + year + " set PLSGXDM = '" + SqlText(P_LSGXDM)
                + "',PXXLBDM = '" + SqlText(P_XXLBDM) + "',PPYSZM = '"
                + SqlText(clsIME.GetSpellAbbr(P_XXMC.Replace(" ", ""))) + "',PDQOID = '"
                + SqlText(P_DQOID) + "',PDQDM = '" + SqlText(P_DQDM) + "',PXXDM = '" + SqlText(P_XXDM)
                + "',PXXMC = '" + SqlText(P_XXMC) + "',PZGBM = '" + SqlText(P_ZGBM) + "' where POID = '" + SqlText(P_OID) + "'";
            return ssql;
        }

        /// <summary>
        /// 删除学校的语句
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private string GetDeleteXxSql(int year)
        {
            string ssql = "delete from T_XX_" + year + " where POID = '" + SqlText(P_OID) + "'";
            return ssql;
        }

        /// <summary>
        /// 根据ArrayList 构造Sql数组
        /// </summary>
        /// <param name="tempList"></param>
        /// <returns></returns>
        private string[] GetSqlArrayFromArrayList(ArrayList tempList)
        {
            ArrayList allsql = new ArrayList();
            // Nested lists are flattened depth-first in order, e.g. [s1, [s2, s3], [[s4]]] becomes
            // s1, s2, s3, s4. Each item is then converted to a string with ToString.
            if (tempList.Count > 0)
            {
                foreach (object tempobj in tempList)
                {
                    GetArrayListFromObject(tempobj, allsql);
                }
            }
            string[] sqllist = null;
            // An empty result gives null rather than a zero-length array, which is why callers
            // test for null before calling ExecuteNonQuery.
            if (allsql.Count > 0)
            {
                sqllist = new string[allsql.Count];
                for (int i = 0; i < sqllist.Length; i++)
                {
                    sqllist[i] = allsql[i].ToString();
                }
            }
            return sqllist;
        }

        /// <summary>
        /// 获取旧的学校代码
        /// </summary>
        /// <param name="POID"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        private static string GetOldXXDM(string POID, int year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            string sTable = "T_DQ_" + year.ToString();
            // Returns PXXDM of the first row with this POID. It returns the empty string when the
            // DataSet is null or has no rows.
            string ssql = "select * from T_XX_" + year + " where POID = '" + SqlText(POID) + "'";
            DataSet ds = da.GetDataSet(ssql, sTable);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["PXXDM"].ToString();
            }
            return String.Empty;
        }


        /// <summary>
        /// 用递归将obj遍历 arraylist是最终得到的里面全部是非Arraylist的对象
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="allsql"></param>
        public static void GetArrayListFromObject(object obj, ArrayList allsql)
        {
            // Null items are dropped without notice.
            if (obj != null)
            {
                // The type test is an exact match on ArrayList. A subclass of ArrayList, or any
                // other collection, is added as a single object and later becomes one string
                // through ToString.
                if (obj.GetType().Equals(typeof(ArrayList)))
                {
                    ArrayList al = (ArrayList)obj;
                    if (al.Count > 0)
                    {
                        foreach (object al1 in al)
                        {
                            // The recursion has no depth limit, so a list that contains itself
                            // would recurse until the stack overflows.
                            GetArrayListFromObject(al1, allsql);
                        }
                    }
                }
                else
                {
                    // Items are appended in the order they are met, which keeps the statement
                    // order that the SQL builders rely on.
                    allsql.Add(obj);
                }
            }
        }

        /// <summary>
        /// 根据年份和表名字 包含他的全部学校集合
        /// </summary>
        /// <param name="year"></param>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public static clsEntityXX[] GetXXByTableName(int year, string tablename)
        {
            OleDataAcc da = null;
            try
            {
                // tablename is a base name without the year: T_JB1_1 with year 2010 reads
                // T_JB1_1_2010. GROUP BY yields each POID once. The variable is then reused only
                // as the DataSet table label.
                string ssql = "select POID from " + tablename + "_" + year + " GROUP BY POID";
                tablename = "tablename_" + year;
                da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, tablename);
                if (ds != null && ds.Tables.Count != 0)
                {
                    clsEntityXX[] xxs = new clsEntityXX[ds.Tables[0].Rows.Count];
                    // Each POID triggers its own Get_XXbyOID query, so n POIDs mean n + 1 queries.
                    // A POID with no T_XX row leaves a null slot in the array.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        //单独处理 为了赋给XX一些必要的参数
                        xxs[i] = Get_XXbyOID(year, ds.Tables[0].Rows[i]["POID"].ToString());
                    }
                    return xxs;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                // The OleDataAcc is disposed in finally whether the method returns or throws.
                // Get_XXbyOID creates its own instances and does not share this one.
                if (da != null)
                {
                    da.Dispose();
                }
            }
        }

        /// <summary>
        /// 根据年份和地区代码得到学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetXXByDqdm(int year, string dqdm)
        {
            OleDataAcc da = null;
            try
            {
                // PDQDM must equal dqdm exactly. Unlike the report queries, which use a prefix
                // LIKE, codes that only start with dqdm are not included.
                string ssql = "select * from T_XX_" + year + " where PDQDM = '" + SqlText(dqdm) + "'";
                string tablename = "T_XX_" + year;
                da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, tablename);
                // A non-null DataSet returns its first table even when that table has no rows.
                if (ds != null)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (da != null)
                {
                    da.Dispose();
                }
            }
        }

        /// <summary>
        /// 判断学校属性 是否发生变化 没有发生变化返回false
        /// </summary>
        /// <param name="oldXX"></param>
        /// <param name="newXX"></param>
        /// <returns></returns>
        public static bool IsJiBiaoChanged(clsEntityXX oldXX, clsEntityXX newXX)
        {
            // Only the computed index is compared. Codes moving from index 2 to 3 give true, while
            // a change of name or area that keeps the same index gives false. Both entities need
            // P_LSGXDM and P_XXDM long enough for GetJiBiaoIndex.
            int old = oldXX.GetJiBiaoIndex();
            int newIndex = newXX.GetJiBiaoIndex();
            if (old == newIndex)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 检查基表标志
        /// </summary>
        /// <returns></returns>
        public int GetJiBiaoIndex()
        {
            // sFlag is the second character of P_LSGXDM, which must be at least two characters
            // long or Substring throws.
            string sFlag = this.P_LSGXDM.Substring(1, 1);
            // Index 1 needs both a P_XXDM starting with 1 or 5 and an sFlag of 1 or 2. P_XXDM 5123
            // with P_LSGXDM 12 gives 1, while P_XXDM 3123 with the same P_LSGXDM falls through to
            // 2.
            if (this.P_XXDM.Substring(0, 1) == "1" || this.P_XXDM.Substring(0, 1) == "5")
            {
                if (sFlag == "1" || sFlag == "2")
                {
                    return 1;
                }
            }
            // Otherwise an sFlag of 4 or 5 gives 3 whatever P_XXDM is; for example, P_LSGXDM 14
            // with P_XXDM 1001 gives 3. Every other case gives 2.
            if (sFlag == "4" || sFlag == "5")
            {
                return 3;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// 检查高校属于几个教育部门
        /// </summary>
        /// <param name="xxdm"></param>
        public static bool CheckGaoXiaoIshasOneArea(string xxdm, string dqdm, int year)
        {
            OleDataAcc da = null;
            try
            {
                // The result is true when any row of the year has exactly this PDQDM and PXXDM. No
                // POID is excluded, so a stored copy of the entity itself counts.
                string ssql = "select * from T_XX_" + year + " where PDQDM = '" + SqlText(dqdm) + "' and PXXDM = '" + SqlText(xxdm) + "'";
                string tablename = "T_XX_" + year;
                da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, tablename);
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (da != null)
                {
                    da.Dispose();
                }
            }
        }

        /// <summary>
        /// 检查高校是否重复 如果重复投错
        /// </summary>
        /// <returns></returns>
        public bool CheckGaoXiaoInDataBase(int year)
        {
            try
            {
                // Takes the first other row (different POID) with the same PXXDM. When there is
                // none, the code is free and the result is true.
                clsEntityXX tempxx = Get_XXbyXXDM(year, this.P_XXDM, P_OID);
                if (tempxx != null)
                {
                    // A row sharing the code must also share PXXLBDM, PXXMC and PZGBM, otherwise
                    // the result is false. These comparisons call Equals on this entity's
                    // properties, so a null property here throws.
                    if (P_XXLBDM.Equals(tempxx.P_XXLBDM) && P_XXMC.Equals(tempxx.P_XXMC) && P_ZGBM.Equals(tempxx.P_ZGBM))
                    {
                        // The first character of PLSGXDM must match next. Example: this 14 and
                        // other 12 share the first character, but sFlag is 4, so the full codes
                        // must match and 14 against 12 gives false. This 12 and other 13 gives
                        // true.
                        if (P_LSGXDM.Substring(0, 1).Equals(tempxx.P_LSGXDM.Substring(0, 1)))
                        {
                            string sOtherFlag = tempxx.P_LSGXDM.Substring(1, 1);
                            string sFlag = P_LSGXDM.Substring(1, 1);
                            if (sOtherFlag.Equals("4") || sOtherFlag.Equals("5") || sFlag.Equals("4") || sFlag.Equals("5"))
                            {
                                return P_LSGXDM.Equals(tempxx.P_LSGXDM);
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 根据xxdm得到学校信息
        /// </summary>
        /// <param name="xxdm"></param>
        /// <returns></returns>
        public static clsEntityXX Get_XXbyXXDM(int year, string xxdm, string sOID)
        {
            string sTable = "T_XX";
            if (year != 0)
            {
                sTable = sTable + "_" + year.ToString();
            }
            // sOID is excluded so the entity can look for others that share its code. With several
            // matches, only the first row returned is mapped.
            string ssql = "select * from T_XX_" + year + " where PXXDM = '" + SqlText(xxdm) + "' and poid <> '" + SqlText(sOID) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(ssql, sTable);

            if ((ds != null) && (ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                clsEntityXX xx = new clsEntityXX();
                DataRow dr = ds.Tables[0].Rows[0];
                //设置学校实体字段
                xx.P_OID = dr["POID"].ToString();
                xx.P_LSGXDM = dr["PLSGXDM"].ToString();
                xx.P_XXLBDM = dr["PXXLBDM"].ToString();
                xx.P_DQOID = dr["PDQOID"].ToString();
                xx.P_DQDM = dr["PDQDM"].ToString();
                xx.P_XXDM = dr["PXXDM"].ToString();
                xx.P_XXMC = dr["PXXMC"].ToString();
                xx.P_ZGBM = dr["PZGBM"].ToString();
                xx.P_TBR = dr["PTBR"].ToString();
                xx.P_FZR = dr["PFZR"].ToString();
                xx.P_LXDH = dr["PLXDH"].ToString();
                xx.PPYSZM = dr["PPYSZM"].ToString();
                xx._Year = year;
                return xx;
            }
            return null;
        }

        /// <summary>
        /// 恢复学校基本信息
        /// </summary>
        /// <param name="year"></param>
        public static void RecoverXXInfo(int year)
        {
            // The jb1 query takes rows without a PSJLX filter, whereas the jb2 and jb3 queries
            // take only rows with PSJLX 01 or 11. Each query joins on POID with T_XX, so only
            // POIDs present in both tables come back.
            string sql1 = "select T_jb1_1_" + year + ".poid,T_jb1_1_" + year + ".PXXLBDM,T_jb1_1_" + year + ".PXXDM,T_jb1_1_" + year + ".PLSGXDM,T_jb1_1_" + year + ".PDQDM from t_xx_" + year + ",T_jb1_1_" + year + " where  t_xx_" + year + ".poid = t_jb1_1_" + year + ".poid";
            string sql2 = "select T_jb2_1_" + year + ".poid,T_jb2_1_" + year + ".PXXLBDM,T_jb2_1_" + year + ".PXXDM,T_jb2_1_" + year + ".PLSGXDM,T_jb2_1_" + year + ".PDQDM from t_xx_" + year + ",T_jb2_1_" + year + " where  t_xx_" + year + ".poid = t_jb2_1_" + year + ".poid and (t_jb2_1_" + year + ".PSJLX = '01' or t_jb2_1_" + year + ".PSJLX = '11')";
            string sql3 = "select T_jb3_1_" + year + ".poid,T_jb3_1_" + year + ".PXXLBDM,T_jb3_1_" + year + ".PXXDM,T_jb3_1_" + year + ".PLSGXDM,T_jb3_1_" + year + ".PDQDM from t_xx_" + year + ",T_jb3_1_" + year + " where  t_xx_" + year + ".poid = t_jb3_1_" + year + ".poid and (t_jb3_1_" + year + ".PSJLX = '01' or t_jb3_1_" + year + ".PSJLX = '11')";

            string sql4 = "select * from t_xx_" + year;

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds1 = da.GetDataSet(sql1, "jb1");
            DataSet ds2 = da.GetDataSet(sql2, "jb2");
            DataSet ds3 = da.GetDataSet(sql3, "jb3");
            DataSet ds4 = da.GetDataSet(sql4, "xx");
            // All four reads finish before Dispose. The DataSets stay usable because they are
            // filled in memory, and a new OleDataAcc is created later for the writes.
            da.Dispose();

            ArrayList al = new ArrayList();

            // One UPDATE per report row copies its codes back onto T_XX and marks PSFJYTG as true.
            // Statements run in jb1, jb2, jb3 order, so a POID found in several tables ends with
            // the codes from the last of them.
            foreach (DataRow dr1 in ds1.Tables[0].Rows)
            {
                string sqlj1 = string.Empty;
                // Access stores true as -1, the other databases as 1. The code columns are written
                // as quoted text literals.
                if (OleDataAcc.dbType != DBConnInfo.enumConnType.Access)
                {
                    sqlj1 = "Update t_xx_" + year + " set PSFJYTG= 1,PXXLBDM='" + SqlText(dr1["PXXLBDM"].ToString()) + "',PLSGXDM='" + SqlText(dr1["PLSGXDM"].ToString()) + "',PDQDM='" + SqlText(dr1["PDQDM"].ToString()) + "',PXXDM='" + SqlText(dr1["PXXDM"].ToString()) + "' where POID = '" + SqlText(dr1["POID"].ToString()) + "'";
                }
                else
                {
                    sqlj1 = "Update t_xx_" + year + " set PSFJYTG= -1,PXXLBDM='" + SqlText(dr1["PXXLBDM"].ToString()) + "',PLSGXDM='" + SqlText(dr1["PLSGXDM"].ToString()) + "',PDQDM='" + SqlText(dr1["PDQDM"].ToString()) + "',PXXDM='" + SqlText(dr1["PXXDM"].ToString()) + "' where POID = '" + SqlText(dr1["POID"].ToString()) + "'";
                }
                al.Add(sqlj1);
            }

            foreach (DataRow dr2 in ds2.Tables[0].Rows)
            {
                string sqlj1 = string.Empty;
                if (OleDataAcc.dbType != DBConnInfo.enumConnType.Access)
                {
                    sqlj1 = "Update t_xx_" + year + " set PSFJYTG= 1,PXXLBDM='" + SqlText(dr2["PXXLBDM"].ToString()) + "',PLSGXDM='" + SqlText(dr2["PLSGXDM"].ToString()) + "',PDQDM='" + SqlText(dr2["PDQDM"].ToString()) + "',PXXDM='" + SqlText(dr2["PXXDM"].ToString()) + "' where POID = '" + SqlText(dr2["POID"].ToString()) + "'";
                }
                else
                {
                    sqlj1 = "Update t_xx_" + year + " set PSFJYTG= -1,PXXLBDM='" + SqlText(dr2["PXXLBDM"].ToString()) + "',PLSGXDM='" + SqlText(dr2["PLSGXDM"].ToString()) + "',PDQDM='" + SqlText(dr2["PDQDM"].ToString()) + "',PXXDM='" + SqlText(dr2["PXXDM"].ToString()) + "' where POID = '" + SqlText(dr2["POID"].ToString()) + "'";
                }
                al.Add(sqlj1);
            }

            foreach (DataRow dr3 in ds3.Tables[0].Rows)
            {
                string sqlj1 = string.Empty;
                if (OleDataAcc.dbType != DBConnInfo.enumConnType.Access)
                {
                    sqlj1 = "Update t_xx_" + year + " set PSFJYTG= 1,PXXLBDM='" + SqlText(dr3["PXXLBDM"].ToString()) + "',PLSGXDM='" + SqlText(dr3["PLSGXDM"].ToString()) + "',PDQDM='" + SqlText(dr3["PDQDM"].ToString()) + "',PXXDM='" + SqlText(dr3["PXXDM"].ToString()) + "' where POID = '" + SqlText(dr3["POID"].ToString()) + "'";
                }
                else
                {
                    sqlj1 = "Update t_xx_" + year + " set PSFJYTG= -1,PXXLBDM='" + SqlText(dr3["PXXLBDM"].ToString()) + "',PLSGXDM='" + SqlText(dr3["PLSGXDM"].ToString()) + "',PDQDM='" + SqlText(dr3["PDQDM"].ToString()) + "',PXXDM='" + SqlText(dr3["PXXDM"].ToString()) + "' where POID = '" + SqlText(dr3["POID"].ToString()) + "'";
                }
                al.Add(sqlj1);
            }

            // The ArrayList is copied into a string array for ExecuteNonQuery; when no rows were
            // found, the array is empty.
            string[] allsql = new string[al.Count];
            for (int i = 0; i < allsql.Length; i++)
            {
                allsql[i] = al[i].ToString();
            }
            try
            {
                da = new OleDataAcc(ConstString.p_sConn);
                da.ExecuteNonQuery(allsql);
                if (da.ErroMessage != string.Empty)
                {
                    throw new Exception(da.ErroMessage);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 基表小组 修改学校后 上报 增加的学校
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public static DataTable GetAddedXXWithLastYear(int year, string dq)
        {
            // Year 0 returns null. Otherwise lastyear is year - 1, so 2010 compares T_XX_2010
            // against T_XX_2009.
            if (year != 0)
            {
                int lastyear = year - 1;
                string sWhere = "";
                // An empty dq means no area filter; any other value becomes a prefix match, e.g.
                // 11 gives a.pdqdm like '11%' AND. dq must not be null, since its Length is read.
                if (dq.Length > 0)
                {
                    sWhere = " a.pdqdm like '" + SqlText(dq) + "%' AND ";
                }
                string sTableThisYear = "t_xx_" + year;
                string sTableLastYear = "t_xx_" + lastyear;
                string sTableDQ = "t_dq_" + year;
                string sTableXXLB = "t_xxlb_" + year;
                string sTableXXLBLastYear = "t_xxlb_" + lastyear;
                // Rows whose POID has no counterpart last year count as added. They are
                // inner-joined with this year's area and type tables and with t_lsgx, so an added
                // row whose PDQDM, PXXLBDM or PLSGXDM has no lookup entry is not listed.
                string ssql = "select a.*,b.pmc as pdqmc,lb.plbmc as pxxlbmc,gx.plsgxmc "
                    + " from (select * from " + sTableThisYear
                    + " where not EXISTS(select * from " + sTableLastYear
                    + " where " + sTableThisYear + ".poid = " + sTableLastYear + ".poid)) a,"
                    + sTableDQ + " b," + sTableXXLB + " lb,t_lsgx gx where a.pdqdm = b.pdqdm and  " + sWhere
                    + "  a.pxxlbdm = lb.plbdm and a.plsgxdm = gx.plsgxdm";
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, "XXCompareAdd");
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 基表小组 修改学校后 上报 删除的学校
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public static DataTable GetDeletedXXWithLastYear(int year, string dq)
        {
            if (year != 0)
            {
                int lastyear = year - 1;
                string sWhere = "";
                if (dq.Length > 0)
                {
                    sWhere = " a.pdqdm like '" + SqlText(dq) + "%' AND ";
                }
                string sTableThisYear = "t_xx_" + year;
                string sTableLastYear = "t_xx_" + lastyear;
                string sTableDQLastYear = "t_dq_" + lastyear;
                string sTableXXLB = "t_xxlb_" + year;
                string sTableXXLBLastYear = "t_xxlb_" + lastyear;
                // The mirror of GetAddedXXWithLastYear: last year's rows whose POID is absent this
                // year. They are joined with last year's area and type tables because their codes
                // are last year's values.
                string ssql = "select a.*,b.pmc as pdqmc,lb.plbmc as pxxlbmc,gx.plsgxmc "
                    + " from (select * from " + sTableLastYear
                    + " where not EXISTS(select * from " + sTableThisYear
                    + " where " + sTableThisYear + ".poid = " + sTableLastYear + ".poid)) a,"
                    + sTableDQLastYear + " b," + sTableXXLBLastYear + " lb,t_lsgx gx where a.pdqdm = b.pdqdm and  " + sWhere
                    + "  a.pxxlbdm = lb.plbdm and a.plsgxdm = gx.plsgxdm";
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, "XXCompareDelete");
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 基表小组 修改学校后 上报 修改的学校
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public static DataTable GetModifiedXXWithLastYear(int year, string dq)
        {
            if (year != 0)
            {
                int lastyear = year - 1;
                string sWhere = "";
                if (dq.Length > 0)
                {
                    sWhere = " a.pdqdm like '" + SqlText(dq) + "%' AND ";
                }
                string sTableThisYear = "t_xx_" + year;
                string sTableLastYear = "t_xx_" + lastyear;
                string sTableDQT = "t_dq_" + year;
                string sTableDQLastYear = "t_dq_" + lastyear;
                string sTableXXLBThisYear = "t_xxlb_" + year;
                string sTableXXLBLastYear = "t_xxlb_" + lastyear;
                // Both halves take POIDs present in both years where PDQDM, PXXDM, PXXLBDM,
                // PLSGXDM or PXXMC differ. This half returns the last-year version, tagged nf =
                // lastyear and joined with last year's lookup tables.
                string ssqlTempTransformXX = "select distinct  '" + lastyear + "' as nf,a.*,b.pmc as pdqmc,lb.plbmc as pxxlbmc,gx.plsgxmc "
                    + " from (select * from " + sTableLastYear
                    + " where EXISTS(select * from " + sTableThisYear
                    + " where (" +
                    sTableThisYear + ".poid = " + sTableLastYear + ".poid) and ("
                    + sTableThisYear + ".pdqdm <> " + sTableLastYear + ".pdqdm or "
                    + sTableThisYear + ".pxxdm <> " + sTableLastYear + ".pxxdm or "
                    + sTableThisYear + ".pxxlbdm <> " + sTableLastYear + ".pxxlbdm or "
                    + sTableThisYear + ".plsgxdm <> " + sTableLastYear + ".plsgxdm or "
                    + sTableThisYear + ".pxxmc <> " + sTableLastYear + ".pxxmc))) a,"
                    + sTableDQLastYear + " b," + sTableXXLBLastYear + " lb,t_lsgx gx where a.pdqdm = b.pdqdm and  " + sWhere
                    + "  a.pxxlbdm = lb.plbdm and a.plsgxdm = gx.plsgxdm";

                // This half returns the current version, tagged with the current year and joined
                // with this year's lookup tables.
                string ssqlThisYear = "select distinct '" + year + "' as nf,a.*,b.pmc as pdqmc,lb.plbmc as pxxlbmc,gx.plsgxmc "
                    + " from (select * from " + sTableThisYear
                    + " where EXISTS(select * from " + sTableLastYear
                    + " where (" +
                    sTableThisYear + ".poid = " + sTableLastYear + ".poid) and ("
                    + sTableThisYear + ".pdqdm <> " + sTableLastYear + ".pdqdm or "
                    + sTableThisYear + ".pxxdm <> " + sTableLastYear + ".pxxdm or "
                    + sTableThisYear + ".pxxlbdm <> " + sTableLastYear + ".pxxlbdm or "
                    + sTableThisYear + ".plsgxdm <> " + sTableLastYear + ".plsgxdm or "
                    + sTableThisYear + ".pxxmc <> " + sTableLastYear + ".pxxmc))) a,"
                    + sTableDQT + " b," + sTableXXLBThisYear + " lb,t_lsgx gx where a.pdqdm = b.pdqdm and  " + sWhere
                    + "  a.pxxlbdm = lb.plbdm and a.plsgxdm = gx.plsgxdm";

                // UNION removes exact duplicate rows, but nf differs between the halves, so every
                // changed POID yields two rows. If only PXXMC changed between 2009 and 2010, the
                // POID appears once with nf 2009 and once with nf 2010.
                string ssqlcount = ssqlTempTransformXX + " union " + ssqlThisYear;
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssqlcount, "XXCompareModify");
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 基表小组 无数据的学校
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetNoDataXX(int year)
        {
            if (year != 0)
            {
                // Lists rows whose POID appears in none of T_jb1_1, T_jb2_1 and T_jb3_1 for the
                // year. They are joined with T_LSGX and the year's type table to pick up both
                // names.
                string ssql = " select xx.POID,xx.PLSGXDM,xx.PXXLBDM,xx.PDQDM,xx.PXXDM,xx.PXXMC,T_LSGX.PLSGXMC,T_XXLB_" + year.ToString() + ".PLBMC "
                            + "from (select * from t_xx_" + year + " where poid not in (select poid from T_jb1_1_" + year
                            + ") and poid not in (select poid from T_jb2_1_" + year
                            + ") and poid not in (select poid from T_jb3_1_" + year
                            + ")) as xx,T_LSGX,T_XXLB_" + year.ToString() + " where xx.plsgxdm=T_LSGX.PLSGXDM and xx.PXXLBDM = T_XXLB_" + year.ToString() + ".PLBDM";
                // For year values 2010 and above, T_JBBC1 and T_JBBC2 are checked as well, so a
                // row with data only in those tables is not listed.
                if (year >= 2010)
                {
                    ssql = " select xx.POID,xx.PLSGXDM,xx.PXXLBDM,xx.PDQDM,xx.PXXDM,xx.PXXMC,T_LSGX.PLSGXMC,T_XXLB_" + year.ToString() + ".PLBMC "
                             + "from (select * from t_xx_" + year + " where poid not in (select poid from T_jb1_1_" + year
                             + ") and poid not in (select poid from T_jb2_1_" + year
                             + ") and poid not in (select poid from T_jb3_1_" + year
                             + ") and poid not in (select poid from T_JBBC1_" + year
                             + ") and poid not in (select poid from T_JBBC2_" + year
                             + ")) as xx,T_LSGX,T_XXLB_" + year.ToString() + " where xx.plsgxdm=T_LSGX.PLSGXDM and xx.PXXLBDM = T_XXLB_" + year.ToString() + ".PLBDM";
                }
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, "XXCompareModify");
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// 基表小组 暂存允许有误未上报
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetTempSave(int year)
        {
            if (year != 0)
            {
                // A row is listed when at least one of its report rows has psjlx '00'; the
                // subqueries are joined with or.
                string ssql = " select xx.POID,xx.PLSGXDM,xx.PXXLBDM,xx.PDQDM,xx.PXXDM,xx.PXXMC,T_LSGX.PLSGXMC,T_XXLB_" + year.ToString() + ".PLBMC "
                            + "from (select * from t_xx_" + year + " where poid in (select poid from T_jb1_1_" + year
                            + " where psjlx='00') or poid in (select poid from T_jb2_1_" + year
                            + " where psjlx='00') or poid in (select poid from T_jb3_1_" + year
                            + " where psjlx='00')) as xx,T_LSGX,T_XXLB_" + year.ToString() + " where xx.plsgxdm=T_LSGX.PLSGXDM and xx.PXXLBDM = T_XXLB_" + year.ToString() + ".PLBDM";
                // For year values 2010 and above, T_JBBC1 and T_JBBC2 are checked as well.
                if (year >= 2010)
                {
                    ssql = " select xx.POID,xx.PLSGXDM,xx.PXXLBDM,xx.PDQDM,xx.PXXDM,xx.PXXMC,T_LSGX.PLSGXMC,T_XXLB_" + year.ToString() + ".PLBMC "
                             + "from (select * from t_xx_" + year + " where poid in (select poid from T_jb1_1_" + year
                             + " where psjlx='00') or poid in (select poid from T_jb2_1_" + year
                             + " where psjlx='00') or poid in (select poid from T_jb3_1_" + year
                             + " where psjlx='00') or poid in (select poid from T_JBBC1_" + year
                             + " where psjlx='00') or poid in (select poid from T_JBBC2_" + year
                             + " where psjlx='00')) as xx,T_LSGX,T_XXLB_" + year.ToString() + " where xx.plsgxdm=T_LSGX.PLSGXDM and xx.PXXLBDM = T_XXLB_" + year.ToString() + ".PLBDM";
                }
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(ssql, "XXCompareModify");
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// Returns true when no area, taken as the first six PDQDM characters, holds rows from both
        /// pxxlbdm lists below; otherwise it returns false and passes the areas back through dt.
        /// Errors are logged and also give false, so false alone does not mean that areas were
        /// found.
        /// </summary>
        public static bool CheckCity(int year, ref DataTable dt, string sDQDM, string sDQMC)
        {
            string s = "";
            // A blank sDQDM or one starting with 00 checks everything. Any other value restricts
            // rows to that prefix and excludes codes ending in 0000; for example, 1101 adds and
            // pdqdm like '1101%' and right(pdqdm,4) <> '0000'.
            if (!sDQDM.StartsWith("00") && sDQDM.Trim() != "")
                s = " and pdqdm like '" + SqlText(sDQDM) + "%' and right(pdqdm,4) <> '0000' ";
            bool bResult = false;
            // The temporary tables have fixed names. They are dropped before use and again in
            // finally, so leftovers from an earlier run do not block the create.
            string szxTable = "T_CS_Temp";
            string snxTable = "T_NC_Temp";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            try
            {
                if (year != 0)
                {
                    //删除表
                    if (da.TableExist(szxTable))
                    {
                        da.ExecuteNonQuery("drop table " + szxTable);
                    }
                    if (da.TableExist(snxTable))
                    {
                        da.ExecuteNonQuery("drop table " + snxTable);
                    }
                    //建表
                    if (DataAcc.OleDataAcc.dbType == DBConnInfo.enumConnType.Oracle)
                    {
                        // Each temporary table holds the distinct six-character prefixes that have
                        // rows in one of the two code lists. having count(0)>0 keeps every group.
                        string[] sSqlCreateTable = new string[]{
						"create table  " + szxTable + "  select left(pdqdm,6) as pdqdm from t_xx_"
							+year.ToString()
							+" where pxxlbdm in ('221 ','4111','4121','4131','4141','4151','611 ','81  ') " 
							+s+" group by left(pdqdm,6) having count(0)>0",
						"create table  " + snxTable + "  select left(pdqdm,6) as pdqdm from t_xx_"
							+year.ToString()
							+" where pxxlbdm in ('222 ','4112','4122','4132','4142','4152','612 ','82  ') " 
							+s+" group by left(pdqdm,6) having count(0)>0"
					};
                        da.ExecuteNonQuery(sSqlCreateTable);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        //查询数据
                        string sSql = "select a.pdqdm,a.pmc from t_dq_" + year.ToString() + " a," + szxTable
                            + " b," + snxTable + " c  where b.pdqdm = c.pdqdm and a.pdqdm = b.pdqdm ";
                        // Joining both temporary tables with t_dq lists prefixes that appear in
                        // both lists and also exist as an area code. An empty join means the check
                        // passed.
                        DataSet ds = da.GetDataSet(sSql, "CheckCity");
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        // Copy gives dt a table independent of the DataSet, which is then handed
                        // back to the caller.
                        dt = ds.Tables[0].Copy();
                        if (dt.Rows.Count == 0)
                            bResult = true;
                    }
                    else if (DataAcc.OleDataAcc.dbType == DBConnInfo.enumConnType.SqlServer)
                    {
                        //建表
                        string[] sSqlCreateTable = new string[]{
						"select left(pdqdm,6) as pdqdm into " + szxTable + " from t_xx_"
							+year.ToString()
							+" where pxxlbdm in ('221 ','4111','4121','4131','4141','4151','611 ','81  ') " 
							+s+" group by left(pdqdm,6) having count(0)>0",
						"select left(pdqdm,6) as pdqdm into " + snxTable + " from t_xx_"
							+year.ToString()
							+" where pxxlbdm in ('222 ','4112','4122','4132','4142','4152','612 ','82  ') " 
							+s+" group by left(pdqdm,6) having count(0)>0"
					};
                        da.ExecuteNonQuery(sSqlCreateTable);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        //查询数据
                        string sSql = "select a.pdqdm,a.pmc from t_dq_" + year.ToString() + " a," + szxTable
                            + " b," + snxTable + " c  where b.pdqdm = c.pdqdm and a.pdqdm = b.pdqdm ";
                        DataSet ds = da.GetDataSet(sSql, "CheckCity");
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        dt = ds.Tables[0].Copy();
                        if (dt.Rows.Count == 0)
                            bResult = true;
                    }
                    else//access
                    {
                        // On Access, both counts cover the whole filtered scope rather than each
                        // area. The third query, with where 1 <> 1, returns only the t_dq column
                        // layout so dt gets its shape.
                        string[] arsql1 = {"select Count(*) from t_xx_"+year.ToString()
                                       +" where pxxlbdm in ('221 ','4111','4121','4131','4141','4151','611 ','81  ')"+s,
                                          "select Count(*) from t_xx_"+year.ToString()
                                       +" where pxxlbdm in ('222 ','4112','4122','4132','4142','4152','612 ','82  ')"+s,
                                            "select pdqdm,pmc from t_dq_"+year.ToString()+" where 1 <> 1"
                                          };
                        //检查对应的表是否存在内容
                        string[] arsql2 = { szxTable, snxTable, "tDQ" };
                        DataSet ds = da.GetDataSet(arsql1, arsql2);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        // When both counts are positive, a single row with sDQDM and sDQMC stands
                        // for the whole scope. Count(*) is unboxed with an int cast, which needs
                        // the provider to return a 32-bit integer.
                        if ((int)ds.Tables[0].Rows[0][0] > 0 && (int)ds.Tables[1].Rows[0][0] > 0)
                        {
                            bResult = false;
                            dt = ds.Tables[2].Copy();
                            string[] a = new string[] { sDQDM, sDQMC };
                            dt.Rows.Add(a);
                        }
                        else
                        {
                            bResult = true;
                        }
                    }
                }
                else
                {
                    // Year 0 skips the check entirely: dt is set to null and the result is true.
                    dt = null;
                    bResult = true;
                }
                return bResult;
            }
            catch (Exception exp)
            {
                // Exceptions are logged and swallowed. dt may already have been assigned by then,
                // or may still hold the caller's value.
                CommonLib.clsLog.WriteLog(exp);
                return false;
            }
            finally
            {
                //删除表
                if (da.TableExist(szxTable))
                {
                    da.ExecuteNonQuery("drop table " + szxTable);
                }
                if (da.TableExist(snxTable))
                {
                    da.ExecuteNonQuery("drop table " + snxTable);
                }
                // The OleDataAcc is disposed only after the drops, which still need it.
                da.Dispose();
                da = null;
            }
        }
        /// <summary>
        /// 检查各地区91类学校的PBCZL合计是否大于1
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool CheckJGS(int year, ref DataTable dt, string sDQDM, string sDQMC, ref int nMax)
        {
            string s = "";
            if (!sDQDM.StartsWith("00") && sDQDM.Trim() != "")
                s = " and pdqdm like '" + SqlText(sDQDM) + "%' ";
            // nMax starts at -1 and changes only when some area exceeds the limit.
            nMax = -1;
            bool bResult = false;
            string sTable = "T_TEMP_DQ";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            try
            {
                if (year != 0)
                {
                    //删除表
                    if (da.TableExist(sTable))
                    {
                        da.ExecuteNonQuery("drop table " + sTable);
                    }
                    if (DataAcc.OleDataAcc.dbType == DBConnInfo.enumConnType.Oracle)
                    {
                        // Sums PBCZL per six-character PDQDM prefix over T_JB2_1 rows whose
                        // pxxlbdm starts with 91, and keeps the prefixes whose sum exceeds 1.
                        string ssql = "create table  " + sTable + "  select left(pdqdm,6) as pdqdm,sum(PBCZL) as PBCZL from t_jb2_1_"
                        + year.ToString() + " where pxxlbdm like '91%' " + s
                        + " group by left(pdqdm,6) having sum(PBCZL)>1";
                        da.ExecuteNonQuery(ssql);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        string[] arSql = new string[2];
                        // An area is listed when its code equals a kept prefix, or when that
                        // prefix ends in 00 and the area's first six characters equal it. A kept
                        // prefix 110100 therefore lists 110100 and every area code beginning with
                        // 110100.
                        arSql[0] = "select a.pdqdm,a.pmc from t_dq_" + year.ToString() + " a,"
                        + sTable + " b where (a.pdqdm = b.pdqdm) or (b.pdqdm like '%00' and left(a.pdqdm,6) = b.pdqdm) ";
                        // The largest sum among the kept prefixes becomes nMax; sums of 3 and 5
                        // give 5.
                        arSql[1] = "select max(PBCZL) from " + sTable;
                        string[] arTable = new string[] { "CheckCity","Max" };
                        DataSet ds = da.GetDataSet(arSql, arTable);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        dt = ds.Tables[0].Copy();
                        if (dt.Rows.Count == 0)
                            bResult = true;
                        else
                            nMax = int.Parse(ds.Tables[1].Rows[0][0].ToString());
                    }
                    else if (DataAcc.OleDataAcc.dbType == DBConnInfo.enumConnType.SqlServer)
                    {
                        string ssql = " select left(pdqdm,6) as pdqdm,sum(PBCZL) as PBCZL into " +
                        sTable + " from t_jb2_1_" + year.ToString() + " where pxxlbdm like '91%' "+s
                        + " group by left(pdqdm,6) having sum(PBCZL)>1";
                        da.ExecuteNonQuery(ssql);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        string[] arSql = new string[2];
                        arSql[0] = "select a.pdqdm,a.pmc from t_dq_" + year.ToString() + " a,"
                            + sTable + " b where (a.pdqdm = b.pdqdm) or (b.pdqdm like '%00' and left(a.pdqdm,6) = b.pdqdm) ";
                        arSql[1] = "select max(PBCZL) from " + sTable;
                        string[] arTable = new string[] { "CheckCity", "Max" };
                        DataSet ds = da.GetDataSet(arSql, arTable);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        dt = ds.Tables[0].Copy();
                        if (dt.Rows.Count == 0)
                            bResult = true;
                        else
                            nMax = int.Parse(ds.Tables[1].Rows[0][0].ToString());
                    }
                    else//access
                    {
                        // On Access, the area filter s is applied and the sum over that area is
                        // reported under sDQDM/sDQMC.
                        string ssql = "select sum(PBCZL) from t_jb2_1_"+year.ToString()+" where pxxlbdm like '91%'" + s;
                        object o = da.GetOnlyOneValue(ssql);
                        if (da.ErroMessage.Trim() != "")
                            throw new Exception(da.ErroMessage);
                        // Convert.IsDBNull covers the case where no row matches, since SUM over no
                        // rows gives NULL. A total of 1 or less passes.
                        if (!Convert.IsDBNull(o)&&Convert.ToInt32(o)>1)
                        {
                            dt = new DataTable("tJGS");
                            dt.Columns.Add("pdqdm", System.Type.GetType("System.String"));
                            dt.Columns.Add("pmc", System.Type.GetType("System.String"));
                            string[] a = new string[] { sDQDM, sDQMC };
                            dt.Rows.Add(a);
                            bResult = false;
                            nMax = Convert.ToInt32(o);
                        }
                        else
                        {
                            bResult = true;
                            dt = null;
                        }
                    }
                }
                else
                {
                    // Year 0 skips the check and passes, with dt set to null.
                    bResult = true;
                    dt = null;
                }
                return bResult;
            }
            catch (Exception exp)
            {
                // As in CheckCity, errors are logged and reported as false.
                CommonLib.clsLog.WriteLog(exp);
                return false;
            }
            finally
            {
                //删除表
                if (da.TableExist(sTable))
                    da.ExecuteNonQuery("drop table " + sTable);
                da.Dispose();
                da = null;
            }
        }
        /// <summary>
        /// 检查隶属关系代码和学校类型代码一致性
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable CheckAreaCodeValid(string sYear,string sDQDM)
        {
            string s = "";
            // Same area scope rule as in CheckJGS, written against alias a and applied only to the
            // final query.
            if (!sDQDM.StartsWith("00") && sDQDM.Trim() != "")
                s = " and a.pdqdm like '" + SqlText(sDQDM) + "%' ";
            string sTable = "T_TEMP_XX";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            try
            {
                // An empty sYear returns null without running a query. The finally block still
                // checks for the temporary table and drops it if present.
                if (sYear != "")
                {
                    //删除表
                    if (da.TableExist(sTable))
                    {
                        da.ExecuteNonQuery("drop table " + sTable);
                    }
                    //建表
                    string[] sSql = new string[2];
                    if (DataAcc.OleDataAcc.dbType == DBConnInfo.enumConnType.Oracle)
                    {
                        // The first statement collects POIDs whose combination of PLSGXDM, PXXLBDM
                        // and first PXXDM character has no row in T_DMDZB_<year>.
                        sSql[0] = "create table " + sTable + " select a.poid from t_xx_"
                            + sYear + " a where not exists(select * from " + "T_DMDZB" + "_" + sYear
                            + " b where a.PLSGXDM = b.PLSGXDM and a.PXXLBDM = b.PXXLBDM "
                            + "and left(a.pxxdm,1) = b.PXXDMSW)";
                    }
                    else
                    {
                        sSql[0] = "select a.poid into " + sTable + " from t_xx_"
                            + sYear + " a where not exists(select * from " + "T_DMDZB" + "_" + sYear
                            + " b where a.PLSGXDM = b.PLSGXDM and a.PXXLBDM = b.PXXLBDM "
                            + "and left(a.pxxdm,1) = b.PXXDMSW)";
                    }
                    // int.Parse throws on a non-numeric sYear, and the exception is rethrown after
                    // finally runs. Year values above 2009 use six type codes and earlier years
                    // nine; in both cases rows whose pdqdm matches the listed patterns are
                    // excluded.
                    if (int.Parse(sYear) > 2009)
                        sSql[1] = "insert into " + sTable + " select poid from t_jb3_1_" + sYear +
                            " where not (pdqdm like '6553%' or pdqdm like '232701%' or pdqdm = '23270000') and PXXLBDM in ('91  ','92  ','931 ','932 ','933 ','934 ')";
                    else
                        sSql[1] = "insert into " + sTable + " select poid from t_jb3_1_" + sYear +
                            " where not (pdqdm like '6553%' or pdqdm like '232701%' or pdqdm = '23270000') and PXXLBDM in ('91  ','92  ','931 ','932 ','933 ','934 ','81  ','82  ','83  ')";                            
                    // Both statements run in one call with the create first, since the insert
                    // needs the table to exist.
                    da.ExecuteNonQuery(sSql);
                    if (da.ErroMessage.Trim() != "")
                        throw new Exception(da.ErroMessage);
                    //查询数据
                    string tt = "t_xx_" + sYear;
                    // POIDs are joined back to T_XX and the lookup tables, so a POID inserted by
                    // both statements appears twice in the result. The area filter s is applied
                    // only here, not when the temporary table is filled.
                    string ssql = "select a.POID,a.PDQDM,a.PXXDM,a.PXXMC,gx.PLSGXDM,gx.PLSGXMC,lb.PLBDM,lb.PLBMC,a.PPYSZM " +
                        " from t_xx_" + sYear + " a," + sTable + " b,T_XXLB_" + sYear + " lb,T_LSGX gx " +
                        " where a.poid = b.poid and a.PXXLBDM = lb.PLBDM and  a.PLSGXDM = gx.PLSGXDM " + s +
                        " ORDER BY a.PDQDM ";
                    DataSet ds = da.GetDataSet(ssql, "t_xx");
                    if (da.ErroMessage.Trim() != "")
                        throw new Exception(da.ErroMessage);
                    DataTable dt = ds.Tables[0];
                    return dt;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                //删除表
                if (da.TableExist(sTable))
                {
                    da.ExecuteNonQuery("drop table " + sTable);
                }
                da.Dispose();
                da = null;
            }
        }

    }

}
