/*
 * Reads rows of the econtrolvalue table, which pairs a control name with coded values, their
 * descriptions and a sequence number. Most lookups call the stored procedure econtrolvaluesel_sp
 * and pick its query through the @trantype argument (ONE, ALL, SEARCH, CONTROLVALUE or
 * CONTROLNAME), adding only the parameters that mode uses. The remaining lookups build SQL text
 * directly and pass each string through EscapeSql first. ValueTranToDescription and ValueTranToRef
 * work on a DataSet that a loader has already returned, so a caller can load once and then
 * translate many codes in memory without further database calls.
 */
using System;
using System.Data;
using System.Web;
using Websharp.Base;

namespace BLL.AD
{
	
	public class eControlValue : BLLBase
	{
		public eControlValue()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted literal, e.g. O'Neil
		/// becomes O''Neil; it is used for SQL text and for DataTable.Select filters, which quote
		/// strings the same way. A null input comes back as null, and concatenation then turns it
		/// into an empty literal such as controlname=''.
		/// </summary>
		private static string EscapeSql(string p_strValue)
		{
			if (p_strValue == null)
				return null;
			return p_strValue.Replace("'", "''");
		}

		/// <summary>
		/// Queries through the persistence manager rather than the stored procedure, matching on
		/// control name only and skipping sub-objects; the manager is closed before the result is
		/// returned.
		/// </summary>
		public EntityData LoadControlValue(string p_strControlName)
		{
			PersistenceManager pm = Websharp.Service.PersistenceManagerFactory.Instance().CreatePersistenceManager();

			Query query = null;

			query = pm.NewQuery("econtrolvalue", "controlname='" + EscapeSql(p_strControlName) + "'");

			query.QuerySubObjects = false;
			
			EntityData theEntityData=query.QueryData();

			pm.Close();
			
			return theEntityData;
			
			

		}
        //Begin 增加客服LoadControlValue根據ControlName和seqNo獲取數據
        public DataSet LoadControlValue(string p_strControlName, int p_intSeqno)
        {
            // Mode ONE selects by control name plus sequence number.
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("@trantype", "ONE");
            collection.Add("@controlname", p_strControlName);
            collection.Add("@seqno", p_intSeqno);

            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "econtrolvaluesel_sp", collection);

            return ds;
        }
        //End 增加客服LoadControlValue根據ControlName和seqNo獲取數據

        public DataSet FindControlValue(string strSerach)
        {
            QueryParameterCollection collection = new QueryParameterCollection();
            // Only the exact empty string selects mode ALL with no name; a null search text falls
            // to the else branch and is sent as a SEARCH with a null @controlname.
            if (strSerach == "")
                collection.Add("@trantype", "ALL");
            else
            {
                collection.Add("@trantype", "SEARCH");
                collection.Add("@controlname", strSerach);
            }
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "econtrolvaluesel_sp", collection);

            return ds;

        }

        public DataSet LoadControlValue(string p_strControlName, string p_strControlValue)
        {
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("@trantype", "CONTROLVALUE");
            collection.Add("@controlname", p_strControlName);
            collection.Add("@controlvalue", p_strControlValue);

            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "econtrolvaluesel_sp", collection);

            return ds;
        }


        public DataSet LoadControlValue(string p_strControlName, string p_strControlValue, string lngVer)
        {
            // Uses the same CONTROLVALUE mode as the two-argument overload, with the language
            // version added as @lngver.
            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("@trantype", "CONTROLVALUE");
            collection.Add("@controlname", p_strControlName);
            collection.Add("@controlvalue", p_strControlValue);
            collection.Add("@lngver", lngVer);

            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "econtrolvaluesel_sp", collection);

            return ds;
        }
        /// <summary>
        /// 根據語系讀取描述
        /// </summary>
        /// <param name="p_strControlName"></param>
        /// <param name="p_strControlValue"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public string LoadDescription(string p_strControlName, string p_strControlValue, string lang)
        {
            // Because of top 1, only one description is read when several rows match.
            string strSql = "select top 1 description from econtrolvalue(nolock) where controlname='" + EscapeSql(p_strControlName) + "' and controlvalue ='" + EscapeSql(p_strControlValue) + "' and lngVer='" + EscapeSql(lang) + "'";
            DataSet ds = DBConn.ExecuteDataset(strSql);
                
            // Any exception while reading, including an empty result with no row 0, yields an
            // empty string, so a caller cannot tell a missing row from a failed read.
            try
            {
                return ds.Tables[0].Rows[0]["description"].ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 獲取econtrolvalue表中指定controlname最大序號
        /// </summary>
        /// <param name="p_strControlName">ControlName</param>
        /// <returns></returns>
        public int GetMaxSeqNo(string p_strControlName)
        {
            PersistenceManager theManager = Websharp.Service.PersistenceManagerFactory.Instance().CreatePersistenceManager();
            DataAccess nDataAccess = Websharp.Service.DataAccessFactory.CreateDataAccess(Websharp.Service.ApplicationConfiguration.DefaultPersistenceProperty, theManager);
            // isnull turns the max over no rows into 0, so a control name with no entries returns
            // 0, and the aggregate always yields a row 0 for the read below.
            string sqlcmd = @"select isnull(max(seqno),0) as 'seqno' from econtrolvalue (nolock) where controlname ='" + EscapeSql(p_strControlName) + "'";

            DataSet ds1 = nDataAccess.ExecuteDataset(sqlcmd);

            nDataAccess.Close();

            return (int)ds1.Tables[0].Rows[0]["seqno"];

        }

        public DataSet LoadMultipleValue(string p_strControlName)
        {

            QueryParameterCollection collection = new QueryParameterCollection();
            // Mode CONTROLNAME selects by control name alone, with no value filter.
            collection.Add("@trantype", "CONTROLNAME");
            collection.Add("@controlname", p_strControlName);

            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "econtrolvaluesel_sp", collection);

            return ds;
        }
        public DataSet LoadMultipleValue(string p_strControlName, string lngVer)
        {

            QueryParameterCollection collection = new QueryParameterCollection();
            collection.Add("@trantype", "CONTROLNAME");
            collection.Add("@controlname", p_strControlName);
            // Adds the language filter as @lngVer on top of the CONTROLNAME mode.
            collection.Add("@lngVer", lngVer);

            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "econtrolvaluesel_sp", collection);

            return ds;
        }
        /// <summary>
        /// return controlValue 's description
        /// </summary>
        /// <param name="p_ds"></param>
        /// <param name="p_strControlValue"></param>
        /// <returns></returns>
		
		public string ValueTranToDescription(DataSet p_ds, string p_strControlValue)
		{
			// Filters table 0 of the given DataSet in memory. When several rows share the value,
			// the first one returned by Select supplies the description, and no match gives an
			// empty string.
			DataRow[] dr=p_ds.Tables[0].Select("controlvalue='" + EscapeSql(p_strControlValue) + "'");
			
			if (dr.Length == 0)
				return "";
			else
				return dr[0]["description"].ToString();

		}

		public string ValueTranToRef(DataSet p_ds, string p_strControlValue)
		
		//讀取控制編碼中自定義引用欄位
		{
			// Does the same in-memory lookup as ValueTranToDescription but returns the RefNo1
			// column of the first match.
			DataRow[] dr=p_ds.Tables[0].Select("controlvalue='" + EscapeSql(p_strControlValue) + "'");
			
			if (dr.Length == 0)
				return "";
			else
				return dr[0]["RefNo1"].ToString();
		}
		
		
		
	}
}
