/*
 * Manages the currency exchange rate table. Add, Edit and Delete write through DAL.Saleanalyse and
 * raise a Trigger.SysMoneyRateCall event only when the write succeeds. GetList and GetRate map
 * query rows into SystemMoneyRate objects, with DBNull defaults. GetMoneyRate combines two GetRate
 * lookups into a cross rate between two currencies.
 */
namespace BLL.Sys
{
    using Model;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using BLL.Event;

    /// <summary>
    /// 汇率处理类
    /// </summary>
    public class MoneyRate
    {
        /// <summary>
        /// 添加新汇率
        /// </summary>
        /// <param name="rate"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool Add(SystemMoneyRate rate, Entity.SysUser operater)
        {
            bool result = DAL.Saleanalyse.InsertSystemMoneyRate(rate);
            if (result)
            {
                // The event receives the whole rate object, and only after the insert reports
                // success.
                Trigger.SysMoneyRateCall(EventType.Add, rate);
            }
            return result;
        }

        /// <summary>
        /// 编辑汇率
        /// </summary>
        /// <param name="rate"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool Edit(SystemMoneyRate rate, Entity.SysUser operater)
        {
            // Name, rate and unit are the only columns updated; the row is chosen by rate.Guid.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SystemMoneyRate.MoneyName, rate.MoneyName);
            ht.Add(Model.ARule.SystemMoneyRate.MoneyRate, rate.MoneyRate);
            ht.Add(Model.ARule.SystemMoneyRate.MoneyUnit, rate.MoneyUnit);
            bool result = DAL.Saleanalyse.UpdateSystemMoneyRate(ht, rate.Guid);
            if (result)
            {
                Trigger.SysMoneyRateCall(EventType.Edit, rate);
            }
            return result;
        }

        /// <summary>
        /// 删除汇率
        /// </summary>
        /// <param name="rateguid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool Delete(Guid rateguid, Entity.SysUser operater)
        {
            bool result = DAL.Saleanalyse.DeleteSystemMoneyRate(rateguid);
            if (result)
            {
                // A Remove event carries only the Guid, not a SystemMoneyRate as Add and Edit do,
                // so handlers must check the payload type against the event type.
                Trigger.SysMoneyRateCall(EventType.Remove, rateguid);
            }
            return result;
        }

        /// <summary>
        /// 获得汇率集
        /// </summary>
        /// <returns></returns>
        public static IList<SystemMoneyRate> GetList()
        {
            IList<SystemMoneyRate> rates = new List<SystemMoneyRate>();
            Hashtable ht = new Hashtable();
            // An empty filter table asks for every rate.
            DataSet ds = DAL.Saleanalyse.SelectSystemMoneyRateList(ht);
            // No data gives an empty list, never null.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
            {
                return rates;
            }
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SystemMoneyRate rate = new SystemMoneyRate();
                rate.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                rate.MoneyName = dt.Rows[i]["MoneyName"] != DBNull.Value ? dt.Rows[i]["MoneyName"].ToString() : "";
                rate.MoneyRate = dt.Rows[i]["MoneyRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["MoneyRate"].ToString()) : 0;
                rate.MoneyUnit = dt.Rows[i]["MoneyUnit"] != DBNull.Value ? dt.Rows[i]["MoneyUnit"].ToString() : "";
                rates.Add(rate);
            }
            dt.Dispose();
            ds.Dispose();
            return rates;

        }

        /// <summary>
        ///  根据汇率名称获得汇率
        /// </summary>
        /// <param name="maneyname"></param>
        /// <returns></returns>
        public static SystemMoneyRate GetRate(string maneyname)
        {
            // Only an empty string is turned away here; the lookup takes the first row that
            // matches the name.
            if (maneyname == string.Empty)
            {
                return null;
            }
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SystemMoneyRate.MoneyName, maneyname);
            DataSet ds = DAL.Saleanalyse.SelectSystemMoneyRateList(ht);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            SystemMoneyRate rate = new SystemMoneyRate();
            rate.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            rate.MoneyName = dt.Rows[0]["MoneyName"] != DBNull.Value ? dt.Rows[0]["MoneyName"].ToString() : "";
            rate.MoneyRate = dt.Rows[0]["MoneyRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["MoneyRate"].ToString()) : 0;
            rate.MoneyUnit = dt.Rows[0]["MoneyUnit"] != DBNull.Value? dt.Rows[0]["MoneyUnit"].ToString() : "";
            return rate;
        }

        /// <summary>
        /// 根据两个币种关系获得之间的汇率
        /// </summary>
        /// <param name="basemoney"></param>
        /// <param name="targetmoney"></param>
        /// <returns></returns>
        public static decimal GetMoneyRate(string basemoney, string targetmoney)
        {
            // Zero is returned for missing names, an unknown currency or a zero target rate, so 0
            // means that no rate is available.
            if (basemoney == null || basemoney == string.Empty
                || targetmoney == null || targetmoney == string.Empty)
            {
                return 0;
            }
            SystemMoneyRate baserate = GetRate(basemoney);
            SystemMoneyRate targetrate = GetRate(targetmoney);
            if (baserate == null || targetrate == null || targetrate.MoneyRate == 0)
            {
                return 0;
            }
            decimal rate = 0;

            // Example: a base rate of 7.2 and a target rate of 1.2 give 7.2 / 1.2 = 6. A negative
            // quotient is clamped to 0.
            rate = baserate.MoneyRate / targetrate.MoneyRate;
            return rate<0 ? 0 : rate;

        }
    }
}
