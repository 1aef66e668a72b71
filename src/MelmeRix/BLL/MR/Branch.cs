/*
 * Passes branch add, update, delete and read calls to the SQL Server data-access Branch class and
 * adds one role-filtered listing. GetList(CurRole) loads all branches and takes the role's
 * branch/department pairs from PowerSet. It copies each matching branch into an empty clone of the
 * list. It then returns either that copy or a fresh unfiltered list, depending on the role's
 * parent ID.
 */
using System.Data;
using System.Collections.Generic;
using MelmeRix.Model.MR;
using SqlDataReader = System.Data.Common.DbDataReader;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Branch
	/// </summary>
	public partial class Branch
	{
		private readonly MelmeRix.SQLServerDAL.MR.Branch dal=new MelmeRix.SQLServerDAL.MR.Branch();
		public Branch()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Branch model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Branch model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int BranchID)
		{
			
			dal.Delete(BranchID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Branch GetModel(int BranchID)
		{
			
			return dal.GetModel(BranchID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			return dal.GetList();
		}

		/// <summary>
		/// 获得公司信息表读取器
		/// </summary>
		public SqlDataReader GetListDataReader()
		{
			return dal.GetListDataReader();
		}

		/// <summary>
		///  获取公司列表
		/// 方法2，该方法用于评估中心管理模块
		/// 1 首先获得角色的公司ID权限表
		/// 2 再根据公司ID获得公司信息表，将权限表的记录从公司信息表中删除后返回公司信息表的数据剩余集
		/// </summary>
		public DataSet GetList(int CurRole)
		{
			DataSet dsAll=dal.GetList();//除权限后的公司信息列表
			DataSet dsPowerSet=new PowerSet().GetPowerList(CurRole);//权限集
            
			//创建原列表的结构表
			DataSet tempDs=dsAll.Clone();

			//i，循环权限表
			for(int i=0;i<dsPowerSet.Tables[0].Rows.Count;i++)
			{
				//b,循环公司信息数据表
				for(int j=0;j<dsAll.Tables[0].Rows.Count;j++)
				{
					
					// BranchIDs are compared as strings. With power rows (1,5),(1,6),(3,2) and
					// branches 1,2,3, the result holds branches 1 and 3, each once.
					if(dsAll.Tables[0].Rows[j]["BranchID"].ToString()==dsPowerSet.Tables[0].Rows[i]["BranchID"].ToString())
					{
						tempDs.Tables[0].Rows.Add(dsAll.Tables[0].Rows[j].ItemArray);
						// Removing the copied row keeps a branch from being copied twice when
						// several power rows share its ID. The break leaves the loop before the
						// shifted indexes matter.
						dsAll.Tables[0].Rows.Remove(dsAll.Tables[0].Rows[j]);
						//dsAll中不含该行，跳出视为完成
						break;
					}
				}
			}

			//根据角色获得公司信息的数据剩余集
			int roleParentID=new MelmeRix.BLL.Sys.Role().GetParentID(CurRole);
			// Only a role whose parent ID is above 1 gets the filtered set. Any other role gets a
			// new full query.
			if(roleParentID>1)
			{
				return tempDs;
			}
			else 
			{
				return dal.GetList();
			}
		}
		#endregion  BasicMethod
	}
}
