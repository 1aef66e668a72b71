/*
 * Reads and writes group membership records in two ways: the persistence manager for the
 * egroupmember entity (find, create, delete, empty entity) and the egroupmembersel_sp stored
 * procedure, which LoadMembers and GetMaxSortNo use. Each method creates its own persistence
 * manager, so no state is shared between calls.
 */
using System;
using System.Data;
using System.Web.Services.Protocols;
using System.Web.Services;
using BLL;
using CommonFuns;
using Websharp.Base;
using Websharp.Service;

namespace BLL.AD
{
	/// <summary>
	/// 群组成员管理
	/// </summary>
	public class eGroupMember : BLLBase
	{
		public eGroupMember()
		{
		}
		
		public EntityData FindMembers(string p_strGroupId)
		{
			using (PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager())
			{
				// A null group id becomes an empty string, and single quotes are doubled before
				// the value goes into the filter text, so O'Neil becomes O''Neil.
				CommonQueryImp objcon =(CommonQueryImp) pm.NewQuery("egroupmember", " groupid='"+(p_strGroupId ?? string.Empty).Replace("'", "''")+"'");
				return objcon.QueryData();
			}
		}
		
		public DataSet LoadMembers(string p_strGroupid,string p_strRefid)
		{
			

			QueryParameterCollection queryParamCol = new QueryParameterCollection();

			queryParamCol.Add("@trantype","SEARCH");
			queryParamCol.Add("@groupid",p_strGroupid);
			queryParamCol.Add("@refid",p_strRefid);
			DataSet objds=DBConn.ExecuteDataset(CommandType.StoredProcedure,"egroupmembersel_sp",queryParamCol);

			return objds;
			
		}
		
		public void DeleteMember(EntityData p_objData)
		{
			PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager();
			pm.DeleteObject(p_objData);
		}
		
		public EntityData GetEmptyEntity()
		{	
			PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager();
			EntityData ed=pm.FindEntityDataByPrimaryKey("","egroupmember");
			return ed;
		}
		
		public bool NewMemmber(EntityData p_objData)
		{
			PersistenceManager pm = PersistenceManagerFactory.Instance().CreatePersistenceManager();
			try
			{
				// Any exception becomes false. The manager is closed in finally on both paths.
				pm.PersistNewObject(p_objData);
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				pm.Close();
			}
		}
		
		public int GetMaxSortNo(string p_strGrpid)
		{
			// Searches with an empty refid and returns sortno from the first row of the first
			// table, or 0 when there is no table or row. The cast needs an int column.
			DataSet ds=this.LoadMembers(p_strGrpid,"");
			if(ds.Tables.Count>0)
			{
				if(ds.Tables[0].Rows.Count>0)
					return (int)ds.Tables[0].Rows[0]["sortno"];
				else
					return 0;
			}
			else
				return 0;
		}



	}
}
