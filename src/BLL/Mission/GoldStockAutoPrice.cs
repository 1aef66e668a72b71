/*
 * Business layer for automatic stock price mission records, element records and per-game-server
 * mission settings. Apart from the parameterless GetConfigList, every method hands its work to
 * DAL.Mission or DAL.StockProduct with no validation of its own. The edit methods translate a
 * model into a column table, and the list methods map the first table of the returned DataSet into
 * model objects.
 */
using System;
using System.Collections.Generic;
using DAL;
using Model;
using System.Data;
using Entity;
using System.Collections;

namespace BLL.Mission
{
    public class GoldStockAutoPrice
    {
        #region 任务管理
        /// <summary>
        /// 任务建立
        /// </summary>
        /// <param name="mission">任务</param>
        public static bool MissionAdd(MissionStockAutoPriceInfo mission)
        {
            return DAL.Mission.InsertMissionStockAutoPriceInfo(mission);
        }
        /// <summary>
        /// 任务删除
        /// </summary>
        /// <param name="m_Guid">任务Guid</param>
        public static bool MissionDelete(Guid m_Guid)
        {
            return DAL.Mission.DeleteMissionStockAutoPriceInfo(m_Guid);
        }
        /// <summary>
        /// 任务修改
        /// </summary>
        /// <param name="mission">任务</param>
        public static bool MissionEdit(MissionStockAutoPriceInfo mission)
        {
            Hashtable pars = new Hashtable();
            if(mission.Code!=null&&mission.Code!=string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.Code, mission.Code);
            if (mission.Condition1 != null && mission.Condition1 != string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.Condition1, mission.Condition1);
            if (mission.Condition2 != null && mission.Condition2 != string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.Condition2, mission.Condition2);
            if (mission.CreateTime != DateTime.MinValue)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.CreateTime, mission.CreateTime);
            if (mission.GameServerCode != null && mission.GameServerCode != string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.GameServerCode, mission.GameServerCode);
            if (mission.LastRunTime != DateTime.MinValue)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.LastRunTime, mission.LastRunTime);
            if (mission.MissionName != null && mission.MissionName != string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.MissionName, mission.MissionName);
            if (mission.PriceChange != null && mission.PriceChange != string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.PriceChange, mission.PriceChange); 
            if (mission.ValidEndTime != DateTime.MinValue)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.ValidEndTime, mission.ValidEndTime);
            if(mission.ValidStartTime!=DateTime.MinValue)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.ValidStartTime,mission.ValidStartTime);
            if (mission.WebsiteMark != null && mission.WebsiteMark != string.Empty)
                pars.Add(Model.ARule.MissionStockAutoPriceInfo.WebsiteMark, mission.WebsiteMark);
            pars.Add(Model.ARule.MissionStockAutoPriceInfo.Type, mission.Type);
            pars.Add(Model.ARule.MissionStockAutoPriceInfo.Period, mission.Period);
            pars.Add(Model.ARule.MissionStockAutoPriceInfo.Enabled, mission.Enabled);
            return DAL.Mission.UpdateMissionStockAutoPriceInfo(pars, mission.Guid);
        }
        /// <summary>
        /// 任务列表
        /// </summary>
        public static IList<MissionStockAutoPriceInfo> MissionList()
        {
            DataTable dt = DAL.Mission.SelectMissionStockAutoPriceInfoList(new Hashtable()).Tables[0];
            List<MissionStockAutoPriceInfo> rtn = new List<MissionStockAutoPriceInfo>();
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                MissionStockAutoPriceInfo tmp = new MissionStockAutoPriceInfo();
                tmp.Guid = (Guid)dt.Rows[i]["Guid"];
                tmp.Code = (string)dt.Rows[i]["Code"];
                tmp.Condition1 = (string)dt.Rows[i]["Condition1"];
                tmp.Condition2 = (string)dt.Rows[i]["Condition2"];
                tmp.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];
                tmp.Enabled = (bool)dt.Rows[i]["Enabled"];
                tmp.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                tmp.LastRunTime = (DateTime)dt.Rows[i]["LastRunTime"];
                tmp.MissionName = (string)dt.Rows[i]["MissionName"];
                tmp.Period = (int)dt.Rows[i]["Period"];
                tmp.PriceChange = (string)dt.Rows[i]["PriceChange"];
                tmp.Type = (int)dt.Rows[i]["Type"];
                tmp.ValidEndTime = (DateTime)dt.Rows[i]["ValidEndTime"];
                tmp.ValidStartTime = (DateTime)dt.Rows[i]["ValidStartTime"];
                tmp.WebsiteMark = (string)dt.Rows[i]["WebsiteMark"];
                rtn.Add(tmp);
            }
            return rtn;
        }
        #endregion
        #region 要素管理
        /// <summary>
        /// 要素建立
        /// </summary>
        /// <param name="element">要素</param>
        public static bool ElementAdd(MissionStockAuroPriceElement element)
        {
            return DAL.Mission.InsertMissionStockAutoPriceElement(element);
        }
        /// <summary>
        /// 要素修改
        /// </summary>
        /// <param name="element">要素</param>
        public static bool ElementEdit(MissionStockAuroPriceElement element)
        {
            Hashtable pars = new Hashtable();
            pars.Add(Model.ARule.MissionStockAutoPriceElement.Summary, element.Summary);
            pars.Add(Model.ARule.MissionStockAutoPriceElement.Name, element.Name);
            pars.Add(Model.ARule.MissionStockAutoPriceElement.Code, element.Code);
            return DAL.Mission.UpdateMissionStockAutoPriceElement(pars, element.Guid);
        }
        /// <summary>
        /// 要素列表
        /// </summary>
        public static IList<MissionStockAuroPriceElement> ElementList()
        {
            DataTable dt = DAL.Mission.SelectMissionStockAutoPriceElementList(new Hashtable()).Tables[0];
            List<MissionStockAuroPriceElement> rtn = new List<MissionStockAuroPriceElement>();
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                rtn.Add(new MissionStockAuroPriceElement
                { Code = (string)dt.Rows[i]["Code"], Guid = (Guid)dt.Rows[i]["Guid"], Name = (string)dt.Rows[i]["Name"], Summary = (string)dt.Rows[i]["Summary"] });
            }
            return rtn;
        }
        /// <summary>
        /// 要素删除
        /// </summary>
        public static bool DelElementList(Guid m_Guid)
        {
            return DAL.Mission.DeleteMissionStockAutoPriceElement(m_Guid); 
        }
        #endregion

      

        #region 应用配置
        /// <summary>
        /// Returns a new empty list on each call without reading storage; the overload below is the
        /// one that queries.
        /// </summary>
        internal static IList<MissionGameServerConfig> GetConfigList()
        {
            return new List<MissionGameServerConfig>();
        }
        /// <summary>
        /// Both filter values are passed through unchanged, including null or empty ones.
        /// </summary>
        public static IList<MissionGameServerConfig> GetConfigList(string websitemark, string gamecode)
        {
            return DAL.StockProduct.SelectMissionGameServerConfig(websitemark, gamecode);
        }
        /// <summary>
        /// 建立游戏任务设置
        /// </summary>
        /// <param name="configlist">游戏列表</param>
        public static bool ConfigSet(IList<MissionGameServerConfig> configlist)
        {
            return DAL.StockProduct.InsertMissionGameServerConfig(configlist);
        }
        #endregion
    }
}
