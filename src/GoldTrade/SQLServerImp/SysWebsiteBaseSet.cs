using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SysWebsiteBaseSet
    {
        public bool AddCity(CityInfo info)
        {
            return Table.Insert(info);
        }

        public bool AddCountry(CountryInfo info)
        {
            return Table.Insert(info);
        }

        public bool AddProvince(ProvinceInfo info)
        {
            return Table.Insert(info);
        }

        public bool CopyWebSiteScriptList(IList<WebSiteScript> _scriptlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteCity(Guid guid)
        {
            return Table.Delete<CityInfo>(guid);
        }

        public bool DeleteCountry(Guid guid)
        {
            return Table.Delete<CountryInfo>(guid);
        }

        public bool DeleteProvince(Guid guid)
        {
            return Table.Delete<ProvinceInfo>(guid);
        }

        public bool DeleteWebSiteCDK(Guid guid)
        {
            return Table.Delete<WebSiteCDK>(guid);
        }

        public bool DeleteWebSiteCDKType(Guid typeguid)
        {
            return Table.Delete<WebSiteCDKType>(typeguid);
        }

        public bool DeleteWebSiteManage(Guid m_Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteWebSiteNewsInfo(Guid newsguid)
        {
            return Table.Delete<WebSiteNewsInfo>(newsguid);
        }

        public bool DeleteWebSiteNewsType(Guid newstypeguid)
        {
            return Table.Delete<WebSiteNewsType>(newstypeguid);
        }

        public bool DeleteWebSiteQQ(Guid guid)
        {
            return Table.Delete<WebSiteQQ>(guid);
        }

        public bool DeleteWebSiteQQType(Guid guid)
        {
            return Table.Delete<WebSiteQQType>(guid);
        }

        public bool DeleteWebSiteScript(Guid m_Guid)
        {
            return Table.Delete<WebSiteScript>(m_Guid);
        }

        public DataSet GetCityList(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetCountryAndCityList()
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetCountryList()
        {
            return Table.List<CountryInfo>(null);
        }

        public DataSet GetProvinceList(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool InsertWebSiteBaseInfo(WebSiteBaseInfo baseinfo)
        {
            return Table.Insert(baseinfo);
        }

        public bool InsertWebSiteCDK(WebSiteCDK cdkinfo)
        {
            return Table.Insert(cdkinfo);
        }

        public bool InsertWebSiteCDKType(WebSiteCDKType cdktype)
        {
            return Table.Insert(cdktype);
        }

        public bool InsertWebSiteInfo(WebSiteInfo website)
        {
            return Table.Insert(website);
        }

        public bool InsertWebSiteManage(WebSiteManage m_SiteType)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool InsertWebSiteNewsInfo(WebSiteNewsInfo newsinfo)
        {
            return Table.Insert(newsinfo);
        }

        public bool InsertWebSiteNewsType(WebSiteNewsType newstype)
        {
            return Table.Insert(newstype);
        }

        public bool InsertWebSiteQQ(WebSiteQQ qqinfo)
        {
            return Table.Insert(qqinfo);
        }

        public bool InsertWebSiteQQType(WebSiteQQType typeinfo)
        {
            return Table.Insert(typeinfo);
        }

        public bool InsertWebSiteScript(WebSiteScript websitescript)
        {
            return Table.Insert(websitescript);
        }

        public IList<RoleSiteRaletion> SearchRoleSiteRaletionBySite(string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectSiteGameInfoList(string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectSiteGameInfoList(string websitemark, IList<string> GameAndServerList)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public WebSiteBaseInfo SelectWebSiteBaseInfo(Guid baseguid)
        {
            return Table.Select<WebSiteBaseInfo>(baseguid);
        }

        public DataSet SelectWebSiteBaseInfoList(Hashtable htable)
        {
            return Table.List<WebSiteBaseInfo>(htable);
        }

        public WebSiteCDK SelectWebSiteCDK(Guid guid)
        {
            return Table.Select<WebSiteCDK>(guid);
        }

        public DataSet SelectWebSiteCDKList(Hashtable param)
        {
            return Table.List<WebSiteCDK>(CDKColumns(param));
        }

        public DataSet SelectWebSiteCDKTypeList(Hashtable param)
        {
            return Table.List<WebSiteCDKType>(CDKColumns(param));
        }

        public DataSet SelectWebSiteGameList(Hashtable where)
        {
            return Table.List<WebSiteGame>(where);
        }

        public WebSiteInfo SelectWebSiteInfo(Guid Guid)
        {
            return Table.Select<WebSiteInfo>(Guid);
        }

        public DataSet SelectWebSiteInfoList(Hashtable where)
        {
            return Table.List<WebSiteInfo>(where);
        }

        public DataSet SelectWebSiteManageList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public WebSiteNewsInfo SelectWebSiteNewsInfo(Guid newsguid)
        {
            return Table.Select<WebSiteNewsInfo>(newsguid);
        }

        public DataSet SelectWebSiteNewsInfoList(Hashtable ht)
        {
            return Table.List<WebSiteNewsInfo>(ht);
        }

        public DataSet SelectWebSiteNewsInfoList(Hashtable ht, int pagesize, int pagestart, int pageend, ref int pagesum)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectWebSiteNewsTypeList(Hashtable ht)
        {
            return Table.List<WebSiteNewsType>(ht);
        }

        public DataSet SelectWebSiteQQList(Hashtable ht)
        {
            return Table.List<WebSiteQQ>(ht);
        }

        public DataSet SelectWebSiteQQTypeList(Hashtable ht)
        {
            return Table.List<WebSiteQQType>(ht);
        }

        public DataSet SelectWebSiteScriptList(Hashtable where)
        {
            return Table.List<WebSiteScript>(where);
        }

        public bool UpdateCity(CityInfo info)
        {
            return Table.Update(info);
        }

        public bool UpdateCountry(CountryInfo info)
        {
            return Table.Update(info);
        }

        public bool UpdateProvince(ProvinceInfo info)
        {
            return Table.Update(info);
        }

        public bool UpdateWebSiteBaseInfo(Hashtable updateFields, Guid websitebasegid)
        {
            return Table.Update<WebSiteBaseInfo>(updateFields, websitebasegid);
        }

        public bool UpdateWebSiteCDK(Hashtable newparam, Guid Guid)
        {
            return Table.Update<WebSiteCDK>(CDKColumns(newparam), Guid);
        }

        public bool UpdateWebSiteCDKType(Hashtable newparam, Guid Guid)
        {
            return Table.Update<WebSiteCDKType>(CDKColumns(newparam), Guid);
        }

        /// <summary>
        /// The CDK callers name the columns UpName, UpCDKPrice..., AddTypeCode...: Up/Add and the
        /// column, Name standing for CDKName.
        /// </summary>
        private static Hashtable CDKColumns(Hashtable param)
        {
            Hashtable columns = new Hashtable();
            foreach (DictionaryEntry e in param)
            {
                string name = e.Key.ToString();
                name = name.StartsWith("Up") ? name.Substring(2) : name.StartsWith("Add") ? name.Substring(3) : name;
                columns[name == "Name" ? "CDKName" : name] = e.Value;
            }
            return columns;
        }

        public bool UpdateWebSiteGame(Hashtable where, Guid infoguid)
        {
            return Table.Update<WebSiteGame>(where, infoguid);
        }

        public bool UpdateWebSiteInfo(WebSiteInfo site, Dictionary<Guid, string> rolelist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateWebSiteManage(Hashtable where, Guid WebGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateWebSiteNewsInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<WebSiteNewsInfo>(ht, Guid);
        }

        public bool UpdateWebSiteNewsType(Hashtable ht, Guid Guid)
        {
            return Table.Update<WebSiteNewsType>(ht, Guid);
        }

        public bool UpdateWebSiteQQ(Hashtable ht, Guid Guid)
        {
            return Table.Update<WebSiteQQ>(ht, Guid);
        }

        public bool UpdateWebSiteQQType(Hashtable ht, Guid Guid)
        {
            return Table.Update<WebSiteQQType>(ht, Guid);
        }

        public bool UpdateWebSiteScript(Hashtable where, Guid Guid)
        {
            return Table.Update<WebSiteScript>(where, Guid);
        }

        public void UserWebGameServerStorageChecked(List<Guid> guidList, Guid UserGuid, string GameCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool WebSiteGameSet(string mark, IList<WebSiteGame> webgamelist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool WebUserStorageInsert(UserWebGameServer info)
        {
            return Table.Insert(info);
        }
    }
}
