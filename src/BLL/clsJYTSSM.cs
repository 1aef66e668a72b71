/*
 * Reads and maintains explanatory notes (gssm) for check results. The notes are stored per year in
 * t_tsxgssm_<year>, keyed by check id and poid, alongside the check definitions in T_JB_JY_<year>.
 * Every method splices the year into table names, escapes quoted text values with SqlText, runs
 * the SQL on a new OleDataAcc over ConstString.p_sConn, and then checks acc.ErroMessage, logging
 * through clsLog.WriteLog when it is set. The two DelJYCG methods remove notes that no longer
 * match a 提示 row of a result table. They load the surviving (id, poid) pairs into a scratch table,
 * delete the unmatched notes and drop the scratch table, all in one statement batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataAcc;
using System.Collections;

namespace BLL
{
    public class clsJYTSSM
    {
        public clsJYTSSM()
        {
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            if (value == null)
                return null;
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // it's becomes it''s; null passes through as null.
            return value.Replace("'", "''");
        }
        public DataTable GetSMXX(string sYear,string PDQDM, string jTable)
        {
            // The PDQDM filter sits inside the joined subquery rather than in the outer WHERE, so
            // every check with gongshitype 2 still appears, with null gssm, poid and pdqdm when
            // that region has no note; moving the filter outward would drop those rows.
            string sSql = "select a.id,a.tablename,a.errormessage,b.gssm,b.poid,b.pdqdm from T_JB_JY_" + sYear + " a left outer join (select * from t_tsxgssm_" + sYear + " where PDQDM = '" + SqlText(PDQDM) + "') b on a.id = b.id where a.gongshitype = 2";
            // An empty jTable applies no table filter; a value such as A1 keeps only checks whose
            // tablename starts with A1.
            if (jTable != "")
                sSql = sSql + " and a.tablename like '" + SqlText(jTable) + "%'";
            sSql = sSql + " order by a.tablename,a.id";
            string sTable = "t_JYTSSM_" + sYear;
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = acc.GetDataSet(sSql, sTable);
            // Failures surface through acc.ErroMessage rather than an exception, so the method
            // logs and returns null and callers must test for null before using the table.
            if (acc.ErroMessage.Trim() != "")
            {
                CommonLib.clsLog.WriteLog(acc);
                return null;
            }
            return ds.Tables[0];
        }


        public DataTable GetSMXXByID(string sYear, int id, string oid)
        {
            string sSql = "SELECT * FROM t_tsxgssm_"+sYear+" where id="+id+" and poid='"+SqlText(oid)+"'";
            string sTable = "t_JYTSSM_" + sYear;
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            DataSet ds = acc.GetDataSet(sSql, sTable);
            if (acc.ErroMessage.Trim() != "")
            {
                CommonLib.clsLog.WriteLog(acc);
                return null;
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Inserts a new note row; nothing is returned, so a failure shows only in the log.
        /// </summary>
        public void AddSMXX(string sYear, int id, string oid, string gssm,string PDQDM)
        {
            string sSql = "insert into  t_tsxgssm_" + sYear + "(id,poid,gssm,PDQDM) values(" + id + ",'" + SqlText(oid) + "','" + SqlText(gssm) + "','" + SqlText(PDQDM) + "')";
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            acc.ExecuteNonQuery(sSql);
            if (acc.ErroMessage.Trim() != "")
                CommonLib.clsLog.WriteLog(acc);
        }
        /// <summary>
        /// Changes only the note text of the row matching id and poid; PDQDM keeps its stored
        /// value, and a missing row simply updates nothing.
        /// </summary>
        public void UpdateSMXX(string sYear, int id, string oid, string gssm)
        {
            string sSql = "update t_tsxgssm_"+sYear+" set gssm='"+SqlText(gssm)+"' where id="+id+" and poid='"+SqlText(oid)+"'";
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            acc.ExecuteNonQuery(sSql);
            if (acc.ErroMessage.Trim() != "")
                CommonLib.clsLog.WriteLog(acc);
        }
        public void DelSMXX(string sYear,int id,string oid)
        {
            string sSql = "delete from t_tsxgssm_" + sYear + " where id=" + id + " and poid='" + SqlText(oid) + "'";
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            acc.ExecuteNonQuery(sSql);
            if (acc.ErroMessage.Trim() != "")
                CommonLib.clsLog.WriteLog(acc);
        }


        public void DelJYCG(DataTable dtSource,string year,string POID)
        {
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            ArrayList list = new ArrayList();

                // Only rows whose 错误类别 column equals 提示 count as still-valid notes; columns 7 and
                // 5 of these rows are read by position as id and poid below, so dtSource must keep
                // that column order.
                DataRow[] rows = dtSource.Select("错误类别='提示'");
                if (dtSource.Rows.Count > 0)
                {
                    string tempPOID = dtSource.Rows[0]["poid"].ToString();
                }
                string tempTable = "T_TSXXSM_TEMP";
                // TableExist is checked while the batch is being built, so a scratch table left
                // from an earlier run is dropped before it is recreated.
                if (acc.TableExist(tempTable))
                    list.Add("drop table " + tempTable);
                // The primary key on (id, poid) means a duplicate pair among the 提示 rows makes its
                // insert fail.
                list.Add("CREATE TABLE " + tempTable + " (id INTEGER , poid VARCHAR(40) ,primary key(id,poid));");
                for (int i = 0; i < rows.Length; i++)
                {
                    list.Add("insert into " + tempTable + "(ID,POID) values(" + Convert.ToInt32(rows[i][7])
                        + ",'" + SqlText(rows[i][5].ToString()) + "')");
                }

                // Outside SQL Server the delete goes through a second scratch table. Each note of
                // this POID with no match in the first table is stored as poid concatenated with
                // CStr(id), e.g. poid A01 and id 12 give A0112, and notes whose concatenation
                // appears there are then deleted.
                if (OleDataAcc.dbType != DBConnInfo.enumConnType.SQLServer)
                {
                    string temptable2 = "T_TSXXSM_TEMP2";
                    if (acc.TableExist(temptable2))
                        list.Add("drop table " + temptable2);
                    list.Add  ("CREATE TABLE " + temptable2 + " (oidid VARCHAR(40) ,primary key(oidid));");
                    
                    list.Add  ("insert  into "
                        + temptable2 + "(oidid) select a.poid +CStr(a.id)  as oidid FROM t_tsxgssm_" + year + " a "
                        + "LEFT OUTER JOIN " + tempTable + " b "
                        + " ON  a.id=b.id and a.poid = b.poid "
                        + " where b.id is null and a.poid = '" + SqlText(POID) + "'");
                    list.Add  ("delete  "
                        + "FROM t_tsxgssm_" + year + " where ((poid+CStr(id))  in (select oidid from "
                        + temptable2 + "))");
                    list.Add("drop table " + temptable2);
                }
                else
                {
                    // SQL Server accepts a DELETE with a join, so the unmatched notes of this POID
                    // go in one statement: b.id is null exactly when the note's (id, poid) pair
                    // was not among the 提示 rows.
                    list.Add  ("delete a "
                        + "FROM t_tsxgssm_" + year + " a "
                        + "LEFT OUTER JOIN " + tempTable + " b "
                        + " ON  a.id=b.id and a.poid = b.poid "
                        + " where b.id is null and a.poid = '" + SqlText(POID) + "'");
                }
                list.Add("drop table " + tempTable);

                // The statements run in list order, so drops precede creates, inserts fill the
                // scratch table before the delete reads it, and the final drop comes last.
                string[] aSql = new string[list.Count];
                list.CopyTo(aSql);
                acc.ExecuteNonQueryNoTrans(aSql, null);
                if (acc.ErroMessage != "")
                {
                    CommonLib.clsLog.WriteLog(acc);
                }
        }
        /// <summary>
        /// Does the same pruning as DelJYCG, scoped by a PDQDM prefix and by check tables instead
        /// of one POID. A note is deleted only when three conditions hold: its check's tablename
        /// starts with T_ plus one of aTableNames, its PDQDM starts with the given prefix, and its
        /// (id, poid) pair is not among the 提示 rows.
        /// </summary>
        public void DelJYCG1(DataTable dtSource, string year, string PDQDM, ArrayList aTableNames)
        {
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);
            ArrayList list = new ArrayList();

            DataRow[] rows = dtSource.Select("错误类别='提示'");
            string tempTable = "T_TSXXSM_TEMP";
            if (acc.TableExist(tempTable))
                list.Add("drop table " + tempTable);
            list.Add("CREATE TABLE " + tempTable + " (id INTEGER , poid VARCHAR(40) ,primary key(id,poid));");
            for (int i = 0; i < rows.Length; i++)
            {
                list.Add("insert into " + tempTable + "(ID,POID) values(" + Convert.ToInt32(rows[i][7])
                    + ",'" + SqlText(rows[i][5].ToString()) + "')");
            }
            // Builds an OR list of prefix tests on c.tablename; for aTableNames A1 and B2 it
            // yields c.tablename like 'T_A1%' or c.tablename like 'T_B2%'.
            string tableNames = "";
            for(int j = 0;j<aTableNames.Count;j++)
            {
                tableNames = tableNames + " c.tablename like 'T_" + SqlText(aTableNames[j].ToString()) + "%' ";
                if (j + 1 < aTableNames.Count)
                    tableNames += " or ";
            }
            if (OleDataAcc.dbType != DBConnInfo.enumConnType.SQLServer)
            {
                string temptable2 = "T_TSXXSM_TEMP2";
                if (acc.TableExist(temptable2))
                    list.Add("drop table " + temptable2);
                list.Add ("CREATE TABLE " + temptable2 + " (oidid VARCHAR(40) ,primary key(oidid));");
                
                list.Add ( "insert into "
                    + temptable2 + "(oidid)  select a.poid +CStr(a.id) as oidid  FROM t_tsxgssm_" + year + "  a,t_jb_jy_" + year + " c where (a.id = c.id and ("+tableNames+")) AND ("
                    +"NOT EXISTS(select * from T_TSXXSM_TEMP b where a.id=b.id and a.poid = b.poid)) and a.PDQDM like '" + SqlText(PDQDM) + "%'");
                list.Add("delete  FROM t_tsxgssm_" + year + " where ((poid+CStr(id))  in (select oidid from "
                    + temptable2 + "))");
                list.Add("drop table " + temptable2);
            }
            else
            {
                // The SQL Server branch also requires the note's poid to exist in T_XX_<year>; the
                // other branch has no such condition.
                list.Add("delete a "
                    + "FROM t_tsxgssm_" + year + " a,t_jb_jy_" + year + " c where (a.id = c.id and (" + tableNames + ")) AND ("
                    + "NOT EXISTS(select * from T_TSXXSM_TEMP b where a.id=b.id and a.poid = b.poid)) "
                    + "and a.PDQDM like '" + SqlText(PDQDM) + "%' AND (EXISTS(select * from T_XX_"+year+" x where a.poid = x.poid))");
            }
            list.Add("drop table " + tempTable);

            string[] aSql = new string[list.Count];
            list.CopyTo(aSql);
            acc.ExecuteNonQueryNoTrans(aSql, null);
            if (acc.ErroMessage != "")
            {
                CommonLib.clsLog.WriteLog(acc);
            }
        }
    }
}
