/*
 * Reads department and employee data through Midefen.DAL.Department and Midefen.DAL.Employee, with
 * a fresh DAL object per call. List methods return the DAL's ArrayList, and filtered searches
 * return a DataSet through the out parameter.
 */
using System.Data ;
using System.Collections;
namespace Midefen.BLL
{
	public class Enterprise
	{
		public Enterprise()
		{			
		}
		public ArrayList GetDepartment()
		{
			Midefen.DAL.Department depDal = new Midefen.DAL.Department();
			ArrayList depList = depDal.Select();
			return depList;
		}
		public ArrayList GetUserList()
		{
			Midefen.DAL.Employee usrDal = new Midefen.DAL.Employee();
			ArrayList usrList = usrDal.SelectAll();
			return usrList;

		}
		public ArrayList GetUser(string logName)
		{
			Midefen.DAL.Employee usrDal = new Midefen.DAL.Employee();
			ArrayList usrList = usrDal.Select(logName);
			return usrList;
		}
		/// <summary>
		/// This DataSet overload of GetDepartment filters by name and location strings, unlike the
		/// parameterless list form.
		/// </summary>
		public void GetDepartment(string DepartName,string Location,out DataSet ds)
		{
			Midefen.DAL.Department depDal = new Midefen.DAL.Department();
			depDal.Select(DepartName,Location,out ds) ;		}
		public void GetEmployee(string DepartmentId,string WorkNo,string ChinessName,string Location,string TelHome,string Mobile,out DataSet ds)
		{
			Midefen.DAL.Employee depDal = new Midefen.DAL.Employee();
			depDal.Select(DepartmentId,WorkNo,ChinessName,Location,TelHome,Mobile,out ds);
		}
	}
}
