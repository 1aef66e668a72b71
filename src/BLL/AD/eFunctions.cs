/*
 * Reads and maintains the efunction tree of functions, keyed by funid and linked through parentid
 * and funlevel, and turns it into DataSets and EntityData for callers. It reaches the database in
 * three ways: Websharp PersistenceManager queries built from concatenated filter clauses, which
 * store their result in m_clsEntityData; calls to efunctionsel_sp, where @trantype picks the
 * operation; and parameterized text SQL through DBConn. The admin flag and user name given to the
 * constructor decide whether rows are filtered by enabled epermission grants, held by the user
 * directly or through groups of type 'users'. LoadSubFunction runs SQL embedded in descriptions,
 * and LoadPermission folds permission rows into one row of flags.
 */
using System;

using System.Data;
using CommonFuns;
using Websharp.Base;
using Websharp.Service;
using System.Data.Common;

namespace BLL.AD
{
	/// <summary>
	/// Summary description for eFunctions.
	/// </summary>
	public class eFunctions : BLLBase
	{
		/// <summary>
		/// Holds the result of the most recent PersistenceManager query (LoadFuntion,
		/// getAllFunction, getFunction), so each such call overwrites the previous one.
		/// </summary>
		private EntityData m_clsEntityData;
		/// <summary>
		/// Defaults to false, so an instance built with the parameterless constructor always takes
		/// the permission-filtered, non-admin branches.
		/// </summary>
		private bool m_IsAdmin=false;
		/// <summary>
		/// Login used in the permission filters and in key generation; it stays null with the
		/// parameterless constructor, and getFunctions(parentId) then sends an empty string.
		/// </summary>
		private string m_strUserName;

		#region Constructure
		public eFunctions()
		{
			Intializtion();
		}
		/// <summary>
		/// Admin flag and user name are fixed for the life of the instance; every later call on it
		/// reads them from the fields.
		/// </summary>
		public eFunctions(bool p_blIsAdmin, string p_strUserName)
		{
			this.m_IsAdmin=p_blIsAdmin;
			this.m_strUserName=p_strUserName;
			Intializtion();
		}
		#endregion

		#region Private methods

