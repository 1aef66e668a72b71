/*
 * Keeps the website setup: country, province and city lists, sites and their base info, CDKs and
 * their types, news, QQ contacts, scripts, site manage rows, the games each site offers,
 * role-to-site links and users' chosen game servers. Most methods pass a model or a filter
 * hashtable straight to Table. The others build SQL with Sql or Connection: for replace-style
 * writes that delete a set of rows and then insert the new ones, for the news paging and for the
 * lower-case game filters. CDK keys pass through CDKColumns before any filter or update, and the
 * class keeps no state between calls.
 */
using System;
using DAL.Database;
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
            // each script is stored again as a new row
            foreach (WebSiteScript script in _scriptlist)
            {
                WebSiteScript copy = new WebSiteScript();
                // The source's values are copied into a new model, and a fresh Guid follows so
                // that the copy becomes a new row rather than a duplicate key.
                Table.Copy(script, copy);
                copy.Guid = Guid.NewGuid();
                // Stops at the first failed insert; any copies already inserted stay.
                if (!Table.Insert(copy)) return false;
            }
            return true;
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
            return Table.Delete<WebSiteManage>(m_Guid);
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
            // Lists the cities of one province by ProvinceGuid, as GetProvinceList does for the
            // provinces of one country by CountryGuid.
            return Table.List<CityInfo>(new Hashtable { { "ProvinceGuid", guid } });
        }

        public DataSet GetCountryAndCityList()
        {
            // The three statements give one DataSet holding three tables in order: countries in
            // [0], provinces in [1] and cities in [2].
            return Connection.Query("SELECT * FROM CountryInfo; SELECT * FROM ProvinceInfo; SELECT * FROM CityInfo");
        }

        public DataSet GetCountryList()
        {
            return Table.List<CountryInfo>(null);
        }

        public DataSet GetProvinceList(Guid guid)
        {
            return Table.List<ProvinceInfo>(new Hashtable { { "CountryGuid", guid } });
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

        /// <summary>
        /// True only when the insert affected a row; just the Guid, code and name columns are
        /// written.
        /// </summary>
        public bool InsertWebSiteManage(WebSiteManage m_SiteType)
        {
            // the model's WebGuid is the row's Guid
            return Connection.Execute("INSERT INTO WebSiteManage (Guid, SiteManageCode, SiteManageName) VALUES (@p0, @p1, @p2)",
                m_SiteType.WebGuid, m_SiteType.SiteManageCode, m_SiteType.SiteManageName) > 0;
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
            // Lists the role links for one site and turns the table into RoleSiteRaletion models.
            return Table.Rows<RoleSiteRaletion>(Table.List<RoleSiteRaletion>(new Hashtable { { "WebSiteMark", websitemark } }).Tables[0]);
        }

        public DataSet SelectSiteGameInfoList(string websitemark)
        {
            return Table.List<ViewSiteGameInfo>(new Hashtable { { "WebSiteMark", websitemark } });
        }

        public DataSet SelectSiteGameInfoList(string websitemark, IList<string> GameAndServerList)
        {
            // only the games in the operator's list (held in lower case)
            return new Sql().And("WebSiteMark = {0}", websitemark).In("LOWER(GameCode)", GameAndServerList).Set("SELECT * FROM ViewSiteGameInfo");
        }

        public WebSiteBaseInfo SelectWebSiteBaseInfo(Guid baseguid)
        {
            return Table.Select<WebSiteBaseInfo>(baseguid);
        }

        public DataSet SelectWebSiteBaseInfoList(Hashtable htable)
        {
            // the BLL names the site filter "SiteMark"
            return new Sql().AndIf("WebSiteMark = {0}", htable["SiteMark"]).Set("SELECT * FROM WebSiteBaseInfo");
        }

        public WebSiteCDK SelectWebSiteCDK(Guid guid)
        {
            return Table.Select<WebSiteCDK>(guid);
        }

        public DataSet SelectWebSiteCDKList(Hashtable param)
        {
            // Filter keys go through CDKColumns, so callers may use prefixed names such as UpName
            // for CDKName.
            return Table.List<WebSiteCDK>(CDKColumns(param));
        }

        public DataSet SelectWebSiteCDKTypeList(Hashtable param)
        {
            // CDK types take the same key mapping as the CDKs themselves.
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
            return new Sql().Equal(ht).Set("SELECT * FROM WebSiteManage");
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
            // rows pagestart to pageend (counting from 1) of the newest news; pagesum is the number of pages
            Sql sql = new Sql().Equal(ht);
            // The count uses the same filters as the page query, so pagesum agrees with the rows
            // being paged.
            int count = Convert.ToInt32(sql.Table("SELECT COUNT(*) FROM WebSiteNewsInfo").Rows[0][0]);
            // Ceiling division: 25 rows at a pagesize of 10 give (25 + 9) / 10 = 3 pages, and a
            // pagesize of 0 or less reports 1 page.
            pagesum = pagesize <= 0 ? 1 : (count + pagesize - 1) / pagesize;
            // pagestart 11 and pageend 20 give LIMIT 10 OFFSET 10; Math.Max keeps both from going
            // negative when pageend is before pagestart or pagestart is below 1.
            return sql.Set("SELECT * FROM WebSiteNewsInfo", "ORDER BY NewsTime DESC LIMIT " + Math.Max(pageend - pagestart + 1, 0) + " OFFSET " + Math.Max(pagestart - 1, 0));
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
            // New values use the same key mapping as the CDK filters.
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
                // Up is tried before Add, so UpCDKPrice becomes CDKPrice and AddTypeCode becomes
                // TypeCode, while a key with neither prefix is kept as it is.
                name = name.StartsWith("Up") ? name.Substring(2) : name.StartsWith("Add") ? name.Substring(3) : name;
                // Name, whether left from UpName or from AddName, maps to CDKName; when two keys
                // map to one column, the one enumerated later wins, and Hashtable order is not
                // fixed.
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
            // the site's row, and the roles given are the ones that hold the site
            if (!Table.Update(site)) return false;
            // All of the site's role links are deleted before the given ones are added, so
            // rolelist is the full set; only its keys are used.
            Connection.Execute("DELETE FROM RoleSiteRaletion WHERE WebSiteMark = @p0", site.SiteMark);
            foreach (Guid role in rolelist.Keys)
                if (!Table.Insert(new RoleSiteRaletion { Guid = Guid.NewGuid(), GuidRole = role, WebSiteMark = site.SiteMark })) return false;
            return true;
        }

        public bool UpdateWebSiteManage(Hashtable where, Guid WebGuid)
        {
            return Table.Update<WebSiteManage>(where, WebGuid);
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

        /// <summary>
        /// GameCode matches as a prefix of GameServerCode, so the delete reaches every server of
        /// that game the user holds.
        /// </summary>
        public void UserWebGameServerStorageChecked(List<Guid> guidList, Guid UserGuid, string GameCode)
        {
            // the user's servers of the game that were not just set are dropped
            new Sql().And("GuidUser = {0}", UserGuid).And("GameServerCode LIKE {0} || '%'", GameCode).In("Guid", guidList, true).Execute("DELETE FROM UserWebGameServer");
        }

        public bool WebSiteGameSet(string mark, IList<WebSiteGame> webgamelist)
        {
            // the list replaces the site's games
            Connection.Execute("DELETE FROM WebSiteGame WHERE LOWER(WebSiteMark) = @p0", mark);
            // The delete compares LOWER(WebSiteMark) to mark as given, so it matches rows only
            // when mark is in lower case.
            foreach (WebSiteGame game in webgamelist)
            {
                // Rows without a Guid get a new one, and the caller's models are changed in place.
                if (game.Guid == Guid.Empty) game.Guid = Guid.NewGuid();
                // Stops at the first failed insert, after the site's earlier games have already
                // been deleted.
                if (!Table.Insert(game)) return false;
            }
            return true;
        }

        public bool WebUserStorageInsert(UserWebGameServer info)
        {
            // a user's server is stored once: an existing row of that user and server is updated
            object guid = Connection.Scalar("SELECT Guid FROM UserWebGameServer WHERE GuidUser = @p0 AND GameServerCode = @p1", info.GuidUser, info.GameServerCode);
            // A null result means there is no row for that user and server, so the row is inserted
            // as new.
            if (guid == null) return Table.Insert(info);
            // The stored Guid replaces the caller's, so the update overwrites the existing row
            // instead of adding a second one.
            info.Guid = (Guid)guid;
            return Table.Update(info);
        }
    }
}
