/*
 * Updates service-request transaction records through the stored procedure csrectranssave_sp, with
 * one call for the mail record and one for the WWW record. UpdateAccountRec ties the methods
 * together. It reads the request's TransReason through GetTransReason and looks up the employee's
 * existing accounts. For each of the Email and WWW account types that has no row, it calls
 * UpdateEmailRec or UpdateWWWRec with status "no". Every failure reaches the caller as a plain
 * Exception that carries only the original message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using Websharp.Base;
using CommonFuns;

namespace BLL.CS
{
    public class csReqTrans
    {
        public csReqTrans()
        {
        }


        /// <summary>
        /// 修改服务邮箱工单状态
        /// </summary>
        /// <param name="pReqNo"></param>
        /// <param name="pDocStatus"></param>
        /// <param name="pLastEditBy"></param>
        public void UpdateEmailRec(string pReqNo, string pDocStatus, string pLastEditBy)
        {
            try
            {
                QueryParameterCollection myParas = new QueryParameterCollection();

                // Status is compared ignoring case. "no" and "modify" choose EDITPRO, "del"
                // chooses EDITPRO2, and any other status adds no @trantype parameter. A null
                // status throws here and comes out through the catch.
                if (pDocStatus.ToLower() == "no" || pDocStatus.ToLower() == "modify")
                {
                    myParas.Add("@trantype", "EDITPRO");
                }
                else if (pDocStatus.ToLower() == "del")
                {
                    myParas.Add("@trantype", "EDITPRO2");
                }

                myParas.Add("@reqno", pReqNo);
                myParas.Add("@doctype", "Email");
                myParas.Add("@docstatus", pDocStatus);
                myParas.Add("@isfinishpro", 1);
                myParas.Add("@properson", pLastEditBy);
                // Seconds are dropped from the processing time, so a time of 14:05:59 is sent as
                // 14:05 after the date part.
                myParas.Add("@protime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                myParas.Add("@lasteditby", pLastEditBy);

                // The connection has to be opened before ExecuteNonQuery and is closed after the
                // call returns.
                BLLBase myBLL = new BLLBase();
                myBLL.DBConn.Open();
                myBLL.DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "csrectranssave_sp", myParas);
                myBLL.DBConn.Close();
            }
            catch (Exception ex)
            {
                // Only the message is kept, so the caller gets a new plain Exception with no inner
                // exception and a new stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改WWW工单状态
        /// </summary>
        /// <param name="pReqNo"></param>
        /// <param name="pDocStatus"></param>
        /// <param name="pLastEditBy"></param>
        public void UpdateWWWRec(string pReqNo, string pDocStatus, string pLastEditBy)
        {
            try
            {
                QueryParameterCollection myParas = new QueryParameterCollection();

                // Unlike UpdateEmailRec, the type here is EDIT whatever pDocStatus is. Both the
                // ser and pro finish flags are set, with pLastEditBy recorded as both persons.
                myParas.Add("@trantype", "EDIT");
                myParas.Add("@reqno", pReqNo);
                myParas.Add("@doctype", "WWW");
                myParas.Add("@docstatus", pDocStatus);
                myParas.Add("@isfinishser", 1);
                myParas.Add("@serperson", pLastEditBy);
                myParas.Add("@sertime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                myParas.Add("@isfinishpro", 1);
                myParas.Add("@properson", pLastEditBy);
                myParas.Add("@protime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                myParas.Add("@lasteditby", pLastEditBy);

                BLLBase myBLL = new BLLBase();
                myBLL.DBConn.Open();
                myBLL.DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "csrectranssave_sp", myParas);
                myBLL.DBConn.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 修改关联帐号信息
        /// </summary>
        /// <param name="pEmpNo"></param>
        /// <param name="pReqNo"></param>
        /// <param name="pLastEditBy"></param>
        public void UpdateAccountRec(string pEmpNo, string pReqNo, string pLastEditBy)
        {
            try
            {
                string strTransReason = GetTransReason(pReqNo);
                // Only the codes BIZC-001 and BIZC-004, matched ignoring case, lead to any update.
                // When no request row exists, GetTransReason returns an empty string, which
                // matches neither code, so nothing is written.
                if (strTransReason.ToUpper().Equals("BIZC-001") || strTransReason.ToUpper().Equals("BIZC-004"))
                {
                    QueryParameterCollection myParas = new QueryParameterCollection();
                    myParas.Add("@trantype", "SelAccountSingly");
                    myParas.Add("@empno", pEmpNo);
                    DataSet MyDS = new BLLBase().DBConn.ExecuteDataset(CommandType.StoredProcedure, "account_basicinfosel_sp", myParas);

                    if (MyDS != null && MyDS.Tables.Count > 0)
                    {
                        // Rows are split by AccountType. For example, an employee with one Email
                        // row and no WWW row gives drsEmail.Length 1 and drsWWW.Length 0, so only
                        // UpdateWWWRec runs.
                        DataRow[] drsEmail = MyDS.Tables[0].Select("AccountType='Email'");
                        DataRow[] drsWWW = MyDS.Tables[0].Select("AccountType='WWW'");

                        if (drsEmail.Length < 1)
                        {
                            new csReqTrans().UpdateEmailRec(pReqNo, "no", pLastEditBy);
                        }
                        // The two checks are independent, so an employee with no accounts at all
                        // gets both records marked "no", each through its own procedure call.
                        if (drsWWW.Length < 1)
                        {
                            new csReqTrans().UpdateWWWRec(pReqNo, "no", pLastEditBy);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Calls csreqtranssel_sp with trantype ONE and returns TransReason from the first row. It
        /// returns an empty string when no table or row comes back.
        /// </summary>
        private string GetTransReason(string pReqNo)
        {

            QueryParameterCollection myParas = new QueryParameterCollection();

            myParas.Add("@trantype", "ONE");
            myParas.Add("@reqno", pReqNo);

            BLLBase BLL = new BLLBase();
            DataSet MyDS = BLL.DBConn.ExecuteDataset(
                                CommandType.StoredProcedure,
                                "csreqtranssel_sp", myParas
                            );

            if (MyDS != null && MyDS.Tables.Count > 0 && MyDS.Tables[0].Rows.Count > 0)
            {
                return MyDS.Tables[0].Rows[0]["TransReason"].ToString();
            }
            else return "";
        }
    }
}
