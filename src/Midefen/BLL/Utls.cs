/*
 * Groups login and lookup checks that go through Midefen.DAL.Employee, creating a new DAL object
 * in each method. Most checks return the DAL's boolean directly, while CheckUser and TestDB
 * interpret a DAL result themselves.
 */
using System.Collections;
using System.Data;
namespace Midefen.BLL
{
	public class Utls
	{
		public Utls()
		{			
		}
        public bool CheckUser(string LogName, string Password)
        {
            bool _rs = false;
            Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
            DataSet ds = new DataSet();
            employeeDal.Select(LogName, Password, out ds);
            // Reads the Result column of the first row of the first table, and only the string "1"
            // gives true. The DataSet must hold at least one table and one row, or the indexers
            // throw.
            string returnvalue = ds.Tables[0].Rows[0]["Result"].ToString();
            if (returnvalue == "1")
            {
                _rs = true;
            }
            return _rs;
        }
 
		public System.Collections.ArrayList GetUser(string LogName)
		{
			Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
			System.Collections.ArrayList employeeList = employeeDal.Select(LogName);
			return employeeList;
        }
        public bool TestDB()
        {
            Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
            int nRet = employeeDal.TestDB();
            // Only -2 counts as failure; every other value, including other negative numbers,
            // returns true.
            if (nRet == -2)
                return false;
            return true;
        }
        public bool CheckUserWorkNo(string workNo)
        {
            Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
            return employeeDal.Select1(workNo);
        }
        public bool CheckChinessName(string chinessName)
        {
            Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
            return employeeDal.Select2(chinessName);
        }
        public bool CheckCardNo(string CardNo)
        {
            Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
            return employeeDal.Select3(CardNo);
        }
        public bool Checkmoble(string mobile)
        {
            Midefen.DAL.Employee employeeDal = new Midefen.DAL.Employee();
            return employeeDal.Select4(mobile);
        }
	}
}
