/*
 * Builds a SQL Server connection string from an XML settings file and uses it to fetch password
 * data for an employee. The request-number lookup goes through csRequest instead of that string.
 */
using System.Data;
using System.Data.SqlClient;
using Websharp.Base;
using System.Xml;
using CommonFuns;

namespace BLL.CS
{
	public class csGetPwd
	{
		string strConn;
	
		public csGetPwd(string xmlpath)
		{
			strConn=Get_ConnectionString(xmlpath);
		}
		private string  Get_ConnectionString(string xmlpath)
		{
			XmlDataDocument doc=new XmlDataDocument();
			doc.DataSet.ReadXml(xmlpath);

			DataSet ds=doc.DataSet;
			// Only the first row of the first table is used. DBName, UserName and PassWord pass
			// through Encrypt.Decode, while DBServer is used as is. When there are no rows,
			// strConn stays null.
			if(ds!=null && ds.Tables[0].Rows.Count>0)
			{
				strConn="Data Source="+ds.Tables[0].Rows[0]["DBServer"].ToString()+";";
				strConn=strConn+"DataBase="+new Encrypt().Decode(ds.Tables[0].Rows[0]["DBName"].ToString())+";";
				strConn=strConn+"User ID="+new Encrypt().Decode(ds.Tables[0].Rows[0]["UserName"].ToString())+";";
				strConn=strConn+"Password="+new Encrypt().Decode(ds.Tables[0].Rows[0]["PassWord"].ToString())+";";
				strConn+="Integrated Security=no;";
			}
			return strConn;
		}
		
		public DataSet Get_PwdByVerifyCode(string p_empno)
		{
			SqlConnection conn=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("getnewpwdlist",conn);
			
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.Parameters.Add("@empid",SqlDbType.VarChar,20);
			myCommand.Parameters[0].Value=p_empno;
			// SqlDataAdapter.Fill opens and closes the connection itself, so no explicit Open is
			// needed.
			SqlDataAdapter oSQLAdapter=new SqlDataAdapter(myCommand);
			DataSet ds=new DataSet();
			oSQLAdapter.Fill(ds);
			return ds;
		}

		public DataSet Get_WWWPwdByVerifyCode(string p_reqno)
		{
			SQLParam objParam=new SQLParam();
			QueryParameterCollection cp=objParam.SQLParams;
			cp.Add("@trantype","WWWPWD");
			cp.Add("@reqno",p_reqno);
			csRequest objRes=new csRequest();
			DataSet ds=objRes.Save_DS("csCheckVerifyCode_sp",cp);

			return ds;
		}

	}
}
