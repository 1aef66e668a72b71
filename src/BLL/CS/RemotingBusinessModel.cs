/*
 * Builds DataSets for a remote caller by running stored procedures through a Websharp DataAccess
 * object. The two GetRequestInfo overloads each make one call to remotingservices, choosing the
 * @trantype and parameters from their arguments. GetRequestDetail first loads a request by its
 * number and reads reqtype from the first row. It then assembles named tables (Basic, Sort,
 * SortChild, Dispatch, Work1 to Work5 and Log), and which of them appear depends on that type.
 * Each method creates its own DataAccess from the shared persistence manager field and its own
 * parameter collection, so calls share no query parameters.
 */
using Websharp.Base;
using Websharp.Service;
using System.Data;

namespace BLL.CS
{
	/// <summary>
	/// RemotingBusinessModel
	/// </summary>
	public class RemotingBusinessModel
	{
		/// <summary>
		/// Created once per instance with the default persistence property and passed to every
		/// DataAccess the methods create, so all calls on one instance go through this same
		/// manager.
		/// </summary>
		protected PersistenceManager clsPM = new PmWrapper(
			ApplicationConfiguration.DefaultPersistenceProperty);

		public RemotingBusinessModel()
		{
		}
		public DataSet GetRequestInfo(string f_strPhoneNo,string f_strEmpID)
		{
			DataAccess objDA = DataAccessFactory.CreateDataAccess(
				ApplicationConfiguration.DefaultPersistenceProperty,
				clsPM);
			Websharp.Base.QueryParameterCollection objParam = new Websharp.Base.QueryParameterCollection();
			if (f_strEmpID  != "")
			{
				objParam.Add("@trantype","EXACTINFO1");
				objParam.Add("@empno",f_strEmpID);
			}
			else
			{
				objParam.Add("@trantype","EXACTINFO2");
				objParam.Add("@phone",f_strPhoneNo);		
			}
			DataSet dstTemp = objDA.ExecuteDataset(CommandType.StoredProcedure,"remotingservices",objParam);

			return dstTemp;
		}
		

		public DataSet GetRequestInfo(params string[] f_strValue)
		{
			DataAccess objDA = DataAccessFactory.CreateDataAccess(
				ApplicationConfiguration.DefaultPersistenceProperty,
				clsPM);

			Websharp.Base.QueryParameterCollection objParam = new Websharp.Base.QueryParameterCollection();

			objParam.Add("@trantype","FAINTINFO");
			objParam.Add("@reqtype",f_strValue[0]);
			objParam.Add("@reqno",f_strValue[1]);
			objParam.Add("@EmpNo",f_strValue[2]);
			objParam.Add("@EmpName",f_strValue[3]);
			objParam.Add("@FeeCode",f_strValue[4]);
			objParam.Add("@Area",f_strValue[5]);
			objParam.Add("@BU",f_strValue[6]);
			objParam.Add("@reqdept",f_strValue[7]);
			objParam.Add("@Phone",f_strValue[8]);
			objParam.Add("@location",f_strValue[9]);
			objParam.Add("@priority",f_strValue[10]);
			objParam.Add("@ArchiveNo",f_strValue[11]);
			
			DataSet dstTemp = objDA.ExecuteDataset(CommandType.StoredProcedure,"remotingservices",objParam);

			return dstTemp;
		}


