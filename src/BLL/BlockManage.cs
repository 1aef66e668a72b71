/*
 * Supplies dropdown and list data: machine models for a customer, machine numbers for a customer
 * and model, and parts or consumables for a producer. Each method gets its SQL text from
 * CXml.GetSQL by a fixed key, binds its arguments as VarChar parameters and returns the first
 * table of the result set. The methods share no state and can be called in any order.
 */
using System.Data;
using System.Data.SqlClient;

namespace BLL
{
	public class BlockManage
	{
		public BlockManage()
		{
		}

		/// <summary>
		/// 机型信息下拉菜单
		/// </summary>
		public DataTable GetMachmodelByCustom(string customName)
		{
			string sql= CXml.GetSQL("SqlSentence/BlockManage/SQL_SELECT_CUSTOMMACHINEBYName");

			SqlParameter param;
			param = new SqlParameter("@customName",SqlDbType.VarChar);
			param.Value = customName;

			DataTable dtResult=DBUtility.SqlHelper.ExecuteDataset(CommandType.Text,sql,param).Tables[0];
			return dtResult;
		}

		/// <summary>
		/// 机号信息下拉菜单
		/// </summary>
		public DataTable GetMachineNoByModel(string customName,string machModel)
		{
			string sql= CXml.GetSQL("SqlSentence/BlockManage/SQL_SELECT_MACHINENOBYCodeName");

			SqlParameter[] param;
			param = new SqlParameter[2];
			param[0] = new SqlParameter("@machModel",SqlDbType.VarChar);
			param[0].Value = machModel;
			param[1] = new SqlParameter("@customName",SqlDbType.VarChar);
			param[1].Value = customName;

			DataTable dtResult=DBUtility.SqlHelper.ExecuteDataset(CommandType.Text,sql,param).Tables[0];
			return dtResult;
		}

		/***********
		 * 配件和易耗品（更具制造商类型）
		 */
		public DataTable GetPartVSConsume(string producer,string type)
		{
			string sql= CXml.GetSQL("SqlSentence/BlockManage/SQL_SELECT_PARTVSCONSUME");

			SqlParameter[] param;
			param = new SqlParameter[2];
			// The producer argument binds to @rootNodeName and type binds to @partOrConsume, so
			// the SQL sees them under these names, not under the signature's names.
			param[0] = new SqlParameter("@rootNodeName",SqlDbType.VarChar);
			param[1] = new SqlParameter("@partOrConsume",SqlDbType.VarChar);

			param[0].Value = producer;
			param[1].Value = type;

			DataTable dtResult=DBUtility.SqlHelper.ExecuteDataset(CommandType.Text,sql,param).Tables[0];
			return dtResult;
		}
	}
}
