/*
 * Business-layer access to product records. Most methods forward to one shared data-access object,
 * but GetList builds its own query that joins each product to its class row.
 */
using System.Data;
using Almetra.Model;
namespace Almetra.BLL 
{
	/// <summary>
	/// Product
	/// </summary>
	public class Product
	{
		/// <summary>
		/// Static, so every Product instance shares this data-access object.
		/// </summary>
		private static readonly Almetra.DAL.Product dal=new Almetra.DAL.Product();
		public Product()
		{}
		
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		public bool Exists(int PD_ID)
		{
			return dal.Exists(PD_ID);
		}
		public int Add(Almetra.Model.Product model)
		{
			return dal.Add(model);
		}
		public string AddSQL(Almetra.Model.Product model)
		{
			return dal.AddSQL(model);
		}
		public void Update(Almetra.Model.Product model)
		{
			dal.Update(model);
		}
		public string UpdateSQL(Almetra.Model.Product model)
		{
			return dal.UpdateSQL(model);
		}
		public void Delete(int PD_ID)
		{
			dal.Delete(PD_ID);
		}
		public string DeleteSQL(int PD_ID)
		{
			return dal.DeleteSQL(PD_ID);
		}
        public Almetra.Model.Product GetModel(int PD_ID)
        {
            return dal.GetModel(PD_ID);
        }
	    public Almetra.Model.Product GetModel(string PD_ID)
        {
            // Parses and calls the data layer directly; this gives the same result as
            // GetModel(int).
            return dal.GetModel(int.Parse(PD_ID));
        }
		public DataSet GetList(string strWhere)
        {
            // The join attaches Product_Class columns to each product by matching PD_Class to
            // CL_ClassID.
            string sql = "SELECT * FROM Product INNER JOIN Product_Class ON Product.PD_Class = Product_Class.CL_ClassID";
            // Only an empty string skips the clause; otherwise strWhere is appended as raw text,
            // so "PD_ID = 3" gives "... ON Product.PD_Class = Product_Class.CL_ClassID where PD_ID
            // = 3".
            if (strWhere != "")
                sql = sql + " where " + strWhere;
            return Almetra.DAL.DbHelperOleDb.Query(sql);
        }
	}
} 