		private void Intializtion()
		{
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal; for example
		/// O'Neil becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private static string EscapeQuote(string p_strValue)
		{
			return p_strValue==null ? "" : p_strValue.Replace("'","''");
		}

		/// <summary>
		/// Builds a filter clause rather than a full statement, because NewQuery supplies the
		/// efunction table. The result is stored in m_clsEntityData and also returned.
		/// </summary>
		private EntityData LoadFuntion(string p_strParentId,int p_intFunLevel)
		{
			string strSql;
			if(this.m_IsAdmin)
			{
				strSql=" funlevel ="+p_intFunLevel.ToString() + "and parentid='"+EscapeQuote(p_strParentId)+"' and notshow=0 order by sortno";
			}
			else
			{
				string strUserName=EscapeQuote(this.m_strUserName);
				string strParentId=EscapeQuote(p_strParentId);
				// For non-admins there are two sets: functions at this level that have at least
				// one child at the next level the user holds an enabled grant for, and functions
				// at this level granted directly. Rows named Exit under the same parent are added
				// regardless of grants.
				strSql=" funid in (select parentid from efunction (nolock) where funid in (select distinct functionID from epermission (nolock) where (objectid='"
					+ strUserName+
					"' or objectid in (select b.groupid from egroupmember a (nolock) ,egroup b (nolock) where b.type='users' and a.refid='"
					+strUserName+"' and a.groupid = b.groupid)) and enabled=1) " +
					"and funlevel="+(p_intFunLevel+1)+") "+
					"and funlevel ="+p_intFunLevel.ToString() +" and parentid='"+strParentId+"'"+
					" union "+ 
					" select * from efunction (nolock) where funid in (select distinct functionID from epermission (nolock) where (objectid='"
					+ strUserName +
					"' or objectid in(select b.groupid from egroupmember a (nolock) ,egroup b (nolock) where b.type='users' and a.refid='"
					+ strUserName+
					"' and a.groupid = b.groupid)) and enabled=1) and parentid='"
					+strParentId+"' and funlevel = "+ p_intFunLevel.ToString()+" and notshow=0 or (funcname='Exit' and parentid='"+strParentId+"')"+
					" order by sortno";                                       
			}

			PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager();
			CommonQueryImp cqImp = (CommonQueryImp)pm.NewQuery("efunction", strSql);
			m_clsEntityData = cqImp.QueryData();
			// The manager is disposed only after QueryData has produced the result.
			pm.Dispose();
			return m_clsEntityData;           
		}
		#endregion


		#region public methods

		/// <summary>
		/// This method is going to get all function information
		/// </summary>
		/// <returns>EntityData object</returns>
		///
		public EntityData getAllFunction()
		{
			string strSql = "";
				
			PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager();
			CommonQueryImp cqImp = (CommonQueryImp)pm.NewQuery("efunction", strSql);
			m_clsEntityData = cqImp.QueryData();
			pm.Dispose();
			return m_clsEntityData;                
		}
		/// <summary>
		/// Operates on the shared DBConn and closes it after the stored procedure returns.
		/// </summary>
		public DataSet getAllFunctions()
		{
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@trantype","ALL");
			DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
				
			DBConn.Close();
			return ds;                
		}

		/// <summary>
		/// This method is going to get the function information which's id is p_strFuncid
		/// </summary>
		/// <param name="p_strFuncid">Function Id, string</param>
		/// <returns>DataSet object</returns>
		///
		public DataSet LoadDataByID(string p_strFuncid)
		{
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@trantype","ONE");
			parms.Add("@funid",p_strFuncid);
			DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
			
			DBConn.Close();
			return ds;                
		}

		/// <summary>
		/// This method is going to determine whether the function ToID exists
		/// </summary>
		/// <param name="FromID">Original Function ID</param>
		/// <param name="ToID">Function ID to look for</param>
		/// <returns>bool</returns>
		///
		public bool IsInFunction(string FromID, string ToID)
		{
			// Loads the whole function table and searches it in memory with DataTable.Select,
			// quoting ToID the same way as in SQL literals.
			DataSet ds = getAllFunctions();
			if (ds.Tables[0].Select("funid='" + EscapeQuote(ToID) + "'").Length > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// This method is going to get all function information which is the children of p_strParentId
		/// </summary>
		///
		/// <param name="p_strParentId">Parent Function Id, string</param>
		///
		/// <returns>EntityData object</returns>	
		///
		public EntityData getFunction(string p_strParentId, string p_strSubId)
		{
			string strSql;

			// Matches one function by both parent and id, so it returns no rows when p_strSubId
			// belongs to a different parent.
			strSql = " parentid='" + EscapeQuote(p_strParentId) + "' and funid='" + EscapeQuote(p_strSubId) + "'";
				
			PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager();
			CommonQueryImp cqImp = (CommonQueryImp)pm.NewQuery("efunction", strSql);
			m_clsEntityData =cqImp.QueryData();
			pm.Dispose();
			return m_clsEntityData;                
		}

		/// <summary>
		/// Admins get every subfunction of the parent (LOADSUBFUNC); other users go through
		/// LOADFUNC with their logon name. Null arguments are sent as empty strings.
		/// </summary>
		public DataSet getFunctions(string p_strParentId,string logonname,bool IsAdmin)
		{
			QueryParameterCollection parms=new QueryParameterCollection();
			if(IsAdmin)
			{
				parms.Add("@trantype","LOADSUBFUNC");
				parms.Add("@parentid",p_strParentId ?? "");
			}
			else
			{
				parms.Add("@trantype","LOADFUNC");
				parms.Add("@parentid",p_strParentId ?? "");
				parms.Add("@logonname",logonname ?? "");
			}

			return DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);                
		}

		public DataSet getFunctions(string p_strParentId,string logonname,bool IsAdmin,string stationid)
		{
			if(IsAdmin)
			{
				QueryParameterCollection parms=new QueryParameterCollection();
				parms.Add("@trantype","LOADSUBFUNC");
				parms.Add("@parentid",p_strParentId ?? "");
				return DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
			}
			else
			{
				// Non-admin results come entirely from MulFactory.get_Reqtype, keyed by logon
				// name, station and parent.
				return BLL.CS.MulFactory.get_Reqtype(logonname,stationid,p_strParentId);
			}
		}
		public DataSet getFunctions(string p_strParentId,string logonname,bool IsAdmin,string stationid,string departmentcode)
		{
			if(IsAdmin)
			{
				QueryParameterCollection parms=new QueryParameterCollection();
				parms.Add("@trantype","LOADSUBFUNC");
				parms.Add("@parentid",p_strParentId ?? "");
				return DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
			}
			else
			{
				// Same as the station overload, except that the department code is also passed to
				// MulFactory.get_Reqtype for non-admins.
				return BLL.CS.MulFactory.get_Reqtype(logonname,stationid,p_strParentId,departmentcode);
			}
		}
		public DataSet getFunctionsPage(string logonname)
		{
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@trantype","PAGE");
			parms.Add("@logonname",logonname ?? "");
			return DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);                
		}

		public DataSet getFunctionsForTel(string p_strParentId,string logonname,bool IsAdmin)
		{
			// Returns only direct children of the parent that are granted to the user or one of
			// the user's 'users' groups, are enabled and have notshow=0, ordered by parentid and
			// then sortno.
			string strSql="" +
				" select * from efunction (nolock) where funid in (select distinct functionID from epermission (nolock) where (objectid=@logonname"+
				" or objectid in(select b.groupid from egroupmember a (nolock) ,egroup b (nolock) where b.type='users' and a.refid=@logonname"+
				" and a.groupid = b.groupid)) and enabled=1) and parentid=@parentid"+
				" and notshow=0 order by parentid,sortno";                                      
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@logonname",logonname ?? "");
			parms.Add("@parentid",p_strParentId ?? "");
			return DBConn.ExecuteDataset(CommandType.Text, strSql, parms);                
		}

		public DataSet getLbItemName(string p_strFuntId)
		{
			string strSql="";
			// Three statements run in one batch, so the DataSet has three tables: grandparent
			// name, parent name and own name. For example, if C's parent is B and B's parent is A,
			// the tables hold A, B and C; a missing ancestor leaves its table empty.
			strSql="select funname from efunction (nolock) where funid in (select parentid from efunction (nolock) where funid in (select parentid from efunction (nolock) where funid = @funid) )\n"+
			"select funname from efunction (nolock) where funid in (select parentid from efunction (nolock) where funid = @funid) \n"+
			"select funname from efunction (nolock) where funid = @funid";
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@funid",p_strFuntId ?? "");
			return DBConn.ExecuteDataset(CommandType.Text, strSql, parms);                
		}

		public DataSet getFunctions(string p_strParentId)
		{
			string strSql="";
			QueryParameterCollection parms=new QueryParameterCollection();
			// Uses the instance flag rather than a parameter. The admin query returns every child,
			// including notshow rows, in no set order.
			if (this.m_IsAdmin)
		{
			strSql="select * from efunction (nolock) where parentid=@parentid";
		}
		else
		{
			strSql="" +
				" select * from efunction (nolock) where funid in (select distinct functionID from epermission (nolock) where (objectid=@username"+
				" or objectid in(select b.groupid from egroupmember a (nolock) ,egroup b (nolock) where b.type='users' and a.refid=@username"+
				" and a.groupid = b.groupid)) and enabled=1) and parentid=@parentid"+
				" and notshow=0 order by parentid,sortno";                                      
			parms.Add("@username",this.m_strUserName ?? "");
		}
			parms.Add("@parentid",p_strParentId ?? "");
			return DBConn.ExecuteDataset(CommandType.Text, strSql, parms);                
		}

		/// <summary>
		/// This method is going to get main function infomation
		/// </summary>
		/// <returns>EntityData object</returns>
		///
		public EntityData LoadMainFunction()
		{
			// Parent id "0" at level 0 selects the top-level functions.
			return this.LoadFuntion("0",0);
		}

		/// <summary>
		/// This method is going to sub function parent which is p_strPId
		/// </summary>
		/// <param name="p_strPId">Parent Function Id, string</param>
		/// <param name="p_intFunLevel">Function level, int</param>
		/// <returns>DataSet object</returns>
		///
		public DataSet LoadSubFunction(string p_strPId,int p_intFunLevel)
		{
			// This manager feeds the DataAccess used to run the embedded description scripts;
			// LoadFuntion opens its own manager.
			PersistenceManager pm=new PmWrapper(ApplicationConfiguration.DefaultPersistenceProperty);
			DataSet dsFC=LoadFuntion(p_strPId, p_intFunLevel);
			DataAccess da=DataAccessFactory.CreateDataAccess(ApplicationConfiguration.DefaultPersistenceProperty,pm);
			for(int i=0;i<dsFC.Tables[0].Rows.Count;i++)
			{
				bool cmdFlag=false;
				// Each segment enclosed in < and > in the description is run as SQL, and the
				// enclosed text is replaced with the first cell of the first result row.
				string cmdText=dsFC.Tables[0].Rows[i]["description"].ToString();
				string[] script=strSplit(cmdText,"<",">");
				string cmdValue="";
				for(int index=0;index<script.Length;index++)
				{
					try
					{

						DataSet temp=da.ExecuteDataset(script[index]);
						cmdValue=temp.Tables[0].Rows[0][0].ToString();
					}
					catch(Exception ex)
					{
						// When a script fails, its error message is inserted in place of the
						// value, so the row is still returned.
						cmdValue=ex.Message;
					}
					// Replaces every occurrence of the bracketed script. For example, "Pending
					// <select count(*) from t>" becomes "Pending 5" if the query returns 5.
					cmdText=cmdText.Replace("<"+script[index]+">",cmdValue);
					cmdFlag=true;
				}
				if(cmdFlag)
				{
					dsFC.Tables[0].Rows[i].BeginEdit();
					dsFC.Tables[0].Rows[i]["description"]=cmdText;
					dsFC.Tables[0].Rows[i].EndEdit();
					// AcceptChanges keeps the rewritten row in the Unchanged state, so the
					// substitution does not show up as a pending edit.
					dsFC.Tables[0].Rows[i].AcceptChanges();
				}
			}
			return dsFC;
		}

		/// <summary>
		/// This method will save function data into database
		/// </summary>
		/// <param name="p_colParam">Query paramenters' collection, QueryParameterCollection</param>
		/// <returns>void object</returns>		
		///
		public void SaveFuncData(QueryParameterCollection p_colParam)
		{
			// Opens the shared connection for the save and closes it once the stored procedure has
			// run.
			DBConn.Open();
			DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "efunctionsave_sp", p_colParam);
			DBConn.Close();
		}

