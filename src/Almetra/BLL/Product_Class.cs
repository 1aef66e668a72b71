/*
 * Business-layer access to product class records keyed by CL_ClassID. Each method forwards to one
 * shared data-access object, and the string GetModel overload parses the key and reuses
 * GetModel(int).
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// Product_Class
	/// </summary>
	public class Product_Class
	{
		/// <summary>
		/// Static and created once, so every Product_Class instance shares this data-access object.
		/// </summary>
		private static readonly Almetra.DAL.Product_Class dal=new Almetra.DAL.Product_Class();
		public Product_Class()
		{}
		
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int CL_ClassID)
		{
			return dal.Exists(CL_ClassID);
		}
		public int Add(Almetra.Model.Product_Class model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.Product_Class model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.Product_Class model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.Product_Class model)
		{
			return dal.UpdateSQL(model);
		}
		public void Delete(int CL_ClassID)
		{
			dal.Delete(CL_ClassID);
		}
		public string DeleteSQL(int CL_ClassID)
		{
			return dal.DeleteSQL(CL_ClassID);
		}
		public Almetra.Model.Product_Class GetModel(int CL_ClassID)
		{
			return dal.GetModel(CL_ClassID);		
		}
		public Almetra.Model.Product_Class GetModel(string CL_ClassID)
		{
			// int.Parse throws on null, non-numeric or out-of-range text; "4" loads class 4.
			return GetModel(int.Parse(CL_ClassID));		
		}
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
	}
} 