		/// <summary>
		/// GetRequestDetail
		/// 
		/// 获取请求单的详细信息
		/// </summary>
		public DataSet GetRequestDetail(string f_strReqno)
		{
			// Returns an empty DataSet when the request cannot be found. Otherwise it returns
			// Basic, Sort and SortChild for type-specific data, Dispatch and Log for every type,
			// and Work tables chosen by type. objParam is reused by every procedure call, so it is
			// cleared between groups of calls to keep one procedure's parameters out of the next.
			DataAccess objDA = DataAccessFactory.CreateDataAccess(
				ApplicationConfiguration.DefaultPersistenceProperty,
				clsPM);

			Websharp.Base.QueryParameterCollection objParam = new Websharp.Base.QueryParameterCollection();
			
			objParam.Clear();

			// 初始化变量
			DataSet dstTemp = new csRequest().LoadcsRequestByPrimaryKey(f_strReqno);	
			// A DataTable that already belongs to another DataSet cannot be added to dstReturns,
			// so each result's first table is copied by Merge into one of these named tables,
			// which also gives callers fixed names such as Basic or Work1.
			DataTable dtTableBasic = new DataTable("Basic");
			DataTable dtTableSort = new DataTable("Sort");
			DataTable dtTableSortChild = new DataTable("SortChild");
			DataTable dtTableDispatch = new DataTable("Dispatch");
			DataTable dtTableWork1 = new DataTable("Work1");
			DataTable dtTableWork2 = new DataTable("Work2");
			DataTable dtTableWork3 = new DataTable("Work3");
			DataTable dtTableWork4 = new DataTable("Work4");
			DataTable dtTableWork5 = new DataTable("Work5");
			DataTable dtTableLog = new DataTable("Log");

			// Starts as an empty set, so the Tables.Count check below skips SortChild except for
			// VConf and VOIP, which replace it.
			DataSet dstSortChild = new DataSet();
			DataSet dstReturns = new DataSet();			
			

			// 组织Basic表
			if (null != dstTemp)
			{
				// Only the first table of each result is used; a non-null result with no tables
				// would make Tables[0] throw.
				dtTableBasic.Merge(dstTemp.Tables[0]);

				dstReturns.Tables.Add(dtTableBasic);
                                						
			}

			// 组织Sort表
			if (dtTableBasic.Rows.Count > 0)
			{
				// Everything after this depends on the first Basic row; with no row, the method
				// returns only Basic, or nothing if the lookup gave null. The match is exact and
				// case-sensitive: "Email" runs csreqemailsel_sp, while "email" falls to default.
				switch (dtTableBasic.Rows[0]["reqtype"].ToString())
				{
					case "CommNet":
						dstTemp = new csBiz().LoadBizCategoryItembyReqNo(f_strReqno);
						break;
					case "ConCall":
						dstTemp = new csRequest().LoadcsReqConCall(f_strReqno);
						break;
					case "Email":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						
						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqemailsel_sp",objParam);
                        
						break;
					case "FTP":
						dstTemp = new csBiz().Loadcsreqftpby(f_strReqno);
						break;
					case "PBX":
                        objParam.Add("@trantype", "ONE");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqpbxsel_sp",objParam); 
                       
						break;
					case "Special":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@category","%");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqspecialsel_sp",objParam); 

						break;
					case "Trans":
						objParam.Add("@trantype","REMOTE");
						objParam.Add("@reqno",f_strReqno);
						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqtranssel_sp",objParam); 

						break;
					case "VConf":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqvconfsel_sp",objParam);

						// VConf needs a second call for its child rows, so the collection is
						// emptied and refilled with @bizid set to VConfAttend.
						objParam.Clear();
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@bizid","VConfAttend");

						dstSortChild = objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqvconfdetailsel_sp",objParam);
                      
						break;
                    case "VOIP":
						objParam.Add("@trantype","REQNOTE");
						objParam.Add("@reqno",f_strReqno);
						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqvoipsel_sp",objParam);

						objParam.Clear();
						// VOIP child rows come from csBiz by request number alone, without
						// objParam.
						dstSortChild = new csBiz().Loadcsreqvoipby(f_strReqno);
                        break;
					case "VPDN":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);

						// VPDN runs through the DBConn of a new csRequest instead of objDA, but
						// with the same parameter collection.
						dstTemp =  new csRequest().DBConn.ExecuteDataset(CommandType.StoredProcedure,"csreqvpdnsel_sp",objParam);					
						
						break;
					case "WLAN":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						
						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqwlansel_sp",objParam);

						break;
					case "WWW":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqwwwsel_sp",objParam);

						break;
					default:
						break;
				}
				// Emptied so the Dispatch and Work stages start from no parameters.
				objParam.Clear();

				// For an unmatched type dstTemp still holds the basic set, so Sort gets a copy of
				// Basic.
				if (null != dstTemp)
				{
					dtTableSort.Merge(dstTemp.Tables[0]);

					dstReturns.Tables.Add(dtTableSort);
                								
				}
				if (null != dstSortChild && dstSortChild.Tables.Count > 0)
				{
					dtTableSortChild.Merge(dstSortChild.Tables[0]);

					dstReturns.Tables.Add(dtTableSortChild);
                               
				}

