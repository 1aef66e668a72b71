/*
 * Declares a contract, implemented elsewhere, for entering customer data through 录入信息, issuing
 * cards singly or in bulk, reading card-making records and handling frozen fare. Each bool method
 * also reports through ref parameters such as MSG and RET, and several return the resulting
 * CustomerID, CardNo and PWD.
 */
using System.Collections;

namespace AlviRia.BLL
{
    /// <summary>
    /// 接口
    /// </summary>
    public interface 发卡接口    
    {
        bool 录入信息(string NAME, string JPDM, string OUTID,
            decimal SEX, decimal MEDICALTYPE, string COUNTRY, string NATION,
            decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC,
            string IDCARDNO, string BANKCARDNO, string CUSTDEPT, string OPENDT,
            string NOUSEDT, string EMPCODE, decimal SERVERID, string SCARDSNR, AlviRia.DataModel.BASE_CUSTDEPTInfo DeptInfo,
            ref decimal CustomerID, ref decimal CardNo, ref string PWD, ref string MSG, ref decimal RET);
        /// <summary>
        /// Takes the same parameters as 录入信息 plus TERMID and RESTORE, and returns the same ref
        /// outputs.
        /// </summary>
        bool 发放新卡(string NAME, string JPDM, string OUTID,
            decimal SEX, decimal MEDICALTYPE, string COUNTRY, string NATION,
            decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC,
            string IDCARDNO, string BANKCARDNO, string CUSTDEPT, string OPENDT,
            string NOUSEDT, string EMPCODE, decimal SERVERID, string SCARDSNR, AlviRia.DataModel.BASE_CUSTDEPTInfo DeptInfo, decimal TERMID, decimal RESTORE,
            ref decimal CustomerID, ref decimal CardNo, ref string PWD, ref string MSG, ref decimal RET);
        /// <summary>
        /// Unlike the two single-card methods, this takes no personal details. The customer is
        /// named by OUTID, and the call carries fare totals, counts and fare flags instead.
        /// </summary>
        bool 批量发卡(string OUTID, string OPENDT, string EMPCODE, string SCardSNR, decimal OpType, decimal SumFare, decimal SumConsumeFare, decimal SumAddFare,decimal OpCount,decimal TERMID,decimal yfje,
            string ifPushFare, decimal oddFare, decimal subOddFare, decimal Restore,
            ref decimal CustomerID, ref decimal CardNo, ref string PWD, ref string MSG, ref decimal RET);
        ArrayList GetCardMakeRec(decimal CUSTOMERID, decimal CFLG);
        bool ProcFreezeFare(decimal CUSTOMERID, decimal SUMFARE, decimal ODDFARE, decimal RESTORE,
            ref decimal CARDSN, ref decimal ADDFARE, ref string MSG, ref decimal RET);
        bool IfHaveFreezeFare(decimal CUSTOMERID);
    }
}
