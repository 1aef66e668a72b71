/*
 * A business layer for the cashier screens that wraps a single data-access class, Cashier2006DA,
 * plus two web-service proxies. Nearly every method opens a new Cashier2006DA in a using block,
 * passes its arguments through in order, and returns the first table, a scalar, a string or int
 * array, or several tables of the data set it gets back; the object is disposed before the result
 * reaches the caller. The class keeps no data-access state between calls. A second group calls the
 * membership-card service through hyWebMemCard or the hotel-center service through
 * hyHotelCenterRCI, building a new proxy and setting its Url before each call. Several helpers mix
 * the two kinds of call: they fetch gift or discount rows from the card service, then query or
 * insert through Cashier2006DA for each row and build a table or a running total. Two message
 * senders build a one-row DataTable, save it, and send it only when the save returns a positive
 * id.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Web.Security;
using BLL.WelsaLioCard;
using database;
using DA;
using BLL.HotelCenterRCI;

namespace BLL
{
	/// <summary>
	/// Besides the two proxy fields, instances hold nothing. Each method creates and disposes its
	/// own Cashier2006DA, so nothing one call opens is reused by the next.
	/// </summary>
	public class Cashier2006BLL
	{

		/// <summary>
		/// Proxy for the card web service. Every method that uses it first assigns a new
		/// GetmemcardInfo and sets Url from
		/// GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal"). The field therefore holds
		/// only the proxy from the latest such call and is never read before it is set.
		/// </summary>
		private BLL.WelsaLioCard.GetmemcardInfo hyWebMemCard;
		/// <summary>
		/// Proxy for the hotel-center service. It is assigned only in
		/// HotelReservationStatusDownloadBetimesBLL, where its Url comes from the CenterServiceUrl
		/// app setting just before the one remote call.
		/// </summary>
		private BLL.HotelCenterRCI.InterfaceHotelCenter hyHotelCenterRCI;
		/// <summary>
		/// The constructor reads no setting and opens no connection or proxy, so building the class
		/// cannot fail on configuration; that work waits until a method needs it.
		/// </summary>
		public Cashier2006BLL()
		{}

		/// <summary>
		/// 查询当前人数或当天离店人数
		/// </summary>
		/// <param name=" strRoom"> 房号</param>
		/// <param name="strGrpName">团队名称</param>
		/// <param name="strName">姓名</param>
		/// <param name='strArrDate1'>抵店时间1</param>
		/// <param name='strArrDate2'>抵店时间2</param>
		/// <param name='strLeftDate1'>离店时间1</param>
		/// <param name='strLeftDate2'>离店时间2</param>
		/// <param name='strStatus'>当前状态</param>
		/// <param name='strAcct'>账户号</param>
		/// <param name='strRegister'>登记号</param>
		/// <param name='strAcctType'>账户类型</param>
		/// <param name='strWhereSql'></param>
		/// <param name='strCompanyName'></param>
		/// <returns></returns>
		public System.Data.DataTable GetGstListTB(string strRoom, string strGrpName, string strName, string strArrDate1, string strArrDate2,
			string strLeftDate1, string strLeftDate2, string strStatus, string strAcct, string strRegister, string strAcctType, string strWhereSql, string strCompanyName)
		{
			// Declared outside the using block so the table can be returned after the data-access
			// object is disposed. A DataTable keeps its rows in memory and needs no open
			// connection afterwards.
			DataTable dtTemp;
			// Dispose runs even if the query throws, so a failed lookup does not leave the
			// data-access object undisposed.
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// All thirteen filters go to GetGstListData in signature order, unchecked, so
				// empty or null strings reach the data layer unchanged. Only the first table of
				// the returned data set is kept, and reading Tables[0] needs the set to hold at
				// least one table.
				dtTemp = oCashier2006DA.GetGstListData(strRoom, strGrpName, strName, strArrDate1, strArrDate2,
				strLeftDate1, strLeftDate2, strStatus, strAcct, strRegister, strAcctType, strWhereSql, strCompanyName).Tables[0] ;
			}
			// The table goes back exactly as the data layer filled it, with no sorting, column
			// changes or row filtering here.
			return  dtTemp ;
		}


		/// <summary>
		/// 查询预约信息
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public System.Data.DataTable GetGstReservationTB(string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The registration number is the only key. The first table of the reservation data
				// set is the single result.
				dtTemp = oCashier2006DA.GetGstReservationData(strRegister) .Tables[0] ;
			}
			return  dtTemp ;
		}


		/// <summary>
		/// 查询团队的基本信息(团队总账户)
		/// </summary>
		/// <param name="strAcct">总账户号</param>
		/// <returns></returns>
		public System.Data.DataTable GetGrpMasterInfoBLL(string strAcct)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The group master account number is the only key. The first returned table is
				// kept, and the data-access object is disposed before the caller sees it.
				dtTemp = oCashier2006DA.GetGrpMasterInfoDA(strAcct).Tables[0];
			}
			return dtTemp ;
		}


		/// <summary>
		/// 查询散客(公司账户和旅行社(普通旅行社))的信息
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <returns></returns>
		public System.Data.DataTable GetSpecialInfoBLL(string strAcct)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same single-key shape as GetGrpMasterInfoBLL but a different data-access query.
				// Both return just the first table.
				dtTemp = oCashier2006DA.GetSpecialInfoDA(strAcct).Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 姓名还账列表 (table ,查询显示当前账户的账单分类列表)
		/// </summary>
		/// <param name="strAcct">总账户/账户号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRegister"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public System.Data.DataTable GetGstFolioListBLL(string strAcct, string strAcctType, string strRegister, string strClerk)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The clerk code travels with account, account type and registration. The type
				// code is passed as text and not parsed here, so a code outside the listed set is
				// forwarded as is.
				dtTemp = oCashier2006DA.GetGstFolioListDA(strAcct,strAcctType,strRegister,strClerk ).Tables[0];
			}
			return dtTemp;
		}

		/// <summary>
		/// 客帐详细(Table)
		/// </summary>
		/// <param name='nProcedureType'></param>
		/// <param name='strTranCodeList'></param>
		/// <param name='strStartDate'></param>
		/// <param name='strEndDate'></param>
		/// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name='strAcct'>总账户/账户号</param>
		/// <param name='strRegister'></param>
		/// <param name='strSettled'></param>
		/// <param name='strFolio'></param>
		/// <param name='strRoom'></param>
		/// <param name='strTxReceiptno'></param>
		/// <returns></returns>
		public System.Data.DataTable GetAccountDetailTB(string strAcctType, string strAcct, string strRegister, 
		string strSettled, int nProcedureType, string strFolio,  string strTranCodeList, string strRoom, string strTxReceiptno, string strStartDate, string strEndDate)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Arguments are forwarded in the method's own positional order, which differs from
				// the order of the parameter notes above. nProcedureType is fifth and the only
				// integer, so the ten string slots around it would still compile if two were
				// swapped; keep the signature order when editing calls.
				dtTemp =oCashier2006DA.GetAccountDetailData(strAcctType,strAcct,strRegister 
		,strSettled,nProcedureType,strFolio,strTranCodeList,strRoom ,strTxReceiptno, strStartDate, strEndDate  ).Tables[0];
			}
			return dtTemp;
		}

		/// <summary>
		/// 账户明細分页查询
		/// </summary>
		/// <param name="strAcctType"></param>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strSettled"></param>
		/// <param name="strFolio"></param>
		/// <param name="strTranCodeList"></param>
		/// <param name="strRoom"></param>
		/// <param name="strTxReceiptno"></param>
		/// <param name="strStartDate"></param>
		/// <param name="strEndDate"></param>
		/// <param name="strPageNum"></param>
		/// <param name="strPageRows"></param>
		/// <returns></returns>
		public System.Data.DataTable[] GetTransDetailByPageBLL(string  strAcctType, string strAcct, string strRegister, 
		string strSettled, string  strFolio,  string strTranCodeList, string strRoom, string strTxReceiptno, 
		string strStartDate, string strEndDate, string strPageNum, string strPageRows)
		{
			// One data set supplies three tables. Positions 0, 1 and 2 are bound to locals named
			// for the total, the page of rows and the sums.
			DataTable dtTotal,dtTemp,dtSum;
			DataSet ds;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Page number and page size stay strings. Any parsing or range checks on them
				// happen in the data layer, not here.
				ds =oCashier2006DA.GetTransDetailByPageDA(strAcctType,strAcct,strRegister 
					,strSettled,strFolio,strTranCodeList,strRoom,strTxReceiptno, strStartDate, strEndDate,strPageNum,strPageRows);
				dtTotal=ds.Tables[0];
				dtTemp = ds.Tables[1];
                // Reading Tables[2] needs the data set to hold at least three tables. A shorter
                // result throws here, inside the using block, so the data-access object is still
                // disposed.
                dtSum = ds.Tables[2];
			}
			// The array keeps data-set order, so callers read [0] as total, [1] as rows and [2] as
			// sums. Reordering it changes what every positional reader gets.
			DataTable[] dt = new DataTable[3] { dtTotal, dtTemp ,dtSum};
			return dt;
		}


		/// <summary>
		/// 查询主帐内容
		/// </summary>
		/// <param name='strAcctType'>账户类型0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name='strAcct'></param>
		/// <param name='strRegister'></param>
		/// <param name='strSettled'></param>
		/// <param name='strFolio'></param>
		/// <param name='strTranCodeList'></param>
		/// <param name='strRoom'></param>
		/// <param name='strTxReceiptno'></param>
		/// <param name='strStartDate'>当前时间</param>
		/// <param name='strEndDate'>当前时间</param>
		/// <returns></returns>
		public System.Data.DataTable GetTransDetailSerialBLL(string strAcctType, string strAcct, string strRegister,string strSettled,
			string strFolio, string strTranCodeList, string strRoom, string strTxReceiptno,string strStartDate,string strEndDate)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Ten string filters are forwarded in order, with the start and end dates as plain
				// strings; the first table is the result. Date formats are not checked before the
				// call.
				dtTemp = oCashier2006DA.GetTransDetailSerialDA(strAcctType, strAcct, strRegister,strSettled,
				strFolio, strTranCodeList, strRoom, strTxReceiptno,strStartDate,strEndDate) .Tables[0];
			}
			return dtTemp ;
		}
		//**********************账户转换*************************************//
		/// <summary>
		/// 账户转换查询数据列表
		/// </summary>
		/// <param name='strAcct'>账户号</param>
		/// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name='strRegister'>登记号</param>
		/// <returns></returns>
		public System.Data.DataTable SelTransCheckDataListBLL(string strAcct,string strAcctType,string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns the rows for one account, type and registration pair.
				// SelTransCheckDataCountBLL takes the same three keys in the same order but
				// returns an integer instead.
				dtTemp = oCashier2006DA.SelTransCheckDataListDA(strAcct,strAcctType,strRegister) .Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 选择账户资料个数
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRegister">登记号</param>
		/// <returns></returns>
		public int SelTransCheckDataCountBLL(string strAcct,string strAcctType,string strRegister)
		{
			int nCount;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The data layer's integer comes back untouched. It is not compared here with the
				// row count of SelTransCheckDataListBLL.
				nCount = oCashier2006DA.SelTransCheckDataCountDA(strAcct,strAcctType,strRegister) ;
			}
			return nCount ;
		}
		/// <summary>
		/// 查询账户交易金额总计
		/// </summary>
		/// <param name="strSerial">交易序列号列表</param>
		/// <returns></returns>
		public System.Data.DataTable SelTransCheckGetAmountBLL(string strSerial)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// strSerial is a list of serials packed into one string. Nothing here splits it,
				// so its separator is whatever the data layer reads.
				dtTemp = oCashier2006DA.SelTransCheckGetAmountDA(strSerial) .Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 账户转换临时表--》删除(单项或多项)
		/// </summary>
		/// <param name="strSerial">整个交易信息的序列号列表</param>
		/// <returns></returns>
		public void SelTransCheckDeleteBLL(string strSerial)
		{
			using (Cashier2006DA oCashier2006DA= new Cashier2006DA()) 
			{
				// The method returns nothing, so a failed delete shows up only as an exception
				// from the data layer. The using block still disposes the object when that
				// happens.
				oCashier2006DA.SelTransCheckDeleteDA(strSerial);
			}
		}
		
		/// <summary>
		/// 查询转出方 账户信息
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public System.Data.DataTable GetHkTransDataListBLL(string strAcct,string strAcctType,string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Keyed like SelTransCheckDataListBLL (account, type, registration) but answered
				// by a separate data-access query; first table only.
				dtTemp = oCashier2006DA.GetHkTransDataListDA(strAcct,strAcctType,strRegister) .Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 账户转换数据查询确认转账检验、相同登记号不能转账
		/// </summary>
		/// <param name='strAcct'>账户号</param>
		/// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name='strRegister'>登记号</param>
		/// <param name='strClerk'>操作员</param>
		/// <param name='strSerialList'></param>
		/// <param name='strCredit'></param>
		/// <param name='strDebit'></param>
		/// <param name='strAmount'></param>
		public void SelTransCheckInsertIntoBLL(string strAcct, string strAcctType,string strRegister,string strClerk,string strSerialList,string strCredit
			,string strDebit,string strAmount)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Credit, debit and amount stay strings, so numeric format and validation are left
				// to the data layer. The serial list is forwarded packed, as for
				// SelTransCheckDeleteBLL.
				oCashier2006DA.SelTransCheckInsertIntoDA(strAcct,strAcctType, strRegister,strClerk,strSerialList,strCredit
					, strDebit,strAmount);
			}
		}


		//*************************************************账户转换*更新备注/帐***************************************
		public void UpdateReservatioonNoteCashBLL(string strNote,string strRegister,string strClerk)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Keyed by registration only. No count is returned, so the caller cannot tell
				// whether any row changed.
				oCashier2006DA.UpdateReservatioonNoteCashDA(strNote,strRegister,strClerk);
			}
		}
		/// <summary>
		/// Counterpart of UpdateReservatioonNoteCashBLL that identifies the record by account and
		/// account type instead of by registration. The note comes first and the clerk last in
		/// both.
		/// </summary>
		public void UpdateGrpOrTaMainNoteBLL(string strNote,string strAcct,string strAcctType,string strClerk)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns nothing, so failures surface only as exceptions.
				oCashier2006DA.UpdateGrpOrTaMainNoteDA(strNote,strAcct,strAcctType,strClerk);
			}
		}

		//*************************************************账务分类****************************************************
		/// <summary>
		/// 交易代码分组查询(组基本信息)
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetTrnGrpListBLL()
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Takes no filter; the whole group list comes back as the first table.
				dtTemp = oCashier2006DA.GetTrnGrpListDA() .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 交易代码查询(配置表查询)
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetTrnCfgListBLL()
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Unfiltered read of the transaction-code configuration. GetTrnCfgByTrnGrpBLL
				// below narrows the same kind of data to one group code.
				dtTemp = oCashier2006DA.GetTrnCfgListDA() .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 交易代码分组查询 --》 查询具体一个组的交易代码
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetTrnCfgByTrnGrpBLL(string strBillCode)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
			// strBillCode is the only filter; the first table is returned.
			dtTemp = oCashier2006DA.GetTrnCfgByTrnGrpDA(strBillCode ).Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 查询Table
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <returns></returns>
		public System.Data.DataTable GetGstFolioByAcctBLL(string strAcct ,string strType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Folio rows for one account; strType carries the account-type code as text.
				dtTemp = oCashier2006DA.GetGstFolioByAcctDA(strAcct,strType).Tables[0];
			}
			return dtTemp ;
		}

		//************************************账户结帐*************************************************//
		/// <summary>
		/// 交易代码查询(配置表查询) （结帐专用）
		/// </summary>
		/// <param name="strType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <returns></returns>
		public System.Data.DataTable GetJiezhangTrnCodeBLL(string strType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The transaction-code list for settlement is filtered only by the account-type
				// string.
				dtTemp = oCashier2006DA.GetJiezhangTrnCodeDA(strType) .Tables[0];
			}
			return dtTemp ;
		}

		//****************************************团结帐******************************************//
		public int[] inCashierPreSettleBLL(string strAcct, string strRegister, string strAcctType, string strRoom,
			string strFolio, string strTransCodeList, string strAmountList, string strReferList, string strRemarksList,
			string strSerialList, string strSelectDebit, string strSelectDeposit, string strSelectPayment, string strClerk,
			string strUserID, string strCompleteDate, string strAddRmFee)
		{
			// Holds the data layer's integer codes. Their count and meaning come from
			// inCashierPreSettleDA, and nothing in this method inspects them.
			int[] nCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Seventeen strings are forwarded in order. The list arguments (codes, amounts,
				// refers, remarks, serials) are packed strings the data layer splits, so their
				// separators and element counts must match what it reads.
				nCode = oCashier2006DA .inCashierPreSettleDA(strAcct, strRegister, strAcctType, strRoom, strFolio,
				strTransCodeList, strAmountList, strReferList, strRemarksList, strSerialList, strSelectDebit, strSelectDeposit,
				strSelectPayment, strClerk, strUserID, strCompleteDate, strAddRmFee) ;
			}
			return  nCode ;
		}

		//****************************账户结帐************************************//
		public int[] inCashierSettleBLL(string strAcct, string strRegister, string strAcctType, string strRoom,
			string strFolio, string strTransCodeList, string strAmountList, string strReferList, string strRemarksList,
			string strType, string strSerialList, string strSelectDebit, string strSelectDeposit, string strSelectPayment,
			string strPresettlermfee, string strpresettlermfee, string strPresettleCheckout, string strClerk, string strUserID)
		{
			int[] nCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Nineteen positional arguments. strPresettlermfee and strpresettlermfee differ
				// only in letter case, so only their position tells them apart; they must stay in
				// this order.
				nCode =oCashier2006DA .inCashierSettleDA(strAcct, strRegister, strAcctType, strRoom,
					strFolio, strTransCodeList, strAmountList, strReferList, strRemarksList,
					strType, strSerialList, strSelectDebit, strSelectDeposit, strSelectPayment,
					strPresettlermfee, strpresettlermfee, strPresettleCheckout, strClerk, strUserID);
			}
			// The settle status codes go back unread.
			return nCode ;
		}

		/// <summary>
		/// 入账(离前台)
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <param name="strRegister">登记号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRoom">房号</param>
		/// <param name="strDate">营业日日期</param>
		/// <param name="strRefer">入账号</param>
		/// <param name="strTransCode">交易代码</param>
		/// <param name="strSubTransCode">HFCASHIERINSERTTRANS函数中名为strSubTransCode,strClass</param>
		/// <param name="strAmount">交易金额</param>
		/// <param name="strTotalComm">备注</param>
		/// <param name="strFolio">账单分类号</param>
		/// <param name="strReMarks">备注</param>
		/// <param name="strIgnore">挂帐标志</param>
		/// <param name="strClerk">操作员</param>
		/// <param name="strModule">模块</param>
		/// <returns></returns>
		public string[] inCashierPostTransBLL(string strAcct, string strRegister, string strAcctType, string strRoom,
			string strDate, string strRefer, string strTransCode, string strSubTransCode, string strAmount, string strTotalComm,
			string strFolio, string strReMarks, string strIgnore, string strClerk, string strModule)
		{
			// Starts as two empty strings, but the data layer's array replaces it. The caller
			// therefore gets exactly what inCashierPostTransDA returns, whatever its length.
			string[] strRecode = new string[2] { "", "" };
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Every value, the amount included, is a string and is not checked here; the data
				// layer receives fifteen arguments in signature order.
				strRecode = oCashier2006DA.inCashierPostTransDA(strAcct, strRegister, strAcctType, strRoom,strDate,strRefer, strTransCode,
				strSubTransCode, strAmount,strTotalComm, strFolio, strReMarks,strIgnore, strClerk, strModule );
			}
			return strRecode;
			
		}

		//***********************账户转账***************************//
		public int[] inCashierTransferToFrontBLL(string[] strAcct, string[] strRegister, string[] strAcctType,string[] strRoom,
			string[] strFolio, string strTxType,string strAutoTranfer,string strTxToAcct, string strTxToRegister, string strTxToType, 
			string strTxToFolio, string strReMarks,string strType,string[] strSerialList,string[] strSelectDebit, 
			string[] strSelectDeposit,string[] strSelectPayment,string strClerk,string strUserID,string strModule)
		{
			int[] nCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The source side arrives as parallel arrays (account, registration, type, room,
				// folio, serials and the three selection lists), one element per source account.
				// The destination side is single strings. The arrays go through as given, and
				// nothing here checks that their lengths agree.
				nCode = oCashier2006DA.inCashierTransferToFrontDA(strAcct,strRegister ,strAcctType,
               strRoom, strFolio, strTxType,strAutoTranfer,strTxToAcct, strTxToRegister ,strTxToType,
				strTxToFolio,strReMarks, strType ,strSerialList,strSelectDebit, strSelectDeposit,strSelectPayment,
				strClerk ,strUserID,strModule);
			}
			return nCode;
		}

		//**************************************优惠券(先扣 后充)转账***************************//
		/// <summary>
		/// TransferToFrontYouHuiQuan
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRoom"></param>
		/// <param name="strFolio"></param>
		/// <param name="strTxType">fl 转出方 挂帐标志位【Quasisettlemark】，Reserved1（0:挂帐 1:未挂账）</param>
		/// <param name="strAutoTranfer">自动转账标志 未用</param>
		/// <param name="strTxToAcct">to 收款方</param>
		/// <param name="strTxToRegister">2005_Account配置表1、2字段名 属 交易代码配置表</param>
		/// <param name="strTxToType"></param>
		/// <param name="strTxToFolio"></param>
		/// <param name="strReMarks">备注</param>
		/// <param name="strType"> 2</param>
		/// <param name="strSerialList"></param>
		/// <param name="strSelectDebit"></param>
		/// <param name="strSelectDeposit"></param>
		/// <param name="strSelectPayment"></param>
		/// <param name="strClerk"></param>
		/// <param name="strUserID"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public string[] HeZhangTransferToFrontBLL(string[] strAcct, string[] strRegister, string[] strAcctType,string[] strRoom,
			string[] strFolio, string strTxType,string strAutoTranfer,string strTxToAcct, string strTxToRegister, string strTxToType, 
			string strTxToFolio, string strReMarks,string strType,string[] strSerialList,string[] strSelectDebit, 
			string[] strSelectDeposit,string[] strSelectPayment,string strClerk,string strUserID,string strModule)
		{
			string[] strCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same twenty arguments and array layout as inCashierTransferToFrontBLL. It calls
				// HeZhangTransferToFrontDA instead and returns that method's string array rather
				// than integer codes.
				strCode = oCashier2006DA.HeZhangTransferToFrontDA(strAcct,strRegister ,strAcctType,
               strRoom, strFolio, strTxType,strAutoTranfer,strTxToAcct, strTxToRegister ,strTxToType,
				strTxToFolio,strReMarks, strType ,strSerialList,strSelectDebit, strSelectDeposit,strSelectPayment,
				strClerk ,strUserID,strModule);
			}
			return strCode;
		}


		//*************账户转账****公司账户/旅行社账户*******************//
        /// <summary>
        /// 公司账户/旅行社账户
        /// </summary>
        /// <param name="strAcct">迁入方账号</param>
        /// <param name="strRegister">登记号</param>
        /// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
        /// <param name="strRoom">迁入方房号</param>
        /// <param name="strFolio"></param>
        /// <param name="strAutoTranfer">自动转账</param>
        /// <param name="strTxToArAcct">迁出方账户</param>
        /// <param name="strReMarks"></param>
        /// <param name="strType">2 "房帐挂房帐"或"Ar挂姓名"</param>
        /// <param name="strSerialList"></param>
        /// <param name="strSelectDebit">迁入方账户</param>
        /// <param name="strSelectDeposit">迁出方账户</param>
        /// <param name="strSelectPayment"></param>
        /// <param name="strClerk"></param>
        /// <param name="strUserID"></param>
        /// <param name="strModule"></param>
        /// <returns></returns>
        public int[] inCashierTransferToArBLL(string strAcct, string strRegister, string strAcctType, string strRoom,
            string strFolio, string strAutoTranfer, string strTxToArAcct, string strReMarks, string strType,
            string strSerialList, string strSelectDebit, string strSelectDeposit, string strSelectPayment,
            string strClerk, string strUserID, string strModule)
        {
            int[] nCode;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Unlike the front-desk transfer, every argument here is a single string. One
                // source account and its selection are moved per call toward strTxToArAcct.
                nCode = oCashier2006DA.inCashierTransferToArDA(strAcct, strRegister, strAcctType, strRoom,
                    strFolio, strAutoTranfer, strTxToArAcct, strReMarks, strType,
                    strSerialList, strSelectDebit, strSelectDeposit, strSelectPayment,
                    strClerk, strUserID, strModule);
            }
            return   nCode;
        }

        //*********************************账户存入指定账户***************************************//
        /// <summary>
        /// 账户存入指定账户
        /// </summary>
        /// <param name="strAcct"></param>
        /// <param name="strRegister"></param>
        /// <param name="strAcctType"></param>
        /// <param name="strAmount"></param>
        /// <param name="strTransCode">交易代码</param>
        /// <param name="strClerk"></param>
        public string[] inCashierCanPostTransBLL(string strAcct, string strRegister, string strAcctType, string strAmount, string strTransCode, string strClerk)
        {
            string[] strCode;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Posts one amount under one transaction code for one account. The data layer's
                // string array is returned unchanged.
                strCode = oCashier2006DA .inCashierCanPostTransDA(strAcct, strRegister, strAcctType, strAmount, strTransCode, strClerk);
            }
            return  strCode ;
        }

		/// <summary>
		/// 查询服务器当前时间的字符串:"yyyyMMdd hh:mm:ss"
		/// </summary>
		/// <returns></returns>
		public string GetHotelDateBLL()
		{
			string strDate;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The string is returned as the data layer produced it, untrimmed.
				// GetServerTimeBLL, by contrast, trims its value.
				strDate = oCashier2006DA.GetHotelDateDA()  ;
			}
			return strDate;
		}

		//*********************************单位发票*********************************//
		/// <summary>
		/// 向头部发送数据===> 查询账户的发单位发票的具体信息
		/// </summary>
		/// <param name='strType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name='strAcct'>账户号</param>
		/// <param name='strRegister'>登记号</param>
		/// <param name='strRoom'>房号</param>
		/// <returns></returns>
		public System.Data.DataTable InvoiceUnintBLL(string strType,string strAcct,string strRegister,string strRoom)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Takes account type first, then account, registration and room. Most methods here
				// put the account first, so follow this signature when calling.
				dtTemp = oCashier2006DA.InvoiceUnintDA(strType,strAcct,strRegister,strRoom) .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// Lists invoice items for packed lists of transaction codes and registrations between a
		/// begin and an end date, all passed as strings.
		/// </summary>
		public System.Data.DataTable UnitInvoiceItemListBLL(string strTransCodeList, string strRegisterList,string strBDate,string strEDate)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				dtTemp = oCashier2006DA.UnitInvoiceItemListDA(strTransCodeList,strRegisterList,strBDate,strEDate) .Tables[0];
			}
			return dtTemp ;
		}

		//******************房租管理*****************************//
		/// <summary>
		/// 钟点房费计算
		/// </summary>
		/// <param name='strRoom'>房号</param>
		/// <param name='strMinutes'>分钟数---》轮房时,间夜数为1*100</param>
		/// <param name='strClerk'>操作员</param>
		/// <returns></returns>
		public string[] GetHourRoomFeeBLL(string strRoom,string strMinutes,string strClerk )
		{
			string[] str;
			using (Cashier2006DA oCashier2006DA= new Cashier2006DA())
			{
				// strMinutes is forwarded as text. The returned fee array is produced entirely by
				// the data layer.
				str = oCashier2006DA.GetHourRoomFeeDA(strRoom,strMinutes,strClerk );
			}
			return str ;
		}

		//***************依据台帐ID、账户、登记号、操作员对价格分摊进行15条订阅以下的确认*******//
		/// <summary>
		/// 过夜房间费的记账 TransPostRoomFee 【TransForPostRoomFee】
		/// </summary>
		/// <param name='strAcct'>账户号</param>
		/// <param name='strRegister'>登记号</param>
		/// <param name='strRoom'>房号</param>
		/// <param name='strRealRMFee'></param>
		/// <param name='strRoomFee'></param>
		/// <param name='strAddFeeMark'>自动添加房费标志</param>
		/// <param name='strClerk'>操作员</param>
		/// <param name='strModule'>模块</param>
		/// <returns></returns>
		public string[] TransPostRoomFeeBLL(string strAcct,string strRegister,string strRoom,string strRealRMFee,string strRoomFee,
			string strAddFeeMark,string strClerk,string strModule )
		{
			// The two-empty-string default is overwritten by the data layer's array, so the caller
			// never sees it.
			string[] strCode = new string[2]{"",""};
			using (Cashier2006DA oCashier2006DA= new Cashier2006DA())
			{
				// The real and the listed room fee are both passed as strings, along with the
				// automatic-fee flag. No comparison between the two fees happens here.
				strCode = oCashier2006DA.TransPostRoomFeeDA(strAcct,strRegister ,strRoom,strRealRMFee,
					strRoomFee,strAddFeeMark,strClerk ,strModule);
			}
			return  strCode;
		}

		
		//***************************************交易服务项目内容查询(由于查缴易查询就查询出来包括不需要结算的全部信息)***************************//
		/// <summary>
		/// 查询所选择项的价格总和 
		/// </summary>
		/// <param name="strRegisterList"></param>
		/// <param name="strSerialList"></param>
		/// <returns></returns>
		public System.Data.DataTable GetSumFeeByItemSelBLL(string strRegisterList,string strSerialList)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Two packed lists, registrations and serials, select the rows whose totals come
				// back in the first table.
				dtTemp = oCashier2006DA.GetSumFeeByItemSelDA(strRegisterList ,strSerialList ).Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 依据服务台帐项目的permark不等于1且mark不等于1； 账户；账单分类号；登记号查询相应服务项目的serial号
		/// </summary>
		/// <param name="strFolio">账单分类号</param>
		/// <param name="strRoom">房号</param>
		/// <param name="strRegister"></param>
		/// <param name="strWholeSerial"></param>
		/// <returns></returns>
		public System.Data.DataTable GetSerialListByItemListBLL(string strFolio,string strRoom,string strRegister,string strWholeSerial)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Folio, room, registration and the whole-serial string are forwarded in that
				// order; the matched serials come back in the first table.
				dtTemp = oCashier2006DA.GetSerialListByItemListDA(strFolio,strRoom,strRegister,strWholeSerial ).Tables[0];
			}
			return dtTemp ;
		}
		//*******************按交易查询界面服务项目内容取不需要自动结算的该交易项目价格部分包括此账户的所有账目转入到挂房账-姓名挂账中-挂帐界面checkout出来自动转入到主账户中**//
		/// <summary>
		/// 执行存储过程，执行失败时提示否则继续操作
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public int CheckOutAutoTxToTaMainBLL(string strAcct,string strRegister,string strClerk)
		{
			int nReslut;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The integer from the checkout auto-transfer is returned for the caller to test;
				// it is not interpreted here.
				nReslut = oCashier2006DA.CheckOutAutoTxToTaMainDA(strAcct,strRegister ,strClerk );
			}
			return nReslut;
		}
		/// <summary>
		/// 退房【UnitInvoiceStatusContinue】(递归函数) 执行存储过程，执行失败时提示否则继续操作
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <param name="strRegister">登记号</param>
		/// <param name="strRoom">房间号</param>
		/// <param name="strClerk">操作员工号</param>
		/// <param name="strContinue">是否需要继续无单位发票存储过程更新标志(1:需要 0:不需要)</param>
		/// <returns></returns>
		public int CheckOutRoomByUnitInvoiceBLL(string strAcct,string strRegister,string strRoom,string strClerk,string strContinue)
		{
			int nReslut;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Runs the data-layer call once. strContinue is forwarded as text, and this method
				// neither loops nor calls itself.
				nReslut = oCashier2006DA.CheckOutRoomByUnitInvoiceDA(strAcct,strRegister ,strRoom,strClerk,strContinue );
			}
			return nReslut;
		}
		/// <summary>
		/// 检验该用户在该账户下没有未加收的日房租费行
		/// --》 2006事务操作中 检验该交易在结帐时,没有自动添加房费!
		/// </summary>
		/// <param name='strRegister'>登记号</param>
		/// <returns></returns>
		public int IfAddRoomFeeBLL(string strRegister)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{nRow = oCashier2006DA.IfAddRoomFeeDA(strRegister );}
			return nRow;
		}

		/// <summary>
		/// 检验该用户在该账户下没有未加收的钟点房费行
		/// </summary>
		/// <param name='strRegister'>登记号</param>
		/// <returns></returns>
		public int IfAddHourRoomFeeBLL(string strRegister)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{nRow = oCashier2006DA.IfAddHourRoomFeeDA(strRegister );}
			return nRow;
		}

		/// <summary>
		/// 酒店消息是否提醒或确认提示(hotelmessage表)
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public int IfExistGstMessageBLL(string strRegister)
		{
			int nRow;
			// Returns only a count. GetGstMessageBLL fetches the message rows themselves for the
			// same registration.
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{nRow = oCashier2006DA.IfExistGstMessageDA(strRegister );}
			return nRow;
		}
		/// <summary>
		/// 向客人借用物品未归还提示(在用物品表) borrower(hmsbk)
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public int IfExistGstBorrowBLL(string strRegister)
		{
			int nRow;
			// Returns only a count. GetGstBorrowBLL returns the matching rows.
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{nRow = oCashier2006DA.IfExistGstBorrowDA(strRegister );}
			return nRow;
		}
		/// <summary>
		/// 酒店消息内容(hotelmessage表)
		/// </summary>
		/// <param name='strRegister'>登记号</param>
		/// <returns></returns>
		public System.Data.DataTable GetGstMessageBLL(string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Message rows for one registration; first table only.
				dtTemp = oCashier2006DA.GetGstMessageDA(strRegister ).Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 向客人借用物品内容(在用物品表) borrower(hmsbk)
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public System.Data.DataTable GetGstBorrowBLL(string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Borrowed-item rows for one registration; first table only.
				dtTemp = oCashier2006DA.GetGstBorrowDA(strRegister ).Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 计预抵房费（后台现在不使用）
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <param name="strRegister">登记号</param>
		/// <param name="strAcctType">账户类型 0:账户号  1团队</param>
		/// <param name="strRoom">房号</param>
		/// <param name="strAddRMFeeMark">自动添加房费标志(现改为选择多少天就是房费型交易代码)</param>
		/// <param name="strPreDays">计预抵房费！默认为1</param>
		/// <param name="strClerk">操作员</param>
		/// <returns></returns>
		public string[] GetForeordainRoomFeeBLL(string strAcct,string strRegister,string strAcctType,string strRoom,string strAddRMFeeMark
			,string strPreDays,string strClerk )
		{
			string[] str;
			using (Cashier2006DA oCashier2006DA= new Cashier2006DA())
			{
				// Seven strings are forwarded in order. strPreDays is text, so any day count is
				// parsed by the data layer, not here.
				str = oCashier2006DA .GetForeordainRoomFeeDA(strAcct,strRegister ,strAcctType,strRoom,strAddRMFeeMark
					,strPreDays,strClerk );
			}
			return str ;
		}


        /// <summary>
        /// 预入住计预抵房费
        /// </summary>
        /// <param name="strAcct">账户号</param>
        /// <param name="strRegister">登记号</param>
        /// <param name="strAcctType">账户类型 0:账户号  1团队</param>
        /// <param name="strRoom">房号预入住</param>
        /// <param name="strAddRmFeeMark">自动添加房费标志(现改为选择多少天就是房费型交易代码)</param>
        /// <param name="strPreDays">计房费天数 预入住不传天数 默认唯1</param>
        /// <param name="strClerk">操作员</param>
        /// <param name="strUserID">操作员</param>
        /// <returns></returns>
        public string[] PreCalRmFeeBLL(string strAcct, string strAcctType, string strRegister, string strRoom, string strAddRmFeeMark
            , string strPreDays, string strClerk, string strUserID)
        {
            string[] strCodes;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // The order here is account, type, registration, while GetForeordainRoomFeeBLL
                // uses account, registration, type. This call keeps its own order, so callers must
                // follow this signature and not its neighbour's.
                strCodes = oCashier2006DA.PreCalRmFeeDA(strAcct, strAcctType, strRegister, strRoom, strAddRmFeeMark
                   , strPreDays, strClerk, strUserID);
            }
            return strCodes;
        }

        /// <summary>
        /// 账户转账时判断该账户下的账单分类中有没有挂姓名帐和房间账【跟踪转账的时候使用该段内容的判断】
        /// </summary>
        /// <param name="strAcct">账户号</param>
        /// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
        /// <param name="strFolioCode">账单分类号</param>
        /// <returns>status】：0:该账户无转账关系，可以转账；1:该账户存在挂姓名账或挂房间账,还有fransfor为1的账单分类存在（关联还账）不可转账</returns>
        public int IsExistTransferRelationForFolioBLL(string strAcct, string strAcctType, string strFolioCode)
        {
            int nResult;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                  // The data layer's integer is returned as is, with no mapping to a boolean. Any
                  // status beyond the two documented ones also reaches the caller.
                  nResult = oCashier2006DA.IsExistTransferRelationForFolioDA(strAcct,strAcctType,strFolioCode);
            }
            return nResult;
        }


        //****************************************公共 说明查询***********************************************//
        /// <summary>
        /// 删除单一用户构成顺序
        /// </summary>
        /// <param name="strRegister"></param>
        /// <param name="strClerk"></param>
        /// <param name="strUserID"></param>
        /// <returns></returns>
        public void DeleteTransTempBLL(string strRegister, string strClerk, string strUserID)
        {
            // Runs the delete in a one-line using block and returns nothing.
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {oCashier2006DA.DeleteTransTempDA(strRegister, strClerk, strUserID);}
        }

		/// <summary>
		/// 查询代码的分组表
		/// </summary>
		/// <returns></returns>
        public System.Data.DataTable GetPostCtrlTemplateBLL()
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Unfiltered; returns the first table of template rows.
				dtTemp = oCashier2006DA.GetPostCtrlTemplateDA() .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 宾客姓名查询
		/// </summary>
		/// <param name='strAcct'></param>
		/// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <returns></returns>
		public string GetGstNameByAcctBLL(string strAcct,string strAcctType)
		{
			string strName;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns one name string. GetTxTransGstNameByAcctBLL is the variant that also
				// takes a registration number.
				strName = oCashier2006DA.GetGstNameByAcctDA(strAcct,strAcctType) ;
			}
			return strName ;
		}
		/// <summary>
		/// 查询挂账姓名帐(WhichFolio.aspx和 ReceiverFolio.aspx页面JS使用),加验证使用相同的代码将没有的更新有的插入
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strCode"></param>
		/// <returns></returns>
		public int IfExistFolioCodeByCodeBLL(string strAcct,string strCode)
		{
			int nRows;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns the data layer's count for this account and folio-code pair.
				nRows = oCashier2006DA.IfExistFolioCodeByCodeDA(strAcct,strCode);
			}
			return nRows;
		}

		/// <summary>
		/// 团体主账的 加挂账 /账户 【或同一团体主账户的 加挂账 】
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strCode">账单分类号（前台传过来的为-1则自动取空闲账单分类号插入新的账单分类，否则更新或插入）</param>
		/// <param name="strDescp">帐单描述</param>
		/// <param name="strTxToRegister">登记姓名描述（2005_CashierFolioAdd的1表）转移（还账）到客人处</param>
		/// <param name="strTxToGrpAcct">转移（还账）到团队主账户</param>
		/// <param name="strTxToCompanyAcct">转移（还账）到公司账户</param>
		/// <param name="strTxToArAcct">转移（还账）到旅行社账户</param>
		/// <param name="strTxToMemCardNo">转移（还账）到会员卡存入的账户</param>
		/// <param name="strTxToFolio">转移（还账）到账单分类</param>
		/// <param name="strTxType">关联还账 0:绑定 1:不绑定</param>
		/// <param name="strTotalComm">备注配置表的TotalComm</param>
		/// <param name="strClerk">操作员</param>
		/// <param name="strModule">模块</param>
		/// <param name="nInsertOrUpdate">前台参数:0为下拉菜单的（2006账单分类表的code在2005_CashierFolioName的1/2/3区域中的加或1、2或3区）；1为姓名下的（2006的为更新；若为空自动取code的前台选择条目与1、2、3相组合）</param>
		/// <param name="strRegister">登记号</param>
		public int InsertOrUpdateFolioBLL(string strAcct, string strAcctType, string strCode,string strDescp,
			string strTxToRegister, string strTxToGrpAcct, string strTxToCompanyAcct, string strTxToArAcct, string strTxToMemCardNo, 
			string strTxToFolio, string strTxType,	string strTotalComm,string strClerk, string strModule,
			int nInsertOrUpdate, string strRegister)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Sixteen arguments in fixed order. nInsertOrUpdate is the only integer and sits
				// second to last; the parameter notes above list the arguments in a different
				// order, so follow the signature.
				nRow = oCashier2006DA .InsertOrUpdateFolioDA(strAcct, strAcctType, strCode,strDescp,
				strTxToRegister, strTxToGrpAcct, strTxToCompanyAcct, strTxToArAcct, strTxToMemCardNo, 
				strTxToFolio, strTxType,strTotalComm,strClerk, strModule ,
				nInsertOrUpdate, strRegister);
			}
			// The integer result is passed up unread.
			return nRow;
		}

		/// <summary>
		/// 删除单行的账单分类及在该分类上挂账内容
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strCode"></param>
		/// <param name="strClerk"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public int DeleteGstFolioBLL(string strAcct, string strAcctType, string strCode,string strClerk, string strModule)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Deletes by account, type and folio code, with clerk and module passed along. The
				// integer comes straight back.
				nRow = oCashier2006DA.DeleteGstFolioDA( strAcct, strAcctType, strCode,
				strClerk, strModule );
			}
			return nRow;
		}

		/// <summary>
		/// 查询客人还账数据模板(最多到12位账户)-2005_CashierFolioName表
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetFolioItemListBLL()
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Unfiltered template list; first table only.
				dtTemp = oCashier2006DA .GetFolioItemListDA() .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// //查询客人账单分类 配置表(2005_CashierFolioName) Table+1姓名作为计算列而成
		/// 【用于GstFolioList.aspx询客人账单分类】
		/// </summary>
		/// <param name="strAcct">账户号</param>
		/// <param name="strRegister">登记号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <returns></returns>
		public System.Data.DataTable GetFolioItemListByAcctBLL(string strAcct,string strRegister,string strAcctType,string strIsSelected)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
			// The fourth argument, strIsSelected, goes to the data layer right after the account
			// type, in signature order.
			dtTemp = oCashier2006DA.GetFolioItemListByAcctDA( strAcct,strRegister ,strAcctType,strIsSelected) .Tables[0] ;
			}
			return dtTemp ;
		}
    


            /// <summary>
            /// 保存邮局的代付时，要使用的交易代码
            /// </summary>
            /// <param name="strAcct"></param>
            /// <param name="strRegister"></param>
            /// <param name="strAcctType"></param>
            /// <param name="strPostCtrl"></param>
            /// <param name="strClerk"></param>
            /// <param name="strModule"></param>
            public int SavePostCtrlForQiandanBLL(string strAcct, string strRegister, string strAcctType, string strPostCtrl, string strClerk, string strModule)
            {
                int nResult;
                using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
                {
                    // Saves a post-control string for one account and registration. The integer
                    // result is returned unchecked.
                    nResult = oCashier2006DA.SavePostCtrlForQiandanDA(strAcct, strRegister, strAcctType, strPostCtrl, strClerk, strModule);
                }
                return nResult;
            }
		/// <summary>
		/// 查询客人(单一客人)账单分类(3位数机制 显示的是具体姓名登记的账单分类)
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strFolio">账单分类</param>
		/// <returns></returns>
		public System.Data.DataTable GetFolioItemForGstBLL(string strAcct,string strRegister,string strAcctType,string strFolio)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Folio rows for one guest; strFolio is passed as the fourth key after account
				// type.
				dtTemp = oCashier2006DA.GetFolioItemForGstDA(strAcct,strRegister,strAcctType,strFolio) .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 查询账户的结账拉通说明信息
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType"></param>
		/// <returns></returns>
		public string GetGstFolioPostCtrlBLL(string strAcct,string strRegister,string strAcctType)
		{
			string strCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns a single string for the account, registration and type triple.
				strCode = oCashier2006DA .GetGstFolioPostCtrlDA(strAcct,strRegister,strAcctType );
			}
			return strCode;
		}
		/// <summary>
		/// 并帐（转换账单分类）
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRegister"></param>
		/// <param name="strRoom"></param>
		/// <param name="strFolio1">未转账本的账单分类</param>
		/// <param name="strFolio2">转入的账单分类</param>
		/// <param name="strIfNewFolio">账单分类转换是否转入到新的账单分类上面（2008.08.15：30条UPDATE修改）</param>
		/// <param name="strSerialList"></param>
		/// <param name="strSelectDebit"></param>
		/// <param name="strSelectDeposit"></param>
		/// <param name="strSelectPayment"></param>
		/// <param name="strModule"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public int RightMenuChangeFolioBLL(string strAcct,string strRegister,string strAcctType, string strRoom,string strFolio1, 
			string strFolio2, string strIfNewFolio, string strSerialList, string strSelectDebit,string strSelectDeposit, 
			string strSelectPayment,string strModule,string strClerk)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Moves the selected items from strFolio1 to strFolio2. The serial list and the
				// three selection strings say which items move, and strIfNewFolio is forwarded as
				// text.
				nRow = oCashier2006DA.RightMenuChangeFolioDA( strAcct,strRegister, strAcctType, strRoom,strFolio1, 
				strFolio2,strIfNewFolio, strSerialList,strSelectDebit,strSelectDeposit,
				strSelectPayment,strModule,strClerk);
			}
			return nRow;
		}
		/// <summary>
		/// 记错账(记负账）  --》(RightMenuTransScribe)记错账[负]信息添加
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRoom"></param>
		/// <param name="strFolio"></param>
		/// <param name="strSeriallist"></param>
		/// <param name="strAuPerson">审核人员/授权人员</param>
		/// <param name="strAuReason">审核原因/授权原因</param>
		/// <param name="strSelectDebit"></param>
		/// <param name="strSelectDeposit"></param>
		/// <param name="strSelectPayment"></param>
		/// <param name="strModule"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public int RightMenuTransScribeBLL(string strAcct,string strRegister,string strAcctType,string strRoom,string strFolio 
			,string strSeriallist,string strAuPerson,string strAuReason,string strSelectDebit,string strSelectDeposit,
			string strSelectPayment,string strModule,string strClerk)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The authorising person and reason travel with the selection. Nothing here checks
				// that either is non-empty.
				nRow = oCashier2006DA .RightMenuTransScribeDA(strAcct,strRegister ,strAcctType, strRoom, strFolio ,strSeriallist,strAuPerson 
				,strAuReason,strSelectDebit,strSelectDeposit,strSelectPayment,strModule,strClerk);
			}
			return nRow;
		}
		/// <summary>
		/// 更新单一签单号，先冲后挂-》当在操作这个功能时，将账户的status变为1（结帐） 
		/// （系统内部不做转帐关系的插入）
		/// </summary>
		/// <returns></returns>
		public int RightMenuTransUpdateCommentBLL(string strAcct,string strRegister,string strAcctType,string strRoom,
			string strComment1,string strComment2,string strRefer1,string strRefer2,string strSerialList,
			string strModule,string strClerk)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The two comments and the two refer values are forwarded as pairs, alongside the
				// serial list.
				nRow = oCashier2006DA .RightMenuTransUpdateCommentDA(strAcct,strRegister ,strAcctType ,strRoom,
				strComment1,strComment2,strRefer1,strRefer2,strSerialList,strModule,strClerk) ;
			}
			return nRow;
		}
		/// <summary>
		/// 检验是否是前台的自动转账账户
		/// </summary>
		/// <param name="strSerial"></param>
		/// <returns></returns>
		public int IfFrontAutoTransferBLL(string strSerial)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{nRow = oCashier2006DA.IfFrontAutoTransferDA(strSerial );}
			return nRow;
		}
		/// <summary>
		/// 冲单-》呆账 ===》 账户没有检验
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRoom"></param>
		/// <param name="strFolio"></param>
		/// <param name="strSerialList"></param>
		/// <param name="strAuPerson"></param>
		/// <param name="strAuReason"></param>
		/// <param name="strSelectDebit"></param>
		/// <param name="strSelectDeposit"></param>
		/// <param name="strSelectPayment"></param>
		/// <param name="strModule"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public int RightMenuTransWriteOffBLL(string strAcct,string strRegister,string strAcctType,string strRoom,string strFolio 
			,string strSerialList,string strAuPerson,string strAuReason,string strSelectDebit,string strSelectDeposit
			,string strSelectPayment,string strModule,string strClerk)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same thirteen-argument shape as RightMenuTransScribeBLL, sent to the write-off
				// query instead.
				nRow = oCashier2006DA .RightMenuTransWriteOffDA(strAcct,strRegister,strAcctType ,strRoom,strFolio ,strSerialList,
				strAuPerson,strAuReason,strSelectDebit,strSelectDeposit,strSelectPayment,strModule,strClerk);
			}
			return nRow;
		}
		/// <summary>
		/// 清除交易和帐户之间的转帐关系并将交易信息转移到发票里面([检验帐务需要充值的交易要和当前账单分类有关联的账务信息]TransCodeCfgID = 2..12的账业)
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRoom"></param>
		/// <param name="strFolio"></param>
		/// <param name="strTxTrReceipt"></param>
		/// <param name="strTxFrAcct"></param>
		/// <param name="strTxFrAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strTxFrFolio"></param>
		/// <param name="strAuPerson"></param>
		/// <param name="strAuReason"></param>
		/// <param name="strSelectDebit"></param>
		/// <param name="strSelectDeposit"></param>
		/// <param name="strSelectPayment"></param>
		/// <param name="strModule"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public int RightMenuCancelTxToReceiptBLL(string strAcct,string strRegister,string strAcctType ,
			string strRoom,string strFolio ,string strTxTrReceipt,string strTxFrAcct,string strTxFrAcctType,
			string strTxFrFolio,string strAuPerson,string strAuReason,string strSelectDebit,string strSelectDeposit,
			string strSelectPayment,string strModule,string strClerk)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Carries both sides of the transfer: this account's account, type and folio, and
				// the source account's strTxFrAcct, strTxFrAcctType and strTxFrFolio. The receipt
				// goes in strTxTrReceipt.
				nRow = oCashier2006DA.RightMenuCancelTxToReceiptDA(strAcct,strRegister,strAcctType ,strRoom,
				strFolio ,strTxTrReceipt,strTxFrAcct,strTxFrAcctType,strTxFrFolio,strAuPerson,strAuReason,
				strSelectDebit,strSelectDeposit,strSelectPayment,strModule,strClerk);
			}
			return nRow;
			
		}
		/// <summary>
		/// 签单保存
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strTransCodeList"></param>
		/// <param name="strTotalComm"></param>
		/// <param name="strClerk"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public int QianDanSavePostCtrlDetailBLL(string strAcct,string strRegister,string strAcctType,string strTransCodeList,
			string strTotalComm,string strClerk,string strModule)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The transaction-code list is one packed string. The returned integer goes back
				// to the caller.
				nRow = oCashier2006DA.QianDanSavePostCtrlDetailDA(strAcct,strRegister ,strAcctType ,strTransCodeList,
				strTotalComm,strClerk,strModule) ;
			}
			return nRow;


			
		}
		/// <summary>
		/// 签单删除
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strClerk"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public int QianDanDeletePostCtrlDetailBLL(string strAcct,string strRegister,string strAcctType,string strClerk,string strModule)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same key set as the save above minus the code list and comment. The integer
				// result is returned as is.
				nRow = oCashier2006DA.QianDanDeletePostCtrlDetailDA(strAcct,strRegister,strAcctType,strClerk,strModule);
			}
			return nRow;
		}
		/// <summary>
		/// 查询签单信息
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public System.Data.DataTable GetQianDanDetailQuerryBLL(string strAcct,string strAcctType,string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Note the argument order here: account, type, then registration.
				dtTemp = oCashier2006DA.GetQianDanDetailQuerryDA(strAcct,strAcctType,strRegister) .Tables[0];
			}
			return dtTemp ;
		}
		/// <summary>
		/// 根据订单序列号查询订单下签单金额信息
		/// </summary>
		/// <param name="strSerial"></param>
		/// <returns></returns>
		public System.Data.DataTable GetQianDanDetailListBLL(string strSerial)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// A single serial selects the rows; first table only.
				dtTemp = oCashier2006DA .GetQianDanDetailListDA (strSerial ).Tables[0] ;
			}
			return dtTemp ;
		}
		/// <summary>
		/// 查询账户的账单分类数据Tb || 【特殊转账】使用
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strFolio">账户分类账，为空则不按账单分类来查满足在基本部分查询出的账户信息</param>
		/// <returns></returns>
		public System.Data.DataTable GetFolioCodeByAcctNoneSelfBLL(string strAcct,string strAcctType ,string strFolio)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// An empty strFolio is forwarded as empty; any widening of the search is decided
				// by the data layer.
				dtTemp = oCashier2006DA .GetFolioCodeByAcctNoneSelfDA(strAcct,strAcctType ,strFolio ) .Tables[0] ;
			}
			return dtTemp ;
		}

        /// <summary>
        /// 结账时原账户账务到新的账户上(chechout执行),该函数仅限的是账户之间的账务关系（非账户和账单分类之间；非团队的团队；非个人的团队；非订单的CF帐）的转账
        /// </summary>
        /// <param name='strAcct'>账户</param>
        /// <param name='strRegister'>登记号</param>
        /// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
        /// <param name='strRoom'>房号</param>
        /// <param name='strFolio'>账单分类号，账单分类号为空时找寻账户下的所有账号信息</param>
        /// <param name='strClerk'>操作员</param>
        /// <param name='strUserID'>操作员</param>
        /// <param name='strModule'>模块</param>
        /// <returns></returns>
        public int[] JieZhangAutoTrTransferBLL(string strAcct, string strRegister, string strAcctType, string strRoom, 
            string strFolio, string strClerk, string strUserID, string strModule)
        {
            int[] nCode;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // The integer codes from the automatic transfer at settlement are returned
                // unchanged.
                nCode = oCashier2006DA .JieZhangAutoTrTransferDA( strAcct,strRegister,strAcctType,strRoom,
                 strFolio ,strClerk,strUserID,strModule);
            }
            return nCode;
        }

        //**********************************锁存储过程Begin********************************************************//
		/// <summary>
		/// 数据锁定新方法：删除标志位的锁定！ -->通过writeflag指定状态【是否锁定】检验数据是否被强制解锁[发单位发票]	
		/// </summary>
		/// <param name='strKeyValue'>要锁定的账户 数据的唯一键值</param>
		/// <param name='strTableName'>锁的编号(如：NETWORKLOCKXXXXXX 6位编号)</param>
		/// <param name='strUserID'>操作员编号,用来验证是否被操作员自己锁定</param>
		/// <param name='strKeyName'>要锁的数据的该账户表(2005_Account）唯一确认字段</param>
		/// <param name='strIPAddress'>lblIp</param>
		public void DeltetSdpLockNewBLL(string strKeyValue, string strTableName,string strUserID, string  strKeyName ,
			string strIPAddress)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Releases a lock named by key value, lock table, user, key name and IP address.
				// Nothing is returned.
				oCashier2006DA .DeltetSdpLockNewDA(strKeyValue,strTableName,strUserID,strKeyName , strIPAddress );
			}
		}

		/// <summary>
		/// 数据锁定新方法：升级版本 加入锁表名称存储过程直接标记要锁的表
		/// (返回状态码，0标记锁定失败需要刷新页面) 2为数据被操作员本人锁定其他0
		/// </summary>
		/// <param name="strKeyValue">要锁定的账户 数据的唯一键值</param>
		/// <param name="strTableName">锁的编号(如：NETWORKLOCKXXXXXX 6位编号)</param>
		/// <param name="strUserID">操作员编号,用来验证是否被操作员自己锁定</param>
		/// <param name="strKeyName">要锁的数据的该账户表(2005_Account）唯一确认字段</param>
		/// <param name="strIPAddress">lblIp</param>
		/// <returns></returns>
		public string [] InsertSdpLockNewBLL(string strKeyValue, string strTableName,string strUserID,string  strKeyName,
			string strIPAddress)
		{
			string[] strLockResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The lock-insert result array is returned untouched for the caller to check.
				strLockResult = oCashier2006DA .InsertSdpLockNewDA(strKeyValue,strTableName,strUserID,strKeyName
					, strIPAddress );
			}
			return strLockResult;
		}
		/// <summary>
		///数据锁定(sdplock)（单个账户备注和单个还账锁定）[未锁]
		/// </summary>
		/// <param name="strKeyValue"></param>
		/// <param name="strTableName">要锁的数据的账户所在的表名（账户号取交易信息表(2005_TransBase)）</param>
		/// <param name="strUserID">操作员</param>
		/// <param name="strKeyName">（要锁的数据与2005_TransBase中的关键字段名）</param>
		/// <param name="strIPAddress">操作者IP地址</param>
		public void InsertSdpLockBLL(string strKeyValue, string strTableName,string strUserID,string  strKeyName ,
			string strIPAddress )
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same five arguments as InsertSdpLockNewBLL, but returns no result.
				oCashier2006DA.InsertSdpLockDA(strKeyValue, strTableName ,strUserID ,strKeyName ,
				strIPAddress );
			}
		}
		/// <summary>
		/// 删除锁定状态的数据（单行）
		/// </summary>
		/// <param name="strKeyValue"></param>
		/// <param name="strTableName"></param>
		/// <param name="strKeyName"></param>
		public void DeleteSpdLockBLL(string strKeyValue, string strTableName,string  strKeyName )
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Removes a lock by key value, table and key name only. Unlike DeltetSdpLockNewBLL
				// it takes no user or IP.
				oCashier2006DA .DeleteSpdLockDA(strKeyValue, strTableName ,strKeyName );
			}
		}


		/// <summary>
		///查询账户是否存在于锁定表中,函数返回表名：数据被操作员usrID(操作员名称)锁定
		/// (例：返回2005_account 被操作员admin锁定)
		/// </summary>
		/// <param name="strKeyValue">账户值</param>
		/// <param name="strTableName">表名----》NETWORKLOCK%标记2005_account</param>
		/// <param name="strKeyName">账户表(2005_Account）的KeyName='account'</param>
		/// <returns></returns>
		public string IfExistSdpLockBLL(string strKeyValue, string  strTableName,string strKeyName )
		{
			string strRecode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns a string rather than a flag, so the caller tests its content.
				strRecode = oCashier2006DA .IfExistSdpLockDA(strKeyValue,strTableName,strKeyName);
			}
			return strRecode;
		}


		/// <summary>
		/// 查询账户是否存在于本机的锁定表中
		/// </summary>
		/// <param name="strKeyValue"></param>
		/// <param name="strTableName"></param>
		/// <param name="strKeyName"></param>
		/// <param name="strIPAddress"></param>
		/// <returns></returns>
		public string IfExistSdpLockLocalhostBLL(string strKeyValue, string strTableName,string  strKeyName,string strIPAddress )
		{
			string strRecode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same lookup as IfExistSdpLockBLL, with the IP address added as a fourth key.
				strRecode = oCashier2006DA .IfExistSdpLockLocalhostDA(strKeyValue, strTableName ,strKeyName ,
				strIPAddress);
			}
			return strRecode;
		}

        //**********************************锁存储过程End********************************************************//




		/// <summary>
		/// 查询("未加房费"或者"全部交易")的交易代码,description要与配置表中的数据同步
		/// </summary>
		/// <param name='strInfor'>未加房费 全部交易</param>
		/// <returns></returns>
        public string[] GetTrnCfgCodeBySystemInforBLL(string strInfor)
		{
			string[] strCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Takes one text value and returns the data layer's string array.
				strCode = oCashier2006DA .GetTrnCfgCodeBySystemInforDA (strInfor );
			}
			return strCode ;
		}
		/// <summary>
		/// 查询转账账户的宾客姓名
		/// </summary>
		/// <param name='strAcct'></param>
		/// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name='strRegister'>登记号</param>
		/// <returns></returns>
		public string GetTxTransGstNameByAcctBLL(string strAcct,string strAcctType,string strRegister)
		{
			string strName;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same account and type keys as GetGstNameByAcctBLL, with the registration added.
				strName = oCashier2006DA .GetTxTransGstNameByAcctDA (strAcct,strAcctType,strRegister );
			}
			return strName ;
		}

		/// <summary>
		/// 查询预付金卡号是否存在与CardCheckDB中
		/// </summary>
		/// <param name="strCardNo">卡号</param>
		/// <returns></returns>
		public int IfExistInBadNoFormBLL(string strCardNo)
		{
			int nRow;
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{nRow = oCashier2006DA .IfExistInBadNoFormDA (strCardNo );	}
			return nRow;
		}
		/// <summary>
		/// 说明输入框查询
		/// </summary>
		/// <param name='strCode'>交易代码</param>
		/// <param name='strRunType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <returns></returns>
		public string[] GetTrnCfgDescpByCodeBLL(string strCode,string strRunType)
		{
			// The three empty strings are only a starting value; the data layer's array replaces
			// them.
			string[] strRecode = new string[3]{"","",""};
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				strRecode  =oCashier2006DA.GetTrnCfgDescpByCodeDA (strCode,strRunType );
			}
			return strRecode;
		}

		/// <summary>
		/// 查询交易表中有无此交易账户(简单挂账)【账户操作,账户管理与账务调整】
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public int IfExistAccountInTransByRegisterBLL(string strRegister)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Registration is the only key; the integer comes back unread.
				nRow = oCashier2006DA .IfExistAccountInTransByRegisterDA (strRegister );
			}
			return nRow;
		}
        /// <summary>
        /// Returns the data layer's guest count for a group account, keyed by account alone.
        /// </summary>
        public int GetCurGuestNumberInGrpBLL(string strAcct)
        {
            int nCount;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                nCount = oCashier2006DA .GetCurGuestNumberInGrpDA(strAcct);
            }
            return nCount;
        }
		/// <summary>
		/// 查询挂账条目总数
		/// </summary>
		/// <param name="strRegister">登记号</param>
		/// <param name="strAcct">账户号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <returns></returns>
		public int GetTransItemNumberBLL(string strRegister, string strAcct,string strAcctType)
		{
			int nItemNumber;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Registration comes first here, before account and type.
				nItemNumber= oCashier2006DA .GetTransItemNumberDA (strRegister,strAcct,strAcctType );
			}
			return nItemNumber;
		}
        /// <summary>
        /// 查询账户在账单分类下(通过登记号 账户号 账户类型 账单分类号)的总数
        /// </summary>
        /// <param name='strRegister'>登记号</param>
        /// <param name='strAcct'>账户</param>
        /// <param name='strAcctType'>账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
        /// <param name='strFolio'>账单分类号</param>
        /// <returns></returns>
        public int GetTransItemNumberByFolioBLL(string strRegister, string strAcct, string strAcctType, string strFolio)
        {
            int nItemNumber;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Same as GetTransItemNumberBLL, with a folio code as the fourth key.
                nItemNumber = oCashier2006DA .GetTransItemNumberByFolioDA (strRegister,strAcct,strAcctType,strFolio);
            }
            return nItemNumber;
        }
		/// <summary>
		/// 查询总台数据信息库里面有无此房间的编码内容
		/// </summary>
		/// <param name="strRoom"></param>
		/// <returns></returns>
		public int IfExistOtherOneInRoomBLL(string strRoom)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Room number is the only key; the integer result is returned as is.
				nRow = oCashier2006DA .IfExistOtherOneInRoomDA (strRoom );
			}
			return nRow;
		}
        /// <summary>
        /// 查询团队列表信息[使用，分页统一]
        /// </summary>
        /// <param name='strStatus'>状态</param>
        /// <param name='strGrpName'>团队名称</param>
        /// <param name='strArrDate1'>时间起始</param>
        /// <param name='strArrDate2'>时间结束</param>
        /// <param name='strDptDate1'>离店时间起始</param>
        /// <param name='strDptDate2'>离店时间结束</param>
        /// <param name='strCompanyName'>单位名称</param>
        /// <param name='strPageNum'>分页当前页搜索</param>
        /// <param name='strPageRows'>分页行数</param>
        /// <param name='strCronum'>总行数</param>
        /// <param name='strGstAcct'>在账户号上查询团队</param>
        /// <returns></returns>
        public System.Data.DataTable[] GetGrpProfileListBLL(string strStatus, string strGrpName, string strArrDate1, string strArrDate2,
        string strDptDate1, string strDptDate2, string strCompanyName, string strPageNum, string strPageRows, string strCronum, string strGstAcct)
        {
            DataTable dtTemp,dtTotal;
            DataSet ds;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // strCronum travels with the page number and page size, all as strings. The data
                // layer does any parsing.
                ds = oCashier2006DA.GetGrpProfileListDA(strStatus, strGrpName, strArrDate1, strArrDate2, strDptDate1, strDptDate2, strCompanyName,
                    strPageNum, strPageRows, strCronum, strGstAcct);
                // Tables 0 and 1 are bound to dtTotal and the page rows; reading Tables[1] needs
                // the set to hold at least two tables.
                dtTotal = ds.Tables[0];
                dtTemp = ds.Tables[1];
            }
            // The array keeps data-set order, [0] total then [1] rows, and callers read it by
            // position.
            DataTable[] dt = new DataTable[2] { dtTotal, dtTemp };
            return dt;
        }
        /// <summary>
        /// 查询散客列表信息[使用，分页统一]
        /// </summary>
        /// <param name='strStatus'>状态</param>
        /// <param name='strGstName'>宾客姓名</param>
        /// <param name='strRoom'>房间号</param>
        /// <param name='strArrDate1'>时间起始</param>
        /// <param name='strArrDate2'>时间结束</param>
        /// <param name='strDptDate1'>离店时间起始</param>
        /// <param name='strDptDate2'>离店时间结束</param>
        /// <param name='strCompanyName'>单位名称</param>
        /// <param name='strPageNum'>分页当前页搜索</param>
        /// <param name='strPageRows'>分页行数</param>
        /// <param name='strCronum'>总行数</param>
        /// <param name='strGstAcct'>在账户号上查询团队</param>
        /// <returns></returns>
        public DataTable[] GetGstProfileListBLL(string strStatus, string strGstName, string strRoom, string strArrDate1, string strArrDate2,
        string strDptDate1, string strDptDate2, string strCompanyName, string strPageNum, string strPageRows, string strCronum, string strGstAcct)
        {
            DataTable dtTemp, dtTotal;
            DataSet ds;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Twelve arguments: guest name and room take the place of the group name in
                // GetGrpProfileListBLL. Paging and the two-table result are the same.
                ds = oCashier2006DA.GetGstProfileListDA(strStatus, strGstName,strRoom, strArrDate1, strArrDate2, strDptDate1, strDptDate2, strCompanyName,
                    strPageNum, strPageRows, strCronum, strGstAcct);
                dtTotal = ds.Tables[0];
                dtTemp = ds.Tables[1];
            }
            DataTable[] dt = new DataTable[2] { dtTotal, dtTemp };
            return dt;
        }

        /// <summary>
        /// (主宾)主宾列表：主宾 副宾 按照房间号 [使用][在按照房间号查询时，可以检验团队的主宾房间号] 
        /// </summary>
        /// <param name="strRoom">房间号</param>
        /// <param name="strRegister">登记号</param>
        /// <returns></returns>
        public System.Data.DataTable GetUnitGstListBLL(string strRoom, string strRegister)
        {
            DataTable dtTemp;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Room and registration are forwarded; first table only.
                dtTemp = oCashier2006DA .GetUnitGstListDA(strRoom,strRegister ).Tables[0];
            }
            return dtTemp ;
        }
        /// <summary>
        /// 在单房间内查询(单间查询异常)
        /// </summary>
        /// <param name="strRoom"></param>
        /// <param name="strRegister"></param>
        /// <returns></returns>
        public DataTable GetUnitGstListInRoomBLL(string strRoom, string strRegister)
        {
            DataTable dtTemp;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Calls the same GetUnitGstListDA with the same arguments as GetUnitGstListBLL, so
                // both methods return the same rows for the same room and registration.
                dtTemp = oCashier2006DA.GetUnitGstListDA(strRoom, strRegister).Tables[0];
            }
            return dtTemp;
        }
        /// <summary>
        /// //[获取共享房间的人数] 客人数 出租房的数量 [使用][检验当前房间内的在住和预约客人查看除最后一位入住的外其他人有无有:团队或非团队]
        /// </summary>
        /// <param name="strRoom"></param>
        /// <param name="strRegister"></param>
        /// <returns></returns>
        public int GetUnitGstNumberBLL(string strRoom, string strRegister)
        {
            int nAllNum;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Returns the data layer's integer for the room and registration.
                nAllNum = oCashier2006DA.GetUnitGstNumberDA(strRoom, strRegister);
            }
            return nAllNum;
            
        }
        /// <summary>
        /// 共享房间的比例的标记
        /// </summary>
        /// <param name="strRoom"></param>
        /// <returns></returns>
        public string GetUnitGstSharBLL(string strRoom)
        {
            string strShare;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Returns the share-marker string that ModifyUnitRoomPriceBLL takes as strShare.
                strShare = oCashier2006DA.GetUnitGstSharDA(strRoom);
            }
            return strShare;
            
        }
        /// <summary>
        /// //双人房【经ShareCountRoom函数检验】共享房间的价格分配独立处理函数[共享的要完美修改从该函数开始]【试运行中检验】
        /// </summary>
        /// <param name="strUserID"></param>
        /// <param name="strModule"></param>
        /// <param name="strClerk"></param>
        /// <param name="strShare">共享房间的比例的标记</param>
        /// <returns></returns>
        public string ModifyUnitRoomPriceBLL(string strUserID, string strModule, string strClerk, string strShare)
        {
            string strRecode;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Takes no room or registration. strShare is the only data besides user, module
                // and clerk.
                strRecode = oCashier2006DA .ModifyUnitRoomPriceDA(strUserID,strModule,strClerk,strShare);
            }
            return strRecode;
        }
        /// <summary>
        /// 查询同团队客户
        /// </summary>
        /// <param name="m_strRoom"></param>
        /// <param name="m_strGstName"></param>
        /// <param name="m_strGrpName"></param>
        /// <param name="m_strArrDate1"></param>
        /// <param name="m_strArrDate2"></param>
        /// <param name="m_strDptDate1"></param>
        /// <param name="m_strDptDate2"></param>
        /// <param name="m_strStatus"></param>
        /// <param name="m_strAcct"></param>
        /// <param name="m_strRegister"></param>
        /// <param name="m_strAcctType"></param>
        /// <param name="m_strWhereSql"></param>
        /// <returns></returns>
        public System.Data.DataTable GetBatchGstListBLL(string m_strRoom, string m_strGstName, string m_strGrpName, string
            m_strArrDate1, string m_strArrDate2, string m_strDptDate1, string m_strDptDate2, string m_strStatus, string m_strAcct,
            string m_strRegister, string m_strAcctType, string m_strWhereSql)
        {
            DataTable dtTemp;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Twelve filters are forwarded in order. Unlike GetGstListTB there is no
                // company-name filter, and the result is the first table.
                dtTemp = oCashier2006DA .GetBatchGstListDA(m_strRoom, m_strGstName, m_strGrpName, m_strArrDate1,
                m_strArrDate2, m_strDptDate1, m_strDptDate2, m_strStatus, m_strAcct, m_strRegister, m_strAcctType, 
                m_strWhereSql ).Tables[0];
            }
            return dtTemp ;
        }

        /// <summary>
        /// 数据模板设置界面“往前7行”数据的代码数据的查询结果集
        /// </summary>
        /// <param name="strCode">代码分组表（2005_PringCtrl配置表）</param>
        /// <returns></returns>
        public System.Data.DataTable GetPostTemplateDetailFolioListByCodeBLL(string strCode)
        {
            DataTable dtTemp;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // One code selects the rows; first table only.
                dtTemp = oCashier2006DA .GetPostTemplateDetailFolioListByCodeDA(strCode) .Tables[0] ;
            }
            return dtTemp ;
        }
        /// <summary>
        /// 根据账单分类查询所选账户的所有分组的交易所组JS数组("ABC,DEFG,"HIJKLMN")的代付账户下的所有账户代码
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public string GetPostCtrlArrayForTempleteBLL(string strCode)
        {
            string strFolioList;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Returns one packed string built by the data layer. Nothing here splits it.
                strFolioList = oCashier2006DA .GetPostCtrlArrayForTempleteDA(strCode);
            }
            return strFolioList;
        }
        /// <summary>
        /// 团结账中取消单一房间退房标记
        /// </summary>
        /// <param name="strRegister"></param>
        /// <param name="strRoom"></param>
        /// <param name="strClerk"></param>
        /// <param name="strModule"></param>
        /// <returns></returns>
        public int CancelCheckOutRoomBLL(string strRegister, string strRoom,string strClerk,string strModule)
        {
            int nRow;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Registration, room, clerk and module are forwarded; the integer is returned.
                nRow =oCashier2006DA.CancelCheckOutRoomDA(strRegister,strRoom,strClerk,strModule);
            }
            return nRow;
        }

        /// <summary>
        /// 强行解锁一个个人或团队的非姓名账户
        /// </summary>
        /// <param name="strRegister">个人账户要有登记号 团队账户要有房间号Room</param>
        /// <param name="strRoom">房间号</param>
        /// <param name="strClerk">操作员</param>
        /// <param name="strModule">操作模块</param>
        public int CancelCheckOutRoomForceBLL(string strRegister, string strRoom,string strClerk,string strModule)
        {
            int nRow;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Same four arguments as CancelCheckOutRoomBLL, routed to a different data-layer
                // call.
                nRow =oCashier2006DA .CancelCheckOutRoomForceDA (strRegister ,strRoom ,strClerk ,strModule );
            }
            return nRow;
        }
        /// <summary>
        /// 动态菜单==>tb的列名与搜索查询方式结合的下拉菜单项
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetTitleFastSearchMenuBLL()
        {
            DataTable dtTemp;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Takes no argument; returns the first table of menu rows.
                dtTemp = oCashier2006DA .GetTitleFastSearchMenuDA() .Tables[0];
            }
            return dtTemp ;
        }

        /// <summary>
        /// 根据登记号查询预约房间的房型
        /// </summary>
        /// <param name="strRoom">房号</param>
        /// <param name="strRegister">登记号</param>
        /// <returns></returns>
        public string GetRoomTypeForReservationByRegisterBLL(string strRoom, string strRegister)
        {
            string strRoomType;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Room then registration; returns one string.
                strRoomType = oCashier2006DA .GetRoomTypeForReservationByRegisterDA(strRoom,strRegister);
            }
            return strRoomType;
        }

        /// <summary>
        /// 预约信息packages取单行
        /// </summary>
        /// <param name="strRegister">登记号</param>
        /// <returns></returns>
        public string GetGstPackagesFromReservationBLL(string strRegister)
        {
            string strPackages;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Returns the packages string. ModifyGstPackagesBLL writes such a string back for
                // a registration.
                strPackages =oCashier2006DA .GetGstPackagesFromReservationDA (strRegister );

            }
            return strPackages;
        }

        /// <summary>
        /// 查询传递过来的账户类型下的更改账户代码权限列表(TransferTo所有账户list；AccountModify数据库所有的授权名单)
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public System.Data.DataTable GetAuthorListBLL(string strType)
        {
            DataTable dtTemp;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // One type string selects the list; first table only.
                dtTemp = oCashier2006DA.GetAuthorListDA(strType) .Tables[0];
            }
            return dtTemp ;
        }
        /// <summary>
        /// //退账(入账 结账调整 手动调整，需先打印发票用户才能使用)Shop.FSSelf[AccountFolioState]
        /// </summary>
        /// <param name="strAcct"></param>
        /// <param name="strRegister"></param>
        /// <param name="strAcctType"></param>
        /// <param name="strRoom"></param>
        /// <param name="strModule"></param>
        /// <param name="strClerk"></param>
        /// <returns></returns>
        public int AccountCloseBLL(string strAcct, string strRegister, string strAcctType, string strRoom,string strModule, string strClerk)
        {
            int nRow;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Account, registration, type, room, module and clerk, in that order; the integer
                // result is returned.
                nRow = oCashier2006DA .AccountCloseDA(strAcct, strRegister, strAcctType, strRoom, strModule, strClerk);
            }
            return nRow;
        }
        
        /// <summary>
        /// //账户状态为关闭的转为正常状态[select 后三位数的状态为2的重置为1]；[在document有所需要的模块信息并且判断状态是否为关闭转正]
        /// </summary>
        /// <param name="strAcct"></param>
        /// <param name="strRegister"></param>
        /// <param name="strAcctType"></param>
        /// <param name="strRoom"></param>
        /// <param name="strModule"></param>
        /// <param name="strClerk"></param>
        /// <returns></returns>
        public int AccountFreeBLL(string strAcct, string strRegister, string strAcctType, string strRoom ,string strModule, string strClerk)
        {
            int nRow;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Same six arguments and order as AccountCloseBLL, routed to AccountFreeDA.
                nRow =oCashier2006DA.AccountFreeDA(strAcct, strRegister, strAcctType, strRoom, strModule, strClerk);
            }
            return nRow;
        }
        /// <summary>
        /// 向查房中心发送查房消息高风请求(循环通过房间号发送数据)（在结账界面检验是否是前台发送过来的提醒信息）
        /// </summary>
        /// <param name='strUserID'>操作员在TableUser表中的用户编号</param>
        /// <param name='strModule'>模块号【功能号】</param>
        /// <param name='strClerk'>操作员编号</param>
        /// <param name='strOperation'>退房 或空缺码</param>
        /// <param name='strRoomArray'>房间号</param>
        /// <param name='strSerial'>序列号的？</param>
        /// <param name='strDealName'>处理人</param>
        public void SendCheckRoomMsgBLL(string strUserID, string strModule, string strClerk, string strOperation,
            string strRoomArray, string strSerial, string strDealName)
        {
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // The room list is one string. Any iteration over rooms is done by the data layer,
                // not here.
                oCashier2006DA .SendCheckRoomMsgDA(strUserID,strModule,strClerk,strOperation, strRoomArray, strSerial, strDealName);
            }
        }
        /// <summary>
        /// 查询Webservice连接地址
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public string GetCodeValueFromSystemInforBLL(string strCode)
        {
            string strWebCon;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Also used inside this class: every card web-service call gets its Url from here
                // with the code WelsaLioCardWebServiceLocal. Each such call therefore costs one
                // extra data-layer round trip, and a changed value applies to the next call.
                strWebCon = oCashier2006DA .GetCodeValueFromSystemInforDA (strCode);
            }
            return strWebCon;
        }
        /// <summary>
        /// 查询系统时间(退房列表中使用 函数逻辑化作参考，本职在存储过程中使用)
        /// </summary>
        /// <returns></returns>
        public string[] GetLongShortFeeBLL()
        {
            string[] strLongShortFee;
            using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
            {
                // Takes no argument and returns the data layer's string array.
                strLongShortFee = oCashier2006DA .GetLongShortFeeDA();
            }
            return strLongShortFee;
        }

		/// <summary>
		/// Writes one temporary print row built from ten strings, strIsAR last, and returns
		/// nothing.
		/// </summary>
		public void InsertPrnPostTempTableBLL(string strTransCode, string strAmount, string strRefer, string strComment, string strClerk,
			string strUserID, string strAcct, string strAcctType, string strRegister, string strIsAR)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				oCashier2006DA .InsertPrnPostTempTableDA(strTransCode, strAmount, strRefer, strComment, strClerk,
					strUserID,strAcct,strAcctType,strRegister,strIsAR);
			}
		}

		/// <summary>
		/// 遍历交易代码查询中是否有房费类交易代码
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public string GetRoomFeeTransCodeForGstBLL(string strRegister)
		{
			string strTransCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{ strTransCode = oCashier2006DA .GetRoomFeeTransCodeForGstDA(strRegister );}
			return strTransCode;
		}

		/// <summary>
		/// 检验该客人是否算房费的过了，然后判断是否追加房费
		/// </summary>
		/// <param name="strRegister"></param>
		/// <param name="strRealRmFee"></param>
		/// <param name="strRoomFee"></param>
		/// <param name="strAddType"></param>
		/// <returns></returns>
		public string GetRoomFeeForGstBLL(string strRegister,string strRealRmFee,string strRoomFee, string strAddType)
		{
			string strAdd;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Real and listed room fee and the add type are forwarded as strings; the decision
				// string comes back.
				strAdd = oCashier2006DA .GetRoomFeeForGstDA(strRegister ,strRealRmFee,strRoomFee,strAddType);
			}
			return strAdd ;
		}
		/// <summary>
		/// 查询后更改客人退房日期,将日期改成当前日期
		/// </summary>
		/// <param name="strRegister"></param>
		public void ModifyGstDptDateBLL(string strAcct,string strAcctType,string strRegister)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Paired with ModifyGstDptDateRestoreBLL, which takes the same three keys plus the
				// departure date to write back.
				oCashier2006DA .ModifyGstDptDateDA (strAcct ,strAcctType ,strRegister );
			}
		}
        /// <summary>
        /// [ModifyGstDptDate]函数的附属 结帐界面弹出框消息提示查询是否结帐时，单行结帐后要将ChcekOut改为Date的标志加回来
        /// </summary>
        /// <param name="strAcct"></param>
        /// <param name="strAcctType"></param>
        /// <param name="strRegister"></param>
        /// <param name="strDptDate"></param>
		public void ModifyGstDptDateRestoreBLL(string strAcct,string strAcctType,string strRegister,string strDptDate)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Writes strDptDate as given; no date parsing happens here.
				oCashier2006DA.ModifyGstDptDateRestoreDA(strAcct,strAcctType,strRegister,strDptDate);
			}
		}
		
        /// <summary>
        /// 结账时候取消，跟改了房间的packages
        /// </summary>
        /// <param name="strPackages"></param>
        /// <param name="strRegister"></param>
		public void ModifyGstPackagesBLL(string strPackages,string strRegister)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Packages string first, registration second; nothing is returned.
				oCashier2006DA .ModifyGstPackagesDA( strPackages, strRegister );
			}
		}

		/// <summary>
		/// 取得交易对应的外币金额
		/// </summary>
		/// <param name="strTransCode"></param>
		/// <param name="strAmount"></param>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public string[] GetAmountByForeignBLL(string strTransCode,string strAmount,string strRegister)
		{
			// The three empty strings are replaced by the data layer's array.
			string[] result = new string[3]{"","",""};
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA() ) 
			{
				result = oCashier2006DA.GetAmountByForeignDA(strTransCode,strAmount,strRegister);
			}
			return result;
		}
		/// <summary>
		/// 取得交易对应的外币转换成人民币的值
		/// </summary>
		/// <param name="strTransCode"></param>
		/// <param name="strAmount"></param>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public string[] GetAmountForeignByRmbBLL(string strTransCode,string strAmount,string strRegister)
		{
			string[] result = new string[3]{"","",""};
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA() ) 
			{
				// Same three inputs as GetAmountByForeignBLL, routed to GetAmountForeignByRmbDA.
				result = oCashier2006DA.GetAmountForeignByRmbDA(strTransCode,strAmount,strRegister);
			}
			return result;
		}

		/// <summary>
		/// 发送检查房间消息
		/// </summary>
		/// <param name="strRoom">房号</param>
		/// <param name="strClerk">操作员</param>
		/// <param name="strSysTime">系统时间</param>
		/// <param name="strType">消息类型</param>
		/// <returns></returns>
		public int SendMessage_CheckRoomBLL(string strRoom,string strClerk,string strSysTime,string strType)
		{
			// Builds, saves and then sends one message. No Cashier2006DA is used, only the two
			// message classes.
			savenews_send msg = new savenews_send();
			// Both connection strings are read from appSettings by key. A missing key gives null,
			// which is assigned as is.
			msg.web_con = ConfigurationSettings.AppSettings.Get("DB_ConnQt");
			msg.xxpt_con = ConfigurationSettings.AppSettings.Get("DB_ConnXXPT");
			// An in-memory table used only to shape one DataRow for JCXX_MsgSave; it is never
			// returned.
			DataTable msg_info = new DataTable();
			//消息内容
			msg_info.Columns.Add(new DataColumn("code", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("sobj_code", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("sobj_type", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("sdatetime", System.Type.GetType("System.String")));
			//参数
			msg_info.Columns.Add(new DataColumn("room", System.Type.GetType("System.String")));
			//行
			DataRow r = msg_info.NewRow();
			// Values are written by index, so code, sobj_code, sobj_type, sdatetime and room must
			// stay in the order their columns were added. The message code comes from strType and
			// sobj_code from the clerk.
			r[0] = strType;
			r[1] = strClerk;
			// A fixed value, written the same way in SendMessage_TotalCommBLL.
			r[2] = "000";
			r[3] = strSysTime;
			//参数
			r[4] = strRoom;
			// The row must be added before Rows[0] is read by the save call below.
			msg_info.Rows.Add(r);
			//保存消息并发送
			long ret = msg.JCXX_MsgSave(msg_info.Rows[0]);
			// If the save id is not positive, sending is skipped and this value of 1 is returned.
			int result = 1;
			// Only a positive id from JCXX_MsgSave leads to a send. That id goes to
			// send_news.send, and its integer becomes the result.
			if (ret >0)
			{
				send_news sendmsg = new send_news();
				// The sender gets the same two connection strings as the saver.
				sendmsg.web_con = ConfigurationSettings.AppSettings.Get("DB_ConnQt");
				sendmsg.xxpt_con = ConfigurationSettings.AppSettings.Get("DB_ConnXXPT");
				result = sendmsg.send(ret);
			}
			return result;
		}
		/// <summary>
		/// 发送追加余额的消息
		/// </summary>
		/// <param name="strRoom"></param>
		/// <param name="strClerk"></param>
		/// <param name="strSysTime"></param>
		/// <returns></returns>
		public int SendMessage_TotalCommBLL(string strRoom,string strAcct,string strAcctType,string strBalance,string strClerk,string strSysTime)
		{
			// Same save-then-send sequence as SendMessage_CheckRoomBLL, with three extra parameter
			// columns for account, account type and balance.
			savenews_send msg = new savenews_send();
			msg.web_con = ConfigurationSettings.AppSettings.Get("DB_ConnQt");
			msg.xxpt_con = ConfigurationSettings.AppSettings.Get("DB_ConnXXPT");
			DataTable msg_info = new DataTable();
			//消息内容
			msg_info.Columns.Add(new DataColumn("code", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("sobj_code", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("sobj_type", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("sdatetime", System.Type.GetType("System.String")));
			//参数
			msg_info.Columns.Add(new DataColumn("room", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("acct_name", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("acct_type", System.Type.GetType("System.String")));
			msg_info.Columns.Add(new DataColumn("balance", System.Type.GetType("System.String")));
			//行
			DataRow r = msg_info.NewRow();
			// Unlike SendMessage_CheckRoomBLL, the message code here is fixed rather than taken
			// from a parameter.
			r[0] = "021";
			r[1] = strClerk;
			r[2] = "000";
			r[3] = strSysTime;
			//参数
			r[4] = strRoom;
			r[5] = strAcct;
			r[6] = strAcctType;
			// Eight values are written by index: r[4] to r[7] must line up with room, acct_name,
			// acct_type and balance. strAcct goes into the column named acct_name.
			r[7] = strBalance;
			msg_info.Rows.Add(r);
			//保存消息并发送
			long ret = msg.JCXX_MsgSave(msg_info.Rows[0]);
			int result = 1;
			// A save id of zero or less means no send, and the result stays 1.
			if (ret >0)
			{
				send_news sendmsg = new send_news();
				sendmsg.web_con = ConfigurationSettings.AppSettings.Get("DB_ConnQt");
				sendmsg.xxpt_con = ConfigurationSettings.AppSettings.Get("DB_ConnXXPT");
				result = sendmsg.send(ret);
			}
			return result;
		}

		/// <summary>
		/// Webservice连接地址
		/// </summary>
		/// <param name="strCode">销售积分账户</param>
		/// <returns></returns>
		public string GetValueFromSystemInforBLL(string strCode)
		{
			string strWebCon;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// A different data-layer query from GetCodeValueFromSystemInforBLL, although both
				// take one code string.
				strWebCon = oCashier2006DA .GetValueFromSystemInforDA (strCode );
			}
			return strWebCon;
		}

		/// <summary>
		/// 判断账户是否为机密账户
		/// </summary>
		/// <param name="strAcct"></param>
		/// <returns></returns>
		public string GetIfSecretAcctBLL(string strAcct)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns the data layer's string for one account; it is not converted to a
				// boolean.
				strResult = oCashier2006DA.GetIfSecretAcctDA(strAcct);
			}
			return strResult;
		}

		/// <summary>
		/// Takes packed lists of accounts and registrations (strAcctList, strRegisterList) but
		/// otherwise carries the same folio fields as InsertOrUpdateFolioBLL, without
		/// nInsertOrUpdate. Returns a string.
		/// </summary>
		public string GrpQianDanSaveFolioBLL(string strAcctList, string strAcctType, string strCode,string strDescp,
			string strTxToRegister, string strTxToGrpAcct, string strTxToCompanyAcct, string strTxToArAcct, string strTxToMemCardNo, 
			string strTxToFolio, string strTxType,	string strTotalComm,string strClerk, string strModule,
			string strRegisterList)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA .GrpQianDanSaveFolioDA (strAcctList, strAcctType, strCode,strDescp,
				strTxToRegister, strTxToGrpAcct, strTxToCompanyAcct, strTxToArAcct, strTxToMemCardNo, 
				strTxToFolio, strTxType,strTotalComm,strClerk, strModule ,strRegisterList);
			}
			return strResult;
		}

//********add 2007年12月28日 团体界面 新的格式******挂账==========************//
		public string GrpQianDanSaveFolioNewBLL(string strAcctList, string strAcctType, string strCode,string strDescp,
			string strTxToRegister, string strTxToGrpAcct, string strTxToCompanyAcct, string strTxToArAcct, string strTxToMemCardNo, 
			string strTxToFolio, string strTxType,	string strTotalComm,string strClerk, string strModule,
			string strRegisterList, string strGrpAcct)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same arguments as GrpQianDanSaveFolioBLL, with strGrpAcct added at the end.
				strResult = oCashier2006DA .GrpQianDanSaveFolioNewDA(strAcctList, strAcctType, strCode,strDescp,
					strTxToRegister, strTxToGrpAcct, strTxToCompanyAcct, strTxToArAcct, strTxToMemCardNo, 
					strTxToFolio, strTxType,strTotalComm,strClerk, strModule ,strRegisterList, strGrpAcct);
			}
			return strResult;
		}

		/// <summary>
		/// List-based counterpart of SavePostCtrlForQiandanBLL. Its order puts the account and
		/// registration lists first, then type, and it returns a string instead of an integer.
		/// </summary>
		public string GrpQianDanSavePostCtrlBLL(string strAcctList, string strRegisterList,string strAcctType,string strPostCtrl,
			string strClerk,string strModule)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.GrpQianDanSavePostCtrlDA(strAcctList,strRegisterList ,strAcctType ,strPostCtrl,
					strClerk,strModule);
			}
			return strResult;
		}

		/// <summary>
		/// 查询团队主帐号内的宾客信息
		/// </summary>
		/// <param name="strGrpAcct"></param>
		/// <returns></returns>
		public System.Data.DataTable GetGstListByGrpAcctBLL(string strGrpAcct)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Group account is the only key; first table only.
				dtTemp = oCashier2006DA.GetGstListByGrpAcctDA(strGrpAcct) .Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 团队主帐结帐[当团队主帐中有未结账的账单分类时提示]
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public string GrpAcctCloseAccountBLL(string strAcct, string strClerk)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA ())
			{
				// Takes only the group account and clerk; the data layer's string is returned
				// unchanged.
				strResult = oCashier2006DA .GrpAcctCloseAccountDA (strAcct ,strClerk );
			}
			return strResult ;
		}

		/// <summary>
		/// 人信息小状态,团队账户号
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetPostCtrlTemplateNewBLL(string strType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA  = new Cashier2006DA ())
			{
				// One type string selects the template rows.
				dtTemp = oCashier2006DA .GetPostCtrlTemplateNewDA(strType) .Tables[0];
			}
			return dtTemp ;
		}

		/// <summary>
		/// 查询账户是否属于团队
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public string  GetGstIsInGrpBLL(string strRegister)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA  = new Cashier2006DA ())
			{
				// Returns a string for one registration.
				strResult = oCashier2006DA .GetGstIsInGrpDA (strRegister );
			}
			return strResult ;
		}

		/// <summary>
		/// 根据代付账户查询所选账户的所有分组的交易所组JS数组("ABC,DEFG,"HIJKLMN")的代付账户下的所有账户代码
		/// </summary>
		/// <param name="strCode"></param>
		/// <returns></returns>
		public System.Data.DataTable GetPostTemplateDetailFolioListByCodeNewBLL(string strCode, string strType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA ())
			{
				// Takes the code and a type string, in that order.
				dtTemp = oCashier2006DA .GetPostTemplateDetailFolioListByCodeNewDA(strCode, strType) .Tables[0];
			}
			return dtTemp ;
		}


		/// <summary>
		/// FolioItemListPrint
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strRegister"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strTplCode"></param>
		/// <param name="strTplType"></param>
		/// <returns></returns>
		public System.Data.DataTable GetFolioCodeByTempletAndAcctBLL(string strAcct, string strAcctType ,
			string strRegister, string strTplCode, string strTplType )
		{
			DataTable dtTemp;
			using (Cashier2006DA  oCashier2006DA= new Cashier2006DA ())
			{
				// Account, type, registration, template code and template type are forwarded in
				// that order.
				dtTemp = oCashier2006DA .GetFolioCodeByTempletAndAcctDA(strAcct, strAcctType ,
					strRegister, strTplCode, strTplType ) .Tables[0] ;
			}
			return dtTemp ;
		}


		/// <summary>
		/// Two-argument version of GetPostCtrlArrayForTempleteBLL; adds a type after the code and
		/// returns a packed string.
		/// </summary>
		public string GetPostCtrlArrayForTempleteNewBLL(string strCode, string strType)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA .GetPostCtrlArrayForTempleteNewDA (strCode, strType );
			}
			return strResult;
		}

		/// <summary>
		/// 查询gstaccount--》PayMethod
		/// </summary>
		/// <param name="strGrpAcct"></param>
		/// <returns></returns>
		public string GetGstPayMethodOnGrpByGrpAcctBLL(string strGrpAcct)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Group account is the only key; returns one string.
				strResult = oCashier2006DA .GetGstPayMethodOnGrpByGrpAcctDA (strGrpAcct );
			}
			return strResult;
		}

		/// <summary>
		/// 查询团队按照顺序算的第一位宾客的宾客号
		/// </summary>
		/// <param name="strGrpAcct"></param>
		/// <returns></returns>
		public string[] GetTopGstFromGrpByGrpAcctBLL(string strGrpAcct)
		{
			// The three-empty-string start is replaced by the data layer's array.
			string[] strCodes = new string [3]{"","",""};
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strCodes = oCashier2006DA .GetTopGstFromGrpByGrpAcctDA (strGrpAcct );
			}
			return strCodes;
		}

		/// <summary>
		/// 查询账户配置表说明字段（大小写）的账户代码
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public string GetParamByTransGstAcctBLL(string strAcct,string strAcctType, string strRegister)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Account, type and registration; returns one string.
				strResult = oCashier2006DA .GetParamByTransGstAcctDA (strAcct ,strAcctType ,strRegister );
			}
			return strResult;
		}

		/// <summary>
		/// Returns the first table of folio rows for an account and type.
		/// </summary>
		public System.Data.DataTable GetTransFolioListForAutoTransBLL(string strAcct,string strAcctType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				dtTemp = oCashier2006DA .GetTransFolioListForAutoTransDA (strAcct,strAcctType) .Tables[0] ;
			}
			return dtTemp ;
		}


		/// <summary>
		/// SetCancleForSpecialAcct
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public int SetCancleForSpecialAcctBLL(string strAcct,string strClerk)
		{
			int nRow;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA ())
			{
				// Account and clerk are forwarded; the integer result is returned.
				nRow = oCashier2006DA .SetCancleForSpecialAcctDA(strAcct,strClerk) ;
			}
			return nRow;
		}
		
		/// <summary>
		/// Takes amount before folio; GetAutoTransferTotalAmountBLL takes folio before amount. Each
		/// call keeps its own method's order.
		/// </summary>
		public string[] GetTransferTotalAmountBLL(string strAcct,string strRegister,string strAcctType,string strAmount,
			string strFolio,string strClerk)
		{
			string[] strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.GetTransferTotalAmountDA(strAcct,strRegister,strAcctType,strAmount,
				strFolio,strClerk);
			}
			return strResult;
		}


		/// <summary>
		/// Folio comes before amount here, unlike GetTransferTotalAmountBLL. The data layer
		/// receives the values in this signature's order.
		/// </summary>
		public string[] GetAutoTransferTotalAmountBLL(string strAcct,string strRegister,string strAcctType,string strFolio,
			string strAmount,string strClerk)
		{
			string[] strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.GetAutoTransferTotalAmountDA(strAcct,strRegister,strAcctType,strFolio,
					strAmount,strClerk);
			}
			return strResult;
		}

		/// <summary>
		/// Eighteen strings. The destination is a member card, given by card id and card number;
		/// the source is account, registration, type, room, folio and the selection lists.
		/// </summary>
		public string[] inCashierTransferToMemberBLL(string strAcct,string strRegister,string strAcctType,
			string strRoom,string strFolio,string strAutoTranfer,string strTransCode,string strTxToCardID,string strTxToMemCardNO,
			string strRemarks,string strType,string strSerialList,string strSelectDebit,string strSelectDeposit,
			string strSelectPayment,string strClerk ,string strUserID,string strModule)
		{
			string[] strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.inCashierTransferToMemberDA(strAcct,strRegister,strAcctType ,
					strRoom,strFolio,strAutoTranfer,strTransCode,strTxToCardID,strTxToMemCardNO,
					strRemarks,strType,strSerialList,strSelectDebit,strSelectDeposit,
					strSelectPayment,strClerk ,strUserID,strModule);
			}
			return strResult;
		}

		/// <summary>
		/// A receipt number and a member card number are passed together; the string result is
		/// returned unchanged.
		/// </summary>
		public string inCashierYKTToMemPointBLL(string strAcct,string strRegister,string strAcctType,string strRoom,
			string strReceiptNo,string strTxToMemCardNo,string strClerk,string strUserID,string strModule)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.inCashierYKTToMemPointDA(strAcct,strRegister,strAcctType,
					strRoom,strReceiptNo,strTxToMemCardNo,strClerk,strUserID,strModule);
			}
			return strResult;
		}

		public string GetMemberCardNoBLL(string strAcct ,string strAcctType)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Account and type; returns one string.
				strResult = oCashier2006DA.GetMemberCardNoDA(strAcct,strAcctType);
			}
			return strResult;
		}
		/// <summary>
		/// Unlike IfCorectPassWordBLL, this forwards the password unchanged, without hashing.
		/// </summary>
		public string GetMemberCardBalanceBLL(string strCardID, string strPassword)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA=  new Cashier2006DA())
			{
				strResult = oCashier2006DA.GetMemberCardBalanceDA(strCardID,strPassword);
			}
			return strResult;
		}

		/// <summary>
		/// 查询当前卡的姓名
		/// </summary>
		/// <param name="strCardID"></param>
		/// <param name="strPassword"></param>
		/// <returns></returns>
		public string[] GetMemberCardNameBLL(string strCardID, string strPassword)
		{
			string[] strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Card id and password are forwarded; the data layer's string array is returned.
				strResult = oCashier2006DA.GetMemberCardNameDA(strCardID,strPassword);
			}
			return strResult;
		}

		/// <summary>
		/// Same two inputs as GetMemberCardBalanceBLL; returns a string.
		/// </summary>
		public string GetMemberCardIfExistBLL(string strCardID, string strPassword)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.GetMemberCardIfExistDA(strCardID,strPassword);
			}
			return strResult;
		}

		/// <summary>
		/// Looks up by company instead of card id and returns an array.
		/// </summary>
		public string[] GetMemberCardIfExistByCompanyBLL(string strCompany, string strPassword)
		{
			string[] strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.GetMemberCardIfExistByCompanyDA(strCompany,strPassword);
			}
			return strResult;
		}

		//*************************前台管理***添加体系中的三个***********************************add 2008年6月25日
		/// <summary>
		/// 查询体系顺序单号（写清transmain体系的表名）
		/// </summary>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public System.Data.DataTable GetScribeOrCancleBLL(string strClerk)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Clerk code is the only key.
				dtTemp = oCashier2006DA.GetScribeOrCancleDA(strClerk) .Tables[0] ;
			}
			return dtTemp ;
		}
		/// <summary>
		/// 查询体系顺序单号（写清transmain体系的表名）
		/// </summary>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public System.Data.DataTable GetCancleReceiptBLL(string strClerk)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Clerk code is the only key; first table only.
				dtTemp = oCashier2006DA.GetCancleReceiptDA(strClerk) .Tables[0] ;
			}
			return dtTemp ;
		}

		/// <summary>
		/// 发票没有handrefer的列
		/// </summary>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public System.Data.DataTable GetTransReferIsNullBLL(string strClerk)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Clerk code is the only key.
				dtTemp = oCashier2006DA.GetTransReferIsNullDA(strClerk) .Tables[0] ;
			}
			return dtTemp ;
		}

		/// <summary>
		/// 查询退房后登记号表没有房租费的
		/// </summary>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public System.Data.DataTable GetCheckOutNoAddRoomFeeBLL(string strClerk)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Clerk code is the only key.
				dtTemp = oCashier2006DA.GetCheckOutNoAddRoomFeeDA(strClerk) .Tables[0] ;
			}
			return dtTemp ;
		}

		/// <summary>
		/// 向WEB端传递operation=get时发票数据
		/// </summary>
		/// <param name="strClerk"></param>
		/// <returns></returns>
		public System.Data.DataTable GetTxToArReceiptByManBLL(string strClerk)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Clerk code is the only key.
				dtTemp = oCashier2006DA.GetTxToArReceiptByManDA (strClerk) .Tables[0] ;
			}
			return dtTemp ;
		}

		/// <summary>
		/// 向表中lastname 的值 插入值
		/// </summary>
		/// <param name="strClerk"></param>
		/// <param name="strUserID"></param>
		/// <param name="strSerialList"></param>
		public void InserttmpSelPrintBLL(string strClerk,string strUserID,string strSerialList)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Inserts the serial list under a clerk and user id pair. ModifyTransClerkBLL,
				// DeletetmpSelPrintBLL and SelecttmpSelPrintBLL take the same pair.
				oCashier2006DA.InserttmpSelPrintDA(strClerk,strUserID,strSerialList) ;
			}
		}
		/// <summary>
		/// 通过lastname 的值 更改操作员工号
		/// </summary>
		/// <param name="strClerk"></param>
		/// <param name="strUserID"></param>
		/// <param name="strNewClerk"></param>
		/// <param name="strSerialList"></param>
		public void ModifyTransClerkBLL(string strClerk,string strUserID,string strNewClerk,string strSerialList)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA() ) 
			{
				// The new clerk code is a separate argument from the current clerk; both go
				// through with the user id and serial list.
				oCashier2006DA.ModifyTransClerkDA(strClerk,strUserID,strNewClerk,strSerialList);
			}
		}
		/// <summary>
		/// 通过条件删除lastname 的信息
		/// </summary>
		/// <param name="strClerk"></param>
		/// <param name="strUserID"></param>
		public void DeletetmpSelPrintBLL(string strClerk,string strUserID)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA()) 
			{
				// Deletes by clerk and user id and returns nothing.
				oCashier2006DA.DeletetmpSelPrintDA(strClerk,strUserID);
			}
		}
		/// <summary>
		/// 通过条件查询lastname 的信息
		/// </summary>
		/// <param name="strClerk"></param>
		/// <param name="strUserID"></param>
		/// <returns></returns>
		public string SelecttmpSelPrintBLL(string strClerk,string strUserID)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns one string for the clerk and user id pair.
				strResult = oCashier2006DA.SelecttmpSelPrintDA(strClerk,strUserID) ;
			}
			return strResult;
		}
		/// <summary>
		/// 查询单个收款员清帐日迚嶉【Report.aspx.cs页面】
		/// </summary>
		/// <param name="nProcedureType"></param>
		/// <param name="strTranCodeList"></param>
		/// <param name="strStartDate"></param>
		/// <param name="strEndDate"></param>
		/// <param name="strClerk"></param>
		/// <param name="strIsMemo">0：正常 1：只显示挂账</param>
		/// <returns></returns>
		public System.Data.DataTable GetClerkDetailBLL(int nProcedureType,string strTranCodeList,string strStartDate,string strEndDate,string strClerk, string strIsMemo)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// nProcedureType is the only integer and comes first; strIsMemo is forwarded as
				// text.
				dtTemp = oCashier2006DA.GetClerkDetailDA(nProcedureType,strTranCodeList,strStartDate,strEndDate,strClerk, strIsMemo ) .Tables[0] ;
			}
			return dtTemp ;
		}

		/// <summary>
		/// //查询冲单、呆账的理由信息
		/// </summary>
		/// <param name="strType">Write Off冲单；Bad Debt坏账</param>
		/// <returns></returns>
		public System.Data.DataTable GetCancelationReasonBLL(string strType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// One type string selects the reason list.
				dtTemp = oCashier2006DA.GetCancelationReasonDA(strType) .Tables[0];
			}
			return dtTemp ;
		}



		//***********************************特殊账户*****************************//
		/// <summary>
		/// 特殊账户[公司、旅行社账户]查询列表
		/// </summary>
		/// <param name="strTaNo"></param>
		/// <param name="strChnName"></param>
		/// <param name="strContact"></param>
		/// <param name="strOrgDate1"></param>
		/// <param name="strOrgDate2"></param>
		/// <param name="strStatus"></param>
		/// <param name="strAcct"></param>
		/// <param name="strPhone"></param>
		/// <param name="strClerk"></param>
		/// <param name="strTop"></param>
		/// <param name="strNoPost">0:可过账 1:不可过账</param>
		/// <returns></returns>
		public System.Data.DataTable[] GetSpecialListBLL(string strTaNo,string strChnName,string strContact,string strOrgDate1,string strOrgDate2,
		string strStatus,string strAcct,string strPhone,string strClerk,string strTop,string strNoPost, string strPageNumber, string strPageRows)
		{
			// Three tables in data-set order: 0 total, 1 account types, 2 rows. The returned array
			// keeps that order.
			DataTable dtTotal,dtAccttype,dtTemp;
			DataSet ds;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Thirteen string filters, page number and rows included. Reading Tables[2] needs
				// at least three tables in the set.
				ds = oCashier2006DA.GetSpecialListDA(strTaNo,strChnName,strContact,strOrgDate1,strOrgDate2,
				strStatus,strAcct,strPhone,strClerk,strTop,strNoPost,strPageNumber,strPageRows);
				dtTotal = ds.Tables[0];
				dtAccttype=ds.Tables[1];
				dtTemp =ds.Tables[2];

			}
			DataTable[] dt = new DataTable[3]{dtTotal,dtAccttype,dtTemp};
			return dt;
		}


		/// <summary>
		/// 账户状态的取消和恢复
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strClerk"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public string SpecialAcctCancelOrResumeBLL(string strAcct,string strClerk,string strModule)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Account, clerk and module; returns a string.
				strResult = oCashier2006DA.SpecialAcctCancelOrResumeDA(strAcct,strClerk,strModule);
			}
			return strResult;
		}
		/// <summary>
		/// 账户状态的冻结和解冻
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strClerk"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public string SpecialAcctFrozeOrDefrozeBLL(string strAcct,string strClerk,string strModule)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same three arguments and string result as SpecialAcctCancelOrResumeBLL, routed
				// to a different query.
				strResult = oCashier2006DA.SpecialAcctFrozeOrDefrozeDA(strAcct,strClerk,strModule);
			}
			return strResult;
		}
		/// <summary>
		/// 账户的删除操作
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strClerk"></param>
		/// <param name="strModule"></param>
		/// <returns></returns>
		public string SpecialAcctDeleteBLL(string strAcct,string strClerk,string strModule)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same three-argument shape; returns the data layer's string.
				strResult = oCashier2006DA.SpecialAcctDeleteDA(strAcct,strClerk,strModule);
			}
			return strResult;
		}

		/// <summary>
		/// 查询帐户分类[账户分类[类型类型]]
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetSpecialAcctTypeBLL()
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Takes no argument; first table only.
				dtTemp = oCashier2006DA.GetSpecialAcctTypeDA() .Tables[0] ;
			}
			return dtTemp ;
		}
		/// <summary>
		/// 手工增加发票跟踪号
		/// </summary>
		/// <param name="strInvoice">发票号</param>
		/// <param name="strHandRefer">跟踪号</param>
		public void ModifyHandReferForReceiptBLL(string strInvoice,string strHandRefer)
		{
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				// Invoice number then refer value; nothing is returned.
				oCashier2006DA .ModifyHandReferForReceiptDA(strInvoice, strHandRefer );
			}
		}
		/// <summary>
		/// 领导查账界面快搜索功能,1.谁产生的押金(通过房间) 2.将该房间变为查账的账户
		/// </summary>
		/// <param name="strSql"></param>
		/// <param name="strPageNum"></param>
		/// <param name="strPageRows"></param>
		/// <returns></returns>
		public System.Data.DataTable [] GetAcctListByFastSearchMenuBLL(string strSql,string strPageNum,string strPageRows  )
		{
			DataTable dtTemp,dtTotal;
			DataSet ds;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// strSql is forwarded unchanged with the paging strings. The result is two tables
				// in data-set order, total then rows.
				ds =  oCashier2006DA.GetAcctListByFastSearchMenuDA(strSql,strPageNum,strPageRows);
				dtTotal = ds.Tables[0];
				dtTemp = ds.Tables[1];
			}
			DataTable [] dt = new DataTable [2] {dtTotal,dtTemp};
			return dt ;
		}


		/// <summary>
		/// [查询Sqlserver数据库服务器的当前时间 格式为'20080126 06:14:14:14 PM']
		/// </summary>
		/// <returns></returns>
		public string GetSqlServerTimeBLL()
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA =  new Cashier2006DA())
			{
				// Returns the data layer's string untrimmed.
				strResult = oCashier2006DA.GetSqlServerTimeDA () ;
			}
			return strResult;
		}
		
			  
		/// <summary>
		/// Removes temporary room-fee rows for an account, type, registration and clerk; returns
		/// nothing.
		/// </summary>
		public void DeleteRoomFee_TempBLL(string strAcct,string strAcctType,string strRegister,string strClerk)
		{
			using (Cashier2006DA oCashier2006DA =  new Cashier2006DA())
			{
				oCashier2006DA.DeleteRoomFee_TempDA ( strAcct, strAcctType, strRegister, strClerk) ;
			}
		}
			  

		/// <summary>
		/// 查询相应卡的借记交易
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public int GetIfExistDebitTransForYKTBLL(string strAcct,string strAcctType,string strRegister)
		{
			int nCode;
			using (Cashier2006DA oCashier2006DA =  new Cashier2006DA())
			{
				// Account, type and registration; returns an integer.
				nCode = oCashier2006DA.GetIfExistDebitTransForYKTDA(strAcct,strAcctType,strRegister);
			}
			return nCode;
		}

		/// <summary>
		/// Serial-keyed counterpart of GetIfExistDebitTransForYKTBLL, also returning an integer.
		/// </summary>
		public int GetIfExistDebittransForYKTBySerialBLL(string strSerial)
		{
			int nCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				nCode = oCashier2006DA.GetIfExistDebittransForYKTBySerialDA(strSerial);
			}
			return nCode;
		}






		//*********************易卡通积分算法********************//
		public System.Data.DataTable GetUnitGstByRoomNoBLL(string strRoom)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA= new Cashier2006DA())
			{
				// Room is the only key; first table only.
				dtTemp = oCashier2006DA.GetUnitGstByRoomNoDA( strRoom) .Tables[0];
			}
			return dtTemp;
		}

		/// <summary>
		/// Returns an integer for one room.
		/// </summary>
		public int GetUnitGstShareCountByRoomBLL(string strRoom)
		{
			int nCount;
			using (Cashier2006DA oCashier2006DA= new Cashier2006DA())
			{
				nCount = oCashier2006DA.GetUnitGstShareCountByRoomDA( strRoom );
			}
			return nCount;
		}


		/// <summary>
		/// 验证旧密码是否与原密码相同
		/// </summary>
		/// <param name="strClerk"></param>
		/// <param name="strPassWord"></param>
		/// <returns></returns>
		public string IfCorectPassWordBLL(string strClerk,string strPassWord)
		{
			string result;
			// The plain password stays in this method; the data layer receives its SHA1 digest.
			// HashPasswordForStoringInConfigFile formats that digest as 40 uppercase hexadecimal
			// characters.
			string HashPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(strPassWord,"SHA1");
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				result = oCashier2006DA.IfCorectPassWordDA(strClerk,HashPassword);
			}
			return result;
		}


		/// <summary>
		/// Account, type and registration; first table of the result.
		/// </summary>
		public System.Data.DataTable GetPreReceiptListBLL(string strAcct,string strAcctType,string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				dtTemp = oCashier2006DA.GetPreReceiptListDA(strAcct,strAcctType,strRegister) .Tables[0];
			}
			return dtTemp;
		}


		/// <summary>
		/// Seven strings, including invoice and date, are forwarded; the data layer's integer code
		/// is returned.
		/// </summary>
		public int OperBackPreSettledBLL(string strAcct,string strRegister,string strInvoice,string strDate,string strAddRmFee,string strRoom,string strClerk)
		{
			int nCode;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				nCode = oCashier2006DA.OperBackPreSettledDA(strAcct,strRegister,strInvoice,strDate,strAddRmFee,strRoom,strClerk);
			}
			return nCode;
		}

		/// <summary>
		/// Returns one string for a registration.
		/// </summary>
		public string GetMaxCompleteDateFromReceiptBLL(string strRegister)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.GetMaxCompleteDateFromReceiptDA(strRegister);
			}
			return strResult;
		}

		/// <summary>
		/// The image bytes are passed on as the same array reference, with name and size as
		/// strings.
		/// </summary>
		public void InsertPhotoBLL(string strAcct,string strAcctType,string strImgName,byte[] byteImgArray , string strImgSize,string strClerk)
		{
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				oCashier2006DA.InsertPhotoDA(strAcct,strAcctType,strImgName,byteImgArray,strImgSize,strClerk);
			}
		}
		/// <summary>
		/// Returns the first table for an account and type.
		/// </summary>
		public System.Data.DataTable GetPhotoBLL(string strAcct,string strAcctType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				dtTemp = oCashier2006DA .GetPhotoDA(strAcct,strAcctType) .Tables[0] ;
			}
			return dtTemp ;
		}

		public DataTable[] GetLianFangOrGrpListBLL(string strAcct,string strAcctType,string strRegister)
		{
			DataTable dtTemp = new DataTable ();
			DataTable dtRgs = new DataTable ();
			DataSet ds;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				ds = oCashier2006DA .GetLianFangOrGrpListDA(strAcct,strAcctType,strRegister);
				dtTemp = ds.Tables[0];
				dtRgs = ds.Tables[1];
			}
			// Array order follows data-set order: [0] is the first table, [1] the second.
			DataTable[] dt = new DataTable[2]{dtTemp,dtRgs};
			return dt;
		}
		
		public string GetCommentByReceiptNoBLL(string strReceiptNo)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Receipt number is the only key.
				strResult = oCashier2006DA.GetCommentByReceiptNoDA(strReceiptNo);
			}
			return strResult;
		}

		public void UpdateCommentByReceiptNoBLL(string strReceipt,string strComment)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Receipt number then comment; nothing is returned.
				oCashier2006DA.UpdateCommentByReceiptNoDA(strReceipt,strComment);
			}
		}

		public System.Data.DataTable GetGstInforByTransSerialBLL(string strSerial)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Serial is the only key; first table only.
				dtTemp = oCashier2006DA.GetGstInforByTransSerialDA(strSerial) .Tables[0];
			}
			return dtTemp;
		}

		public string GetGstStatusBLL(string strAcct,string strAcctType,string strRegister)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Account, type and registration; returns one string.
				strResult = oCashier2006DA.GetGstStatusDA(strAcct,strAcctType,strRegister);
			}
			return strResult;
		}

		public DataTable[] GetReceiptListBLL(string strAcct,string strAcctType,string strRegister,string strPageNum,string strPageRows)
		{
			DataTable dtTemp = new DataTable ();
			DataTable dtTableFolio = new DataTable ();
			DataSet ds;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Paging values stay strings. The data set must hold at least two tables.
				ds = oCashier2006DA.GetReceiptListDA(strAcct,strAcctType,strRegister,strPageNum,strPageRows);
				dtTemp = ds.Tables[0];
				dtTableFolio = ds.Tables[1];
			}
			// [0] is the receipt page and [1] the table bound to dtTableFolio, in data-set order.
			DataTable[] dt = new DataTable[2]{dtTemp,dtTableFolio };
			return dt;
		}
		/// <summary>
		/// Nine strings in signature order; the string result is returned unchanged.
		/// </summary>
		public string UpdataPaymentTypeBLL(string strAcct,string strRegister,string strAcctType,string strRoom,string strInvoice,
			string strTransCode,string strRefer,string strModule,string strClerk)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				strResult = oCashier2006DA.UpdataPaymentTypeDA(  strAcct, strRegister,strAcctType, strRoom, strInvoice,
				strTransCode,strRefer,strModule,strClerk);
			}
			return strResult;
		}
		/// <summary>
		/// Same nine-slot shape as UpdataPaymentTypeBLL, with the authorising person and reason in
		/// place of code and refer.
		/// </summary>
		public string CancelReceiptBLL(string strAcct,string strRegister,string strAcctType,string strRoom,string strInvoice,
			string strAuPerson,string strAuReason,string strModule,string strClerk)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				
				strResult = oCashier2006DA.CancelReceiptDA(  strAcct, strRegister,strAcctType , strRoom, strInvoice,
				strAuPerson,strAuReason,strModule,strClerk);
			}
			return strResult;
		}


		public System.Data.DataTable GetTxTransInforBLL(string strAcct,string strAcctType,string strRegister,string strFolio)
		{
			DataTable dtTemp = new DataTable ();
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Account, type, registration and folio; first table only.
				dtTemp = oCashier2006DA.GetTxTransInforDA(strAcct,strAcctType,strRegister,strFolio) .Tables[0];
			}
			return dtTemp;
		}

		public string GetGstMaxSerialBLL(string strAcct,string strAcctType,string strRegister)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Shares its three keys with DeleteGstTransByMaxSerialBLL, which also takes a
				// serial.
				strResult = oCashier2006DA.GetGstMaxSerialDA(strAcct,strAcctType,strRegister);
			}
			return strResult;
		}

		public void DeleteGstTransByMaxSerialBLL(string strAcct,string strAcctType,string strRegister,string strSerial)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Account, type, registration and serial; nothing is returned.
				oCashier2006DA.DeleteGstTransByMaxSerialDA(strAcct,strAcctType,strRegister,strSerial);
			}
		}








		//************************易卡通的使用方面************************//
		/// <summary>
		/// 查询gstaccount什么有无ipg账户的配置
		/// </summary>
		/// <param name="strRegister"></param>
		/// <returns></returns>
		public string GetHotelGstAcctBLL(string strRegister)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA ())
			{
				// InsertMemTransBLL converts this string with Convert.ToInt32 for type-0 accounts,
				// so a non-numeric value there throws FormatException.
				strResult = oCashier2006DA.GetHotelGstAcctDA(strRegister);
			}
			return strResult;
		}

		public string GetServerTimeBLL()
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA =  new Cashier2006DA())
			{
				// Trim is called on the data layer's string, so a null result would throw
				// NullReferenceException here.
				strResult =oCashier2006DA.GetServerTimeDA().Trim();
			}
			return strResult;
		}

		/// <summary>
        /// 设置查房消息发送范围【剔除重复的房间号】【执行SendCheckRoomMessage，单一房间执行该方法】
		/// </summary>
		/// <param name="strRoomList"></param>
		/// <returns></returns>
		public string GetSendCheckMsgRoomListBLL(string strRoomList)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The room list goes in as one string, and the resulting list comes back as one
				// string.
				strResult = oCashier2006DA.GetSendCheckMsgRoomListDA(strRoomList);
			}
			return strResult;
		}

		/// <summary>
		/// 保存打印发单数据的次数
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <param name="strInvoice"></param>
		/// <param name="strClerk"></param>
		/// <param name="strTimes"></param>
		public void SavePirntReceiptTimesBLL(string strAcct,string strAcctType,string strRegister,
			string strInvoice,string strClerk,string strTimes)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// strTimes is forwarded as text; nothing is returned.
				oCashier2006DA.SavePirntReceiptTimesDA(strAcct,strAcctType,strRegister,strInvoice,strClerk,strTimes);
			}
		}







		/// <summary>
		/// 得到WEB服务返回的状态信息
		/// </summary>
		/// <param name="CardNo"></param>
		/// <param name="hotelflag"></param>
		/// <param name="strCardID"></param>
		/// <returns></returns>
		public System.Data.DataTable GetMem_PwdandStatusBLL(String CardNo,string hotelflag,String strCardID)
		{	
			// A new proxy is created for every call, and its Url is read from the data layer, so a
			// changed stored address applies to the next call.
			hyWebMemCard = new  BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// Three strings go to the service. Only the first table of its data set is returned,
			// so the set must contain at least one.
			System.Data.DataSet reDataset=hyWebMemCard.GetMem_PwdandStatus(CardNo,hotelflag,strCardID);
			//返回第一个表
			return reDataset.Tables[0];
		}
		/// <summary>
		/// 通过WEB服务查询当前宾客的礼品
		/// </summary>
		/// <param name="CardNo"></param>
		/// <param name="hotelflag"></param>
		/// <param name="posid"></param>
		/// <param name="DTime"></param>
		/// <returns></returns>
		public System.Data.DataTable GetMem_LargessBLL(string CardNo,string hotelflag,int posid,string DTime)
		{
			//得到webservice返回的dateset
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			// The Url lookup runs before DTime is parsed, so a malformed date still costs one
			// data-layer query before failing.
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// DTime must be year, month and day separated by '-'. The third part must be only the
			// day, since anything after it makes Convert.ToInt32 throw; fewer than three parts
			// throws IndexOutOfRangeException.
			string[] stdate=DTime.Split('-');
			int year=Convert.ToInt32(stdate[0]);
			int month=Convert.ToInt32(stdate[1]);
			int day=Convert.ToInt32(stdate[2]);

			// Time of day is fixed at midnight, so only the calendar date reaches the service. An
			// impossible date, such as month 13, throws ArgumentOutOfRangeException.
			DateTime Dtime=new DateTime(year,month,day,0,0,0,0);

			// posid goes to the service as given; the first table of the reply is returned.
			System.Data.DataSet reDataset=hyWebMemCard.GetMem_Largess(CardNo,hotelflag,posid,Dtime);
			return reDataset.Tables[0];
		}
		/// <summary>
		/// 查询当前宾客礼品信息【折扣】
		/// </summary>
		/// <param name="strCardNo"></param>
		/// <param name="strIsGrpCard"></param>
		/// <param name="nPosID"></param>
		/// <param name="strDate"></param>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <param name="strFolio"></param>
		/// <returns></returns>
		public System.Data.DataTable GetTransGiftListBLL(string strAcct,string strAcctType,string strRegister ,string strCardNo,string strIsGrpCard,int nPosID,
			string strDate, string strFolio)
		{
			// The gift list comes from the card service first. Any failure there, a malformed
			// strDate included, ends the method before the result table is built.
			DataTable dtLargess = GetMem_LargessBLL(strCardNo,strIsGrpCard,nPosID,strDate);
			DataTable dtResult = new DataTable();
			// Columns added without a type default to string, so the objects copied in below are
			// stored in their string form.
			dtResult.Columns.Add(new DataColumn("GiftCode"));
			dtResult.Columns.Add(new DataColumn("TransCode"));
			dtResult.Columns.Add(new DataColumn("TransDescp"));
			dtResult.Columns.Add(new DataColumn("GiftAmount"));
			dtResult.Columns.Add(new DataColumn("RealAmount"));
			// One data-access object serves the whole loop. It is reused for each gift's lookup
			// and disposed once, after the last row.
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				foreach (DataRow row in dtLargess.Rows)
				{
					// TransCode is trimmed for the lookup, but the untrimmed value is copied into
					// the result row.
					DataTable dt = oCashier2006DA.GetTransGiftDA(strAcct,strAcctType,strRegister
						,row["TransCode"].ToString().Trim(),strFolio).Tables[0];
					// A gift with no matching transaction rows is left out. Only the first
					// matching row supplies the description and the summed amount.
					if (dt.Rows.Count > 0)
					{
						DataRow newRow = dtResult.NewRow();
						newRow["GiftCode"] = row["LargessCode"];
						newRow["TransCode"] = row["TransCode"];
						// For example, a gift with TransCode 101 and Amount 50 whose lookup
						// returns SumAmount 120 produces a row with GiftAmount 50 and RealAmount
						// 120 side by side. No comparison between the two is made here.
						newRow["TransDescp"] = dt.Rows[0]["ChnDescp"];
						newRow["GiftAmount"] = row["Amount"];
						newRow["RealAmount"] = dt.Rows[0]["SumAmount"];
						dtResult.Rows.Add(newRow);
					}
				}
			}
			return dtResult;
		}

		public System.Data.DataTable GetTransGiftBySerialBLL(string strCardNo,string strIsGrpCard,int nPosID,
			string strDate, string strSerialList)
		{
			// Same result shape and filtering as GetTransGiftListBLL. Here each gift's code is
			// matched against the serial list instead of account, type, registration and folio.
			DataTable dtLargess = GetMem_LargessBLL(strCardNo,strIsGrpCard,nPosID,strDate);
			DataTable dtResult = new DataTable();
			dtResult.Columns.Add(new DataColumn("GiftCode"));
			dtResult.Columns.Add(new DataColumn("TransCode"));
			dtResult.Columns.Add(new DataColumn("TransDescp"));
			dtResult.Columns.Add(new DataColumn("GiftAmount"));
			dtResult.Columns.Add(new DataColumn("RealAmount"));
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				foreach (DataRow row in dtLargess.Rows)
				{
					// Only the gift's trimmed transaction code and the packed serial list reach
					// the data layer.
					DataTable dt = oCashier2006DA.GetTransGiftBySerialDA(row["TransCode"].ToString().Trim(),
						strSerialList).Tables[0];
					// Gifts without a match are dropped, so the result can be shorter than the
					// service's gift list, or empty.
					if (dt.Rows.Count > 0)
					{
						DataRow newRow = dtResult.NewRow();
						newRow["GiftCode"] = row["LargessCode"];
						newRow["TransCode"] = row["TransCode"];
						newRow["TransDescp"] = dt.Rows[0]["ChnDescp"];
						newRow["GiftAmount"] = row["Amount"];
						newRow["RealAmount"] = dt.Rows[0]["SumAmount"];
						dtResult.Rows.Add(newRow);
					}
				}
			}
			return dtResult;
		}

		public string InsertTransByMemGiftBLL(string strAcct,string strAcctType,string strRegister,
			string strTransCode,string strAmount,string strCardNo,string strFolio)
		{
			// Starts empty and is overwritten by the data layer's string.
			string strResult = "";
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA () )
			{
				strResult = oCashier2006DA.InsertTransByMemGiftDA(strAcct,strAcctType,strRegister,
						strTransCode,strAmount,strCardNo,strFolio);
			}
			return strResult;
		}

		public System.Data.DataTable GetMem_DiscountBLL(string CardNo, string hotelflag,int posid,string DTime,int HotelAcct)
		{
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// Same date rules as GetMem_LargessBLL: three dash-separated integers, time set to
			// midnight.
			string[] stdate=DTime.Split('-');
			int year=Convert.ToInt32(stdate[0]);
			int month=Convert.ToInt32(stdate[1]);
			int day=Convert.ToInt32(stdate[2]);
			DateTime Dtime=new DateTime(year,month,day,0,0,0,0);
			//得到webservice返回的dateset
			System.Data.DataSet reDataset=hyWebMemCard.GetMem_Discount(CardNo,hotelflag,posid,Dtime,HotelAcct);
			return reDataset.Tables[0];
		}
		/// <summary>
		/// 更新并计算礼品账户
		/// </summary>
		/// <param name="strCardNo"></param>
		/// <param name="strIsGrpCard"></param>
		/// <param name="nPosID"></param>
		/// <param name="strDate"></param>
		/// <param name="strGiftCode"></param>
		/// <param name="strGiftAmount"></param>
		/// <param name="strClerk"></param>
		public void UpdateMemGiftAmountBLL(string strCardNo,string strIsGrpCard,int nPosID,string strDate,
			string strGiftCode,string strGiftAmount,string strClerk,string strSerial)
		{
			#region 将礼品的Code、Amount转化为Dataset
			// Untyped columns named largesscode, Used and Serial; this is the table shape passed
			// on to UpdateMem_LargessBLL.
			DataTable dt = new DataTable();
			dt.Columns.Add(new DataColumn("largesscode"));
			dt.Columns.Add(new DataColumn("Used"));
			dt.Columns.Add(new DataColumn("Serial"));
			// The three comma lists are parallel: element i of codes, amounts and serials forms
			// row i. The amount and serial lists need at least as many elements as the code list,
			// or indexing throws.
			string[] strCodes = strGiftCode.Split(new char[]{','});
			string[] strAmount = strGiftAmount.Split(new char[]{','});
			string[] strSerials = strSerial.Split(new char[]{','});
			for (int i=0;i<strCodes.Length;++i)
			{
				// Empty codes are skipped, which absorbs a trailing comma. Example: codes "A,B,",
				// amounts "10,5," and serials "7,8," each split into three parts; the third code
				// is empty, so two rows result, (A,10,7) and (B,5,8).
				if (strCodes[i].Length >0)
				{
					DataRow row = dt.NewRow();
					row["largesscode"]= strCodes[i];
					row["Used"]= strAmount[i];
					row["Serial"] = strSerials[i];
					dt.Rows.Add(row);
				}
			}
			// UpdateMem_LargessBLL takes a DataSet, so the table is wrapped in one.
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			#endregion
			// This void method does not pass on the update's string result, so callers see only
			// exceptions.
			UpdateMem_LargessBLL(strCardNo,strIsGrpCard,nPosID,strDate,ds,strClerk);
		}

		public string UpdateMem_LargessBLL(string CardNo,string hotelflag,int posid,string DTime,System.Data.DataSet data,string  Clerk)
		{
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// Same dash-separated date parsing and midnight time as the other card calls.
			string[] stdate=DTime.Split('-');
			int year=Convert.ToInt32(stdate[0]);
			int month=Convert.ToInt32(stdate[1]);
			int day=Convert.ToInt32(stdate[2]);
			DateTime Dtime=new DateTime(year,month,day,0,0,0,0);
			// The service's string is returned unchanged.
			return hyWebMemCard.UpdateMem_Largess(CardNo,hotelflag,posid,Dtime,data,Clerk); 
		}

		public string InsertTransSaveAmountBLL(string strAcct,string strAcctType,string strRegister,
			string strAmount,string strCardNo,string strFolio,string strClerk)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Seven strings in signature order; the string result is returned.
				strResult = oCashier2006DA.InsertTransSaveAmountDA(strAcct,strAcctType,strRegister,strAmount,
				strCardNo,strFolio,strClerk);
			}
			return strResult;
		}
		
		public string GetTransYKTSaveAmountBLL(string strSerial)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Serial is the only key; returns one string.
				strResult = oCashier2006DA.GetTransYKTSaveAmountDA(strSerial);
			}
			return strResult;
		}

		/// <summary>
		/// 提供发票上面的消费行到易卡通
		/// </summary>
		/// <param name="Cardno"></param>
		/// <param name="hotelflag"></param>
		/// <param name="Discount"></param>
		/// <param name="Saveamt"></param>
		/// <param name="Invoice"></param>
		/// <param name="Register"></param>
		/// <param name="GstAcct"></param>
		/// <param name="GrpAcct"></param>
		/// <param name="CompanyAcct"></param>
		/// <param name="PosAcct"></param>
		/// <param name="PosID"></param>
		/// <param name="Clerk"></param>
		/// <param name="TransCode"></param>
		/// <param name="Meal"></param>
		/// <param name="Persons"></param>
		/// <param name="Room"></param>
		/// <param name="Refer"></param>
		/// <param name="MemoDate"></param>
		/// <param name="MemoTime"></param>
		/// <param name="Amount"></param>
		/// <param name="HotelAcct"></param>
		/// <param name="Comment"></param>
		/// <param name="AddRmFee"></param>
		/// <param name="mark"></param>
		/// <returns></returns>

		public string  InsertMem_TransBLL(
			string Cardno, //卡号
			string hotelflag,  //集团标志
			string Invoice ,//发票号
			int Register,//宾客登记号
			int GstAcct,//宾客账号
			int GrpAcct,//团队账号
			int CompanyAcct,//公司账号
			int PosAcct, //Pos机账号
			int PosID, // POS机点
			string Clerk ,//操作员
			int TransCode,  //交易代码
			int Meal,  //餐号
			int Persons,  //
			string Room,//房号
			string Refer ,// 跟踪码
			string MemoDate,  //System.DateTime
			string MemoTime,  
			double Discount ,//折扣
			double Saveamt,  
			double Amount ,             
			int HotelAcct,
			string Comment,
			int AddRmFee,
			int mark,
            int pointmark,
			string strSettleClerk
			)
		{
			// A new proxy and Url lookup come before MemoDate is parsed.
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// Only MemoDate is parsed into a date; MemoTime goes to the service as a separate
			// string.
			string[] stdate=MemoDate.Split('-');
			int year=Convert.ToInt32(stdate[0]);
			int month=Convert.ToInt32(stdate[1]);
			int day=Convert.ToInt32(stdate[2]);
			DateTime Dtime=new DateTime(year,month,day,0,0,0,0);
            // The three service slots that InsertMemTransBLL fills with IsPackage, PackageSerial
            // and the hotel guest account get 0, -1 and -1 here, just before strSettleClerk.
            return hyWebMemCard.InsertMem_Trans(Cardno, hotelflag, Invoice, Register, GstAcct, GrpAcct, CompanyAcct,
                PosAcct, PosID, Clerk, TransCode, Meal, Persons, Room, Refer, Dtime, MemoTime, Discount, Saveamt,
                Amount, HotelAcct, Comment, AddRmFee, mark, pointmark, 0, -1, -1, strSettleClerk);
		}
		/// <summary>
		/// 取消已做交易
		/// </summary>
		/// <param name="CardNo"></param>
		/// <param name="hotelflag"></param>
		/// <param name="Invoice"></param>
		/// <param name="Register"></param>
		/// <param name="accttype"></param>
		/// <param name="Acct"></param>
		/// <param name="posid"></param>
		/// <param name="Clerk"></param>
		/// <returns></returns>

		public string  Cancel_settledTransBLL(string CardNo,string hotelflag,string Invoice ,int Register,
			int accttype,int Acct,int posid ,string  Clerk )
		{
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// Registration, account type, account and POS id go straight to the service as
			// integers; its string is returned.
			return hyWebMemCard.Cancel_settledTrans(CardNo,hotelflag,Invoice,Register,accttype,Acct,posid,Clerk);
		}
		/// <summary>
		/// 通过交易代码对应的礼品代码存储折扣到易卡通
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <param name="strDiscount"></param>
		/// <param name="strTransCode"></param>
		/// <param name="strCardNo"></param>
		/// <param name="strFolio"></param>
		public void InsertYKTTransDiscountByTransCodeBLL(string strAcct,string strAcctType,string strRegister,
			string strDiscount,string strTransCode,string strCardNo,string strFolio)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA ())
			{
				// InsertTransYKTDiscountBLL calls this once per discount row, and each call opens
				// and disposes its own data-access object.
				oCashier2006DA.InsertYKTTransDiscountDA(strAcct,strAcctType,strRegister,strDiscount,strTransCode,strCardNo,strFolio);
			}
		}

		public string InsertYKTTransDiscount_GetDiscountAmountBLL(string strAcct,string strAcctType,string strRegister,string strDiscount,string strTransCode,string strFolio)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Same keys as the insert above, minus the card number. Returns an amount string
				// that InsertTransYKTTotalDiscountAmountBLL adds up.
				strResult = oCashier2006DA.InsertYKTTransDiscount_GetDiscountAmountDA
					(strAcct,strAcctType,strRegister,strDiscount,strTransCode,strFolio);
			}
			return strResult;
		}

		public string InsertYKTTransDiscount_GetAmountBySerialBLL(string strTransCode,string strDiscount,string strSerialList)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Serial-list variant, used by InsertTransYKTTotalDiscountBySerialBLL.
				strResult = oCashier2006DA.InsertYKTTransDiscount_GetAmountBySerialDA(strTransCode,strDiscount,strSerialList);
			}
			return strResult;
		}


		public void InsertTransYKTDiscountBLL(string strAcct,string strAcctType,string strRegister,string strCardNo,string strIsGrpCard,int nPosID,
			string DTime,int HotelAcct,string strFolio)
		{

			// One card-service query, then one insert per usable discount row.
			System.Data.DataTable dtDiscount = GetMem_DiscountBLL(strCardNo,strIsGrpCard,nPosID,DTime,HotelAcct);
			for (int i=0;i<dtDiscount.Rows.Count;++i )
			{
				// TransCode and Discount are read as trimmed strings; a row missing either is
				// skipped.
				string strTransCode = dtDiscount.Rows[i]["TransCode"].ToString().Trim();
				string strDiscount = dtDiscount.Rows[i]["Discount"].ToString().Trim();
				// Each qualifying row is a separate call with its own data-access object; nothing
				// here wraps the calls in one transaction.
				if (strTransCode.Length >0  && strDiscount.Length > 0)
					InsertYKTTransDiscountByTransCodeBLL(strAcct,strAcctType,
						strRegister,strDiscount,strTransCode,strCardNo,strFolio);
				
			}
		}


		/// <summary>
		/// 计算当前迁出账户的所有消费交易中能和易卡通配置表中打通的交易可打通的总金额
		/// 该函数的执行与InsertTransYKTDiscountBLL同步(共同配合)执行
		/// </summary>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <param name="strRegister"></param>
		/// <param name="strCardNo"></param>
		/// <param name="strIsGrpCard"></param>
		/// <param name="nPosID"></param>
		/// <param name="DTime"></param>
		/// <param name="HotelAcct"></param>
		/// <param name="strFolio"></param>
		/// <returns></returns>
		public string InsertTransYKTTotalDiscountAmountBLL(string strAcct,string strAcctType,string strRegister,string strCardNo,string strIsGrpCard,int nPosID,
			string DTime,int HotelAcct,string strFolio)
		{
			// Calls GetMem_DiscountBLL with the same inputs InsertTransYKTDiscountBLL takes and
			// applies the same row filter, so both walk the same discount rows.
			System.Data.DataTable dtDiscount = GetMem_DiscountBLL(strCardNo,strIsGrpCard,nPosID,DTime,HotelAcct);
			// Running total held as a double. strGet's starting "0" is overwritten on each
			// qualifying row.
			double dbResult = 0;
			string strGet = "0";
			for (int i=0;i<dtDiscount.Rows.Count;++i )
			{
				string strTransCode = dtDiscount.Rows[i]["TransCode"].ToString().Trim();
				string strDiscount = dtDiscount.Rows[i]["Discount"].ToString().Trim();
				// Example: rows (101, 0.9), (empty code, 0.8) and (205, 0.95). The second row is
				// skipped. If the lookups return "12.5" and "", the total is 12.5 + 0 and "12.5"
				// is returned.
				if (strTransCode.Length >0  && strDiscount.Length > 0)
				{
					strGet = InsertYKTTransDiscount_GetDiscountAmountBLL(strAcct,strAcctType,
						strRegister,strDiscount,strTransCode,strFolio);
					if (strGet.Length <1)
						strGet = "0";
					dbResult = dbResult + Convert.ToDouble(strGet);
				}
			}
			return dbResult.ToString();
		}

		public string InsertTransYKTTotalDiscountBySerialBLL(string strCardNo,string strIsGrpCard,int nPosID,
			string strDTime,int HotelAcct,string strSerialList)
		{
			// Same loop and empty-means-zero rule as InsertTransYKTTotalDiscountAmountBLL, but
			// each discount's amount is looked up against the serial list.
			System.Data.DataTable dtDiscount = GetMem_DiscountBLL(strCardNo,strIsGrpCard,nPosID,strDTime,HotelAcct);
			double dbResult = 0;
			string strGet = "0";
			for (int i=0;i<dtDiscount.Rows.Count;++i )
			{
				string strTransCode = dtDiscount.Rows[i]["TransCode"].ToString().Trim();
				string strDiscount = dtDiscount.Rows[i]["Discount"].ToString().Trim();
				if (strTransCode.Length >0  && strDiscount.Length > 0)
				{
					strGet = InsertYKTTransDiscount_GetAmountBySerialBLL(
						strTransCode,strDiscount,strSerialList);
					if (strGet.Length <1)
						strGet = "0";
					dbResult = dbResult + Convert.ToDouble(strGet);
				}
			}
			return dbResult.ToString();
		}

		public System.Data.DataTable InsertTransDiscountBySerialBLL(string strTransCode,string strDiscount,
			string strCardNo,string strSerialList)
		{
			DataTable dt;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Returns the first table the data layer gives for one code and discount over the
				// serial list.
				dt = oCashier2006DA.InsertTransDiscountBySerialDA(strTransCode,strDiscount,strCardNo,strSerialList).Tables[0];
			}
			return dt;
		}



		/// <summary>
		/// 查询发票的交易信息
		/// </summary>
		/// <param name="strReceiptNo"></param>
		/// <returns></returns>
		public System.Data.DataTable GetTransListByReceiptNoBLL(string strReceiptNo)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Its rows drive InsertMemTransBLL, which reads MemoDate, Amount, TransCode,
				// Clerk, Meal, Room, Refer, MemoTime, Discount, Comment, AddRmFee, mark, IsPackage
				// and PackageSerial from each.
				dtTemp = oCashier2006DA.GetTransListByReceiptNoDA(strReceiptNo) .Tables[0];
			}
			return dtTemp;
		}
		/// <summary>
		/// 查询卡的级别
		/// </summary>
		/// <param name="CardNo"></param>
		/// <param name="HotelID"></param>
		/// <param name="hotelflag"></param>
		/// <returns></returns>
		public System.Data.DataSet GetCardPointLevelBLL(string CardNo,string HotelID,string hotelflag)
		{
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// Returns the service's whole DataSet. InsertMemTransBLL reads its first table for the
			// hotel_id, MemCardcode, RMcode and AmountMin columns.
			return hyWebMemCard.hy2005_Card_p_getMem_Point_RMTYEP_Service(CardNo,HotelID,hotelflag);
		}
		/// <summary>
		/// 查询账户的房间的类型和者房间的交易代码(账户存在当前账号的所有房间中)
		/// 使用[HotelCode,RmType,TransCode]
		/// </summary>
		/// <param name="strRegister"></param>
		/// <param name="strAcct"></param>
		/// <param name="strAcctType"></param>
		/// <returns></returns>
		public System.Data.DataTable GetHotelAcctRmTypeBLL(string strRegister,string strAcct,string strAcctType)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// InsertMemTransBLL and HotelReservationStatusDownloadBetimesBLL read only Rows[0]
				// of this table, so it must hold at least one row for them.
				dtTemp = oCashier2006DA.GetHotelAcctRmTypeDA(strRegister,strAcct,strAcctType) .Tables[0];
			}
			return dtTemp;
		}

		/// <summary>
		/// 交易[专用]——>>交易单据消费单插入易卡通信息函数
		/// </summary>
		/// <param name="strCardNo"></param>
		/// <param name="strIsGrpCard"></param>
		/// <param name="strInvoice">发票号</param>
		/// <param name="strRegister">登记号</param>
		/// <param name="strAcct">账户号</param>
		/// <param name="strAcctType">账户类型 0:帐户 1:团队总账 2:公司账户 4:旅行社账户</param>
		/// <param name="strHotelAcct"></param>
		/// <param name="strPointmark"></param>
		/// <param name="strSettleClerk"></param>
		public void InsertMemTransBLL(string strCardNo,string strIsGrpCard,string strInvoice,string strRegister,
			string strAcct,string strAcctType,string strHotelAcct,string strPointmark,string strSettleClerk)
		{

			// All five numeric strings are converted first, so any non-integer input throws
			// FormatException before anything is sent.
			int nRegister = Convert.ToInt32(strRegister);
			int nAcct = Convert.ToInt32(strAcct);
			int nAcctType = Convert.ToInt32(strAcctType);
			int nHotelAcct = Convert.ToInt32(strHotelAcct);
			int nPointmark = Convert.ToInt32(strPointmark);
			// Stays -1 unless the account type is 0.
			int nGstAcct = -1;
			// Only for account type 0 is the hotel guest account looked up and converted to int;
			// other types send -1.
			if (nAcctType ==0)
				nGstAcct = Convert.ToInt32(GetHotelGstAcctBLL(strRegister));
			// The proxy is created once and reused for every transaction row below.
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// The receipt's transaction rows; each becomes a separate InsertMem_Trans call.
			System.Data.DataTable dtTrans = GetTransListByReceiptNoBLL(strInvoice);  
			System.Data.DataTable dtHotelAcctRmType = GetHotelAcctRmTypeBLL(strRegister,strAcct,strAcctType);
			// Only the first row is used. Its HotelCode selects the point level, RmType narrows
			// it, and TransCode names the code that the minimum amount applies to.
			string strHotelID = dtHotelAcctRmType.Rows[0]["HotelCode"].ToString();
			string strRmType = dtHotelAcctRmType.Rows[0]["RmType"].ToString();
			string strDiscTransCode = dtHotelAcctRmType.Rows[0]["TransCode"].ToString();
			//查询卡的级别对应的AmountMin
			System.Data.DataTable dtmemPoint = GetCardPointLevelBLL(strCardNo,strHotelID,strIsGrpCard).Tables[0];
			//取得满足条件的AmountMin的值
			string strPointMin = "0";
			foreach(DataRow rowMemPoint in dtmemPoint.Rows)
			{
				// The first level row whose hotel, card number and room type all match supplies
				// AmountMin. These are exact string comparisons, so values that differ only by
				// padding do not match.
				if ((rowMemPoint["hotel_id"].ToString()==strHotelID) 
					&& (rowMemPoint["MemCardcode"].ToString()==strCardNo) 
					&& (rowMemPoint["RMcode"].ToString()==strRmType))
				{
					strPointMin = rowMemPoint["AmountMin"].ToString();
					break;
				}
			}
			double dbPointMin = 0;
			// An empty or non-numeric AmountMin falls back to zero, and with a zero minimum the
			// check below never clears a point mark.
			try
			{
				dbPointMin = Convert.ToDouble(strPointMin);
			}
			catch
			{
				dbPointMin = 0;
			}
			//transbase的registerno列
			int nRegisterNo = nRegister;
			// Account ids start at -1. POS values stay -1 and the per-row count slot 0 for every
			// row.
			int nAcctID = -1;
			int nGrpID = -1;
			int nCompanyID = -1;
			int nPosID = -1;
			int nPosIDSub = -1;
			int nPosIDSubSerial =0;
			double dbZero = 0;
			// Type 0 fills the guest account, 1 the group account and 2 the company account. Any
			// other type, such as 4, leaves all three at -1.
			switch(nAcctType)
			{
				case 0:
					nAcctID = nAcct;
					break;
				case 1:
					nGrpID = nAcct;
					break;
				case 2:
					nCompanyID = nAcct;
					break;
			}
			foreach (DataRow rowTrans in dtTrans.Rows)
			{
				// MemoDate is split outside the try, so a malformed date throws its own exception
				// unwrapped. Failures inside the try are wrapped as ApplicationException.
				string[] strTime = rowTrans["MemoDate"].ToString().Split(new char[] {'-'});
				int nYear = Convert.ToInt32( strTime[0]);
				int nMonth = Convert.ToInt32( strTime[1]);
				int nDay = Convert.ToInt32(strTime[2]);
				// Midnight of the memo date; the time of day travels separately in MemoTime.
				DateTime dtTemp = new DateTime(nYear,nMonth,nDay,0,0,0,0);
				// Any exception in this block, the service's included, is rethrown as
				// ApplicationException carrying the full original text. The loop stops there, so
				// rows after the failing one are not sent.
				try
				{
					double dbAmount = Convert.ToDouble(rowTrans["Amount"].ToString());
					int nPointMark = nPointmark;
					// Points are cleared for a row only when points are on, the row's code is the
					// room transaction code, and the amount is positive but below the minimum.
					// Example with minimum 100 and mark 1: amount 80 sends 0, amount 120 sends 1,
					// amount -80 sends 1.
					if (nPointmark > 0 
						&& rowTrans["TransCode"].ToString() == strDiscTransCode
						&& dbAmount < dbPointMin && dbAmount > 0 )
						nPointMark = 0;
					// The argument order must match the service signature. Column values are
					// converted per row, so a non-numeric TransCode, Meal, Discount, AddRmFee,
					// mark, IsPackage or PackageSerial throws inside the try.
					hyWebMemCard.InsertMem_Trans(
						strCardNo ,//卡号
						strIsGrpCard ,//集团标示
						strInvoice ,//发票号
						nRegisterNo ,//登记Id
						nAcctID ,//宾客账号
						nGrpID ,//团体账号
						nCompanyID ,//公司账号
						nPosID ,//POS的账号
						nPosIDSub,//POS点
						rowTrans["Clerk"].ToString() ,//操作员编号
						Convert.ToInt32(rowTrans["TransCode"].ToString()) ,//交易代码
						Convert.ToInt32(rowTrans["Meal"].ToString()) ,//餐别
						nPosIDSubSerial , //人数
						rowTrans["Room"].ToString() ,//房间号
						rowTrans["Refer"].ToString() ,//跟踪码
						dtTemp ,//产生日期
						rowTrans["MemoTime"].ToString() ,//产生时间
						Convert.ToDouble(rowTrans["Discount"].ToString()) ,//交易的折扣
						dbZero ,//交易中的保理金额
						Convert.ToDouble(rowTrans["Amount"].ToString()) ,//交易的金额
						nHotelAcct ,//集团代表账户
						rowTrans["Comment"].ToString() ,//交易的解释说明
						Convert.ToInt32(rowTrans["AddRmFee"].ToString()) ,
						Convert.ToInt32(rowTrans["mark"].ToString()) ,
						nPointMark ,
						Convert.ToInt32(rowTrans["IsPackage"].ToString()),
						Convert.ToInt32(rowTrans["PackageSerial"].ToString()) ,
						nGstAcct ,//酒店宾客账号
						strSettleClerk//签单人
						);
				}
				catch(Exception all)
				{throw new System.ApplicationException(all.ToString());}
			}
		}

		/// <summary>
		/// 旧版时，实均结帐信息未生成时，会员卡存入在后台的情况
		/// </summary>
		/// <param name="strReceiptNo"></param>
		public void UpdateTransYKTCardNoIfIsYKTBLL(string strCardNo, string strReceiptNo,string strBalance,
			string strSaveAmt,string strTotalComm,string strPoint, string strIsPointCard)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Seven strings, balance, amount and point among them, are forwarded unconverted.
				oCashier2006DA.UpdateTransYKTCardNoIfIsYKTDA(strCardNo,strReceiptNo,strBalance,
					strSaveAmt,strTotalComm,strPoint,strIsPointCard);
			}
		}

		public System.Data.DataTable GetYKTTypeByInvoiceBLL(string strReceiptNo)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Receipt number is the only key; first table only.
				dtTemp = oCashier2006DA.GetYKTTypeByInvoiceDA(strReceiptNo) .Tables[0];
			}
			return dtTemp;
		}

		public void CancelYKTTransBLL(string strReceiptNo,string strCardNo)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Receipt number and card number; nothing is returned.
				oCashier2006DA.CancelYKTTransDA(strReceiptNo,strCardNo);
			}
		}

		public string GetCancelReceiptYKTSerialBLL(string strReceiptNo,string strCardNo,string strType)
		{
			string strResult;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Takes a type string, as CancelReceiptTransYKTBySerialBLL does; this one returns
				// a string, and that one takes a serial string.
				strResult = oCashier2006DA.GetCancelReceiptYKTSerialDA(strReceiptNo,strCardNo,strType);
			}
			return strResult;
		}

		public void CancelReceiptTransYKTBySerialBLL(string strSerial,string strType)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Serial and type; nothing is returned.
				oCashier2006DA.CancelReceiptTransYKTBySerialDA(strSerial,strType);
			}
		}
		public string GetGstMemCardNoBLL(string strAcct)
		{
			string strResult;
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				// Account is the only key; returns one string.
				strResult = oCashier2006DA.GetGstMemCardNoDA(strAcct);
			}
			return strResult;
		}

		public System.Data.DataTable GetMoreGstProfileForHeZhangBLL(string strRoom, string strName, string strArrDate1, string strArrDate2,
			string strDptDate1, string strDptDate2,string strGrpName, string strCompanyName, string strCronum, string strGstAcct, string strMainRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Eleven filters, with strMainRegister last; first table only.
				dtTemp = oCashier2006DA.GetMoreGstProfileForHeZhangDA(strRoom, strName,strArrDate1, strArrDate2, strDptDate1, strDptDate2,
					strGrpName,strCompanyName,strCronum,strGstAcct,strMainRegister) .Tables[0];
			}
			return dtTemp;
		}

		public System.Data.DataTable GetUnitBillBySerialBLL(string strRegister)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// The registration is the only key passed.
				dtTemp = oCashier2006DA.GetUnitBillBySerialDA(strRegister).Tables[0];
			}
			return dtTemp;
		}

		public void UpDateReceiptYKTCardNoBLL(string strReceiptNo,string strYKTCardNo,string strIsGrpCard)
		{
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Receipt number, card number and group-card flag; nothing is returned.
				oCashier2006DA.UpDateReceiptYKTCardNoDA(strReceiptNo,strYKTCardNo,strIsGrpCard);
			}
		}

		public System.Data.DataTable GetMemCardInforByInvoiceBLL(string strReceiptNo)
		{
			DataTable dtTemp;
			using (Cashier2006DA oCashier2006DA = new Cashier2006DA())
			{
				// Receipt number is the only key.
				dtTemp = oCashier2006DA.GetMemCardInforByInvoiceDA(strReceiptNo) .Tables[0];
			}
			return dtTemp;
		}

		public string GetGuestConsumMarkBLL(string strRegister)
		{
			string strResult;
			using (Cashier2006DA  oCashier2006DA = new Cashier2006DA())
			{
				// Registration is the only key; returns one string.
				strResult = oCashier2006DA.GetGuestConsumMarkDA(strRegister);
			}
			return strResult;
		}


		public int HotelReservationStatusDownloadBetimesBLL(string strRegister,string strAcct,string strAcctType,int iStatus,string strDate)
		{
			// The service address comes from the CenterServiceUrl app setting rather than from the
			// data layer, as the card service's does.
			string strNetWebReal = ConfigurationSettings.AppSettings.Get("CenterServiceUrl");
			DataTable dtHotelAcctRmType = GetHotelAcctRmTypeBLL(strRegister,strAcct,strAcctType);
			// Reads Rows[0] of the room-type table, so the account must have at least one row
			// there.
			string strHotelID = dtHotelAcctRmType.Rows[0]["HotelCode"].ToString();
			int nHotelID = Convert.ToInt32(strHotelID,10);
			// Both conversions parse base-10 text. A non-numeric hotel code or registration throws
			// FormatException before the proxy is created.
			int nRegister = Convert.ToInt32(strRegister,10);
			hyHotelCenterRCI = new BLL.HotelCenterRCI.InterfaceHotelCenter();
			hyHotelCenterRCI.Url = strNetWebReal;
			// iStatus and strDate go through as given, and the service's integer is returned
			// unchanged.
			int nResult = hyHotelCenterRCI.HotelReservationStatusDownloadBetimes(nHotelID,nRegister,iStatus,strDate);
			return nResult;
		}

		public string GetMemCardSaveAmountBLL(string strCardNo,string strHotelID,string strIsGrp)
		{
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// The service's string is returned unchanged.
			return hyWebMemCard.hy2005_Card_p_Select_SvaeAmt_Service(strCardNo,strHotelID,strIsGrp);
		}

		public string GetMemCardSaveAmountUpdateBLL(string strCardNo,string strHotelID,string strIsGrp,string strSaveAmount,string strClerk,string strUserID)
		{
			hyWebMemCard = new BLL.WelsaLioCard.GetmemcardInfo();
			hyWebMemCard.Url = GetCodeValueFromSystemInforBLL("WelsaLioCardWebServiceLocal");
			// The amount is converted to a single-precision float, which holds about seven
			// significant digits; "1234567.89", for example, becomes 1234568. A non-numeric string
			// throws FormatException before the service is called.
			float fReturn = Convert.ToSingle(strSaveAmount);
			return hyWebMemCard.hy2005_Card_p_UpDate_SvaeAmt_Service(strCardNo,strHotelID,strIsGrp,fReturn,strClerk,strUserID);
		}
	}
}
