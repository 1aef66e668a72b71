/*
 * Forwards to Midefen.DAL.Kpi: GetKpi1st needs no input and GetKpi2nd passes a date string, and
 * both fill the out DataSet.
 */
using System.Data ;
namespace Midefen.BLL
{
	public class Kpi
	{
		public Kpi()
		{
			
		}
		public void GetKpi1st(out DataSet ds)
		{
			Midefen.DAL.Kpi kpiDal = new Midefen.DAL.Kpi();
			kpiDal.GetKpi1st(out ds);
		}
		public void GetKpi2nd(string strDate,out DataSet ds)
		{
			Midefen.DAL.Kpi kpiDal = new Midefen.DAL.Kpi();
			kpiDal.GetKpi2nd(strDate,out ds);
		}
	}
}
