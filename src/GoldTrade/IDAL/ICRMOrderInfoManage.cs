/*
 * Declares the data-access contract for CRM orders: add, update and operate on CRMOrderInfo, fetch
 * by Guid or user name, and search by CRMOrderQuery or by dictionaries of named arguments into
 * DataSet or DataTable results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Arguments.CRM;
using Model;

namespace IDAL
{
    public interface ICRMOrderInfoManage
    {
        bool Add(CRMOrderInfo info);

        bool AllocationOrder(Dictionary<string, object> dic);

        bool CheckIsCrm(Guid Guid);

        DataSet CrmChangeWebSiteOrderSearch(Dictionary<string, object> dic);

        DataTable CrmOrderPageSearch(CRMOrderQuery query);

        DataSet CrmOrderSearch(CRMOrderQuery query);

        DataSet CrmSaleOrderAnalysis(Dictionary<string, object> dic);

        DataTable GetCRMUserOrder(string username);

        /// <summary>
        /// Because both strings are ref, callers must assign them before the call and read the
        /// results back from the same variables.
        /// </summary>
        void GetEmails(Guid Guid, ref string email, ref string priceEmail);

        CRMOrderInfo GetInfo(Guid orderguid);

        bool Operate(CRMOrderInfo info);

        Dictionary<string, object> PlayerOlderOrderGet(Guid playerguid);

        bool Update(CRMOrderInfo info);
    }
}
