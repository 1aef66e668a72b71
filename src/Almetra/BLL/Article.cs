/*
 * Business-layer access to article records: each method passes its arguments unchanged to one
 * shared data-access object and returns its result, with the string GetModel overload parsing the
 * key first.
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// Article
	/// </summary>
	public class Article
	{
		/// <summary>
		/// Static and created once, so all Article instances use the same data-access object.
		/// </summary>
		private static readonly Almetra.DAL.Article dal=new Almetra.DAL.Article();
		public Article()
		{}

		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int AR_ID)
		{
			return dal.Exists(AR_ID);
		}
		public int Add(Almetra.Model.Article model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.Article model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.Article model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.Article model)
		{
			return dal.UpdateSQL(model);
		}
		public void Delete(int AR_ID)
		{
			dal.Delete(AR_ID);
		}
		public string DeleteSQL(int AR_ID)
		{
			return dal.DeleteSQL(AR_ID);
		}
		public Almetra.Model.Article GetModel(int AR_ID)
		{
			return dal.GetModel(AR_ID);		
		}
		public Almetra.Model.Article GetModel(string AR_ID)
		{
			// int.Parse throws on null, non-numeric or out-of-range text before any lookup
			// happens.
			return GetModel(int.Parse(AR_ID));		
		}
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
    }
} 
