/*
 * Declares ProcChgAcc, which takes fare amounts and a direction DIR for a customer and reports its
 * outcome through MSG, RET and its bool result.
 */
using System;
namespace AlviRia.BLL
{
    /// <summary>
    /// 接口
    /// </summary>
    public interface 收付款接口
    {
        bool ProcChgAcc(string EMPCODE, DateTime OPDT,
            decimal CUSTOMERID, decimal OPFARE, decimal DIR, decimal SUMFARE, decimal ODDFARE,decimal OPCOUNT, decimal CARDSN,
            decimal TERMID, decimal RESTORE,
            ref string MSG, ref decimal RET);
    }
}
