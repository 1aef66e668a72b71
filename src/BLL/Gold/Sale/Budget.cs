/*
 * Business layer for gold sales budgets: thin checks in front of DAL.GoldBudgetManage for adding,
 * updating, deleting and listing budget records, plus a daily report builder.
 * SelectGoldBudgetDayPeport returns the planned budget list unchanged alongside two realized views
 * built from report rows: one total per game code, and one per website type per game code. It
 * queries the data layer once per website type with a shared parameter Hashtable, derives cost and
 * profit columns in each returned DataTable, then adds the figures into pre-created entries whose
 * game codes match.
 */
using Arguments;
using Entity;
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BLL.Gold.Sale
{
    public class Budget
    {
        public static bool AddBudgetInfo(BudgetInfo info)
        {
            // Records with an empty Guid are refused before reaching the data layer.
            if (info == null || info == null || info.Guid == Guid.Empty)
            {
                return false;
            }
            return DAL.GoldBudgetManage.AddBudgetInfo(info);
        }
        public static BudgetResult SelectGoldBudgetDayPeport(GoldBudgetQuery query)
        {
            if (query == null)
            {
                return null;
            }
            // Planned budgets are returned as is; only the realized figures below are computed.
            IList<BudgetEntity> DayBudget = DAL.GoldBudgetManage.SelectGoldBudgetList(query);
            IList<BudgetEntity> DayRealization = new List<BudgetEntity>();
            string strGameCode;
            BudgetEntity info;
            // One zeroed entry per requested game code, so codes with no report rows still appear
            // with zero totals; GameCodeList and TypeEntity must be non-null here, as foreach and
            // Count would throw on null.
            foreach (string GameCode in (IEnumerable<string>)query.GameCodeList)
            {
                strGameCode = GameCode;
                info = new BudgetEntity();
                info.GameCode = strGameCode;
                DayRealization.Add(info);
            }
            IList<WebSiteBudget> webSiteDayrealization = new List<WebSiteBudget>();
            // Same zeroed grid per website type: each WebSiteBudget gets its own BudgetEntity for
            // every game code.
            for (int i = 0; i < query.TypeEntity.Count; i++)
            {
                WebSiteBudget webSite = new WebSiteBudget();
                webSite.WebSiteMark = query.TypeEntity[i].WebSiteType;
                foreach (string GameCode in (IEnumerable<string>)query.GameCodeList)
                {
                    strGameCode = GameCode;
                    BudgetEntity Budget = new BudgetEntity();
                    Budget.GameCode = strGameCode;
                    Budget.WebSiteMark = webSite.WebSiteMark;
                    webSite.WebSiteBudgetList.Add(Budget);
                }
                webSiteDayrealization.Add(webSite);
            }

            // Filter parameters for the report query; TimeEnd and TimeStart are added only when
            // non-null, and Rate only when USDRate is nonzero.
            Hashtable ht = new Hashtable();
            if (query.GameCodeList != null && query.GameCodeList.Count > 0)
            {
                string[] gamecodearry = new string[query.GameCodeList.Count];
                for (int i = 0; i < query.GameCodeList.Count; i++)
                {
                    gamecodearry[i] = query.GameCodeList[i];
                }
                ht.Add("GameCode", gamecodearry);
            }
            if (query.EndTime != null)
            {
                ht.Add("TimeEnd", query.EndTime);
            }
            if (query.StartTime != null)
            {
                ht.Add("TimeStart", query.StartTime);
            }
            if (query.USDRate != 0)
            {
                ht.Add("Rate", query.USDRate);
            }
            // WebSite is reset for each website type so a type with no site list queries with an
            // empty string instead of the previous type's list.
            ht.Add("WebSite", string.Empty);
            for (int i = 0; i < query.TypeEntity.Count; i++)
            {
                ht["WebSite"] = string.Empty;
                if (query.TypeEntity.Count > 0 && query.TypeEntity[i].WebSiteList != null && query.TypeEntity[i].WebSiteList.Count > 0)
                {
                    ht["WebSite"] = query.TypeEntity[i].WebSiteList;
                }
                // One report query per website type; a null or empty table skips that type,
                // leaving its entries at zero.
                DataTable dataBudget = DAL.GoldBudgetManage.SelectGoldBudgetDayPeport(ht);
                if (dataBudget != null && dataBudget.Rows.Count > 0)
                {
                    for (int j = 0; j < dataBudget.Rows.Count; j++)
                    {
                        // The casts on these lines need decimal values in every listed column; a
                        // DBNull there makes the cast throw.
                        dataBudget.Rows[j]["SumTradePrice"] = (decimal)dataBudget.Rows[j]["SumTradePrice"];
                        // These five steps leave SumEarnPrice as read and set SaleCost to
                        // SumTradePrice minus SumEarnPrice: with SumTradePrice 100 and
                        // SumEarnPrice 30, SumEarnPrice becomes 70 and SaleCost 30, then the swap
                        // gives SaleCost 70 and SumEarnPrice 30.
                        dataBudget.Rows[j]["SumEarnPrice"] = (decimal)dataBudget.Rows[j]["SumTradePrice"] - (decimal)dataBudget.Rows[j]["SumEarnPrice"];
                        dataBudget.Rows[j]["SaleCost"] = (decimal)dataBudget.Rows[j]["SumTradePrice"] - (decimal)dataBudget.Rows[j]["SumEarnPrice"];
                        decimal SaleCost = (decimal)dataBudget.Rows[j]["SaleCost"];
                        dataBudget.Rows[j]["SaleCost"] = dataBudget.Rows[j]["SumEarnPrice"];
                        dataBudget.Rows[j]["SumEarnPrice"] = SaleCost;
                        // SumGLYHCost is SumGLCost plus SumYHCost, and PrieBckGold subtracts it
                        // from SumEarnPrice: with SumEarnPrice 30, SumGLCost 5 and SumYHCost 3
                        // this gives 8 and 22.
                        dataBudget.Rows[j]["SumGLYHCost"] = (decimal)dataBudget.Rows[j]["SumGLCost"] + (decimal)dataBudget.Rows[j]["SumYHCost"];
                        dataBudget.Rows[j]["PrieBckGold"] = (decimal)dataBudget.Rows[j]["SumEarnPrice"] - (decimal)dataBudget.Rows[j]["SumGLYHCost"];
                        // SumGameEarn removes the seven further cost columns from PrieBckGold; if
                        // those add up to 10, the 22 above becomes 12.
                        dataBudget.Rows[j]["SumGameEarn"] = (decimal)dataBudget.Rows[j]["PrieBckGold"] -
                                                    (decimal)dataBudget.Rows[j]["SumCBCost"] -
                                                    (decimal)dataBudget.Rows[j]["SumBounsPay"] -
                                                    (decimal)dataBudget.Rows[j]["SumMorePay"] -
                                                    (decimal)dataBudget.Rows[j]["SumCDKprice"] -
                                                    (decimal)dataBudget.Rows[j]["SumAuctionPay"] -
                                                    (decimal)dataBudget.Rows[j]["SumDisabledCost"];
                        // Money columns are rounded to two places with halves away from zero, so
                        // 12.345 becomes 12.35 and -12.345 becomes -12.35.
                        if (dataBudget.Rows[j]["SumTradePrice"] != DBNull.Value)
                        {
                            dataBudget.Rows[j]["SumTradePrice"] = Math.Round((decimal)dataBudget.Rows[j]["SumTradePrice"], 2, MidpointRounding.AwayFromZero);
                        }
                        if (dataBudget.Rows[j]["SumEarnPrice"] != DBNull.Value)
                        {
                            dataBudget.Rows[j]["SumEarnPrice"] = Math.Round((decimal)dataBudget.Rows[j]["SumEarnPrice"], 2, MidpointRounding.AwayFromZero);
                        }
                        if (dataBudget.Rows[j]["SumGLYHCost"] != DBNull.Value)
                        {
                            dataBudget.Rows[j]["SumGLYHCost"] = Math.Round((decimal)dataBudget.Rows[j]["SumGLYHCost"], 2, MidpointRounding.AwayFromZero);
                        }
                        if (dataBudget.Rows[j]["SumGameEarn"] != DBNull.Value)
                        {
                            dataBudget.Rows[j]["SumGameEarn"] = Math.Round((decimal)dataBudget.Rows[j]["SumGameEarn"], 2, MidpointRounding.AwayFromZero);
                        }
                    }
                    // Commits the edits so the rows carry no pending changes.
                    dataBudget.AcceptChanges();
                    BudgetEntity info2;
                    BudgetEntity entityGold;
                    WebSiteBudget webSiteInfo;
                    IList<BudgetEntity> webSiteBudegetList;
                    for (int j = 0; j < dataBudget.Rows.Count; j++)
                    {
                        info2 = new BudgetEntity();
                        info2.GameCode = ((dataBudget.Rows[j]["GameCode"] != DBNull.Value) ? dataBudget.Rows[j]["GameCode"].ToString() : string.Empty);
                        // Report columns map to entity fields: SumTradePrice to InCome,
                        // SumEarnPrice to Accrual, SumGLYHCost to AdRate and SumGameEarn to
                        // Proffer; DBNull gives 0.
                        info2.InCome = (dataBudget.Rows[j]["SumTradePrice"] != DBNull.Value) ? ((decimal)dataBudget.Rows[j]["SumTradePrice"]) : 0m;
                        info2.Accrual = (dataBudget.Rows[j]["SumEarnPrice"] != DBNull.Value) ? ((decimal)dataBudget.Rows[j]["SumEarnPrice"]) : 0m;
                        info2.AdRate = (dataBudget.Rows[j]["SumGLYHCost"] != DBNull.Value) ? ((decimal)dataBudget.Rows[j]["SumGLYHCost"]) : 0m;
                        info2.Proffer = (dataBudget.Rows[j]["SumGameEarn"] != DBNull.Value) ? ((decimal)dataBudget.Rows[j]["SumGameEarn"]) : 0m;
                        info2.WebSiteMark = query.TypeEntity[i].WebSiteType;
                        // Adds the row into the per-game total across all website types, matching
                        // codes after trimming; only the first matching entry receives it.
                        foreach (BudgetEntity entity in DayRealization)
                        {
                            entityGold = entity;
                            if (info2.GameCode.Trim().Equals(entityGold.GameCode.Trim()))
                            {
                                entityGold.Accrual += info2.Accrual;
                                entityGold.AdRate += info2.AdRate;
                                entityGold.InCome += info2.InCome;
                                entityGold.Proffer += info2.Proffer;
                                // ProfferPercent is recomputed from the running totals rather than
                                // summed, rounded to four places: Proffer 12 over InCome 100 gives
                                // 0.12, and zero income gives 0.
                                entityGold.ProfferPercent = Math.Round(((entityGold.InCome != 0m) ? (entityGold.Proffer / entityGold.InCome) : 0m), 4, MidpointRounding.AwayFromZero);
                                break;
                            }

                        }
                        // Adds the row into the entry for this website type and game code; unlike
                        // the total above there is no break, so a game code listed twice gets the
                        // row added to each of its entries.
                        foreach (WebSiteBudget webSite in webSiteDayrealization)
                        {
                            if (webSite.WebSiteMark.Trim().Equals(query.TypeEntity[i].WebSiteType.Trim()))
                            {
                                webSiteBudegetList = webSite.WebSiteBudgetList;
                                foreach (BudgetEntity budget in webSiteBudegetList)
                                {
                                    if (info2.GameCode.Trim().Equals(budget.GameCode.Trim()))
                                    {
                                        budget.AdRate += info2.AdRate;
                                        budget.Accrual += info2.Accrual;
                                        budget.InCome += info2.InCome;
                                        budget.Proffer += info2.Proffer;
                                        budget.ProfferPercent = Math.Round(((budget.InCome != 0m) ? (budget.Proffer / budget.InCome) : 0m), 4, MidpointRounding.AwayFromZero);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            BudgetResult result = new BudgetResult();
            result.DayBudget = DayBudget;
            result.DayRealization = DayRealization;
            result.WebSiteDayrealization = webSiteDayrealization;
            return result;
        }
        public static IList<BudgetInfo> SelectBudgetInfoList(GoldBudgetQuery query)
        {
            DataTable dtBudgetInfo = DAL.GoldBudgetManage.SelectGoldBudgetInfoList(query);
            // A null table or null Rows gives null here; an empty table also ends in null, through
            // the else branch below.
            if (dtBudgetInfo == null || dtBudgetInfo.Rows == null || dtBudgetInfo.Rows.Count < 0)
            {
                return null;
            }
            IList<BudgetInfo> list = new List<BudgetInfo>();
            if (dtBudgetInfo != null && dtBudgetInfo.Rows != null && dtBudgetInfo.Rows.Count > 0)
            {
                for (int i = 0; i < dtBudgetInfo.Rows.Count; i++)
                {
                    BudgetInfo info = new BudgetInfo();
                    info.Guid = ((dtBudgetInfo.Rows[i]["Guid"] != DBNull.Value) ? ((Guid)dtBudgetInfo.Rows[i]["Guid"]) : Guid.Empty);
                    info.GameCode = (dtBudgetInfo.Rows[i]["GameCode"] != DBNull.Value) ? dtBudgetInfo.Rows[i]["GameCode"].ToString() : string.Empty;
                    info.InCome = (dtBudgetInfo.Rows[i]["InCome"] != DBNull.Value) ? ((decimal)dtBudgetInfo.Rows[i]["InCome"]) : 0m;
                    info.Accrual = (dtBudgetInfo.Rows[i]["Accrual"] != DBNull.Value) ? ((decimal)dtBudgetInfo.Rows[i]["Accrual"]) : 0m;
                    info.AdRate = (dtBudgetInfo.Rows[i]["AdRate"] != DBNull.Value) ? ((decimal)dtBudgetInfo.Rows[i]["AdRate"]) : 0m;
                    info.Proffer = (dtBudgetInfo.Rows[i]["Proffer"] != DBNull.Value) ? ((decimal)dtBudgetInfo.Rows[i]["Proffer"]) : 0m;
                    // Missing start or end times fall back to the fixed default date parsed here
                    // rather than DateTime.MinValue.
                    info.StartTiem = ((dtBudgetInfo.Rows[i]["StartTime"] != DBNull.Value) ? ((DateTime)dtBudgetInfo.Rows[i]["StartTime"]) : DateTime.Parse("1990-1-1"));
                    info.EndTiem = ((dtBudgetInfo.Rows[i]["EndTime"] != DBNull.Value) ? ((DateTime)dtBudgetInfo.Rows[i]["EndTime"]) : DateTime.Parse("1990-1-1"));
                    list.Add(info);
                }
                return list;
            }
            else
            {
                return null;
            }
        }
        public static bool GoldBudgetUpdate(BudgetInfo budget)
        {
            // Update and delete refuse a null record or an empty Guid with false, without calling
            // the data layer.
            if (budget == null || budget.Guid == Guid.Empty)
            {
                return false;
            }
            return DAL.GoldBudgetManage.GoldBudgetInfoUpdate(budget);
        }
        public static bool GoldBudgetDelete(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return false;
            }
            return DAL.GoldBudgetManage.GoldBudgetInfoDelete(guid);
        }
    }
}
