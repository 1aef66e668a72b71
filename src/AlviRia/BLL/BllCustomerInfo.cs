/*
 * Wraps the BASE_CUSTOMERS data class for customer lookups and updates. Each method creates its
 * own BASE_CUSTOMERS instance, so no state is shared between calls. The lookup methods replace
 * empty filter strings with fixed digit strings before querying. They fill the caller's ArrayList
 * or DataSet by reference, or return the result, and rethrow any failure as a plain Exception that
 * carries only the original message. The update methods pass their arguments straight through and
 * have no exception handling.
 */
using System;
using System.Collections;
using System.Data;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
    public class BllCustomerInfo
    {

        public BllCustomerInfo()
        {
        }
        /// <summary>
        /// Returns 0 whenever the lookup completes, and any failure surfaces as an exception
        /// instead of a nonzero code, so callers read results only from al. A null argument is not
        /// replaced, because only an exact empty string matches these checks.
        /// </summary>
        public long GetCustInfo(string OUTID, string NAME, string IDCARDNO, ref ArrayList al)
        {
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            try
            {
                if (OUTID == "")
                    OUTID = "000000000000000000";

                if (NAME == "")
                    NAME = "00000000000000000000";

                if (IDCARDNO == "")
                    IDCARDNO = "111111111111111111";

                objData.PROC_GETCUSTINFO_dark(OUTID, NAME, IDCARDNO, ref al);


                return 0;

            }
            catch (Exception Err)
            { throw new Exception(Err.Message); }
        }
        /// <summary>
        /// illegibility picks which lookup fills ds: true calls PROC_GETCUSTINFO_darkDS and false
        /// calls PROC_GETCUSTINFODS. The same empty-string substitution applies before either call.
        /// </summary>
        public long GetCustInfoDS(string OUTID, string NAME, bool illegibility, string IDCARDNO, ref DataSet ds)
        {
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            try
            {
                if (OUTID == "")
                    OUTID = "000000000000000000";

                if (NAME == "")
                    NAME = "00000000000000000000";

                if (IDCARDNO == "")
                    IDCARDNO = "111111111111111111";
                if (illegibility == true)
                    objData.PROC_GETCUSTINFO_darkDS(OUTID, NAME, IDCARDNO, ref ds);
                else
                    objData.PROC_GETCUSTINFODS(OUTID, NAME, IDCARDNO, ref ds);

                return 0;
            }
            catch (Exception Err)
            { throw new Exception(Err.Message); }
        }
        /// <summary>
        /// If GetByOutID throws, the freshly created list is discarded and the caller gets the
        /// rethrown exception rather than an empty list.
        /// </summary>
        public ArrayList GetCustInfoByOutID(string OUTID)
        {
            ArrayList al = new ArrayList();
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            try
            {
                al = objData.GetByOutID(OUTID);
            }
            catch (Exception Err)
            { throw new Exception(Err.Message); }
            return al;
        }
        public DataSet GetCustInfoByCustDept(string CUSTDEPT)
        {
            DataSet ds = new DataSet();
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            try
            {
                ds = objData.GetByCustDeptDS(CUSTDEPT);
            }
            catch (Exception Err)
            { throw new Exception(Err.Message); }
            return ds;
        }
        public void UpdateCustomer(string NAME, string JPDM, string OUTID,
            decimal SEX, decimal MEDICALTYPE, string COUNTRY, string NATION,
            decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC, string IDCARDNO, string BANKCARDNO, string CUSTDEPT,
            decimal RESTORE, decimal CUSTOMERID, int CERTIFICATEID, int ISBIGFARECARD, int REGSTARTYEAR,
            ref decimal CARDNO, ref string MSG, ref decimal RET)
        {
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            // Results come back only through CARDNO, MSG and RET. Exceptions from the data layer
            // propagate unchanged because there is no catch here.
            objData.PROC_UPDATECUSTINFO(NAME, JPDM, OUTID, SEX, MEDICALTYPE, COUNTRY, NATION,
                CARDTYPE, CARDSFID, CARDFUNC, IDCARDNO, BANKCARDNO, CUSTDEPT,
                RESTORE, CUSTOMERID, CERTIFICATEID, ISBIGFARECARD, REGSTARTYEAR,
                ref CARDNO, ref MSG, ref RET);
        }
        public void UpdateSXFFlag(string IFPUSHFARE, decimal CUSTOMERID)
        {
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            objData.UpdateIFPUSHFARE(IFPUSHFARE, CUSTOMERID);
        }
        public void UpdatePhoto(BASE_CUSTOMERSInfo CustInfo)
        {
            BASE_CUSTOMERS objData = new BASE_CUSTOMERS();
            objData.Update(CustInfo);
        }

    }
}
