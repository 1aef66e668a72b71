/*
 * Business-layer access to article class records keyed by CL_ClassID. Each method forwards to one
 * shared data-access object, and the string GetModel overload parses the key and reuses
 * GetModel(int).
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// Article_Class
	/// </summary>
	public class Article_Class
	{
		/// <summary>
		/// Static and created once, so every Article_Class instance shares this data-access object.
		/// </summary>
		private static readonly Almetra.DAL.Article_Class dal=new Almetra.DAL.Article_Class();
		public Article_Class()
		{}

		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int CL_ClassID)
		{
			return dal.Exists(CL_ClassID);
		}
		public int Add(Almetra.Model.Article_Class model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.Article_Class model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.Article_Class model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.Article_Class model)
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
		public Almetra.Model.Article_Class GetModel(int CL_ClassID)
		{
			return dal.GetModel(CL_ClassID);		
		}
		public Almetra.Model.Article_Class GetModel(string CL_ClassID)
		{
			// int.Parse throws on null, non-numeric or out-of-range text; "7" loads class 7.
			return GetModel(int.Parse(CL_ClassID));		
		}
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
	}
} 
