/*
 * Wraps a set of Oracle stored procedures, and each call builds a fresh Hashtable of named
 * arguments and a fresh OraData, then invokes one packaged procedure such as ADMINQUERYIFNO,
 * PCSQUERY, TASKMAN, USERMAN, SYSSET, monthreport or Broadcast. Read methods get their rows
 * through an output cursor named Re_CURSOR and return the filled DataSet, or null when
 * RunProcedure reports false. Paged reads use RunProcedureWithReturn instead, which also yields
 * the pamTotalNum output as a string that is parsed into a ref long. Write methods return the bool
 * from RunProcedureNoReturn, and scalar reads use RunProcedureNoRecord for a single VarChar
 * output. No state is kept between calls, and two methods open their own OracleConnection from the
 * ConnStr setting to copy one row into ref strings.
 */
using System;
using System.Collections;//Hashtable 所在空间
using System.Configuration;
using System.Data;
using System.Data.OracleClient; //数据库要连的数据库所在空间
using DA;
namespace BLL
{
	/// <summary>
	///数据库访问底层的业务层   为你的表单或对象提供特定的功能。 
	/// </summary>
	public class ZzsBll
	{
		/// <summary>
		/// 数据库访问底层的业务层   为你的表单或对象提供特定的功能。 
		/// </summary>
		public ZzsBll()
		{
		}

