/*
 * Passes department calls to the SQL Server data-access Department class and adds two
 * role-filtered listings. Both filtered methods load departments, either for one branch ID or for
 * a branch ID list string. They take the role's branch/department pairs from PowerSet and copy
 * each department whose DepID matches a pair into an empty clone of the loaded set. The clone is
 * returned only when the role's parent ID is above 1; otherwise the unfiltered list is queried
 * again. Exists turns the DAL's count into a boolean.
 */
using System.Data;
using System.Collections.Generic;
using MelmeRix.Model.MR;
using SqlDataReader = System.Data.Common.DbDataReader;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Department
	/// </summary>
	public partial class Department
	{
		private readonly MelmeRix.SQLServerDAL.MR.Department dal=new MelmeRix.SQLServerDAL.MR.Department();
		public Department()
		{}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(MelmeRix.Model.MR.Department model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add_ForMelreDor(MelmeRix.Model.MR.Department model)
		{
			return dal.Add_ForMelreDor(model);
		}

		/// <summary>
		/// 判断部门名称是否重复
		/// returnvalue>=1,重复
		/// returnvalue=0,不重复
		/// </summary>
		public bool Exists(string DepName)
		{
			// Any positive count means the name is taken, so 1 and 3 both give true and 0 gives
			// false.
			int isExist=dal.Exists(DepName);
			if(isExist>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Department model)
		{
			dal.Update(model);
		}
		public void UpdateTelandFax(MelmeRix.Model.MR.Department model)
		{
			dal.UpdateTelandFax(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int DepID)
		{
			
			dal.Delete(DepID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Department GetModel(int DepID)
		{
			
			return dal.GetModel(DepID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			return dal.GetList();
		}

		/// <summary>
		/// 根据公司ID获取部门列表
		/// </summary>
		public DataSet GetList(int BranchID)
		{
			return dal.GetList(BranchID);
		}

		/// <summary>
		/// 新增的根据公司IDList获取部门列表的方法
		/// </summary>
		public DataSet GetListByBranchIDList(string BranchID)
		{
			return dal.GetListByBranchIDList(BranchID);
		}

		/// <summary>
		/// 根据公司ID获取部门信息表读取器
		/// </summary>
		public SqlDataReader GetListReader(int BranchID)
		{
			return dal.GetListReader(BranchID);
		}

		/// <summary>
		///  根据公司ID获取部门列表
		/// 方法2，该方法用于后台的根据公司ID获得部门列表(含角色权限过滤)
		/// 1 首先获得角色的部门权限表
		/// 2 再根据公司ID获得微机概况的部门信息表，将权限表的记录从微机概况表中删除后返回微机概况表的数据剩余集
		/// </summary>
		public DataSet GetList(int BranchID,int CurRole)
		{
			// Rows are removed from this set as they match. That is why the unfiltered path at the
			// end runs the same query again instead of reusing this set.
			DataSet dsByBranchID=dal.GetList(BranchID);

			DataSet dsPowerSet=new PowerSet().GetPowerList(CurRole);
			//创建新行
			DataSet tempDs=dsByBranchID.Clone();

			//i，循环权限表
			for(int i=0;i<dsPowerSet.Tables[0].Rows.Count;i++)
			{
				//b,循环微机概况数据表
				for(int j=0;j<dsByBranchID.Tables[0].Rows.Count;j++)
				{
					
					// DepIDs are compared as strings. With pairs (1,10),(1,12) and departments
					// 10,11,12, the filtered set holds 10 and then 12.
					if(dsByBranchID.Tables[0].Rows[j]["DepID"].ToString()==dsPowerSet.Tables[0].Rows[i]["DepID"].ToString())
					{
						tempDs.Tables[0].Rows.Add(dsByBranchID.Tables[0].Rows[j].ItemArray);
						// Removing the matched row means a later pair with the same DepID finds
						// nothing, so no department is added twice. The break exits before the
						// shifted row indexes matter.
						dsByBranchID.Tables[0].Rows.Remove(dsByBranchID.Tables[0].Rows[j]);
						//dsByBranchID中不含该行，跳出视为完成
						break;
					}
				}
			}

			//根据公司ID获得部门信息的数据剩余集
			int roleParentID=new MelmeRix.BLL.Sys.Role().GetParentID(CurRole);
			// A role whose parent ID is 1 or lower sees every department of the branch.
			if(roleParentID>1)
			{
				return tempDs;
			}
			else 
			{
				return dal.GetList(BranchID);
			}
		}


		/// <summary>
		/// 根据公司IDList获取部门列表
		/// 方法2，该方法用于后台的根据公司IDList获得部门列表(含角色权限过滤)
		/// 1 首先获得角色的部门权限表
		/// 2 再根据公司ID获得微机概况的部门信息表，将权限表的记录从微机概况表中删除后返回微机概况表的数据剩余集
		/// </summary>
		public DataSet GetListByBranchIDList(string BranchID,int CurRole)
		{
			// BranchID is a list held in one string and is passed to the DAL whole; its format is
			// set there.
			DataSet dsByBranchIDList=dal.GetListByBranchIDList(BranchID);

			DataSet dsPowerSet=new PowerSet().GetPowerList(CurRole);
			//创建新行
			DataSet tempDs=dsByBranchIDList.Clone();

			//i，循环权限表
			for(int i=0;i<dsPowerSet.Tables[0].Rows.Count;i++)
			{
				//b,循环微机概况数据表
				for(int j=0;j<dsByBranchIDList.Tables[0].Rows.Count;j++)
				{
					
					// Uses the same string match and remove-then-break step as GetList(BranchID,
					// CurRole), so each department is copied at most once.
					if(dsByBranchIDList.Tables[0].Rows[j]["DepID"].ToString()==dsPowerSet.Tables[0].Rows[i]["DepID"].ToString())
					{
						tempDs.Tables[0].Rows.Add(dsByBranchIDList.Tables[0].Rows[j].ItemArray);
						dsByBranchIDList.Tables[0].Rows.Remove(dsByBranchIDList.Tables[0].Rows[j]);
						//dsByBranchID中不含该行，跳出视为完成
						break;
					}
				}
			}

			//根据公司ID获得部门信息的数据剩余集
			int roleParentID=new MelmeRix.BLL.Sys.Role().GetParentID(CurRole);
			// Same parent-ID rule: above 1 returns the filtered clone, otherwise a second
			// unfiltered query runs.
			if(roleParentID>1)
			{
				return tempDs;
			}
			else 
			{
				return dal.GetListByBranchIDList(BranchID);
			}
		}

		/// <summary>
		/// 人力资源管理查询时根据对应代码获取公司名称
		/// </summary>
		public DataSet GetParentDepNameByBranchCode()
		{
			return dal.GetParentDepNameByBranchCode();
		}

		#endregion  BasicMethod
	}
}
