/*
 * Business-layer access to company records, forwarding each call to one shared data-access object.
 * The parameterless GetModel returns the company found in the first row of the unfiltered list.
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// Company
	/// </summary>
	public class Company
	{
		/// <summary>
		/// Static, so every instance shares this data-access object and the empty constructor holds
		/// no state.
		/// </summary>
		private static readonly Almetra.DAL.Company dal=new Almetra.DAL.Company();
		public Company()
		{}
		
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int CP_ID)
		{
			return dal.Exists(CP_ID);
		}
		public int Add(Almetra.Model.Company model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.Company model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.Company model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.Company model)
		{
			return dal.UpdateSQL(model);
		}
		public void Delete(int CP_ID)
		{
			dal.Delete(CP_ID);
		}
		public string DeleteSQL(int CP_ID)
		{
			return dal.DeleteSQL(CP_ID);
		}
		public Almetra.Model.Company GetModel(int CP_ID)
		{
			return dal.GetModel(CP_ID);		
		}
		public Almetra.Model.Company GetModel(string CP_ID)
		{
			// int.Parse throws on null, non-numeric or out-of-range text.
			return GetModel(int.Parse(CP_ID));		
		}
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
        }
        public Almetra.Model.Company GetModel()
        {
            // The empty filter is handed to the data layer unchanged. The CP_ID of row 0 is read
            // as text and parsed again by GetModel(string), and an empty first table gives null.
            DataSet list = GetList("");
            if (list.Tables[0].Rows.Count > 0)
            {
                return GetModel(list.Tables[0].Rows[0]["CP_ID"].ToString());
            }
            else
            {
                return null;
            }
        }
	}
} 
