/*
 * Business-layer access to inquiry records: each method forwards its arguments unchanged to one
 * shared data-access object, and the string GetModel overload parses the key first.
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// Inquiry
	/// </summary>
	public class Inquiry
	{
		/// <summary>
		/// Static and created once, so all Inquiry instances share this data-access object.
		/// </summary>
		private static readonly Almetra.DAL.Inquiry dal=new Almetra.DAL.Inquiry();
		public Inquiry()
		{}
		
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int IQ_ID)
		{
			return dal.Exists(IQ_ID);
		}
		public int Add(Almetra.Model.Inquiry model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.Inquiry model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.Inquiry model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.Inquiry model)
		{
			return dal.UpdateSQL(model);
		}
		public void Delete(int IQ_ID)
		{
			dal.Delete(IQ_ID);
		}
		public string DeleteSQL(int IQ_ID)
		{
			return dal.DeleteSQL(IQ_ID);
		}
		public Almetra.Model.Inquiry GetModel(int IQ_ID)
		{
			return dal.GetModel(IQ_ID);		
		}
		public Almetra.Model.Inquiry GetModel(string IQ_ID)
		{
			// int.Parse throws on null, non-numeric or out-of-range text before the data layer is
			// reached.
			return GetModel(int.Parse(IQ_ID));		
		}
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
	}
} 
