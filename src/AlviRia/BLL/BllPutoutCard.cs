using System;
using System.Collections;
using System.Runtime.InteropServices;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// 制卡相关操作类
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class BllPutoutCard:发卡接口
	{
		public BllPutoutCard()
		{
			
		}

		//录入信息
		/// <summary>
		/// 录入信息
		/// </summary>
		/// <param name="NAME">姓名</param>
		/// <param name="JPDM">卡姓名简拼</param>
		/// <param name="OUTID">证件号</param>
		/// <param name="SEX">性别</param>
		/// <param name="MEDICALTYPE">医疗类别</param>
		/// <param name="COUNTRY">国家</param>
		/// <param name="NATION">民族</param>
		/// <param name="CARDTYPE">证卡类型</param>
		/// <param name="CARDSFID">证卡身份</param>
		/// <param name="CARDFUNC">卡功能</param>
		/// <param name="IDCARDNO">身份证号</param>
		/// <param name="BANKCARDNO">金融账号</param>
		/// <param name="CUSTDEPT">客户部门</param>
		/// <param name="OPENDT">启用日期</param>
		/// <param name="NOUSEDT">失效日期</param>
		/// <param name="EMPCODE">操作员工代码</param>
		/// <param name="SERVERID">所在区域</param>
		/// <param name="SCARDSNR">批量发卡起始卡面号</param>
		/// <param name="CustomerID">返回的客户号</param>
		/// <param name="PWD">返回的密码</param>
		/// <param name="MSG">返回信息</param>
		/// <param name="RET">返回代码</param>
		/// <param name="DeptInfo">密钥批代码</param>
		/// <returns>操作成功和失败</returns>
		public bool 录入信息(string NAME,string JPDM,string OUTID,decimal SEX,decimal MEDICALTYPE,string COUNTRY,string NATION,decimal CARDTYPE,decimal CARDSFID,
			decimal CARDFUNC,string IDCARDNO,string BANKCARDNO,string CUSTDEPT,string OPENDT,string NOUSEDT,string EMPCODE,decimal SERVERID,string SCARDSNR,BASE_CUSTDEPTInfo DeptInfo,ref decimal CustomerID,ref decimal CardNo, ref string PWD ,ref string MSG,ref decimal RET)
		{
			BASE_CUSTOMERS Base_CustomersBLL = new BASE_CUSTOMERS();
			try
			{
				// BATNUM from DeptInfo is passed on as the key batch. DeptInfo must not be null.
				Base_CustomersBLL.PROC_INPUTDATA(NAME,JPDM,OUTID,SEX,MEDICALTYPE,COUNTRY,NATION,CARDTYPE,CARDSFID,
					CARDFUNC,IDCARDNO,BANKCARDNO,CUSTDEPT,OPENDT,NOUSEDT,EMPCODE,SERVERID,SCARDSNR,DeptInfo.BATNUM,out CustomerID,out CardNo,out PWD,out MSG,out RET);
				// A return code of 100 means success. Any other code returns false, and the reason
				// is left in MSG.
				if(RET==100)
				{
					return true;
				}

			}
			catch (Exception e)
			{
				// Only the message is carried over; the original exception type and stack are not
				// kept.
				throw new Exception (e.Message); 
			}
			return false;
		}

		/// <summary>
		/// 发放新卡
		/// </summary>
		/// <param name="NAME">姓名</param>
		/// <param name="JPDM">卡姓名简拼</param>
		/// <param name="OUTID">证件号</param>
		/// <param name="SEX">性别</param>
		/// <param name="MEDICALTYPE">医疗类别</param>
		/// <param name="COUNTRY">国家</param>
		/// <param name="NATION">民族</param>
		/// <param name="CARDTYPE">证卡类型</param>
		/// <param name="CARDSFID">证卡身份</param>
		/// <param name="CARDFUNC">卡功能</param>
		/// <param name="IDCARDNO">身份证号</param>
		/// <param name="BANKCARDNO">金融账号</param>
		/// <param name="CUSTDEPT">客户部门</param>
		/// <param name="OPENDT">启用日期</param>
		/// <param name="NOUSEDT">失效日期</param>
		/// <param name="EMPCODE">操作员工代码</param>
		/// <param name="SERVERID">所在区域</param>
		/// <param name="SCARDSNR">批量发卡起始卡面号</param>
		/// <param name="CustomerID">返回的客户号</param>
		/// <param name="PWD">返回的密码</param>
		/// <param name="MSG">返回信息</param>
		/// <param name="RET">返回代码</param>
		/// <param name="DeptInfo">密钥批代码</param>
		/// <param name="TERMID">终端机代码</param>
		/// <param name="RESTORE">补助金额</param>
		/// <returns>成功true,failed false</returns>
		public bool 发放新卡(string NAME,string JPDM,string OUTID,decimal SEX,decimal MEDICALTYPE,string COUNTRY,string NATION,decimal CARDTYPE,decimal CARDSFID,
			decimal CARDFUNC,string IDCARDNO,string BANKCARDNO,string CUSTDEPT,string OPENDT,string NOUSEDT,string EMPCODE,decimal SERVERID,string SCARDSNR,BASE_CUSTDEPTInfo DeptInfo,decimal TERMID,decimal RESTORE,ref decimal CustomerID,ref decimal CardNo, ref string PWD ,ref string MSG,ref decimal RET)
		{
			BASE_CUSTOMERS Base_CustomersBLL = new BASE_CUSTOMERS();
			try
			{
				// The output parameter order here differs from PROC_INPUTDATA: PWD, MSG and RET
				// come before CustomerID and CardNo.
				Base_CustomersBLL.PROC_MAKECARD_NEW(NAME,JPDM,OUTID,SEX,MEDICALTYPE,COUNTRY,NATION,
                    CARDTYPE,CARDSFID,CARDFUNC,IDCARDNO,BANKCARDNO,CUSTDEPT,OPENDT,
					NOUSEDT,EMPCODE,SERVERID,SCARDSNR,DeptInfo.BATNUM,TERMID,RESTORE,out PWD ,out MSG,out RET,out CustomerID,out CardNo);
				if(RET==100)
				{
					return true;
				}

			}
			catch (Exception e)
			{
				throw new Exception (e.Message); 
			}
			return false;
		}

		
		//批量发卡
		/// <summary>
		/// 批量发卡
		/// </summary>
		/// <param name="OUTID">证件号</param>
		/// <param name="OPENDT">启用日期</param>
		/// <param name="EMPCODE">操作员代码</param>
		/// <param name="SCardSNR">起始卡面号</param>
		/// <param name="OpType">操作标志</param>
		/// <param name="SumFare">总额</param>
		/// <param name="SumConsumeFare">累计消费额</param>
		/// <param name="SumAddFare">累计补助额</param>
		/// <param name="OpCount">人数</param>
		/// <param name="TERMID">终端机</param>
		/// <param name="yfje">应返金额</param>
		/// <param name="ifPushFare">余额是否并入消费金额</param>
		/// <param name="oddFare">多出金额</param>
		/// <param name="subOddFare">退款金额</param>
		/// <param name="Restore">补助金额</param>
		/// <param name="CustomerID">返回的客户代码</param>
		/// <param name="CardNo">返回的证卡记录编号</param>
		/// <param name="PWD">返回的密钥</param>
		/// <param name="MSG">返回信息</param>
		/// <param name="RET">返回代码</param>
		/// <returns>成功true,failed false</returns>
		public bool 批量发卡(string OUTID,string OPENDT,string EMPCODE,string SCardSNR,decimal OpType,decimal SumFare,decimal SumConsumeFare,
			decimal SumAddFare,decimal OpCount,decimal TERMID,decimal yfje,string ifPushFare,decimal oddFare,decimal subOddFare,decimal Restore,
			ref decimal CustomerID,ref decimal CardNo,ref string PWD,ref string MSG,ref decimal RET)
		{
			BASE_CUSTOMERS Base_CustomersBLL = new BASE_CUSTOMERS();
			try
			{
				// OUTID comes before EMPCODE, and OPENDT follows EMPCODE, which is a different
				// order from this method's own parameters.
				Base_CustomersBLL.PROC_MAKECARD_ALL(
					OUTID,EMPCODE,OPENDT,SCardSNR,OpType,SumFare,SumConsumeFare,SumAddFare,
					OpCount,TERMID,yfje,ifPushFare,oddFare,subOddFare,Restore,		
					out PWD,out MSG, out RET,out CustomerID, out CardNo);		
				// As with the other card calls, only 100 counts as success.
				if(RET==100)
				{
					return true;
				}
			}
			catch (Exception e)
			{
				throw new Exception (e.Message); 
			}
			return false;
		}

		//客户卡更换记录
		/// <summary>
		/// 客户卡更换记录
		/// </summary>
		/// <param name="CUSTOMERID">证卡标志</param>
		/// <param name="CFLG">卡标志</param>
		/// <returns>ArrayList</returns>
		public ArrayList GetCardMakeRec(decimal CUSTOMERID,decimal CFLG)
		{			
			REC_CARD_MAKE obj = new REC_CARD_MAKE();
			try
			{
				return obj.GetByCustIDFlag(CUSTOMERID,CFLG);
			}
			catch (Exception e)
			{
				throw new Exception (e.Message); 
			}
		}

		//发放补助
		/// <summary>
		/// 发放补助
		/// </summary>
		/// <param name="CUSTOMERID">证卡标志</param>
		/// <param name="SUMFARE">总金额</param>
		/// <param name="ODDFARE">退补差额</param>
		/// <param name="RESTORE">补助金额</param>
		/// <param name="CARDSN">新卡账号</param>
		/// <param name="ADDFARE">补助金额</param>
		/// <param name="MSG">返回信息</param>
		/// <param name="RET">返回代码</param>
		/// <returns>成功true,failed false</returns>
		public bool ProcFreezeFare(decimal CUSTOMERID,decimal SUMFARE,decimal ODDFARE,decimal RESTORE,
			ref decimal CARDSN,ref decimal ADDFARE,ref string MSG,ref decimal RET)
		{			
			BASE_CUSTOMERS obj = new BASE_CUSTOMERS();
			try
			{
				// CARDSN and ADDFARE are set by the procedure and are meaningful only when RET is
				// 100.
				obj.PROC_ADDFREEZEFARE(CUSTOMERID,SUMFARE,ODDFARE,RESTORE,out MSG,out RET,out CARDSN,out ADDFARE);
				if(RET==100)
				{
					return true;
				}
			}
			catch (Exception e)
			{
				throw new Exception (e.Message); 
			}
			return false;
		}

		//是否已发放补助
		/// <summary>
		/// 是否已发放补助
		/// </summary>
		/// <param name="CUSTOMERID">证卡标志</param>
		/// <returns>true or false</returns>
		public bool IfHaveFreezeFare(decimal CUSTOMERID)
		{
			// Returns true when any make record with flag 0 has a card account number lower than
			// the customer's current one. This means the card has been reissued since that record.
			REC_CARD_MAKE obj = new REC_CARD_MAKE();
			REC_CARD_MAKEInfo objinfo= new REC_CARD_MAKEInfo ();
			BASE_CUSTOMERS objcust=new BASE_CUSTOMERS();
			BASE_CUSTOMERSInfo objcustinfo=new BASE_CUSTOMERSInfo ();
			try
			{
				objcustinfo.CUSTOMERID=CUSTOMERID;
				objcust.Load (objcustinfo);//总是取该客户最新的一条证卡信息，保存的卡账号
				// An empty record list returns false.
				ArrayList alCardMake=obj.GetByCustIDFlag(CUSTOMERID,0);
				foreach (object objRec in alCardMake)
				{
					objinfo=(REC_CARD_MAKEInfo)objRec;
					if (objinfo.CARDSN<objcustinfo.CARDSN)
					{//发生了补办行为
						return true;
					}
				}
				return false;
			}
			catch (Exception e)
			{
				throw new Exception (e.Message); 
			}
		}
	}
}