				// 组织Dispatch表
				dstTemp = new csRequest().LoadcsReqDispatch(f_strReqno,"%");

				// Dispatch is loaded for every found request, with "%" as the second argument.
				if (null != dstTemp)
				{
					dtTableDispatch.Merge(dstTemp.Tables[0]);

					dstReturns.Tables.Add(dtTableDispatch);
                               
				}

				// 组织Work表
				switch (dtTableBasic.Rows[0]["reqtype"].ToString())
				{
					// CommNet is the only type that fills all five Work tables. Each of its five
					// procedures takes a different parameter set, so the collection is cleared
					// between them; the last call passes @opdept as FGNC.
					case "CommNet":
						objParam.Add("@trantype","BYREQNO");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@reqitem","%");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecpbxnewsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}

						objParam.Clear();

						objParam.Add("@trantype","BYREQNO");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecpbxconfigsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork2.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork2);
							
						}

						objParam.Clear();

						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@opdept","");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecvpdnsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork3.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork3);
							
						}

						objParam.Clear();
                                            						
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecencsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork4.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork4);
							
						}

						objParam.Clear();
                                            						
						objParam.Add("@trantype","CATEGORY");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@category","%");
						objParam.Add("@opdept","FGNC");
						objParam.Add("@seqno","");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecfgncservicesel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork5.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork5);
							
						}

						break;
					case "ConCall":
						// ConCall work rows come from csRequest rather than from a procedure call
						// made here.
						dstTemp = new csRequest().LoadcsRecConCall(f_strReqno);

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}
						break;
					case "Email":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecmailsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}
						break;
					case "FTP":
						objParam.Add("@trantype","RECFTP");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csreqftpsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}
						break;
					case "PBX":
						objParam.Add("@trantype","SEARCH");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"cspbxareafeesel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}
						break;
					case "Special":
						// Special fills Work1 from csrecspecialsel_sp and Work2 from
						// csrecnasel_sp.
						objParam.Add("@trantype","CATEGORY");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@category","%");
						objParam.Add("@opdept","");
						objParam.Add("@seqno","");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecspecialsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}

						objParam.Clear();

						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecnasel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork2.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork2);
							
						}
						break;
					case "Trans":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@doctype","%");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrectranssel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}
						break;
					case "VConf":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@yddate","");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csvconfsel_sp",objParam); 

						// The collection is not cleared between the two VConf calls, so
						// csvconfrecordsel_sp receives @trantype, @reqno and @yddate plus this
						// added @seqno.
						objParam.Add("@seqno","");
						DataSet dstTemp4 = objDA.ExecuteDataset(CommandType.StoredProcedure,"csvconfrecordsel_sp",objParam);

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}

						if (null != dstTemp4)
						{
							dtTableWork2.Merge(dstTemp4.Tables[0]);

							dstReturns.Tables.Add(dtTableWork2);
							
						}
						break;
					case "VPDN":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@opdept","");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecvpdnsel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}
						break;
					case "WLAN":
						objParam.Add("@trantype","ONE");
						objParam.Add("@reqno",f_strReqno);
						objParam.Add("@opdept","");

						dstTemp =  objDA.ExecuteDataset(CommandType.StoredProcedure,"csrecwlansel_sp",objParam); 

						if (null != dstTemp)
						{
							dtTableWork1.Merge(dstTemp.Tables[0]);

							dstReturns.Tables.Add(dtTableWork1);
							
						}						
						break;
					case "WWW":
						// WWW adds no Work table, so its result holds at most Basic, Sort,
						// Dispatch and Log.
						break;
					default:
						break;
				}
				objParam.Clear();

				// 组织Log表
				dstTemp = new csRequest().LoadcsReqLog(f_strReqno);

				// Log is appended last for every found request, so table order in dstReturns
				// follows the stage order above.
				if (null != dstTemp)
				{
					dtTableLog.Merge(dstTemp.Tables[0]);

					dstReturns.Tables.Add(dtTableLog);
                               
				}
			}
		   
		
			// Tables never added are absent, so callers must check for names such as Work2 rather
			// than assume them.
			return dstReturns;			
		} 
	}
}
