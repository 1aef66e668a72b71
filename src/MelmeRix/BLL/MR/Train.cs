using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Train
	/// </summary>
	public partial class Train
	{
		/// <summary>
		/// All methods forward to this data-layer object without checks or changes.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.MR.Train dal=new MelmeRix.SQLServerDAL.MR.Train();
		public Train()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.MR.Train model)
		{
			// The value returned by the data layer is passed back unchanged.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Train model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int TrainID)
		{
			
			dal.Delete(TrainID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string EmpID)
		{
			// The employee ID stays a string here and is handed on without parsing.
			return dal.GetList(EmpID);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Train GetModel(int TrainID)
		{
			
			return dal.GetModel(TrainID);
		}
		#endregion  BasicMethod
	}
}