		/// <summary>
		/// This method is going to get the EntityData according the xml name
		/// </summary>
		/// <param name="Xmlname">Xml file name, string</param>
		/// <returns>EntityData object</returns>
		///
		public EntityData GetEntityBuilder(string Xmlname)
		{
			EntityBuilder entityData  = EntityBuilderFactory.GetEntityBuilder(Xmlname,ApplicationConfiguration.DefaultPersistenceProperty);
			return entityData.BuildEnity(Xmlname);		
		}
		#endregion


		#region public method
		public string getFuncNextKey()
		{
			// Takes the next value from the FUNCTIONID key sequence and passes the current user
			// name along.
			return KeyGenerator.getInstance().getNextKey("FUNCTIONID",this.m_strUserName);			
		}
		public string getFuncByUserControlName(string p_strUCName)
		{
			string strSql="select funid from efunction (nolock) where funURL = @funurl";
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@funurl",p_strUCName ?? "");
			DataSet dsFunc= DBConn.ExecuteDataset(CommandType.Text, strSql, parms);
			// Returns an empty string when no function has this URL, and the first row's funid
			// when several match.
			if(dsFunc.Tables[0].Rows.Count==0)
				return "";
			else
				return (string)dsFunc.Tables[0].Rows[0][0];
		}
		/// <summary>
		/// Alternates between searching for the left and the right delimiter; every second hit
		/// closes a pair, and the text between the two hits is collected. For example,
		/// "a&lt;x&gt;b&lt;y&gt;" yields x and y. A trailing "&lt;" without a closing "&gt;"
		/// contributes nothing.
		/// </summary>
		private string[] strSplit(string strparam,string leftchar,string rightchar)
		{
			int ctrl=0;
			string[] strsql=new string[0];
			int k=-1,j=-1;
			string c=leftchar;
			while(true)
			{
				j=k;
				k=strparam.IndexOf(c,j+1);
				if(k>=0)
				{
					ctrl+=1;
					if(ctrl%2==0)
					{
						string strsubsql=strparam.Substring(j+1,k-j-1);
						AddScript(new string[]{strsubsql},ref strsql);
						c=leftchar;
					}
					else
					{
						c=rightchar;	
					}
				}
				else
				{
					break;
				}
			}
			return strsql;
		}
	
