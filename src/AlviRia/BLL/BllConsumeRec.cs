/*
 * Forwards consumption-record queries and corrections to data-model objects. Each method creates a
 * fresh data-model object and passes its arguments straight through. It returns 0 when the call
 * completes, and rethrows any failure as a new Exception that carries only the original message,
 * so the original exception type and stack trace are lost.
 */
using System;
using System.Data;
namespace AlviRia.BLL
{
    public class BllConsumeRec
    {
        public BllConsumeRec()
        {
        }

        public long GetConsumeRec(decimal CUSTOMERID, string BEGINDT, string ENDDT
    , ref DataSet ds)
        {
            AlviRia.DataModel.REC_CUST_ACC recConsume = new AlviRia.DataModel.REC_CUST_ACC();
            try
            {
                recConsume.GetConsumeByCustIDDateDS(CUSTOMERID, BEGINDT, ENDDT, ref ds);
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Results come back only through the ref parameters CORRECTFC, MSG and RET, which
        /// PROC_CORRECT fills. The long return value is 0 whenever no exception escapes.
        /// </summary>
        public long CorrectConsumeRec(string EMPCODE, string CONSUMEDT, decimal CUSTOMERID, decimal OLDOPFARE
            , decimal NEWOPFARE, decimal RECOPCOUNT, decimal OLDOPCOUNT, decimal OPCOUNT, decimal CARDSN
            , decimal TERMID, decimal RESTORE, ref decimal CORRECTFC, ref string MSG, ref decimal RET)
        {
            AlviRia.DataModel.BASE_CUSTOMERS Cust = new AlviRia.DataModel.BASE_CUSTOMERS();
            try
            {
                Cust.PROC_CORRECT(
                    EMPCODE,
                    CONSUMEDT,
                    CUSTOMERID,
                    OLDOPFARE,
                    NEWOPFARE,
                    RECOPCOUNT,
                    OLDOPCOUNT,
                    OPCOUNT,
                    CARDSN,
                    TERMID,
                    RESTORE,
                    ref CORRECTFC,
                    ref MSG,
                    ref RET);
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
