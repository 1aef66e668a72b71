using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PLBudgetManager
    {
        public bool AddPLBudgetInfo(PLBudgetInfo plbudgetinfo)
        {
            return Table.Insert(plbudgetinfo);
        }

        public bool DeletePLBudgetInfo(Guid budgetguid)
        {
            return Table.Delete<PLBudgetInfo>(budgetguid);
        }

        public Dictionary<string, DataTable> GetPLSaleClientReport(Dictionary<string, object> bParameters, List<string> WebSiteList)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public IList<PLBudgetInfo> SelectPLBudgetInfoList(GoldBudgetQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public PLBudgetInfo TotalUpBudget(DateTime StartTime, DateTime EndTime)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool UpdatePLBudgetInfo(PLBudgetInfo budgetinfo)
        {
            return Table.Update(budgetinfo);
        }
    }
}
