/*
 * Static helpers that read and delete rows of basic lookup tables. Most methods build a key from a
 * prefix and the upper-cased table name, fetch the SQL text for it from CXml.GetSQL, bind the
 * caller's values and run it through DBUtility.SqlHelper. TableName is shared static state:
 * OpenNewForm stores a table name there for later readers.
 */
using System;

using System.Data;

using System.Data.SqlClient;




namespace System

{
	public class BasicTableBLL

	{

		/// <summary>
		/// Shared by all callers; holds d_area until OpenNewForm replaces it.
		/// </summary>
		public static string TableName = "d_area";

		public BasicTableBLL()

		{

		}



		public static DataSet GetBasicTableData(string tableName)

		{


			// No parameters are bound, so the SQL under this key must need none; for example
			// "d_area" reads SqlSentence/BasicTable/SQL_SELECT_D_AREA.
			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_" + tableName.ToUpper());

			DataSet dataResult = new DataSet();

			dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, null);

			return dataResult;

		}

		/// <summary>

		/// 获取机型信息

		/// </summary>

		public static DataSet GetMachmodelTable()

		{


			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_ALLMACHModel");

			DataSet dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, null);


			return dataResult;

		}



		public static DataSet GetBasicTableData(string tableName,string selectParam)

		{


			// The SQL key here is fixed, and the query is filtered by selectParam bound as the
			// NVarChar parameter jixing.
			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_D_CUSTOMERTROUBLE3");
			SqlParameter param;

			param = new SqlParameter("jixing", SqlDbType.NVarChar);

			param.Value = selectParam;

			DataSet dataResult = new DataSet();

			dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, param);

			return dataResult;

		}


		public static DataSet GetConsumeByNum(string type,string consumeNum)
		{
			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_GetConsumeByNum");

			SqlParameter[] param;

			param = new SqlParameter[2];

			param[0] = new SqlParameter("@partVsConsumeCode", SqlDbType.VarChar);

			param[1] = new SqlParameter("@partOrConsume", SqlDbType.VarChar);

			param[0].Value = consumeNum;

			param[1].Value = type;

			DataSet dataResult = new DataSet();

			dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql,param);

			return dataResult;

		}



		public static void OpenNewForm(string tableName)

		{

			BasicTableBLL.TableName = tableName;

		}



		public static void DelData(string tableName,string keyName,string keyValue)

		{

			// The delete SQL uses the SQL_DELETE_ prefix; keyValue binds to Code, declared as
			// VarChar of size 20.
			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_DELETE_" + tableName.ToUpper());

			SqlParameter param;


			param = new SqlParameter("Code",SqlDbType.VarChar,20);

			param.Value = keyValue;

			DBUtility.SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);		

		}



		public static DataSet GetDataById(string tableName,string keyValue)

		{

			// This key's prefix is spelled SQl_GET_, and the entry that CXml.GetSQL looks up must
			// use that spelling.
			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQl_GET_" + tableName.ToUpper());

			SqlParameter param;

			param = new SqlParameter("Code", SqlDbType.VarChar, 20);

			param.Value = keyValue;

			DataSet dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, param);

			return dataResult;

		}



		public static DataSet GetBasicTableDataTwoParam(string tableName,string selectParam)

		{


			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_" + tableName.ToUpper());
			SqlParameter param;

			// The SQL under this table's key must use the parameter VselectParam.
			param = new SqlParameter("VselectParam", SqlDbType.VarChar);

			param.Value = selectParam;

			DataSet dataResult = new DataSet();

			dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, param);

			return dataResult;

		}



		///选中ID号查询数据库(没有邮箱 手机 传真)

		public static DataSet LinkmanNameAndPhone(string tableName, int customID, string linkmanORphone)

		{

			// Uses the SQL_SELECTALL_ prefix, so it reads a different entry than the SQL_SELECT_
			// lookups.
			string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECTALL_" + tableName.ToUpper());

			SqlParameter[] param;

			param = new SqlParameter[2];

			param[0] = new SqlParameter("VcustomID", SqlDbType.Int);

			param[1] = new SqlParameter("Vnameorphone", SqlDbType.VarChar);

			//选中id						

			param[0].Value = customID;

			// An empty linkmanORphone is sent as SQL NULL rather than as an empty string; a null
			// argument throws here because Equals is called on it.
			if (linkmanORphone.Equals(""))

			{

				param[1].Value = System.Data.SqlTypes.SqlString.Null;

			}

			else

			{

				param[1].Value = linkmanORphone;

			}



			DataSet dataResult = new DataSet();

			dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, param);

			return dataResult;

		}
	}
}
