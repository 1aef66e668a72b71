using System.Data;
using DataAccess.Model;

namespace DataAccess.BLL
{
	public class Employee
	{
		/// <summary>
		/// One static DAL instance is shared by every Employee object and every thread, so the SQL
		/// Server component it wraps must hold no per-call state.
		/// </summary>
		private static readonly DataAccess.SQLServerDAL.Employee dal = new DataAccess.SQLServerDAL.Employee();

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			return dal.Exists(ID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(DataAccess.Model.Employee model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(DataAccess.Model.Employee model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ID)
		{
			dal.Delete(ID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public DataAccess.Model.Employee GetModel(int ID)
		{
			return dal.GetModel(ID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			return dal.GetList();
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			// Paging and the where filter are passed through unchecked; the data layer decides
			// their meaning.
			return dal.GetList(PageSize, PageIndex, strWhere);
		}
	}
}
