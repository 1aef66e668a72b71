/*
 * Passes a begin and end time string to Midefen.DAL.Assign and returns its DataSet through the out
 * parameter.
 */
using System.Data;
namespace Midefen.BLL
{
	public class Assign
	{
		public Assign()
		{			
		}
		public void GetAssignLists(string beginDateTime,string endDateTime,out DataSet ds)
		{
			Midefen.DAL.Assign assignDal = new Midefen.DAL.Assign();
			assignDal.Select(beginDateTime,endDateTime,out ds);
		}
	}
}
