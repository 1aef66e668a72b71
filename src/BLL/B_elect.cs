/*
 * Lists elections from the V_EL view, filtered by their authorized value and paged, and sets
 * authorized for a batch of electID values. Each listing method first stores a count(*) over the
 * same filter in allSize, then requests the page with the highest electID first.
 */
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_elect
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_elect()
        {
        }
        /// <summary>
        /// Turns "3, 15" into "3,15" by parsing each comma-separated part; an empty string or a
        /// trailing comma leaves an empty part, which throws FormatException.
        /// </summary>
        private static string IdList(string value)
        {
            string[] ids = value.Split(',');
            for (int i = 0; i < ids.Length; i++)
                ids[i] = long.Parse(ids[i], System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            return string.Join(",", ids);
        }

        public DataSet GetAllElect(int id,ref int allSize,int PageSize,int CurrentPageIndex)
        {
            allSize = da.GetCount("select count(*) from V_EL where authorized=" + id,1);
            return da.GetDataSet(PageSize,CurrentPageIndex,"select * from V_EL where authorized=" + id +" order by electID desc",1);
            
        }
        public DataSet GetAllElectBy(string wh,int type, ref int allSize, int PageSize, int CurrentPageIndex) 
		{
			// wh is placed verbatim before the authorized filter, so it must be a complete SQL
			// condition; for example, "1=1" keeps every row.
			allSize=da.GetCount("select count(*) from V_El where "+wh+"  and  authorized="+type,1);
			return da.GetDataSet(PageSize,CurrentPageIndex,"select * from V_El where "+wh+"  and  authorized="+type+" order by electID desc",1);
		}
        public void Auth(string electID,int type) 
		{
			// Every listed electID gets the same authorized value: electID "4,9" with type 1 runs
			// "... authorized =1 where electID in (4,9)".
			da.Update("update T_elect set authorized ="+type+" where electID in ("+IdList(electID)+")",1);
		}
    }
}
