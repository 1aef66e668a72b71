using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class GoldBudgetManage
    {
        public bool AddBudgetInfo(BudgetInfo info)
        {
            return Table.Insert(info);
        }

        public bool GoldBudgetInfoDelete(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool GoldBudgetInfoUpdate(BudgetInfo budget)
        {
            return Table.Update(budget);
        }

        public DataTable SelectGoldBudgetDayPeport(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable SelectGoldBudgetInfoList(GoldBudgetQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public IList<BudgetEntity> SelectGoldBudgetList(GoldBudgetQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
