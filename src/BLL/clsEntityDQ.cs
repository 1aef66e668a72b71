/*
 * Reads and writes area rows in per-year tables named T_DQ_ followed by the year, and maps each
 * row to a clsEntityDQ. Each row is identified both by a POID key and by a PDQDM code, and the
 * hierarchy is inferred from code prefixes. Single reads copy columns into the properties. Create
 * adds a DataRow and writes it back through UpDateDataSet. Update and Delete build SQL text for
 * the area row, the T_XX table and a year-dependent list of report tables as nested ArrayLists,
 * which GetSqlArrayFromArrayList flattens depth-first into one string array for ExecuteNonQuery.
 * Text values are placed in the SQL through SqlText, while years and ids are concatenated as
 * numbers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using DataAcc;
using CommonLib;

namespace BLL
{
    /// <summary>
    /// 类名 clsEntityDQ
    /// 功能 地区实体类
    /// </summary>
    public class clsEntityDQ
    {
        private string _OID;
        private string _DQDM;
        private string _JJSXDM;
        private string _XZQHDM;
        private string _PJJYQKDM;
        private string _BJSXDM;
        private string _JJSXMC;
        private string _XZQHMC;
        private string _PJJYQKMC;
        private string _BJSXMC;
        private string _MC;
        private string _JC;
        /// <summary>
        /// Default kept when a source row has no PSXMZDM column, since every reader copies that
        /// column only after checking Columns.Contains; tables without it therefore yield "0"
        /// rather than null.
        /// </summary>
        private string _SXMZDM = "0";
        private string _SXMZMC = "0";

        /// <summary>
        /// Written into the PSFJYTG column by both create paths; none of the readers here fill it
        /// back from a row.
        /// </summary>
        private bool _PSFJYTG = false;
        private bool _PSFSC = false;

        private int _NianFen = 0;

        /// <summary>
        /// Readers fill this from the PPYSZM column. Create and GetUpdateDqSql ignore it and
        /// recompute the value from P_MC, while GetCreateDqSql and GetLastStageUpdateSqls write it
        /// as stored.
        /// </summary>
        private string _PPYSZM = string.Empty;

        /// <summary>
        /// 构造
        /// </summary>
        public clsEntityDQ()
        { 
        
        }

        /// <summary>
        /// Key used in every WHERE POID clause of this class. Create may replace it with the
        /// previous year's POID when the row is inserted.
        /// </summary>
        public string P_OID
        {
            get { return _OID; }
            set { _OID = value; }
        }


        /// <summary>
        /// Area code whose leading characters give its parent: GetNextStage, Delete and the Update
        /// cascade all treat another code as a descendant when it starts with this one, and
        /// GetBenjidqdm pads it to eight characters.
        /// </summary>
        public string P_DQDM
        {
            get { return _DQDM; }
            set { _DQDM = value; }
        }


        public string P_JJSXDM
        {
            get { return _JJSXDM; }
            set { _JJSXDM = value; }
        }


        public string P_XZQHDM
        {
            get { return _XZQHDM; }
            set { _XZQHDM = value; }
        }

        public string P_PJJYQKDM
        {
            get { return _PJJYQKDM; }
            set { _PJJYQKDM = value; }
        }

        public string P_BJSXDM
        {
            get { return _BJSXDM; }
            set { _BJSXDM = value; }
        }

        public string P_SXMZDM
        {
            get { return _SXMZDM; }
            set { _SXMZDM = value; }
        }

        public string P_JJSXMC
        {
            get { return _JJSXMC; }
            set { _JJSXMC = value; }
        }

        public string P_XZQHMC
        {
            get { return _XZQHMC; }
            set { _XZQHMC = value; }
        }

        public string P_PJJYQKMC
        {
            get { return _PJJYQKMC; }
            set { _PJJYQKMC = value; }
        }

        public string P_BJSXMC
        {
            get { return _BJSXMC; }
            set { _BJSXMC = value; }
        }

        public string P_SXMZMC
        {
            get { return _SXMZMC; }
            set { _SXMZMC = value; }
        }

        public string P_MC
        {
            get { return _MC; }
            set { _MC = value; }
        }

        public string P_JC
        {
            get { return _JC; }
            set { _JC = value; }
        }


        public bool PSFJYTG
        {
            get { return _PSFJYTG; }
            set { _PSFJYTG = value; }
        }

        public bool PSFSC
        {
            get { return _PSFSC; }
            set { _PSFSC = value; }
        }

        public int NianFen
        {
            get { return _NianFen; }
            set { _NianFen = value; }
        }

        public string PPYSZM
        {
            get { return _PPYSZM; }
            set { _PPYSZM = value; }
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // A null value is returned unchanged, so string concatenation then inserts nothing
            // between the quotes.
            if (value == null)
            {
                return value;
            }
            // Only single quotes are doubled, e.g. a'b becomes a''b. Characters such as % and _
            // pass through and keep their meaning where the result ends up inside a LIKE pattern.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Loads the single row whose POID equals OID and returns null when the query yields no
        /// table or no row. Values are trimmed, unlike GetDqByDm, so P_DQDM carries no padding.
        /// </summary>
        public static clsEntityDQ Get_DQbyOID(int year, string OID)
        {
            OleDataAcc da = null;
            try
            {
                da = new OleDataAcc(ConstString.p_sConn);
                string sTableName = "T_DQ";

                // sTableName only names the table inside the returned DataSet.
                if (year != 0)
                {
                    sTableName = "T_DQ_" + year.ToString();
                }
                // The query text names T_DQ_ followed by year in every case. The T_DQ fallback
                // above affects only the DataSet table name.
                string sSql = "select * from T_DQ_" + year + " where POID = '" +
                    SqlText(OID) + "'";
                DataSet ds = da.GetDataSet(sSql, sTableName);
                if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                {
                    clsEntityDQ model = new clsEntityDQ();
                    DataRow dr = ds.Tables[0].Rows[0];

                    model.P_OID = dr["POID"].ToString().Trim();
                    model.P_DQDM = dr["PDQDM"].ToString().Trim();
                    model.P_JJSXDM = dr["PJJSXDM"].ToString().Trim();
                    model.P_XZQHDM = dr["PXZQHDM"].ToString().Trim();
                    model.P_PJJYQKDM = dr["PPJJYQKDM"].ToString().Trim();
                    model.P_BJSXDM = dr["PBJSXDM"].ToString().Trim();
                    model.P_MC = dr["PMC"].ToString().Trim();
                    model.P_JC = dr["PJC"].ToString().Trim();
                    model.PPYSZM = dr["PPYSZM"].ToString().Trim();
                    // Older year tables may lack PSXMZDM; in that case the model keeps its default
                    // of "0".
                    if (dr.Table.Columns.Contains("PSXMZDM"))
                    {
                        model.P_SXMZDM = dr["PSXMZDM"].ToString().Trim();
                    }
                    return model;
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disposal runs on both the found and not-found paths and after an exception, so
                // the connection object never outlives the call.
                if (da != null)
                    da.Dispose();
            }



        }

        /// <summary>
        /// Performs the same mapping as Get_DQbyOID, but searches an already loaded table, such as
        /// one from GetDQTable, with DataTable.Select instead of issuing one query per lookup.
        /// </summary>
        public static clsEntityDQ Get_DQByOIDByDT(DataTable dt, string oid) 
        {
            if (dt != null)
            {
                // Select filter expressions also use doubled single quotes inside a quoted
                // literal, so SqlText fits here as it does in SQL. Only the first match is used
                // when several rows share a POID.
                DataRow[] drs = dt.Select("POID = '" + SqlText(oid) + "'");
                if (drs.Length > 0)
                {
                    clsEntityDQ model = new clsEntityDQ();
                    DataRow dr = drs[0];


                    model.P_OID = dr["POID"].ToString().Trim();
                    model.P_DQDM = dr["PDQDM"].ToString().Trim();
                    model.P_JJSXDM = dr["PJJSXDM"].ToString().Trim();
                    model.P_XZQHDM = dr["PXZQHDM"].ToString().Trim();
                    model.P_PJJYQKDM = dr["PPJJYQKDM"].ToString().Trim();
                    model.P_BJSXDM = dr["PBJSXDM"].ToString().Trim();
                    model.P_MC = dr["PMC"].ToString().Trim();
                    model.P_JC = dr["PJC"].ToString().Trim();
                    model.PPYSZM = dr["PPYSZM"].ToString().Trim();
                    if (dt.Columns.Contains("PSXMZDM"))
                    {
                        model.P_SXMZDM = dr["PSXMZDM"].ToString().Trim();
                    }
                    return model;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // A null table and a table with no match both give null, so callers cannot tell
                // the two apart.
                return null;
            }
        }


        /// <summary>
        /// 获取全部的地区代码
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static clsEntityDQ[] Get_DQ(int year) 
        {
            // Returns every row of the year's table as an array in result order. An empty table
            // gives a zero-length array, and only a null DataSet or a DataSet with no table gives
            // null.
            string sTableName = "T_DQ";
            if (year != 0)
            {
                sTableName = "T_DQ_" + year.ToString();
            }

            string sSql = "select * from T_DQ_" + year;
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sSql, sTableName);
            if (ds != null && ds.Tables.Count != 0)
            {
                // The array is sized to the row count and filled index by index, so no element is
                // left null.
                clsEntityDQ[] entityDQs = new clsEntityDQ[ds.Tables[0].Rows.Count];
                for (int index = 0; index < ds.Tables[0].Rows.Count; index++)
                {
                    clsEntityDQ model = new clsEntityDQ();
                    DataRow dr = ds.Tables[0].Rows[index];

                    model.P_OID = dr["POID"].ToString().Trim();
                    model.P_DQDM = dr["PDQDM"].ToString().Trim();
                    model.P_JJSXDM = dr["PJJSXDM"].ToString().Trim();
                    model.P_XZQHDM = dr["PXZQHDM"].ToString().Trim();
                    model.P_PJJYQKDM = dr["PPJJYQKDM"].ToString().Trim();
                    model.P_BJSXDM = dr["PBJSXDM"].ToString().Trim();
                    model.P_MC = dr["PMC"].ToString().Trim();
                    model.P_JC = dr["PJC"].ToString().Trim();
                    model.PPYSZM = dr["PPYSZM"].ToString().Trim();
                    if (ds.Tables[0].Columns.Contains("PSXMZDM"))
                    {
                        model.P_SXMZDM = dr["PSXMZDM"].ToString().Trim();
                    }
                    entityDQs[index] = model;
                }
                return entityDQs;
            }
            else
            {
                return null;
            }
        
        }


        public static DataTable GetDQTable(int year)
        {
            // Returns the raw result of select * without mapping. Only a null DataSet gives null.
            string sTableName = "T_DQ";
            if (year != 0)
            {
                sTableName = "T_DQ_" + year.ToString();
            }

            string sSql = "select * from T_DQ_" + year;
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sSql, sTableName);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

 


        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public bool Create(int year)
        {
            // A year of 0 is rejected before any query, because the logic below reads year - 1 and
            // writes into a year-suffixed table.
            if (year == 0)
            {
                throw (new Exception("没有指定年份"));
            }
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            string sTableName = "T_DQ";
            if (year != 0)
            {
                sTableName = "T_DQ_" + year.ToString();
            }

            // Looks for an area with the same code in the previous year's table. A match lets the
            // new row take over last year's POID and so keep the two years linked by key.
            clsEntityDQ dqQi = GetDqByDm(P_DQDM, year - 1);

            // The POID = '0' filter loads the column layout of the target table. The new row is
            // added to that table, and UpDateDataSet writes it back using the same select text.
            string sSql = "select * from T_DQ_" + year + " where POID = '0'";
            DataSet ds = da.GetDataSet(sSql, sTableName);
            DataTable dt = ds.Tables[0];
            DataRow dr = dt.NewRow();

            // Worked case: if last year's code 11010000 has POID A and no row in this year's table
            // has POID A, the new row is stored as A whatever P_OID holds. If A is already used
            // this year, or last year has no such code, P_OID is used.
            if (dqQi != null)
            {
                //如果上级代码存在，但是上级代码的oid在本年中不存在，则POID使用上级代码的值，否则则使用表单中的poid
                clsEntityDQ dqlastyear = Get_DQbyOID(year, dqQi.P_OID);

                if (dqlastyear == null)
                {
                    dr["POID"] = dqQi.P_OID;
                }
                else
                {
                    dr["POID"] = this.P_OID;
                }
            }
            else
            {
                dr["POID"] = this.P_OID;
            }

            dr["PDQDM"] = this.P_DQDM;
            dr["PJJSXDM"] = this.P_JJSXDM;
            dr["PXZQHDM"] = this.P_XZQHDM;
            dr["PPJJYQKDM"] = this.P_PJJYQKDM;
            dr["PBJSXDM"] = this.P_BJSXDM;
            dr["PMC"] = this.P_MC;
            dr["PJC"] = this.P_JC;
            dr["PSFJYTG"] = this.PSFJYTG;      //这里该设置server端检查是否通过的状态标志，避免修改客户端界面
            // The stored abbreviation is derived from P_MC with spaces removed, not taken from
            // PPYSZM. A null P_MC throws NullReferenceException before anything is written.
            dr["PPYSZM"] = CommonLib.clsIME.GetSpellAbbr(this.P_MC.Replace(" ", ""));
            
            // The column is written only when this year's table has it, matching the readers'
            // Contains checks.
            if (dt.Columns.Contains("PSXMZDM"))
            {
                dr["PSXMZDM"] = this.P_SXMZDM;
            }

            dt.Rows.Add(dr);
            da.UpDateDataSet(ds, sSql, sTableName);
            // Failures are reported through ErroMessage rather than exceptions. The message is
            // logged and false is returned, and the in-memory row stays added to the local table.
            if (da.ErroMessage != string.Empty)
            {
                clsLog.WriteLog(da); 
                return false;
            }
            return true;

        }

        /// <summary>
        /// 不检查是否有上一年度滴批量地区导入方法
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public bool CreateWithoutCheckLastYear(int year)
        {
            // Behaves like Create, but skips the previous-year lookup, so the row always keeps
            // this object's P_OID. It is suited to importing many areas where last year's key must
            // not be adopted.
            if (year == 0)
            {
                throw (new Exception("没有指定年份"));
            }

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            string sTableName = "T_DQ";
            if (year != 0)
            {
                sTableName = "T_DQ_" + year.ToString();
            }

            // The same POID = '0' schema-loading select as in Create. The row is added to that
            // table and written back through UpDateDataSet.
            string sSql = "select * from T_DQ_" + year + " where POID = '0'";
            DataSet ds = da.GetDataSet(sSql, sTableName);
            DataTable dt = ds.Tables[0];
            DataRow dr = dt.NewRow();

            dr["POID"] = this.P_OID;
            dr["PDQDM"] = this.P_DQDM;
            dr["PJJSXDM"] = this.P_JJSXDM;
            dr["PXZQHDM"] = this.P_XZQHDM;
            dr["PPJJYQKDM"] = this.P_PJJYQKDM;
            dr["PBJSXDM"] = this.P_BJSXDM;
            dr["PMC"] = this.P_MC;
            dr["PJC"] = this.P_JC;
            dr["PSFJYTG"] = this.PSFJYTG;      //这里该设置server端检查是否通过的状态标志，避免修改客户端界面
            dr["PPYSZM"] = CommonLib.clsIME.GetSpellAbbr(this.P_MC.Replace(" ", ""));
 
            if (dr.Table.Columns.Contains("PSXMZDM"))
            {
                dr["PSXMZDM"] = this.P_SXMZDM;
            }

            dt.Rows.Add(dr);
            da.UpDateDataSet(ds, sSql, sTableName);
            if (da.ErroMessage != string.Empty)
            {
                clsLog.WriteLog(da); 
                return false;
            }
            return true;
        
        }


        public bool Update(int year)
        {
            // Update works by comparing the stored code with P_DQDM. A changed code yields the
            // cascade from GetUpdateSqls, while an unchanged code yields the single GetUpdateDqSql
            // statement. Both are followed by the optional T_TSXGSSM rewrite, and all statements
            // run in one ExecuteNonQuery call.
            if (year == 0)
            {
                throw (new Exception("没有指定年份"));
            }
            bool isupdate = false;

            // GetOldDQDM returns the stored value untrimmed, so it can differ from a trimmed
            // P_DQDM only by padding.
            string oldDM = GetOldDQDM(this.P_OID, year);
            // A POID not found in the year's table has no old code, and nothing is updated.
            if (oldDM.Length == 0)
            {
                return false;
            }

            // A code change has to be carried into every dependent table. If only other fields
            // change, the single row update is enough.
            if (!oldDM.Equals(this.P_DQDM))
            {
                // Equals compares exactly, so any difference in padding or letter case also counts
                // as a code change and triggers the full cascade.
                isupdate = true;
            }

            ArrayList allSql = new ArrayList();
            string[] strSql;

            if (isupdate)
            {
                // The nested list is added as one element and is flattened later by
                // GetSqlArrayFromArrayList.
                allSql.Add(GetUpdateSqls(year, this.P_DQDM, oldDM, this.P_OID));
            }
            else
            {
                //只更新当前地区信息内容，而不更新代码
                allSql.Add(GetUpdateDqSql(year));
            }


            //并同时修改特殊说明表中的

            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // This statement is added whether or not the code changed. With an unchanged code,
            // each matching row is rewritten to the value it already has.
            if (da.TableExist("T_TSXGSSM_" + year.ToString()))
            {
                // index is the 1-based position just after the new code, and snlen is how many
                // characters remain up to eight. Worked case: new code 1201 gives index 5 and
                // snlen 4, so a row 11010300 matching old prefix 1101 becomes 1201 followed by
                // substring(5,4) = 0300, i.e. 12010300.
                int index = this.P_DQDM.Trim().Length + 1;
                int snlen = 8 - this.P_DQDM.Trim().Length;
                //更新特殊修改说明表中数据
                if (OleDataAcc.dbType == DBConnInfo.enumConnType.Oracle)
                {
                    allSql.Add("update T_TSXGSSM_" + year + " set pdqdm = CONCAT('" + SqlText(this.P_DQDM.Trim()) + "',substr(pdqdm," + index.ToString() + "," + snlen.ToString() + "))  where pdqdm like '" + SqlText(oldDM.Trim()) + "%'");
                }
                else if (OleDataAcc.dbType == DBConnInfo.enumConnType.Access)
                {
                    allSql.Add("update T_TSXGSSM_" + year + " set pdqdm = '" + SqlText(this.P_DQDM.Trim()) + "' + MID(pdqdm," + index.ToString() + "," + snlen.ToString() + ")  where pdqdm like '" + SqlText(oldDM.Trim()) + "%'");
                }
                else
                {
                    allSql.Add("update T_TSXGSSM_" + year + " set pdqdm = '" + SqlText(this.P_DQDM.Trim()) + "' + substring(pdqdm," + index.ToString() + "," + snlen.ToString() + ")  where pdqdm like '" + SqlText(oldDM.Trim()) + "%'");
                }

            }

            // The list always holds at least the area statement here, so the array is not null on
            // this path.
            strSql = GetSqlArrayFromArrayList(allSql);
            if (strSql != null)
            {
                // All flattened statements go to ExecuteNonQuery in list order, and any error text
                // is turned into an exception.
                da.ExecuteNonQuery(strSql);
                if (da.ErroMessage == "")
                {
                    return true;
                }
                else
                {
                    throw (new Exception(da.ErroMessage));
                }
            }

            return true;
        }



        public bool Delete(int year)
        {

            // Deletion is refused while any descendant code exists. Otherwise it removes this
            // area's data and the data of its eight-character padded counterpart, together with
            // matching T_TSXGSSM and T_JBBC3 rows, and throws on any database error.
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);

            //加约束
            //不能删除地区表中还有下级地区的地区
            DataTable dtNext = GetNextStage(P_DQDM.Trim(), year);
            // GetNextStage excludes the code itself and its padded form, so only real descendants
            // block the delete here. GetDeleteSqls repeats the same check.
            if (dtNext != null && dtNext.Rows.Count > 0)
            {
                throw (new Exception(P_DQDM + "有下级代码存在不允许删除！"));
            }
 
                ArrayList alSql = new ArrayList();
                alSql.Add(GetDeleteSqls(year));

                // Worked case: P_DQDM 1101 gives 11010000. If a row holds that code, its
                // statements are added too, which removes the padded counterpart along with the
                // short code.
                string oldDM = GetBenjidqdm(this.P_DQDM);

                clsEntityDQ dqEnt = GetDqByDm(oldDM, year);
                if (dqEnt != null)
                {
                    // When P_DQDM is already eight characters, the padded code is the same as
                    // P_DQDM. The lookup then finds this same area, and its delete statements
                    // appear a second time.
                    alSql.Add(dqEnt.GetLastStageDeleteSqls(year));
                }
                
                // These deletes match by prefix, so every row whose pdqdm starts with the code is
                // removed, descendants included.
                if (da.TableExist("T_TSXGSSM_" + year.ToString()))
                {
                    alSql.Insert(0, "delete from T_TSXGSSM_" + year + " where pdqdm like '" + SqlText(P_DQDM.Trim()) + "%'");
                }

                // Insert(0) is applied after the T_TSXGSSM insert, so the T_JBBC3 delete runs
                // first, then T_TSXGSSM, then the area statements.
                if (da.TableExist("T_JBBC3_" + year.ToString()))
                {
                    alSql.Insert(0, "delete from T_JBBC3_" + year + " where pdqdm like '" + SqlText(P_DQDM.Trim()) + "%'");
                }


                string[] strSql = GetSqlArrayFromArrayList(alSql);
                if (strSql != null)
                {
                    da.ExecuteNonQuery(strSql);
                    if (da.ErroMessage != "")
                    {
                        throw (new Exception(da.ErroMessage));
                    }
                }
                return true;
        }

        public bool IsHasRemoveItSelf(int year)
        { 
            // Detects a duplicate code by returning true when a row with a different POID already
            // holds this PDQDM. The area's own row is excluded, so re-saving an unchanged area is
            // not reported.
            OleDataAcc da = null;
            try
            {
                da = new OleDataAcc(ConstString.p_sConn);
                string sTableName = "T_DQ_" + year.ToString();

                string sSql = "select * from T_DQ_" + year + " where POID <> '" +
                    SqlText(this.P_OID) + "' and PDQDM='" + SqlText(this.P_DQDM) + "'";
                DataSet ds = da.GetDataSet(sSql, sTableName);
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
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Tests for an exact PDQDM match. A year of 0 throws inside the try, and the catch
        /// rethrows it.
        /// </summary>
        public static bool IsHas(string dqdm, int year)
        {
            try
            {
                if (year == 0)
                {
                    throw (new Exception("没有指定年份"));
                }

                string sql = "select * from T_DQ_" + year + " where PDQDM = '" + SqlText(dqdm) + "'";
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                object o =da.GetOnlyOneValue(sql);
                // A null from GetOnlyOneValue is taken to mean that no row was found. Any non-null
                // value counts as present.
                if (o == null)
                {
                    return false; 
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            

        }

        /// <summary>
        /// 获取地区列表，没有级联出代码类
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetDQTableAll(int year)
        {
            // Builds the list joined to its lookup tables with inner-join conditions in the WHERE
            // clause. An area whose lookup code has no matching row in any of these tables is left
            // out of the result, which is ordered by code.
            string sql = "select T_DQ_" + year + 
                ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_DQ_" + year + 
                ".PPYSZM,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC from T_DQ_" + year + 
                ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM where T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM ORDER BY T_DQ_" + year + ".PDQDM";
            
            // From 2010 on, the year tables carry PSXMZDM, so the query also joins T_SXMZSXDM and
            // returns PSXMZDM and PSXMZMC.
            if (year>= 2010)
            {
                sql = "select T_DQ_" + year +
                ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_DQ_" + year +
                ".PPYSZM,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC," +
                "T_SXMZSXDM.PSXMZDM,T_SXMZSXDM.PSXMZMC from T_DQ_" + year +
                ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,T_SXMZSXDM where T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM AND T_DQ_" + year +".PSXMZDM = T_SXMZSXDM.PSXMZDM ORDER BY T_DQ_" + year + ".PDQDM";
            }
            string sTableName = "T_DQ_" + year.ToString();
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sql, sTableName);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据进行过滤的地区代码，返回列表
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dqdm"></param>
        /// <param name="bCanEdit">超级管理员能编辑省代码</param>
        /// <returns></returns>
        public static DataTable GetDQTableFilterByDqdm(int year, string dqdm, bool bCanEdit)
        {
            // Four query variants result from two choices: whether dqdm is empty and whether year
            // is at least 2010. All of them join the same lookup tables and order by code.
            string sfilter = " ";
            if (bCanEdit)
            {
                // When bCanEdit is true, codes whose first two characters are 00 are hidden from
                // the list. When it is false, those codes remain.
                sfilter = " and LEFT(T_DQ_" + year + ".PDQDM,2) <> '00'";
            }
            string sql = string.Empty;
            // Only the exact empty string skips the prefix filter. A null dqdm goes to the LIKE
            // branch, where SqlText returns null and the pattern becomes '%', which matches all
            // codes.
            if (dqdm == string.Empty)
            {
                if (year >= 2010)
                {
                    sql = "select T_DQ_" + year +
                    ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                    ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC,T_SXMZSXDM.PSXMZDM,T_SXMZSXDM.PSXMZMC from T_DQ_" + year +
                    ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,T_SXMZSXDM where T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                    "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                    "AND T_DQ_" + year + ".PSXMZDM = T_SXMZSXDM.PSXMZDM " +sfilter  + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
                else
                {
                    sql = "select T_DQ_" + year +
                    ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                    ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC from T_DQ_" + year +
                    ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM where T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                    "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                    sfilter + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
            }
            else
            {
                if (year >= 2010)
                {
                    sql = "select T_DQ_" + year +
                        ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                        ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC,T_SXMZSXDM.PSXMZDM,T_SXMZSXDM.PSXMZMC from T_DQ_" + year +
                        ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,T_SXMZSXDM where T_DQ_" + year + ".PDQDM like '" + SqlText(dqdm) + "%' and T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                        "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                        "AND T_DQ_" + year + ".PSXMZDM = T_SXMZSXDM.PSXMZDM " + sfilter + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
                else
                {
                    sql = "select T_DQ_" + year +
                        ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                        ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC from T_DQ_" + year +
                        ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM where T_DQ_" + year + ".PDQDM like '" + SqlText(dqdm) + "%' and T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                        "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                        sfilter + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
            }
            string sTableName = "T_DQ_" + year.ToString();
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sql, sTableName);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
 
        }

        /// <summary>
        /// 根据进行过滤的地区代码，返回列表
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dqdm"></param>
        /// <param name="bCanEdit">超级管理员能编辑省代码</param>
        /// <returns></returns>
        public static DataTable GetDQTableFilterByDqdm1(int year, string dqdm, bool bCanEdit,int id)
        {
            string sfilter = " ";
            if (bCanEdit)
            {
                sfilter = " and LEFT(T_DQ_" + year + ".PDQDM,2) <> '00'";
            }

            // id is concatenated as a number. Together with the poid join below, the result holds
            // only areas that have a t_tsxgssm row with that id.
            sfilter = sfilter + " and t_tsxgssm_"+year+".id =" +id +" ";

            string sql = string.Empty;
            // The branches mirror GetDQTableFilterByDqdm, each adding t_tsxgssm_ plus the year to
            // the FROM list and joining it on poid.
            if (dqdm == string.Empty)
            {
                if(year >=2010)
                {
                    sql = "select T_DQ_" + year +
                ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC,T_SXMZSXDM.PSXMZDM,T_SXMZSXDM.PSXMZMC from T_DQ_" + year +
                ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,T_SXMZSXDM,t_tsxgssm_" + year + " where T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                "AND T_DQ_" + year +".PSXMZDM = T_SXMZSXDM.PSXMZDM and T_DQ_" + year + ".poid = t_tsxgssm_" + year +".poid "+ sfilter + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
                else
                {
                    sql = "select T_DQ_" + year +
                    ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                    ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC from T_DQ_" + year +
                    ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,t_tsxgssm_" + year + " where T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                    "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                    "and T_DQ_" + year  + ".poid = t_tsxgssm_" + year + ".poid " + sfilter +"ORDER BY T_DQ_" + year + ".PDQDM";
                }
            }
            else
            {
                if (year >= 2010)
                {
                    sql = "select T_DQ_" + year +
                        ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                        ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC,T_SXMZSXDM.PSXMZDM,T_SXMZSXDM.PSXMZMC from T_DQ_" + year +
                        ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,T_SXMZSXDM,t_tsxgssm_" + year + " where T_DQ_" + year + ".PDQDM like '" + SqlText(dqdm) + "%' and T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                        "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                        "AND T_DQ_" + year + ".PSXMZDM = T_SXMZSXDM.PSXMZDM and T_DQ_" + year + ".poid = t_tsxgssm_" + year +".poid " + sfilter + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
                else
                {
                    sql = "select T_DQ_" + year +
                       ".POID,T_DQ_" + year + ".PMC,T_DQ_" + year + ".PDQDM,T_DQ_" + year + ".PJC,T_JJSXDM.PJJSXMC,T_JJSXDM.PJJSXDM,T_JYQKDM.PPJJYQKDM,T_DQ_" + year +
                       ".PPYSZM,T_XZQHDM.PXZQHDM,T_JYQKDM.PPJJYQKMC,T_XZQHDM.PXZQHMC,T_BJSXDM.PBJSXDM,T_BJSXDM.PBJSXMC from T_DQ_" + year +
                       ",T_JJSXDM,T_JYQKDM,T_XZQHDM,T_BJSXDM,t_tsxgssm_" + year + " where T_DQ_" + year + ".PDQDM like '" + SqlText(dqdm) + "%' and T_DQ_" + year + ".PJJSXDM = T_JJSXDM.PJJSXDM and " +
                       "  T_DQ_" + year + ".PPJJYQKDM = T_JYQKDM.PPJJYQKDM and T_DQ_" + year + ".PXZQHDM = T_XZQHDM.PXZQHDM and T_DQ_" + year + ".PBJSXDM = T_BJSXDM.PBJSXDM " +
                       "and T_DQ_" + year + ".poid = t_tsxgssm_" + year + ".poid " + sfilter + "ORDER BY T_DQ_" + year + ".PDQDM";
                }
            }
            string sTableName = "T_DQ_" + year.ToString();
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sql, sTableName);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }

        }


        public static string GetAreaName(int nYear, string dqdm,ref string sDQOID)
        {
            OleDataAcc dataAcc = new OleDataAcc(ConstString.p_sConn);
            sDQOID = "";
            // The code is trimmed and right-padded with spaces to eight characters before the
            // exact comparison, so 1101 is compared as 1101 followed by four spaces.
            string sql = "select POID,PMC FROM T_DQ_" + nYear.ToString() + " where PDQDM = '" + SqlText(dqdm.Trim().PadRight(8, ' ')) + "'";
            DataSet ds = dataAcc.GetDataSet(sql, "dqmc");
            // The connection is disposed right after the read, because only the returned DataSet
            // is used afterwards.
            dataAcc.Dispose();
            dataAcc = null;
            // On a miss, sDQOID stays empty because it was reset above, and the method returns an
            // empty name.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                sDQOID = ds.Tables[0].Rows[0]["POID"].ToString();
                return ds.Tables[0].Rows[0]["PMC"].ToString();
            }
            return "";
        }



        /// <summary>
        /// merge
        /// </summary>
        /// <param name="year"></param>
        /// <param name="dqdm"></param>
        public void MergeDQ(int year, string dqdm)
        {
            // Equal trimmed lengths replace the whole code. Otherwise only the leading part is
            // replaced: P_DQDM 11010200 with dqdm 12 becomes 12 + Substring(2, 6), i.e. 12010200.
            if (this.P_DQDM.Trim().Length == dqdm.Trim().Length)
            {
                this.P_DQDM = dqdm;
            }
            else
            {
                // The cut uses the untrimmed lengths, and a dqdm longer than P_DQDM makes
                // Substring throw ArgumentOutOfRangeException.
                this.P_DQDM = dqdm + P_DQDM.Substring(dqdm.Length, P_DQDM.Length - dqdm.Length);
            }
            // Update compares against the stored code and runs the full cascade when the code
            // changed. Its return value is not used here.
            this.Update(year);
        }

        public static clsEntityDQ GetLastYearDqBy(int year, string OID)
        {
            // Reads from the table of the year before year. When that table does not exist, no
            // query is run and the method returns null.
            int lastyear = year - 1;    //最后一年修改所返回的历史内容
            string sTableName = "T_DQ_" + lastyear;

            string sSql = "select * from " + sTableName + " where POID = '" +
                SqlText(OID) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = null;
            if (da.TableExist(sTableName))
            {
                ds = da.GetDataSet(sSql, sTableName);
            }
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                clsEntityDQ info = new clsEntityDQ();
                // BindDq does not set PPYSZM, so an entity loaded here keeps the empty default for
                // that property.
                info.BindDq(ds.Tables[0].Rows[0]);
                return info;
            }

            return null;
        }

        /// <summary>
        /// Copies the trimmed key, code, lookup codes, name and JC from a row. PSXMZDM is copied
        /// only when the column exists.
        /// </summary>
        private void BindDq(DataRow dr)
        {
            this.P_OID = dr["POID"].ToString().Trim();
            this.P_DQDM = dr["PDQDM"].ToString().Trim();
            this.P_JJSXDM = dr["PJJSXDM"].ToString().Trim();
            this.P_XZQHDM = dr["PXZQHDM"].ToString().Trim();
            this.P_PJJYQKDM = dr["PPJJYQKDM"].ToString().Trim();
            this.P_BJSXDM = dr["PBJSXDM"].ToString().Trim();
            if (dr.Table.Columns.Contains("PSXMZDM"))
            {
                this.P_SXMZDM = dr["PSXMZDM"].ToString().Trim();
            }
            this.P_MC = dr["PMC"].ToString().Trim();
            this.P_JC = dr["PJC"].ToString().Trim();
        }


        /// <summary>
        /// 根据地区OID删除地区代码相关的代码变化表
        /// </summary>
        /// <param name="POID"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        private static ArrayList GetDeleteDQDMGuDingBiao(string POID, int year)
        {
            try
            {
                // Returns the T_XX statements for one area: first a delete of its rows by PDQOID,
                // then one nested list per T_XX row from clsEntityXX.GetDeleteXXDMBuGuDingBiao.
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);

                ArrayList alSQL = new ArrayList();

                string[] sTableNames = new string[1] { "" };
                //先删除地区的OId便于定位。
                sTableNames[0] = "Delete From T_XX_" + year + " Where PDQOID = '" + SqlText(POID) + "'";
                // The rows are read now, before any returned statement runs, so the per-row
                // statements can be built from data that the first delete will remove.
                string sql = "select * from T_XX_" + year + " Where PDQOID = '" + SqlText(POID) + "'";
                DataSet ds = da.GetDataSet(sql, "T_XX_" + year);

                alSQL.Add(sTableNames[0]);
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        alSQL.Add(clsEntityXX.GetDeleteXXDMBuGuDingBiao(dr["PXXDM"].ToString(), year,dr["POID"].ToString()));
                    }
                }

                return alSQL;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 根据变更前地区代码，删除地区代码相关的代码变化表
        /// </summary>
        /// <param name="oldDM"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        private static ArrayList GetDeleteDQDMBuGuDingBiao(string oldDM, int year)
        {
            try
            {
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);

                string[] sTableNames = null;
                // Each year selects its own list of base table names. 2011 and the default list
                // are the same. 2010 and 2009 stop at T_F4_10, 2009 also has no T_JBBC tables, and
                // 2008 has neither the _4 tables nor T_F4_8 to T_F4_10.
                switch (year)
                {
                    case 2011:
                        string sJB2011 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F4_11,T_F4_11F,T_F4_12,T_F4_12F,T_F4_13,T_F4_13F,T_F4_14,T_F4_14F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2011.Split(new char[] { ',' });
                        break;
                    case 2010:
                        string sJB2010 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2010.Split(new char[] { ',' });
                        break;
                    case 2009:
                        string sJB2009 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2009.Split(new char[] { ',' });
                        break;
                    case 2008:
                        string sJB2008 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3,T_JB4,T_JB5,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2008.Split(new char[] { ',' });
                        break;
                    default:
                        string sJB = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F4_11,T_F4_11F,T_F4_12,T_F4_12F,T_F4_13,T_F4_13F,T_F4_14,T_F4_14F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB.Split(new char[] { ',' });
                        break;
                }
                ArrayList al = new ArrayList();

                for (int i = 0; i < sTableNames.Length; i++)
                {
                    // Each base name gets _ and the year appended, e.g. T_JB4 in 2011 becomes
                    // T_JB4_2011. Rows are matched by exact code, not by prefix.
                    al.Add("Delete From " + sTableNames[i] + "_" + year + " Where PDQDM = '" + SqlText(oldDM) + "'");
                }

                for (int i = 0; i < sTableNames.Length; i++)
                {
                    // Tables whose name starts with T_F may have a twin with an _SN suffix, such
                    // as T_F3_2011_SN. Its delete is added only when that table exists, and all
                    // such twins follow the plain deletes.
                    if (sTableNames[i].ToUpper().StartsWith("T_F"))
                    {
                        if (da.TableExist(sTableNames[i] + "_" + year + "_SN"))
                        {
                            al.Add("Delete From " + sTableNames[i] + "_" + year + "_SN Where PDQDM = '" + SqlText(oldDM) + "'");
                        }
                        
                    }
                }

                return al;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 根据变更前后的地区代码修改地区代码相关的表数据
        /// </summary>
        /// <param name="oldDM"></param>
        /// <param name="newDM"></param>
        /// <param name="year"></param>
        /// <param name="poid"></param>
        /// <returns></returns>
        private static ArrayList GetUpdateDQDMGuDingBiao(string oldDM, string newDM, int year, string poid)
        {
            try
            {


                ArrayList alSQL = new ArrayList();

                // A single statement moves T_XX rows from the old code to the new one and also
                // sets PDQOID to the given POID, so the rows stay linked to the area's key.
                alSQL.Add("Update T_XX_" + year + " Set PDQDM = '" + SqlText(newDM) + "',PDQOID = '" + SqlText(poid) + "' Where PDQDM = '" + SqlText(oldDM) + "'"); return alSQL;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 根据变更前和变更后的地区代码以及年份，修改代码变化表
        /// </summary>
        /// <param name="oldDM"></param>
        /// <param name="newDM"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        private static ArrayList GetUpdateDQDMBuGuDingBiao(string oldDM, string newDM, int year)
        {
            try
            {
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);

                string[] sTableNames = null;
                switch (year)
                {
                    case 2011:
                        string sJB2011 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F4_11,T_F4_11F,T_F4_12,T_F4_12F,T_F4_13,T_F4_13F,T_F4_14,T_F4_14F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2011.Split(new char[] { ',' });
                        break;
                    case 2010:
                        string sJB2010 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2010.Split(new char[] { ',' });
                        break;
                    case 2009:
                        string sJB2009 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2009.Split(new char[] { ',' });
                        break;
                    case 2008:
                        string sJB2008 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3,T_JB4,T_JB5,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB2008.Split(new char[] { ',' });
                        break;
                    default:
                        string sJB = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F4_11,T_F4_11F,T_F4_12,T_F4_12F,T_F4_13,T_F4_13F,T_F4_14,T_F4_14F,T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
                        sTableNames = sJB.Split(new char[] { ',' });
                        break;
                }
                ArrayList al = new ArrayList();
                string[] sSQL = new string[sTableNames.Length];
                for (int i = 0; i < sSQL.Length; i++)
                {
                    // Names without the letter F are the T_JB tables and get only PDQDM updated.
                    // Names with F are the T_F tables, which also get P_key set to the new code.
                    if (sTableNames[i].IndexOf("F") == -1)
                    {
                        al.Add("Update " + sTableNames[i] + "_" + year + " Set PDQDM = '" + SqlText(newDM) + "' Where PDQDM = '" + SqlText(oldDM) + "'");
                    }
                    else
                    {
                        al.Add("Update " + sTableNames[i] + "_" + year + " Set PDQDM = '" + SqlText(newDM) + "',P_key ='" + SqlText(newDM) + "' Where PDQDM = '" + SqlText(oldDM) + "'");
                        // The _SN twin receives the same update, but only when that table exists
                        // for this year.
                        if (da.TableExist(sTableNames[i] + "_" + year + "_SN"))
                        {
                            al.Add("Update " + sTableNames[i] + "_" + year + "_SN Set PDQDM = '" + SqlText(newDM) + "',P_key ='" + SqlText(newDM) + "' Where PDQDM = '" + SqlText(oldDM) + "'");
                        }
                    }
                }

                return al;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取创建一条地区记录的SQL
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private string GetCreateDqSql(int year)
        {
            // The INSERT has no column list, so the values must follow the table's column order.
            // The literal 0 fills the position after PJC, and from 2010 on PSXMZDM is appended as
            // the last value.
            string sSql = "INSERT INTO T_DQ_" + year +
            " VALUES ( '" + SqlText(this.P_OID) + "','" + SqlText(this.P_DQDM) + "','" + SqlText(this.P_JJSXDM) + "','" + SqlText(this.P_XZQHDM) + "','" +
            SqlText(this.P_PJJYQKDM) + "','" + SqlText(this.P_BJSXDM) + "','" + SqlText(this.P_MC) + "','" + SqlText(this.P_JC) + "'," + 0 + ",'" + SqlText(this.PPYSZM) + "' " ;
            
            if (year >= 2010)
            {
                sSql = sSql + ",'" + SqlText(this.P_SXMZDM) + "'";
            }
            sSql = sSql  + ")";

            return sSql;
        }

        /// <summary>
        /// 获取修改地区记录的SQL
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private string GetUpdateDqSql(int year)
        {
            // Updates the row by POID and recomputes PPYSZM from P_MC with spaces removed. PSFJYTG
            // is not changed.
            string sSql = "Update T_DQ_" + year.ToString() +
                    " set PDQDM = '" + SqlText(this.P_DQDM) + "',PJJSXDM = '" + SqlText(this.P_JJSXDM) +
                    "',PXZQHDM = '" + SqlText(this.P_XZQHDM) + "',PPJJYQKDM = '" + SqlText(this.P_PJJYQKDM) +
                    "',PBJSXDM = '" + SqlText(this.P_BJSXDM) + "',PMC = '" + SqlText(this.P_MC) + "',PJC = '" + SqlText(this.P_JC) +
                    "',PPYSZM = '" + SqlText(CommonLib.clsIME.GetSpellAbbr(this.P_MC.Replace(" ", ""))) + "' where POID = '" + SqlText(this.P_OID) + "'"; 
            // From 2010 on, the same statement is rebuilt with PSXMZDM included.
            if (year >= 2010)
            {
                sSql = "Update T_DQ_" + year.ToString() +
                    " set PDQDM = '" + SqlText(this.P_DQDM) + "',PJJSXDM = '" + SqlText(this.P_JJSXDM) +
                    "',PXZQHDM = '" + SqlText(this.P_XZQHDM) + "',PPJJYQKDM = '" + SqlText(this.P_PJJYQKDM) +
                    "',PBJSXDM = '" + SqlText(this.P_BJSXDM) + "',PSXMZDM = '" + SqlText(this.P_SXMZDM)  + "',PMC = '" + SqlText(this.P_MC) + "',PJC = '" + SqlText(this.P_JC) +
                    "',PPYSZM = '" + SqlText(CommonLib.clsIME.GetSpellAbbr(this.P_MC.Replace(" ", ""))) + "' where POID = '" + SqlText(this.P_OID) + "'";
            }
      
            return sSql;
        }

        /// <summary>
        /// 获取删除地区记录的SQL
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private string GetDeleteDqSql(int year)
        {
            string sSql = "delete from T_DQ_" + year + " where POID = '" + SqlText(this.P_OID) + "'"; 
            
            return sSql;
        }

        /// <summary>
        /// 根据下级代码的前几位获取下级地区的数据（GetDQTable获取的是所有地区的数据）
        /// </summary>
        /// <param name="firstStage"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetNextStage(string firstStage, int year)
        {
            // Returns every row whose code starts with firstStage, except rows equal to the code
            // itself or to its padded form. Worked case: 1101 excludes 1101 and 11010000 but
            // returns 11010100 and 110102. All deeper levels come back, not just the next one.
            string sTableName = "T_DQ_" + year.ToString();
            // The padded form is computed from the untrimmed argument, so any padding in
            // firstStage affects how many 00 pairs are appended.
            string sbenji = GetBenjidqdm(firstStage);       //先获取本级的代码，然后取出非本级

            //只过滤下一级代码，要前几位相等，并且长度大于自身的

            string sql = "select * from T_DQ_" + year + " where PDQDM like '" + SqlText(firstStage.Trim()) + "%' and PDQDM <>'" + SqlText(firstStage.Trim()) + "' and PDQDM <>'" + SqlText(sbenji.Trim()) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sql, sTableName);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 获取指定地区的下属地区属性信息
        /// </summary>
        /// <param name="firstStage"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetNextStageXXInfo(string firstStage, int year)
        {
            // Always returns null.
            return null;
        }

        /// <summary>
        /// 根据地区代码获取上级地区,注意返回false时，要判断一下是否说明已经没有上级，是为很高级别，失败是能是其他错误。
        /// </summary>
        /// <param name="stage"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static bool GetUpStage(string stage, int year)
        {
            //如果都为0，那么上级的返回值就应该为00
            clsEntityDQ dSub = null;
            // The result only tells whether a parent row exists. The parent is not returned to the
            // caller.
            if (stage.Length > 2)
            {
                // All-zero codes are handled before SuoJinDqDM, because stripping them pair by
                // pair would reach an empty string, where Substring with a negative start throws.
                if (stage.Equals("0000") || stage.Equals("000000") || stage.Equals("00000000"))
                {
                    dSub = GetDqByDm("00", year);
                }
                else
                {
                    //获取精简后的dq
                    string sJingjian = SuoJinDqDM(stage);
                    //比如为1，2，4位（正常情况应该为0010， 000100， 00 01，00 0001，到这里的话，则被简写）
                    //那么1位是不能获取到的
                    string sAuto = string.Empty;
                    // Worked case: 110100 is shortened to 1101, so the parent looked up is 11.
                    // 110000 is shortened to 11, which has length 2, so the lookup is 11 itself.
                    if (sJingjian.Length == 2)
                    {
                        sAuto = sJingjian;
                    }
                    else
                    {
                        sAuto = sJingjian.Substring(0, sJingjian.Length - 2);
                    }
                    dSub = GetDqByDm(sAuto, year);
                }
            }
            else
            {
                // Codes of two characters or fewer always resolve to the top code 00.
                dSub = GetDqByDm("00", year);
            }

            if (dSub == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 缩简省市县代码位数为两位
        /// </summary>
        /// <param name="dqdm"></param>
        private static string SuoJinDqDM(string dqdm)
        {
            // Removes trailing 00 pairs recursively: 11010000 becomes 110100 and then 1101, which
            // has no trailing 00 and is returned. The input needs at least two characters at each
            // step, or Substring throws.
            if (dqdm.Substring(dqdm.Length - 2, 2).Equals("00"))
            {
                string sChongxinStage = dqdm.Substring(0,dqdm.Length - 2);
                return SuoJinDqDM(sChongxinStage);
            }
            else
            {
                return dqdm;
            }
        }

        /// <summary>
        /// 根据地区代码获取当前地区对象
        /// </summary>
        /// <param name="dqdm"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static clsEntityDQ GetDqByDm(string dqdm, int year)
        {


            // Matches PDQDM exactly and, unlike the other readers, does not trim the copied
            // values. A padded stored code therefore keeps its spaces in P_DQDM and in P_OID.
            string sTableName = "T_DQ_" + year.ToString();
            string sSql = "select * from T_DQ_" + year + " where PDQDM = '" +
            SqlText(dqdm) + "'";
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = da.GetDataSet(sSql, sTableName);
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                clsEntityDQ model = new clsEntityDQ();
                DataRow dr = ds.Tables[0].Rows[0];

                model.P_OID = dr["POID"].ToString();
                model.P_DQDM = dr["PDQDM"].ToString();
                model.P_JJSXDM = dr["PJJSXDM"].ToString();
                model.P_XZQHDM = dr["PXZQHDM"].ToString();
                model.P_PJJYQKDM = dr["PPJJYQKDM"].ToString();
                model.P_BJSXDM = dr["PBJSXDM"].ToString();
                model.P_MC = dr["PMC"].ToString();
                model.P_JC = dr["PJC"].ToString();
                model.PPYSZM = dr["PPYSZM"].ToString();
                if (dr.Table.Columns.Contains("PSXMZDM"))
                {
                    model.P_SXMZDM = dr["PSXMZDM"].ToString();
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 删除所有数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="alist"></param>
        /// <returns></returns>
        private ArrayList DeleteOtherDataAll(int year, ArrayList alist)
        {
            // Builds the flat list of delete statements for each POID in alist without running
            // them. Each area's list is followed by its padded counterpart's list when the code is
            // shorter than eight characters.
            try
            {
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                ArrayList alDelLog = new ArrayList();
                ArrayList alSql = new ArrayList();

                clsEntityDQ modelTemp;
                foreach (object o in alist)
                {
                    // A POID with no row makes Get_DQbyOID return null, and the following call
                    // then throws NullReferenceException. GetDeleteSqls also throws for any area
                    // that still has descendants.
                    modelTemp = clsEntityDQ.Get_DQbyOID(year, o.ToString());
                    alSql.Add(modelTemp.GetDeleteSqls(year));

                    if (modelTemp.P_DQDM.Length != 8)
                    {
                        string entityDQ = clsEntityDQ.GetBenjidqdm(modelTemp.P_DQDM);
                        clsEntityDQ dqEnt = clsEntityDQ.GetDqByDm(entityDQ, year);
                        if (dqEnt != null)
                        {
                            alSql.Add(dqEnt.GetDeleteSqls(year));
                        }
                    }
                }

                if (alSql.Count > 0)
                {
                    foreach (object o in alSql)
                    {
                        // Each nested list is flattened into alDelLog, so the caller receives
                        // plain statements in execution order.
                        clsEntityDQ.GetArrayListFromObject(o, alDelLog);
                    }
                }

                if (da.ErroMessage != "")
                {
                    throw (new Exception(da.ErroMessage));
                }
                return alDelLog;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        
        /// <summary>
        /// 获得修改地区代码相关存储过程执行sql
        /// </summary>
        /// <param name="year"></param>
        /// <param name="newdqdm"></param>
        /// <param name="olddqdm"></param>
        /// <param name="poid"></param>
        /// <returns></returns>
        private ArrayList GetUpdateSqls(int year, string newdqdm, string olddqdm, string poid)
        {
            // The cascade runs in this order: the area's own row, then the report tables, then
            // T_XX, and finally each descendant's statements.
            ArrayList alTemp = new ArrayList();
            string sDqsql = GetUpdateDqSql(year);
            ArrayList alDQDMBG = GetUpdateDQDMBuGuDingBiao(olddqdm, newdqdm, year);
            ArrayList alScbfzd = GetUpdateDQDMGuDingBiao(olddqdm, newdqdm, year, poid);

            //实际进行修改的SQL，首先是更改单位记录自己的，然后是更改变化表中的，
            alTemp.Add(sDqsql);
            alTemp.Add(alDQDMBG);
            alTemp.Add(alScbfzd);

            //少了若下级代码中包涵了上级代码，因修改上级代码而没有修改的部分
            ArrayList alSubSql = new ArrayList();
            // Only codes shorter than eight characters can have descendants, because descendants
            // are found by prefix on longer codes.
            if (olddqdm.Trim().Length != 8)
            {
                DataTable dtNext = GetNextStage(olddqdm, year);
                if (dtNext != null && dtNext.Rows.Count > 0)
                {
                    string sOldDQDM = string.Empty;
                    string SNewDQDM = string.Empty;
                    string sNotChanged = string.Empty;

                    clsEntityDQ modelNextDQ = null;
                    foreach (DataRow dr in dtNext.Rows)
                    {
                        sOldDQDM = dr["PDQDM"].ToString();

                        // Rows equal to the old code after trimming are skipped. The padded
                        // counterpart is already excluded by GetNextStage, so it gets no
                        // statements in this loop.
                        if (sOldDQDM.Trim().Equals(olddqdm.Trim()))
                        {
                            continue;
                        }

                        modelNextDQ = Get_DQbyOID(year, dr["POID"].ToString());
                        // The cut point is the new code's length. Worked case: old 1101, new 1201,
                        // child 11010300: Substring(4, 4) = 0300, so the child becomes 12010300. A
                        // child shorter than the new code makes Substring throw.
                        sNotChanged = modelNextDQ.P_DQDM.Substring(newdqdm.Trim().Length, modelNextDQ.P_DQDM.Length - newdqdm.Trim().Length);
                        SNewDQDM = newdqdm.Trim() + sNotChanged;

                        // The child's statements move its rows from its current code to the
                        // derived one, so report tables and T_XX follow the prefix change.
                        alSubSql.Add(modelNextDQ.GetLastStageUpdateSqls(year, SNewDQDM));

                    }
                }
            }

            if (alSubSql.Count > 0)
            {
                alTemp.Add(alSubSql);
            }

            return alTemp;
        }

        /// <summary>
        /// 获取单次可以修改的地区的SQL
        /// </summary>
        /// <param name="year"></param>
        /// <param name="newdqdm"></param>
        /// <returns></returns>
        private ArrayList GetLastStageUpdateSqls(int year, string newdqdm)
        {
            // Updates one row by POID to newdqdm, keeping its other current values. It then moves
            // the report tables and T_XX from this.P_DQDM to newdqdm. This object must be loaded
            // with its current code before the call.
            ArrayList aidmc = new ArrayList();

            ArrayList alDQDMBG = new ArrayList();
            ArrayList alScbfzd = new ArrayList();

            string sbsql = "Update T_DQ_" + year.ToString() +
                " set PDQDM = '" + SqlText(newdqdm) + "',PJJSXDM = '" + SqlText(this.P_JJSXDM) +
                "',PXZQHDM = '" + SqlText(this.P_XZQHDM) + "',PPJJYQKDM = '" + SqlText(this.P_PJJYQKDM) +
                "',PBJSXDM = '" + SqlText(this.P_BJSXDM) + "',";
            if (year >= 2010)
            {
                sbsql = sbsql + " PSXMZDM = '" + SqlText(this.P_SXMZDM) + "',";
            }

            // PPYSZM is written as stored, not recomputed from P_MC as GetUpdateDqSql does.
            sbsql = sbsql +" PMC = '" + SqlText(this.P_MC) + "',PJC = '" + SqlText(this.P_JC) + "',PPYSZM = '" + SqlText(PPYSZM) + "' where POID = '" + SqlText(this.P_OID) + "'";

            alDQDMBG = GetUpdateDQDMBuGuDingBiao(this.P_DQDM, newdqdm, year);
            alScbfzd = GetUpdateDQDMGuDingBiao(this.P_DQDM, newdqdm, year, this.P_OID);

            aidmc.Add(sbsql);
            aidmc.Add(alDQDMBG);
            aidmc.Add(alScbfzd);

            return aidmc;
        }

        /// <summary>
        /// 获取照简单地区代码删除数据的SQL
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private ArrayList GetLastStageDeleteSqls(int year)
        {
            // Gives the same order as GetDeleteSqls, with report tables, then T_XX, then the T_DQ
            // row, but without the descendant check.
            ArrayList aidmc = new ArrayList();
            string delsql = "Delete From  T_DQ_" + year.ToString() + " Where POID = '" + SqlText(this.P_OID) + "'";
            ArrayList alDQDMBG = GetDeleteDQDMBuGuDingBiao(this.P_DQDM, year);
            ArrayList alScbfzd = GetDeleteDQDMGuDingBiao(this.P_OID, year);
            aidmc.Add(alDQDMBG);
            aidmc.Add(alScbfzd);
            aidmc.Add(delsql);

            return aidmc;
        }

        /// <summary>
        /// 获取地区删除的隐射SQL
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private ArrayList GetDeleteSqls(int year)
        {
            //删除地区检查，该地区下存在下级地区时，要求先删除下级地区，再删除本地区
            DataTable dtNext = GetNextStage(this.P_DQDM, year);
            // The check runs when the statements are built, so an area with descendants fails
            // before any statement is returned.
            if (dtNext != null && dtNext.Rows.Count > 0)
            {
                throw (new Exception(this.P_DQDM + "有下级代码存在不允许删除！"));
            }
            ArrayList alSql = new ArrayList();
            string sDelSql = "Delete from T_DQ_"
                + year + " where POID = '" + SqlText(this.P_OID) + "'";
            ArrayList alDQDMBG = GetDeleteDQDMBuGuDingBiao(this.P_DQDM, year);
            ArrayList alScbfzd = GetDeleteDQDMGuDingBiao(this.P_OID, year);
            // The report-table deletes come first and the area row comes last in the list.
            alSql.Add(alDQDMBG);
            alSql.Add(alScbfzd);
            alSql.Add(sDelSql);
            return alSql;
        }

        /// <summary>
        /// 将sql集合中的sql对象集拆解
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="allsql"></param>
        public static void GetArrayListFromObject(object obj, ArrayList allsql)
        {
            // Null items are skipped, and empty lists contribute nothing. Worked case: [a, [b,
            // [c]], d] yields a, b, c, d.
            if (obj != null)
            {
                // The type is compared exactly, so only ArrayList itself is expanded. Any other
                // object, including a subclass or an array, is added as one item.
                if (obj.GetType().Equals(typeof(ArrayList)))
                {
                    ArrayList objAL = (ArrayList)obj;
                    if (objAL.Count > 0)
                    {
                        foreach (object o in objAL)
                        {
                            GetArrayListFromObject(o, allsql);
                        }
                    }
                }
                else
                {
                    allsql.Add(obj);
                }
            }
        }

        private string[] GetSqlArrayFromArrayList(ArrayList tempList)
        {
            ArrayList allSql = new ArrayList();
            if (tempList.Count > 0)
            {
                foreach (object o in tempList)
                {
                    GetArrayListFromObject(o, allSql);
                }
            }

            // Stays null when flattening produced nothing, which callers test for before
            // executing.
            string[] strSql = null;
            if (allSql.Count > 0)
            {
                strSql = new string[allSql.Count];
                for (int i = 0; i < strSql.Length; i++)
                {
                    // ToString turns each flattened item into one statement.
                    strSql[i] = allSql[i].ToString();
                }
            }
            return strSql;
        }

        private static string GetOldDQDM(string POID, int year)
        {

            // Returns the stored PDQDM of the row with this POID, untrimmed, or an empty string
            // when no row matches. Update treats that empty result as not found.
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            string sTableName = "T_DQ_" + year.ToString();
            string sSql = "select * from T_DQ_" + year + " where POID = '" +
                SqlText(POID) + "'";
            DataSet ds = da.GetDataSet(sSql, sTableName);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["PDQDM"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 对于联网汇总，采集任务的统计 
        /// </summary>
        /// <param name="year"></param>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public static clsEntityDQ[] GetDQByTableName(int year, string tablename)
        {
            OleDataAcc da = null;
            try
            {
                // GROUP BY POID reduces the rows to one per key, and each key is then resolved
                // through Get_DQbyOID.
                string sql = "select POID from " + tablename + "_" + year.ToString() + " GROUP BY POID";
                tablename = tablename + "_" + year;
                da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(sql, tablename);
                if (ds != null && ds.Tables.Count != 0)
                {
                    clsEntityDQ[] entityDQs = new clsEntityDQ[ds.Tables[0].Rows.Count];

                    for (int index = 0; index < ds.Tables[0].Rows.Count; index++)
                    {
                        // A POID present in the named table but absent from T_DQ of that year
                        // leaves a null element in the array.
                        entityDQs[index] = Get_DQbyOID(year, ds.Tables[0].Rows[index]["POID"].ToString());

                    }
                    return entityDQs;
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (da != null)
                    da.Dispose();
            }



        
        }

        /// <summary>
        /// 检查是否有下级代码在下级地区信息表中存在属性
        /// </summary>
        /// <param name="poid"></param>
        /// <returns></returns>
        public bool CheckNextStateInfo(string poid)
        {
            // Always returns false.
            return false;
        }

        /// <summary>
        /// 检查修改后的地区是否改变了省级代码
        /// </summary>
        /// <param name="newdqcode"></param>
        /// <returns></returns>
        public bool CheckProvinceCodeChange(string newdqcode)
        {
            // Compares only the first two characters of the new and current codes. Either code
            // shorter than two characters makes Substring throw.
            if (!newdqcode.Substring(0, 2).Equals(this.P_DQDM.Substring(0, 2)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检查地区代码长度修改
        /// </summary>
        /// <param name="newdqcode"></param>
        /// <returns></returns>
        public bool CheckLength(string newdqcode)
        {
            // Compares lengths without trimming, so trailing spaces count.
            if (newdqcode.Length == this.P_DQDM.Length)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获得当前地区的实际本级代码，如果当前地区本身为本级代码，那么返回原代码，否则，返回相应的最小单位代码，比如当前地区，上级地区是2位的情况下，本级代码是4位的。
        /// </summary>
        /// <returns></returns>
        public static string GetBenjidqdm(string dqdm)
        {
            // Appends 00 until the length is at least eight: 1101 becomes 11010000. An odd length
            // overshoots, e.g. 110 becomes 110000000, and codes of eight or more characters are
            // returned unchanged.
            while (dqdm.Length < 8)
            {
                dqdm = dqdm + "00";
            }

            return dqdm;
        }



        /// <summary>
        /// 检查是否为最高级别
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public bool CheckIsHighest(int year)
        {
          
            OleDataAcc da = null;
            try
            {
              
                da = new OleDataAcc(ConstString.p_sConn);
                // The area is highest when no row has a shorter trimmed code. Any shorter code
                // makes the result false.
                string sql = "select * from T_DQ_" + year + " WHERE LEN(RTRIM(PDQDM))<" + P_DQDM.Trim().Length;
                string sTableName = "T_DQ__" + year;
                DataSet ds = da.GetDataSet(sql, sTableName);
                // A database error is logged and reported as false, as is a null DataSet, so false
                // does not always mean that a higher level exists.
                if (da.ErroMessage.Equals(""))
                {
                    if (ds != null)
                    {
                        if ((ds.Tables[0].Rows.Count > 0))
                        {
                          return false;
                        }
                        return true; ;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    clsLog.WriteLog(da);
                    return false;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (da != null)
                    da.Dispose();
            }

        }

        public bool IsExistNextStage(int year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            // Returns true exactly when GetNextStage finds at least one descendant of this code.
            DataTable dt = GetNextStage(this.P_DQDM, year);
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public static DataTable GetAllDqByDqlength(int length, int year)
        {
            OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
            string sTableName = "T_DQ_" + year.ToString();
            // Returns rows whose trimmed code has the given length and does not end in 00. With
            // length 4, 1101 is returned and 1100 is not.
            string sSql = "select * from T_DQ_" + year +
                " where LEN(RTRIM(PDQDM)) = " + length + " and RTRIM(PDQDM) NOT LIKE '%00' ";

            DataSet ds = da.GetDataSet(sSql, sTableName);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            return null;
        }
        
        public static bool UpdateDqSetUpInfo(string dqdm, string dqmc, string sYear)
        {
            try
            {

                OleDataAcc oda = new OleDataAcc(ConstString.p_sConn);

                string tableName = "T_XTSZ";

                // The settings row is selected by PDM equal to the year string. PDWMC and PDQDM in
                // the first row are replaced and written back.
                string sSql = "select * from T_XTSZ where PDM = '" + SqlText(sYear) + "'";
                DataSet dstemp = oda.GetDataSet(sSql, tableName);
                if (dstemp != null && dstemp.Tables[0] != null)
                {
                    // With no matching row, Rows[0] throws IndexOutOfRangeException, which the
                    // catch rethrows.
                    dstemp.Tables[0].Rows[0]["PDWMC"] = dqmc;
                    dstemp.Tables[0].Rows[0]["PDQDM"] = dqdm;
                    oda.UpDateDataSet(dstemp, sSql, tableName);
                }
                

                // Errors from the read or the write are logged, and false is returned.
                if (!oda.ErroMessage.Equals(""))
                {
                    clsLog.WriteLog(oda);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string GetSetUpDqdm(string sYear)
        {
            try
            {
                OleDataAcc oda = new OleDataAcc(ConstString.p_sConn);

                string tableName = "T_XTSZ";

                string sSql = "select * from T_XTSZ WHERE PDM = '" + SqlText(sYear) + "'";
                DataSet dstemp = oda.GetDataSet(sSql, tableName);
                // Returns PDQDM of the first settings row for the year. An empty string is
                // returned when the DataSet is null, after logging any error.
                if (dstemp != null && dstemp.Tables[0] != null)
                {
                   return dstemp.Tables[0].Rows[0]["PDQDM"].ToString();
                }
                if (!oda.ErroMessage.Equals(""))
                {
                    clsLog.WriteLog(oda);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        public static DataTable GetAddedDQWithLastYear(int year,string dq)
        {
            // Lists areas present in year whose POID does not appear in year - 1, joined to the
            // lookup names. A year of 0 gives null, and a null dq throws at dq.Length.
            if (year != 0)
            {

                int lastYear = year - 1;
                
                string sfilter = "";
                if (dq.Length > 0)
                {
                    // The prefix filter ends with AND so that it can be placed directly before the
                    // NOT EXISTS condition.
                    sfilter = " (pdqdm like '" + SqlText(dq) + "%') AND ";
                }
                string sql = "" +
                    "select a.*,T_JJSXDM.PJJSXMC,T_XZQHDM.PXZQHMC,T_JYQKDM.PPJJYQKMC,T_BJSXDM.PBJSXMC  from (select * from t_DQ_" + year + " where " + sfilter + " NOT EXISTS(select * from t_DQ_" + lastYear + " WHERE t_DQ_" + year + ".POID = t_DQ_" + lastYear + ".POID)) a,T_JJSXDM,T_XZQHDM,T_JYQKDM,T_BJSXDM " +
                    " where  a.PJJSXDM = T_JJSXDM.PJJSXDM and a.PXZQHDM = T_XZQHDM.PXZQHDM and a.PPJJYQKDM = T_JYQKDM.PPJJYQKDM and a.PBJSXDM = T_BJSXDM.PBJSXDM";
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(sql, "DQCompareAdd");
                return ds.Tables[0];
            }
            else
            {
                return null;
            }

        }

        public static DataTable GetDeletedDQWithLastYear(int year,string dq)
        {
            // Mirrors GetAddedDQWithLastYear: it lists rows of year - 1 whose POID no longer
            // appears in year.
            if (year != 0)
            {

                int lastYear = year - 1;
                string sfilter = "";
                if (dq.Length > 0)
                {
                    sfilter = " (pdqdm like '" + SqlText(dq) + "%') AND ";
                }
                string sql = "" +
                    "select a.*,T_JJSXDM.PJJSXMC,T_XZQHDM.PXZQHMC,T_JYQKDM.PPJJYQKMC,T_BJSXDM.PBJSXMC  from (select * from t_DQ_" + lastYear + " where " + sfilter + " NOT EXISTS(select * from t_DQ_" + year + " WHERE t_DQ_" + year + ".POID = t_DQ_" + lastYear + ".POID)) a,T_JJSXDM,T_XZQHDM,T_JYQKDM,T_BJSXDM " +
                    " where  a.PJJSXDM = T_JJSXDM.PJJSXDM and a.PXZQHDM = T_XZQHDM.PXZQHDM and a.PPJJYQKDM = T_JYQKDM.PPJJYQKDM and a.PBJSXDM = T_BJSXDM.PBJSXDM";
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(sql, "DQCompareDelete");
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        public static DataTable GetModifiedDQWithLastYear(int year, string dq)
        {
            // Pairs rows of the two years by POID and keeps those where any of PDQDM, PJJSXDM,
            // PXZQHDM, PPJJYQKDM, PBJSXDM, PMC or PJC differs. PPYSZM and PSXMZDM are not
            // compared.
            if (year != 0)
            {

                int lastYear = year - 1;
                string sfilter = "";
                if (dq.Length > 0)
                {
                    sfilter = " (pdqdm like '" + SqlText(dq) + "%') AND ";
                }
                string sql1 = "" +
                    "select '" + lastYear.ToString() + "' as PNF,a.*,T_JJSXDM.PJJSXMC,T_XZQHDM.PXZQHMC,T_JYQKDM.PPJJYQKMC,T_BJSXDM.PBJSXMC  from (select * from t_DQ_" + lastYear + " where " + sfilter + " EXISTS(select * from t_DQ_" + year + " WHERE (t_DQ_" + year + ".POID = t_DQ_" + lastYear + ".POID) and (t_DQ_" + year + ".PDQDM <> t_DQ_" + lastYear + ".PDQDM or t_DQ_" + year + ".PJJSXDM <> t_DQ_" + lastYear + ".PJJSXDM or t_DQ_" + year + ".PXZQHDM <> t_DQ_" + lastYear + ".PXZQHDM or t_DQ_" + year + ".PPJJYQKDM <> t_DQ_" + lastYear + ".PPJJYQKDM or t_DQ_" + year + ".PBJSXDM <> t_DQ_" + lastYear + ".PBJSXDM or t_DQ_" + year + ".PMC <> t_DQ_" + lastYear + ".PMC or t_DQ_" + year + ".PJC <> t_DQ_" + lastYear + ".PJC))) a,T_JJSXDM,T_XZQHDM,T_JYQKDM,T_BJSXDM " +
                    " where  a.PJJSXDM = T_JJSXDM.PJJSXDM and a.PXZQHDM = T_XZQHDM.PXZQHDM and a.PPJJYQKDM = T_JYQKDM.PPJJYQKDM and a.PBJSXDM = T_BJSXDM.PBJSXDM";
                string sql2 = "" +
                    "select '" + year.ToString() + "' as PNF,a.*,T_JJSXDM.PJJSXMC,T_XZQHDM.PXZQHMC,T_JYQKDM.PPJJYQKMC,T_BJSXDM.PBJSXMC  from (select * from t_DQ_" + year + " where " + sfilter + " EXISTS(select * from t_DQ_" + lastYear + " WHERE (t_DQ_" + year + ".POID = t_DQ_" + lastYear + ".POID) and (t_DQ_" + year + ".PDQDM <> t_DQ_" + lastYear + ".PDQDM or t_DQ_" + year + ".PJJSXDM <> t_DQ_" + lastYear + ".PJJSXDM or t_DQ_" + year + ".PXZQHDM <> t_DQ_" + lastYear + ".PXZQHDM or t_DQ_" + year + ".PPJJYQKDM <> t_DQ_" + lastYear + ".PPJJYQKDM or t_DQ_" + year + ".PBJSXDM <> t_DQ_" + lastYear + ".PBJSXDM or t_DQ_" + year + ".PMC <> t_DQ_" + lastYear + ".PMC or t_DQ_" + year + ".PJC <> t_DQ_" + lastYear + ".PJC))) a,T_JJSXDM,T_XZQHDM,T_JYQKDM,T_BJSXDM " +
                    " where  a.PJJSXDM = T_JJSXDM.PJJSXDM and a.PXZQHDM = T_XZQHDM.PXZQHDM and a.PPJJYQKDM = T_JYQKDM.PPJJYQKDM and a.PBJSXDM = T_BJSXDM.PBJSXDM";
                // Each changed area appears once per year, with PNF holding the year of that
                // version. The prefix filter applies to each side's own code, so an area whose
                // code moved out of the prefix appears only for the year where it still matches.
                string sql = sql1 + " union " + sql2;
                OleDataAcc da = new OleDataAcc(ConstString.p_sConn);
                DataSet ds = da.GetDataSet(sql, "DQCompareModify");
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }
    }
}
