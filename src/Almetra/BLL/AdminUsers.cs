/*
 * Business-layer access to admin user records, forwarding each call to one shared data-access
 * object. The string and parameterless GetModel overloads are built on GetModel(int) and GetList.
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// AdminUsers
	/// </summary>
	public class AdminUsers
	{
		/// <summary>
		/// Static, so every instance shares this one data-access object, and the empty constructor
		/// adds no per-instance state.
		/// </summary>
		private static readonly Almetra.DAL.AdminUsers dal=new Almetra.DAL.AdminUsers();
		public AdminUsers()
		{}
		
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int US_ID)
		{
			return dal.Exists(US_ID);
		}
		public int Add(Almetra.Model.AdminUsers model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.AdminUsers model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.AdminUsers model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.AdminUsers model)
		{
			return dal.UpdateSQL(model);
		}
		public void Delete(int US_ID)
		{
			dal.Delete(US_ID);
		}
		public string DeleteSQL(int US_ID)
		{
			return dal.DeleteSQL(US_ID);
		}
		public Almetra.Model.AdminUsers GetModel(int US_ID)
		{
			return dal.GetModel(US_ID);		
		}
		public Almetra.Model.AdminUsers GetModel(string US_ID)
		{
			// int.Parse throws on null, non-numeric or out-of-range text; "12" loads record 12.
			return GetModel(int.Parse(US_ID));		
		}
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        public Almetra.Model.AdminUsers GetModel()
        {
            // Takes the unfiltered list and loads the record whose US_ID sits in its first row, or
            // returns null when the first table is empty.
            DataSet list = GetList("");
            if (list.Tables[0].Rows.Count > 0)
            {
                return GetModel(list.Tables[0].Rows[0]["US_ID"].ToString());
            }
            else
                return null;
        }
	}
} 