		/// <summary>
		/// 浏览所有分行(三位)
		/// </summary>
		public DataSet Get_All_SubStationInfo()
		{                          
			// A new DataSet, argument table and OraData are built on every call, so nothing is
			// shared between calls. The Hashtable stays empty, so the only parameter involved is
			// the Re_CURSOR output.
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// RunProcedure fills ds from the cursor named Re_CURSOR and returns a bool, and that
			// bool alone decides between returning the DataSet and returning null.
			bool BoolAllSS=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GetAllSubstation");
			if(BoolAllSS)
			{
				return ds;
			}
			else
			{
				// On a false result callers get null rather than an empty DataSet, so they must
				// check for null before touching Tables.
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览分行对应的分中心(五位)
		/// </summary>
		/// <param name="SubCode">分行代码(三位)</param>
		public DataSet Get_Pcs_Info_By_SubCode(string SubCode)
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// The branch code is passed under SUBCODE exactly as given, with no length check or
			// trimming here.
			workArgs.Add("SUBCODE",SubCode);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GET_PCSINFO");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览所有补换卡原因
		/// </summary>
		public DataSet Get_All_SlReason()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Same no-argument cursor pattern as the branch list: the procedure name is the only
			// difference, and a false result yields null.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GETALLSLREASON");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览制卡类型
		/// </summary>
		public DataSet Get_All_MadeType()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Only the procedure name differs from the other lookup lists.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GETALLMADETYPE");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览所有制卡方式
		/// </summary>
		public DataSet Get_All_GetType()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Another argument-free lookup; the result or null follows the same bool rule.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GETALLGETTYPE");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览所有卡状态
		/// </summary>
		public DataSet Get_All_CardState()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Card states come back through the same Re_CURSOR pattern.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GETALLCARDSTATE");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 进行组合查询
		/// </summary>
		public DataSet Combin_Simple_Query(string Subcode,string PcsCode,string BeginTime,string EndTime,string SlReason,
			string GetType,string MadeType,string CardState,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// The keys are written exactly as the argument names handed to OraData, with mixed
			// case such as PAMSUBCODE next to pamslreason, so a rename here changes what the
			// procedure receives.
			workArgs.Add("PAMSUBCODE",Subcode);
			workArgs.Add("PAMPCSCODE",PcsCode);
			workArgs.Add("BEGINTIME",BeginTime);
			workArgs.Add("ENDTIME",EndTime);
			workArgs.Add("pamslreason",SlReason);
			workArgs.Add("pamgettype",GetType);
			workArgs.Add("pamcardstate",CardState);
			workArgs.Add("pammadetype",MadeType);
			// CurrentPage and PageSize go through as ints, so paging happens in the procedure and
			// not in this class. OnlyStateNum is forwarded as pamIsStateNum without being
			// interpreted here.
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// RunProcedureWithReturn fills ds from Re_CURSOR and hands back the value of the
			// pamTotalNum output as a string.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.COMBINQUERY","pamTotalNum");
			// long.Parse throws if that string is null or not numeric, so TotalNum is only set and
			// ds only returned when the count parses. For example, "125" sets TotalNum to 125.
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 分中心进行组合查询
		/// </summary>
		public DataSet Combin_Pcs_Query(string Subcode,string PcsCode,string BeginTime,string EndTime,string SlReason,
			string GetType,string MadeType,string CardState,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			workArgs.Add("PAMSUBCODE",Subcode);
			workArgs.Add("PAMPCSCODE",PcsCode);
			workArgs.Add("BEGINTIME",BeginTime);
			workArgs.Add("ENDTIME",EndTime);
			workArgs.Add("pamslreason",SlReason);
			workArgs.Add("pamgettype",GetType);
			workArgs.Add("pamcardstate",CardState);
			workArgs.Add("pammadetype",MadeType);
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// Same twelve arguments and the same argument table as Combin_Simple_Query; only the
			// procedure changes, PCSQUERY.COMBINQUERY instead of ADMINQUERYIFNO.COMBINQUERY.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"PCSQUERY.COMBINQUERY","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 简单查询
		/// </summary>
		public DataSet Simple_Query(int pamtype,string pamcontent,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum,bool OrderByCardState)
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			workArgs.Add("PAMTYPE",pamtype);
			workArgs.Add("PAMCONTENT",pamcontent);
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// The bool is turned into an int flag for pamOrderCardState: true sends 1 and false
			// sends 0.
			if(OrderByCardState)
			{
				workArgs.Add("pamOrderCardState",1);
			}
			else
			{
				workArgs.Add("pamOrderCardState",0);
			}
			// The paging keys match those of the combined queries, so the same page-size and count
			// handling applies to the result.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.SIMPLEQUERY","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}
		/// <summary>
		/// 道入数据库查询
		/// </summary>
		public DataSet GetIntoDbInfo(string subcode,string pcscode,string operater,string begintime,string endtime,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Keys here are camel case, such as pamSubCode and pamBegintime, unlike the upper-case
			// PAMSUBCODE and BEGINTIME of the combined queries. Each set goes to its own procedure
			// and cannot be swapped.
			workArgs.Add("pamSubCode",subcode);
			workArgs.Add("pamPcsCode",pcscode);
			workArgs.Add("pamOperator",operater);
			workArgs.Add("pamBegintime",begintime);
			workArgs.Add("pamEndTime",endtime);
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GetIntoDbInfo","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 获取所有数据导出人
		/// </summary>
		public DataSet GetAllDataExporter()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// No arguments are sent; the list of exporters comes only from the cursor.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GetAllDataExporter");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 获取未打包的数据
		/// </summary>
		public DataSet Get_UnMadePack(string SubCode,string PcsCode,long PackNum,string begintime,string endtime)
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Unless the value is the literal 全部, only its first six characters are kept, so
			// "123456789" becomes "123456". A non-null string shorter than six characters makes
			// Substring throw ArgumentOutOfRangeException before any database call.
			if(SubCode!="全部")
			{
				SubCode=SubCode.Substring(0,6);
			}
			if(PcsCode!="全部")
			{
				// The centre code follows the same rule with nine characters, and 全部 passes
				// through unchanged so the procedure receives it as-is.
				PcsCode=PcsCode.Substring(0,9);
			}
			workArgs.Add("pamSubCode",SubCode);
			workArgs.Add("pamPcsCode",PcsCode);
			// PackNum is sent as a long, while the two times stay as the caller's strings.
			workArgs.Add("pampacknum",PackNum);
			workArgs.Add("pamBegintime",begintime);
			workArgs.Add("pamendtime",endtime);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetNotCommandPackInfo");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 生成命令列表
		/// </summary>
		public bool InsertCmdList(string CmdlistName,string PackId)
		{
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			workArgs.Add("pamCommandname",CmdlistName);
			workArgs.Add("pampacknum",PackId);
			// The if/else returns exactly the bool that RunProcedureNoReturn reported.
			bool bJ=od.RunProcedureNoReturn(workArgs,"TASKMAN.InsertCommand");
			if(bJ)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 生成指定时间区间的任务
		/// </summary>
		public string MakeCommandList(string UserName,string SubCode)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamoperator",UserName);
			workArgs.Add("pamsubcode",SubCode);
			// RunProcedureNoRecord runs the procedure with a VarChar output named pamCommandname
			// and returns that output's value, which is handed back unchanged.
			string Cmdstr=od.RunProcedureNoRecord("pamCommandname",OracleType.VarChar,workArgs,"TASKMAN.MakeCommandList");
			return Cmdstr;
		}

		/// <summary>
		/// 获取所有用户信息
		/// </summary>
		public DataSet ShowAllUser()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// User rows come from USERMAN through the usual cursor; null means RunProcedure
			// reported false.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"USERMAN.Get_AllUser");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}
		/// <summary>
		/// 获取所有权限信息
		/// </summary>
		public DataSet ShowAllRole()
		{
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			OraData od=new OraData();
			// Role rows follow the same pattern as the user list.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"USERMAN.Get_AllRole");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 删除所选用户
		/// </summary>
		/// <param name="UserName">删除用户名</param>
		public bool DeleteUser(string UserName)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			// The result is true only when RunProcedureNoReturn reports success, and UserName is
			// not checked here.
			workArgs.Add("pamusername",UserName);
			bool bJ=od.RunProcedureNoReturn(workArgs,"USERMAN.Delete_User");
			return bJ;
		}

		/// <summary>
		/// 添加用户
		/// </summary>
		public bool AddUser(string UserName,string UserPwd,string TrueName,string UserRole)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamusername",UserName);
			// The password goes into pampwd exactly as given, with no transformation in this
			// method.
			workArgs.Add("pampwd",UserPwd);
			workArgs.Add("pamtruename",TrueName);
			workArgs.Add("pamrole",UserRole);
			bool bJ=od.RunProcedureNoReturn(workArgs,"USERMAN.Add_User");
			return bJ;
		}

		/// <summary>
		/// 修改用户密码
		/// </summary>
		public bool ModiUser(string UserName,string UserPwd,string TrueName,string UserRole)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			// Sends the same four keys as AddUser and differs only in the procedure, so callers
			// supply all four values even when only the password changes.
			workArgs.Add("pamusername",UserName);
			workArgs.Add("pampwd",UserPwd);
			workArgs.Add("pamtruename",TrueName);
			workArgs.Add("pamrole",UserRole);
			bool bJ=od.RunProcedureNoReturn(workArgs,"USERMAN.Modi_User");
			return bJ;
		}

		/// <summary>
		/// 获取各种信息单位名称
		/// </summary>
		public DataSet GetSetInfo(string SetType)
		{
			DataSet ds=new DataSet();
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			// SetType is sent as pamSetType, the same key AddDirSet and ModiDirSet use, so all
			// three work on the same kind of entry.
			workArgs.Add("pamSetType",SetType);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"SYSSET.GetSet");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 添加分行、分中心
		/// </summary>
		public bool AddDirSet(string SetType,string SetCode,string SetContent,string Other)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamSetType",SetType);
			workArgs.Add("pamcode",SetCode);
			workArgs.Add("pamValue",SetContent);
			// An empty Other is replaced by a single space before sending. A null Other is not
			// equal to "", so it is passed through as null.
			if(Other=="")
			{
				workArgs.Add("pamother"," ");
			}
			else
			{
				workArgs.Add("pamother",Other);
			}
			bool bJ=od.RunProcedureNoReturn(workArgs,"sysset.AddSet");
			return bJ;
		}

		/// <summary>
		/// 修改分行、分中心
		/// </summary>
		public bool ModiDirSet(string SetType,string SetCode,string SetContent,string Other)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamSetType",SetType);
			workArgs.Add("pamcode",SetCode);
			workArgs.Add("pamValue",SetContent);
			// Same empty-to-space substitution as AddDirSet, so both procedures receive matching
			// values for pamother.
			if(Other=="")
			{
				workArgs.Add("pamother"," ");
			}
			else
			{
				workArgs.Add("pamother",Other);
			}
			bool bJ=od.RunProcedureNoReturn(workArgs,"sysset.ModiSet");
			return bJ;
		}

		/// <summary>
		/// 浏览任务信息
		/// </summary>
		public DataSet Get_Task_Info(string BeginTime,string EndTime,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamBegintime",BeginTime);
			workArgs.Add("pamendtime",EndTime);
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// The time range plus the paging keys feed TASKMAN.GetTaskInfo, and the count is
			// parsed the same way as in the query methods.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetTaskInfo","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 获取未授权的打印任务
		/// </summary>
		public DataSet GetTaskInfoNotAllow(string BeginTime,string EndTime,int IsCanSend)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamBegintime",BeginTime);
			workArgs.Add("pamendtime",EndTime);
			// IsCanSend goes through as the int pamIsCanSend, next to the time range.
			workArgs.Add("pamIsCanSend",IsCanSend);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetTaskInfoNotAllow");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 根据任务ID获取当前任务是否可用包
		/// </summary>
		public DataSet Get_Task_Info_ByCmdId(string TaskId,int IsAllowed)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// TaskId and the int IsAllowed are the only inputs; the cursor holds whatever rows the
			// procedure selects.
			workArgs.Add("pamTaskId",TaskId);
			workArgs.Add("pamIsAllowed",IsAllowed);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetTaskInfoByCmdId");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览指定任务的应该打印的信息
		/// </summary>
		public DataSet GetTask_PrintInfo(string CmdId)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// The argument is named CmdId but is sent as pamTaskId, the same key
			// Get_Task_Info_ByCmdId uses.
			workArgs.Add("pamTaskId",CmdId);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetPackInfoByTaskId");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 授权发送任务
		/// </summary>
		public bool AllowSendCard(string TaskId,string Operator,string ReportName,int IsCreateReport)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamTaskId",TaskId);
			workArgs.Add("pamoperator",Operator);
			workArgs.Add("pamReportName",ReportName);
			// IsCreateReport is an int flag sent along with the report name and operator; the
			// method's result is the procedure's success bool.
			workArgs.Add("pamIsCreateReport",IsCreateReport);
			bool bJ=od.RunProcedureNoReturn(workArgs,"TASKMAN.AllowSendCard");
			return bJ;
		}

		/// <summary>
		/// 发送任务
		/// </summary>
		public bool SendCard(string TaskId)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamTaskId",TaskId);
			// Only the task id is sent, to the cardsend package rather than TASKMAN.
			bool bJ=od.RunProcedureNoReturn(workArgs,"cardsend.SendCard");
			return bJ;
		}

