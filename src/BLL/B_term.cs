/*
 * Manages academic terms in T_term, where the termInuse flag marks the current term. updataTerm
 * sets that flag on one term and clears it on every other, and GetTerm() then reads the current
 * term's name. addTerm always starts a new term with the flag at 0, so a new term becomes current
 * only after updataTerm. The term lists come ordered by termOrder, either whole or paged.
 */
using DAL;
using System.Data;
using Model;
namespace BLL
{
    public class B_term
    {
        DAL.SQLhelper da = new SQLhelper();
        public B_term()
        {
        }
        private static string Esc(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        private static string Id(string value)
        {
            return long.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        public int GetTermCount()
        {
            return da.GetCount("select count(*) from T_term",1);
        }
        public string GetTerm()
        {
            return da.GetObject("select termName from T_term where termInuse=1",1).ToString();
        }
        public DataSet GetTermDataSet() 
		{
			return da.GetDataSet("select * from T_term order by termOrder",1);
		}
        public DataSet GetTermDataSet(int PageSize,int CurrentPageIndex) 
		{
			return da.GetDataSet(PageSize,CurrentPageIndex,"select * from T_term order by termOrder",1);
		}
        public 	DataSet GetTermDataSet(string id) 
		{
			// Filters on termInuse rather than termID, so "1" returns the current term and "0"
			// returns the others.
			return da.GetDataSet("select * from T_term where termInuse="+Id(id),1);
		}
        public void updataTerm(string id) 
		{
			// The chosen term is flagged first and every other term is cleared second, which
			// leaves at most one term flagged; id 5 marks term 5 and unflags all the rest.
			da.Update("update T_term set termInuse='1' where termID="+Id(id),1);
			da.Update("update T_term set termInuse='0' where termID!="+Id(id),1);
		}
        public void addTerm(T_term term) 
		{
			// Every field goes through Convert.ToString and Esc, so dates are written in the
			// current culture's format.
			da.Insert("insert into T_term (termName,termBeginTime,termEndTime,termOrder,termInuse) values ('"+Esc(System.Convert.ToString(term.termName))+"','"+Esc(System.Convert.ToString(term.termBeginTime))+"','"+Esc(System.Convert.ToString(term.termEndTime))+"','"+Esc(System.Convert.ToString(term.termOrder))+"','0')",1);
		}
        public void editTerm(T_term term) 
		{
			da.Update("update T_term set termName='"+Esc(System.Convert.ToString(term.termName))+"',termBeginTime='"+Esc(System.Convert.ToString(term.termBeginTime))+"',termEndTime='"+Esc(System.Convert.ToString(term.termEndTime))+"',termOrder='"+Esc(System.Convert.ToString(term.termOrder))+"' where termID="+term.termID,1);
		}
        public void deletTerm(string id) 
		{
			da.Delete("delete T_term where termID="+Id(id),1);
		}
        public T_term GetTerm(string id) 
		{
			return (T_term)da.GetObject("select * from T_term where termID="+Id(id),1,"Model.T_term");
		}
    }
}