		/// <summary>
		/// Grows the array by copying it into a new one sized old length plus script length, then
		/// appends the new items at the end.
		/// </summary>
		private void AddScript(string[] script, ref string[] strsql) 
		{
			string[] strBak=new string[strsql.Length];
			strsql.CopyTo(strBak,0);
			strsql=new string[strBak.Length + script.Length];
			strBak.CopyTo(strsql,0);
			script.CopyTo(strsql,strBak.Length);
		}

		public DataSet LoadFuncByType(string p_strFuncType)
		{
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@trantype","FUNCTYPE");
			parms.Add("@type",p_strFuncType);
			DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
				
			DBConn.Close();
			return ds;                
		}
		
		public DataSet LoadPermission(string p_strFunId)
		{
			// Without admin rights, all five flags start false and are raised only by matching
			// grants.
			EntityData entityData=new ePermission(p_strFunId,this.m_strUserName).LoadFunPermission();
			DataTable tbPermit = new DataTable("TabPermit");
			tbPermit.Columns.Add("Edit",Type.GetType("System.Boolean"));
			tbPermit.Columns.Add("Add",Type.GetType("System.Boolean"));
			tbPermit.Columns.Add("Delete",Type.GetType("System.Boolean"));
			tbPermit.Columns.Add("View",Type.GetType("System.Boolean"));
			tbPermit.Columns.Add("Save",Type.GetType("System.Boolean"));
			DataRow workRow=tbPermit.NewRow();
			workRow["Edit"]=this.m_IsAdmin;
			workRow["Add"]=this.m_IsAdmin;
			workRow["Delete"]=this.m_IsAdmin;
			workRow["View"]=this.m_IsAdmin;
			workRow["Save"]=this.m_IsAdmin;
			// Matches rights text trimmed and case-insensitively. Lowercase column names resolve
			// to the capitalized columns because DataTable column lookup falls back to a
			// case-insensitive match. The OR means any enabled row for a right sets it true; for
			// example, rows (view, true) and (view, false) still give View true.
			foreach(DataRow myRow in entityData.Tables[0].Rows)
			{
				switch (myRow["rights"].ToString().Trim().ToLower())
				{
					case "edit"	: workRow["edit"] =(bool)workRow["edit"]||(bool)myRow["enabled"]; break;
					case "add"	: workRow["add"] =(bool)workRow["add"]||(bool)myRow["enabled"]; break;
					case "delete"		: workRow["delete"] =(bool)workRow["delete"]||(bool)myRow["enabled"]; break;
					case "view"		: workRow["view"] =(bool)workRow["view"]||(bool)myRow["enabled"]; break;
					case "save"	: workRow["save"] =(bool)workRow["save"]||(bool)myRow["enabled"]; break;
				}
			}
			tbPermit.Rows.Add(workRow);
			DataSet dsInfo=new DataSet();
			dsInfo.Tables.Add(tbPermit);
			return dsInfo;
		}