		/// <summary>
		/// 浏览生成的月报信息
		/// </summary>
		public DataSet Get_Report_Info(string QueryType,string SubCode,string BeginTime,string EndTime)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamsubcode",SubCode);
			// Both times are parsed with DateTime.Parse and reformatted with ToShortDateString,
			// both in the current culture, so any time part is dropped. An unparseable string
			// throws FormatException before any database work.
			workArgs.Add("pambegintime",DateTime.Parse(BeginTime).ToShortDateString());
			workArgs.Add("pamendtime",DateTime.Parse(EndTime).ToShortDateString());
			if(QueryType=="1")
			{
				//查看报账信息
				bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.GetReportInfo");
				if(bJ)
				{
					return ds;
				}
				else
				{
					ds=null;
					return ds;
				}
			}
			else
			{
				if(QueryType=="2")
				{
					//查看已经完成的任务
					bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.GetFinishInfo");
					if(bJ)
					{
						return ds;
					}
					else
					{
						ds=null;
						return ds;
					}
				}
			}
			// A QueryType other than "1" or "2" runs no procedure and reaches this line, returning
			// the new, empty DataSet rather than null.
			return ds;
		}

		/// <summary>
		/// 往数据库插通告信息
		/// </summary>
		public bool PutOutBroadCast(string Title,string Content)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamtitle",Title);
			workArgs.Add("pamcontent",Content);
			// Title and content are sent as given, and the return value is the procedure's success
			// bool.
			bool bJ=od.RunProcedureNoReturn(workArgs,"Broadcast.PutOutBroadCast");
			return bJ;
		}

		/// <summary>
		/// 取得系统公共信息
		/// </summary>
		public DataSet GetTopTenInfo()
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// Takes no arguments and returns the Broadcast.GetTopTen cursor or null.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"Broadcast.GetTopTen");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 获取所有系统信息
		/// </summary>
		public DataSet GetAllBroadInfo()
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// Same as GetTopTenInfo but against GetAllBroadCast.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"Broadcast.GetAllBroadCast");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 删除某条系统消息
		/// </summary>
		public bool DeleteBroadInfo(string BroadId)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamId",BroadId);
			// The procedure name string is used verbatim, including its spelling, so it must match
			// the name in the Broadcast package.
			bool bJ=od.RunProcedureNoReturn(workArgs,"Broadcast.DeleteBraodCast");
			return bJ;
		}

		/// <summary>
		/// 显示某条信息
		/// </summary>
		public DataSet ShowSysInfo(string Id)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamId",Id);
			// Calls the same Broadcast.ViewBroadCast procedure as GetSysInfoDetail, but returns
			// the whole cursor as a DataSet instead of copying fields.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"Broadcast.ViewBroadCast");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 浏览统计报表的简单查询
		/// </summary>
		public DataSet PcsSimpleQuery(string SubCode,string PcsCode,int pamtype,string pamcontent,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			string str1="";
			string str2="";
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("PAMTYPE",pamtype);
			workArgs.Add("PAMCONTENT",pamcontent);
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// The same truncation rule as Get_UnMadePack, but written into separate locals: 全部
			// stays, otherwise the first six characters are kept. Calling ToString on the
			// Substring result returns the same text.
			if(SubCode=="全部")
			{
				str1="全部";
			}
			else
			{
				str1=SubCode.Substring(0,6).ToString();
			}
			if(PcsCode=="全部")
			{
				str2="全部";
			}
			else
			{
				// For the centre code nine characters are kept, so a shorter code throws
				// ArgumentOutOfRangeException.
				str2=PcsCode.Substring(0,9).ToString();
			}
			// The truncated codes go under upper-case PAMSUBCODE and PAMPCSCODE to
			// PCSQUERY.SIMPLEQUERY.
			workArgs.Add("PAMSUBCODE",str1);
			workArgs.Add("PAMPCSCODE",str2);
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"PCSQUERY.SIMPLEQUERY","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 浏览某条信息 
		/// </summary>
		public void GetSysInfoDetail(string Id,ref string Title,ref string Content)
		{
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamId",Id);
			// This method skips OraData and builds its own connection from the ConnStr app
			// setting.
			string connstr=ConfigurationSettings.AppSettings["ConnStr"];
			OracleConnection conn=new OracleConnection(connstr);
			OracleCommand cmd=new OracleCommand("Broadcast.ViewBroadCast",conn);
			// The connection opens before the try block, so a failure here propagates to the
			// caller and the finally cleanup is not reached.
			conn.Open();
			cmd.CommandType=CommandType.StoredProcedure;
			IDictionaryEnumerator eWorkArgs = workArgs.GetEnumerator();
			object oWorkArgs=null;
			// Re_CURSOR is added first as an output cursor, then every workArgs entry becomes an
			// input parameter named by its key, which here is only pamId.
			OracleParameter op=cmd.Parameters.Add(new OracleParameter("Re_CURSOR",OracleType.Cursor));
			op.Direction=ParameterDirection.Output;
			while (eWorkArgs.MoveNext())
			{
				oWorkArgs = eWorkArgs.Value;
				op=cmd.Parameters.Add(new OracleParameter(eWorkArgs.Key.ToString(),oWorkArgs));
			}
			try
			{
				OracleDataReader dr=cmd.ExecuteReader();
				// Only the first row is read. If the cursor is empty, Title and Content keep
				// whatever values the caller passed in.
				if(dr.Read())
				{
					Title=dr["INFOTITLE"].ToString();
					Content=dr["CONTENT"].ToString();
				}
				dr.Close();
				dr.Dispose();
			}
			catch(Exception ex)
			{
				// An exception during execute or read ends here without being rethrown, so the ref
				// strings keep their incoming values.
				ex.Message.ToString();
			}
			finally
			{
				// Runs whether or not the read succeeded: it clears the arguments and parameters
				// and closes the connection.
				workArgs.Clear();
				cmd.Parameters.Clear();
				conn.Close();
			}
		}

		/// <summary>
		/// 数据包统计上部查询
		/// </summary>
		public DataSet GetTop21(string CmdName)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCmdName",CmdName);
			// Uses the pamCmdName key that GetMiddle21, GetLeft21 and GetCmdSubName also use, each
			// against its own TASKMAN procedure.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetTop21PackInfo");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 包统计中部查询21条
		/// </summary>
		public DataSet GetMiddle21(string CmdName)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCmdName",CmdName);
			// Same batch-name input as GetTop21, against GetMiddle21PackInfo.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetMiddle21PackInfo");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 包统计下部查询
		/// </summary>
		public DataSet GetLeft21(string CmdName)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCmdName",CmdName);
			// Same input again, but the procedure called is GetLeftPackInfo.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"TASKMAN.GetLeftPackInfo");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 获取任务对应的分行名称
		/// </summary>
		public string GetCmdSubName(string CmdName)
		{
			string Temp="";
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCmdName",CmdName);
			// The branch name arrives as the VarChar output pamSubName, read through
			// RunProcedureNoRecord.
			Temp=od.RunProcedureNoRecord("pamSubName",OracleType.VarChar,workArgs,"TASKMAN.GetFuCKSUBName");
			// The value 制证 maps to the fixed label (综合). Any other value is wrapped in
			// parentheses, so "ABC" becomes "(ABC)" and an empty string becomes "()".
			if(Temp=="制证")
			{
				return "(综合)";
			}
			else
			{
				return "("+Temp+")";
			}
		}

		/// <summary>
		/// 生成月报
		/// </summary>
		public bool MakeMonthReport(string SubCode,string BeginTime,string EndTime,int ReportType,string CmdReportName)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// The times are passed as the caller's strings, unlike Get_Report_Info, which
			// reformats them. ReportType goes as the int pamtype.
			workArgs.Add("pamsubcode",SubCode);
			workArgs.Add("pambegintime",BeginTime);
			workArgs.Add("pamEndTime",EndTime);
			workArgs.Add("pamtype",ReportType);
			workArgs.Add("pamCmdReportName",CmdReportName);
			bool bJ=od.RunProcedureNoReturn(workArgs,"monthreport.MakeReport");
			return bJ;
		}

		/// <summary>
		/// 显示月报
		/// </summary>
		public DataSet Show_MonthReport(int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum,int IsShowAll)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// pamIsShowAll is taken from IsShowAll.
			workArgs.Add("pamIsShowAll",IsShowAll);
			// Paging works as in the query methods, and the total comes back through pamTotalNum
			// and is parsed below.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.ShowAllMadeReport","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 显示已发送的报表
		/// </summary>
		public DataSet ShowAll_Report_Sended(int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// Same paging arguments as Show_MonthReport but without pamIsShowAll, against
			// ShowAllMadeReport_Sended.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.ShowAllMadeReport_Sended","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 获取报账查询时的记录信息
		/// </summary>
		public void Get_QueryOption(int Id,ref string SubCode,ref string BeginTime,ref string EndTime,ref string Type,ref string StateTime,ref string CmdReportName)
		{
			Hashtable workArgs=new Hashtable();
			// Id is an int here, sent as pamId. The rest mirrors GetSysInfoDetail: its own
			// connection, the cursor parameter first, and a single row read.
			workArgs.Add("pamId",Id);
			string connstr=ConfigurationSettings.AppSettings["ConnStr"];
			OracleConnection conn=new OracleConnection(connstr);
			OracleCommand cmd=new OracleCommand("monthreport.GetReportInfo_By_Id",conn);
			conn.Open();
			cmd.CommandType=CommandType.StoredProcedure;
			IDictionaryEnumerator eWorkArgs = workArgs.GetEnumerator();
			object oWorkArgs=null;
			OracleParameter op=cmd.Parameters.Add(new OracleParameter("Re_CURSOR",OracleType.Cursor));
			op.Direction=ParameterDirection.Output;
			while (eWorkArgs.MoveNext())
			{
				oWorkArgs = eWorkArgs.Value;
				op=cmd.Parameters.Add(new OracleParameter(eWorkArgs.Key.ToString(),oWorkArgs));
			}
			try
			{
				OracleDataReader dr=cmd.ExecuteReader();
				if(dr.Read())
				{
					// All six ref strings are filled from the first row only, and with no row they
					// keep their incoming values. BEGINTIME and ENDTIME come back via ToString, so
					// their text depends on the column type and the current culture.
					SubCode=dr["SUBSTATIONCODE"].ToString();
					BeginTime=dr["BEGINTIME"].ToString();
					EndTime=dr["ENDTIME"].ToString();
					Type=dr["Type"].ToString();
					StateTime=dr["STATETIME"].ToString();
					CmdReportName=dr["CMDREPORTNAME"].ToString();
				}
				dr.Close();
				dr.Dispose();
			}
			catch(Exception ex)
			{
				// Errors are absorbed here just as in GetSysInfoDetail, so the ref strings keep
				// their incoming values.
				ex.Message.ToString();
			}
			finally
			{
				workArgs.Clear();
				cmd.Parameters.Clear();
				conn.Close();
			}
		}

		/// <summary>
		/// 获取开始和结束时间内的报账笔数
		/// </summary>
		public long Get_SlNum(string SubCode,string BeginTime,string EndTime)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamsubcode",SubCode);
			workArgs.Add("pambegintime",BeginTime);
			workArgs.Add("pamEndTime",EndTime);
			// The count arrives as a VarChar output named pamNum and is parsed with long.Parse,
			// which throws on null or non-numeric text; for example, "42" returns 42.
			string Num=od.RunProcedureNoRecord("pamNum",OracleType.VarChar,workArgs,"monthreport.GetReportNum");
			return long.Parse(Num);
		}

		/// <summary>
		/// 获取开始和结束时间内的完工笔数
		/// </summary>
		public long Get_FinishNum(string SubCode,string BeginTime,string EndTime)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamsubcode",SubCode);
			workArgs.Add("pambegintime",BeginTime);
			workArgs.Add("pamEndTime",EndTime);
			// Same arguments and parsing as Get_SlNum, against monthreport.GetFinishNum.
			string Num=od.RunProcedureNoRecord("pamNum",OracleType.VarChar,workArgs,"monthreport.GetFinishNum");
			return long.Parse(Num);
		}

		/// <summary>
		/// 删除指定任务
		/// </summary>
		public bool DeleteCmdName(string CmdName)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCmdName",CmdName);
			// The batch name is sent under pamCmdName, the key the other TASKMAN batch calls use.
			bool bJ=od.RunProcedureNoReturn(workArgs,"TASKMAN.DeleteCmdList");
			return bJ;
		}

		/// <summary>
		/// 删除制卡包
		/// </summary>
		public bool DeletePackInfo(string PackId)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			// The argument is named PackId but is sent under the key pamPackName.
			workArgs.Add("pamPackName",PackId);
			bool bJ=od.RunProcedureNoReturn(workArgs,"TASKMAN.DeletePack");
			return bJ;
		}

		/// <summary>
		/// 删除报账信息
		/// </summary>
		public bool DeleteMonthReport(string MonthId)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			// MonthId is sent as a string under pamId, while Get_QueryOption sends an int under
			// the same key name to a different procedure.
			workArgs.Add("pamId",MonthId);
			bool bJ=od.RunProcedureNoReturn(workArgs,"monthreport.DeleteMonthReport");
			return bJ;
		}

		/// <summary>
		/// 管理员权限查询补换卡数据
		/// </summary>
		public DataSet QuerySpecialCard(int Type,string Content)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// Uses the same PAMTYPE and PAMCONTENT keys as Simple_Query but sends no paging
			// arguments, so the whole result comes back in one DataSet.
			workArgs.Add("PAMTYPE",Type);
			workArgs.Add("PAMCONTENT",Content);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.specialQuery");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 转换补换卡标志
		/// </summary>
		public bool ChangeCardType(string Slnumber,int Direction)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamSlnumber",Slnumber);
			// Direction is sent as the int pamDirection, and what each value does is decided by
			// the procedure.
			workArgs.Add("pamDirection",Direction);
			bool bJ=od.RunProcedureNoReturn(workArgs,"ADMINQUERYIFNO.ChangeCardType");
			return bJ;
		}

		/// <summary>
		/// 根据报账时间来查询补换卡信息
		/// </summary>
		public DataSet QuerySpecialCard_BySldate(string BeginTime,string EndTime)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// Upper-case BEGINTIME and ENDTIME match the keys of the combined queries.
			workArgs.Add("BEGINTIME",BeginTime);
			workArgs.Add("ENDTIME",EndTime);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.QuerySpecialBySldate");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 根据数据包号查询补换卡信息
		/// </summary>
		public DataSet GetIntoDbInfo_By_PackId(string DataPackId)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// A single pack id goes to pamPackId, and the cursor or null is returned.
			workArgs.Add("pamPackId",DataPackId);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"ADMINQUERYIFNO.GetIntoDbInfo_By_PackId");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 上传前查询所有以生成的报账信息
		/// </summary>
		public DataSet Get_All_Report_By_CmdList()
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// Takes no arguments and lists the reports through the cursor.
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.Get_All_Report_By_CmdList");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 获取指定批次和分行的报账信息
		/// </summary>
		public DataSet Get_CmdListReportInfo(string SubCode,string CmdReportName)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// The batch name is sent under pamCmdList together with the branch code.
			// Get_SubListByCmd sends the same key alone to GetCmdInfo_City.
			workArgs.Add("pamCmdList",CmdReportName);
			workArgs.Add("pamsubcode",SubCode);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.GetCmdInfo");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 通过批次获取分行代码
		/// </summary>
		public DataSet Get_SubListByCmd(string CmdReportName)
		{
			OraData od=new OraData();
			DataSet ds=new DataSet();
			Hashtable workArgs=new Hashtable();
			// Only the batch name is sent, so the result covers every branch code tied to that
			// batch.
			workArgs.Add("pamCmdList",CmdReportName);
			bool bJ=od.RunProcedure("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.GetCmdInfo_City");
			if(bJ)
			{
				return ds;
			}
			else
			{
				ds=null;
				return ds;
			}
		}

		/// <summary>
		/// 删除上传的制证信息
		/// </summary>
		public bool DeleteZzInfo(string Slnumber)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			// The record number is the only input, and the return value is the procedure's success
			// bool.
			workArgs.Add("pamSlnumber",Slnumber);
			bool bJ=od.RunProcedureNoReturn(workArgs,"ADMINQUERYIFNO.DeleteZzInfo");
			return bJ;
		}

		/// <summary>
		/// 获取分中心发送报表状况
		/// </summary>
		public DataSet Get_SendList_ByPcsCode(string ReportName,string PcsCode,int CurrentPage,int PageSize,int OnlyStateNum,ref long TotalNum)
		{
			DataSet ds=new DataSet();
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamReportName",ReportName);
			workArgs.Add("pamPcsCode",PcsCode);
			workArgs.Add("pamCurrentPage",CurrentPage);
			workArgs.Add("pamPageSize",PageSize);
			workArgs.Add("pamIsStateNum",OnlyStateNum);
			// ReportName and PcsCode narrow the list, and the paging and count handling is the
			// same as in the other paged methods.
			string str=od.RunProcedureWithReturn("Re_CURSOR",OracleType.Cursor,ref ds,workArgs,"monthreport.GetSendReportList","pamTotalNum");
			TotalNum=long.Parse(str);
			return ds;
		}

		/// <summary>
		/// 批次撤销授权
		/// </summary>
		public bool RevokeCmdSendOut(string CmdName)
		{
			OraData od=new OraData();
			Hashtable workArgs=new Hashtable();
			workArgs.Add("pamCmdName",CmdName);
			// Uses the same pamCmdName key as DeleteCmdName and returns the bool from
			// RunProcedureNoReturn.
			bool bJ=od.RunProcedureNoReturn(workArgs,"TASKMAN.RevokeCmdListCheckOut");
			return bJ;
		}
	}
}