		public String GetPath(string funid)
		{
			string strMenu="";
			QueryParameterCollection parms=new QueryParameterCollection();
			parms.Add("@trantype","GETPATH");
			parms.Add("@funid",funid);
			DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
				
			DBConn.Close();
			for (int i=0;i<ds.Tables.Count;i++)
			{
				// Prepends each table's first cell, so the last table comes first. For example,
				// tables X, Y, Z give ">>Z>>Y>>X", and the leading ">>" is then cut to leave
				// "Z>>Y>>X".
				strMenu=">>"+ds.Tables[i].Rows[0][0].ToString() + strMenu;
			}
			return strMenu.Substring(2,strMenu.Length-2);
		}

		public String GetPathEng(string funid)
		{
			string strMenu="";
			QueryParameterCollection parms=new QueryParameterCollection();
			// Same path building as GetPath, but it asks efunctionsel_sp for GETPATHENG.
			parms.Add("@trantype","GETPATHENG");
			parms.Add("@funid",funid);
			DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "efunctionsel_sp", parms);
				
			DBConn.Close();
			for (int i=0;i<ds.Tables.Count;i++)
			{
				strMenu=">>"+ds.Tables[i].Rows[0][0].ToString() + strMenu;
			}
			return strMenu.Substring(2,strMenu.Length-2);
		}
		#endregion

	}
}
