/*
 * Manages PL item series and the data attached to them: item types (projects), their names,
 * properties and price rows, plus item configurations, email templates and order email lookups.
 * Each operation hands its work to PLProduct. Writes pass a model or a Hashtable of ARule column
 * keys with the record Guid, and reads map DataSet rows field by field with DBNull replaced by
 * defaults. Reads nest: GetList fetches series and then each series' item types through
 * GetProjectList, and GetProject joins one item type with its names and properties. GetSerieInfo
 * and AddPLItemSeries move whole series trees through string-keyed dictionaries and quoted Guid
 * lists. PLSiteTypeSeriesList regroups one flat result into a two-level lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using static BLL.DAL;
using Model;
using Entity;

namespace BLL.PL
{
	public partial class Product
	{
		/// <summary>
		/// Series
		/// </summary>
		public class Series
		{
			#region 代练项目管理

			#region 项目系列相关

			/// <summary>
			/// 添加项目系列
			/// </summary>
			/// <param name="seriesinfo"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool Add(PLItemSeries seriesinfo, SysUser operateuser)
			{
				return PLProduct.InsertPLItemSeries(seriesinfo);
			}

			/// <summary>
			/// 修改项目系列
			/// </summary>
			/// <param name="seriesinfo"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool Edit(PLItemSeries seriesinfo, SysUser operateuser)
			{
				// Series type is part of the update set along with description, index, name and
				// status; website mark and game code are not changed here.
				Hashtable ht = new Hashtable();
				ht.Add(ARule.PLItemSeries.seriesdescribe, seriesinfo.SeriesDescribe);
				ht.Add(ARule.PLItemSeries.seriesindex, seriesinfo.SeriesIndex);
				ht.Add(ARule.PLItemSeries.seriesname, seriesinfo.SeriesName);
				ht.Add(ARule.PLItemSeries.seriesstatus, seriesinfo.SeriesStatus);
				ht.Add(ARule.PLItemSeries.seriestype, seriesinfo.SeriesType);
				return PLProduct.UpdatePLItemSeries(ht, seriesinfo.Guid);
			}
			/// <summary>
			/// 删除项目系列
			/// </summary>
			/// <param name="seriesguid"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool Delete(Guid seriesguid, SysUser operateuser)
			{
				return PLProduct.DeletePLItemSeries(seriesguid);
			}
			/// <summary>
			/// 获取项目系列列表
			/// </summary>
			/// <param name="websitemark">网站标识</param>
			/// <param name="gamecode">游戏代练标识</param>
			/// <returns>项目系列列表</returns>
			public static IList<PLSeries> GetList(string websitemark, string gamecode)
			{
				IList<PLSeries> serieses = new List<PLSeries>();
				Hashtable ht = new Hashtable();
				// A null or empty website mark or game code adds no filter for that column.
				if (websitemark != string.Empty && websitemark != null) ht.Add(ARule.PLItemSeries.websitemark, websitemark);
				if (gamecode != string.Empty && gamecode != null) ht.Add(ARule.PLItemSeries.gamecode, gamecode);
				DataSet ds = PLProduct.SelectPLItemSeriesList(ht);
				// No table gives an empty list rather than null.
				if (ds == null || ds.Tables.Count <= 0) return serieses;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemSeries series = new PLItemSeries();
					series.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
					series.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					series.SeriesDescribe = dt.Rows[i]["SeriesDescribe"] != DBNull.Value ? dt.Rows[i]["SeriesDescribe"].ToString() : "";
					// Index, status and type are unboxed straight to int, so those columns must
					// hold int values or the cast throws.
					series.SeriesIndex = dt.Rows[i]["SeriesIndex"] != DBNull.Value ? (int)dt.Rows[i]["SeriesIndex"] : 0;
					series.SeriesName = dt.Rows[i]["SeriesName"] != DBNull.Value ? dt.Rows[i]["SeriesName"].ToString() : "";
					series.SeriesStatus = dt.Rows[i]["SeriesStatus"] != DBNull.Value ? (int)dt.Rows[i]["SeriesStatus"] : 0;
					series.SeriesType = dt.Rows[i]["SeriesType"] != DBNull.Value ? (int)dt.Rows[i]["SeriesType"] : 0;
					series.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
					// Each series row triggers its own GetProjectList query, so the list costs one
					// query for the series plus one per series returned.
					PLSeries myserie = new PLSeries(series, GetProjectList(series.Guid));
					serieses.Add(myserie);
				}
				dt.Dispose();
				ds.Dispose();
				return serieses;
			}

			#endregion

			#region 项目类型信息

			/// <summary>
			/// 添加项目信息
			/// </summary>
			/// <param name="projectinfo"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool ProjectAdd(PLItemType projectinfo, SysUser operateuser)
			{
				return PLProduct.InsertPLItemType(projectinfo);
			}

			/// <summary>
			/// 修改项目信息
			/// </summary>
			/// <param name="projectinfo"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool ProjectEdit(PLItemType projectinfo, SysUser operateuser)
			{
				// Every editable item type column goes into the update, including the four
				// describe fields, price, time, index and type; the parent series Guid is not
				// changed here.
				Hashtable ht = new Hashtable();
				ht.Add(ARule.PLItemType.comments, projectinfo.Comments);
				ht.Add(ARule.PLItemType.itemtypedescribe1, projectinfo.ItemTypeDescribe1);
				ht.Add(ARule.PLItemType.itemtypedescribe2, projectinfo.ItemTypeDescribe2);
				ht.Add(ARule.PLItemType.itemtypedescribe3, projectinfo.ItemTypeDescribe3);
				ht.Add(ARule.PLItemType.itemtypedescribe4, projectinfo.ItemTypeDescribe4);
				ht.Add(ARule.PLItemType.itemtypename, projectinfo.ItemTypeName);
				ht.Add(ARule.PLItemType.itemtypeprice, projectinfo.ItemTypePrice);
				ht.Add(ARule.PLItemType.itemtypestatus, projectinfo.ItemTypeStatus);
				ht.Add(ARule.PLItemType.itemtypeindex, projectinfo.ItemTypeIndex);
				ht.Add(ARule.PLItemType.itemtypetime, projectinfo.ItemTypeTime);
				ht.Add(ARule.PLItemType.itemtypetype, projectinfo.ItemTypeType);
				return PLProduct.UpdatePLItemType(ht, projectinfo.Guid);
			}
			/// <summary>
			/// 删除项目信息
			/// </summary>
			/// <param name="projectguid"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool ProjectDelete(Guid projectguid, SysUser operateuser)
			{
				return PLProduct.DeletePLItemType(projectguid);
			}

			/// <summary>
			/// 获取代练项目列表
			/// </summary>
			/// <param name="seriesguid"></param>
			/// <returns></returns>
			public static IList<PLItemType> GetProjectList(Guid seriesguid)
			{
				IList<PLItemType> projects = new List<PLItemType>();
				Hashtable ht = new Hashtable();
				// Item types are filtered by parent series Guid, and a missing table gives an
				// empty list.
				ht.Add(ARule.PLItemType.guidseries, seriesguid);
				DataSet ds = PLProduct.SelectPLItemTypeList(ht);
				if (ds == null || ds.Tables.Count <= 0) return projects;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemType project = new PLItemType();
					project.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
					project.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					project.GuidSeries = dt.Rows[i]["GuidSeries"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidSeries"] : Guid.Empty;
					project.ItemTypeDescribe1 = dt.Rows[i]["ItemTypeDescribe1"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe1"].ToString() : "";
					project.ItemTypeDescribe2 = dt.Rows[i]["ItemTypeDescribe2"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe2"].ToString() : "";
					project.ItemTypeDescribe3 = dt.Rows[i]["ItemTypeDescribe3"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe3"].ToString() : "";
					project.ItemTypeDescribe4 = dt.Rows[i]["ItemTypeDescribe4"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe4"].ToString() : "";
					project.ItemTypeName = dt.Rows[i]["ItemTypeName"] != DBNull.Value ? dt.Rows[i]["ItemTypeName"].ToString() : "";
					// Price and time are read as decimals through their string form, while status,
					// type and index are unboxed directly as int.
					project.ItemTypePrice = dt.Rows[i]["ItemTypePrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemTypePrice"].ToString()) : 0;
					project.ItemTypeStatus = dt.Rows[i]["ItemTypeStatus"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeStatus"] : 0;
					project.ItemTypeTime = dt.Rows[i]["ItemTypeTime"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemTypeTime"].ToString()) : 0;
					project.ItemTypeType = dt.Rows[i]["ItemTypeType"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeType"] : 0;
					project.ItemTypeIndex = dt.Rows[i]["ItemTypeIndex"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeIndex"] : 0;
					projects.Add(project);
				}
				dt.Dispose();
				ds.Dispose();
				return projects;
			}
			/// <summary>
			/// 获得代练项目信息
			/// </summary>
			/// <param name="projectguid"></param>
			/// <returns></returns>
			public static PLProject GetProject(Guid projectguid)
			{
				// This makes three separate queries: the item type itself, then its names, then
				// its properties. A missing item type returns null before the other two run.
				PLItemType project = PLProduct.SelectPLItemType(projectguid);
				if (project == null) return null;
				IList<PLItemName> names = GetProjectNameList(projectguid);
				IList<PLItemProperty> properties = GetProjectPropertyList(projectguid);
				return new PLProject(project, names, properties);
			}

			#endregion

			#region 项目属性信息

			/// <summary>
			/// 添加项目属性信息
			/// </summary>
			/// <param name="propertyinfo"></param>
			/// <returns></returns>
			public static bool ProjectPropertyAdd(PLItemProperty propertyinfo)
			{
				return PLProduct.InsertPLItemProperty(propertyinfo);
			}

			/// <summary>
			/// 修改项目属性信息
			/// </summary>
			/// <param name="propertyinfo"></param>
			/// <returns></returns>
			public static bool ProjectPropertyEdit(PLItemProperty propertyinfo)
			{
				Hashtable ht = new Hashtable();
				// Only level and name are updated; the owning item type stays as stored.
				ht.Add(ARule.PLItemProperty.propertylevel, propertyinfo.PropertyLevel);
				ht.Add(ARule.PLItemProperty.propertyname, propertyinfo.PropertyName);
				return PLProduct.UpdatePLItemProperty(ht, propertyinfo.Guid);
			}

			/// <summary>
			/// 删除项目属性信息
			/// </summary>
			/// <param name="popertyguid"></param>
			/// <returns></returns>
			public static bool ProjectPropertyDelete(Guid popertyguid)
			{
				return PLProduct.DeletePLItemProperty(popertyguid);
			}
			/// <summary>
			/// 获取项目属性信息列表
			/// </summary>
			/// <param name="projectguid"></param>
			/// <returns></returns>
			public static IList<PLItemProperty> GetProjectPropertyList(Guid projectguid)
			{
				IList<PLItemProperty> properties = new List<PLItemProperty>();
				Hashtable ht = new Hashtable();
				ht.Add(ARule.PLItemProperty.guiditemtype, projectguid);
				// Properties are filtered by the owning item type Guid, and no table gives an
				// empty list.
				DataSet ds = PLProduct.SelectPLItemPropertyList(ht);
				if (ds == null || ds.Tables.Count <= 0) return properties;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemProperty property = new PLItemProperty();
					property.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					property.GuidItemType = dt.Rows[i]["GuidItemType"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidItemType"] : Guid.Empty;
					property.PropertyLevel = dt.Rows[i]["PropertyLevel"] != DBNull.Value ? (int)dt.Rows[i]["PropertyLevel"] : 0;
					property.PropertyName = dt.Rows[i]["PropertyName"] != DBNull.Value ? dt.Rows[i]["PropertyName"].ToString() : "";
					properties.Add(property);
				}
				dt.Dispose();
				ds.Dispose();
				return properties;
			}

			#endregion

			#region 项目名称信息

			/// <summary>
			/// 添加项目名称
			/// </summary>
			/// <param name="m_PLItemName"></param>
			/// <returns></returns>
			public static bool ProjectNameAdd(PLItemName m_PLItemName)
			{
				// A null model, or one whose Guid is still Guid.Empty, is rejected, so the caller
				// must assign the Guid before inserting.
				if (m_PLItemName == null || m_PLItemName.Guid == Guid.Empty) return false;
				return PLProduct.InsertPLItemName(m_PLItemName);
			}
			/// <summary>
			/// 修改项目名称
			/// </summary>
			/// <param name="m_PLItemName"></param>
			/// <returns></returns>
			public static bool ProjectNameUpdate(PLItemName m_PLItemName)
			{
				if (m_PLItemName == null || m_PLItemName.Guid == Guid.Empty) return false;
				Hashtable ht = new Hashtable();
				// The Guid goes into the column set and is also passed as the record key, together
				// with the parent type Guid, name and remark. ItemSort is not part of this update.
				ht.Add(ARule.PLItemName.guid, m_PLItemName.Guid);
				ht.Add(ARule.PLItemName.guidtype, m_PLItemName.GuidType);
				ht.Add(ARule.PLItemName.itemname, m_PLItemName.ItemName);
				ht.Add(ARule.PLItemName.remark, m_PLItemName.Remark);
				return PLProduct.UpdatePLItemName(ht, m_PLItemName.Guid);
			}
			/// <summary>
			/// 删除项目名称
			/// </summary>
			/// <param name="m_Guid"></param>
			/// <returns></returns>
			public static bool ProjectNameDelete(Guid m_Guid)
			{
				// An empty Guid returns false without touching the database.
				if (m_Guid == Guid.Empty) return false;
				return PLProduct.DeletePLItemName(m_Guid);
			}
			/// <summary>
			/// 获取项目名称列表
			/// </summary>
			/// <param name="projectguid"></param>
			/// <returns></returns>
			public static IList<PLItemName> GetProjectNameList(Guid projectguid)
			{
				IList<PLItemName> names = new List<PLItemName>();
				Hashtable ht = new Hashtable();
				// Names are filtered on the GuidType column, which holds the owning item type's
				// Guid, as GetProject passes it.
				ht.Add(ARule.PLItemName.guidtype, projectguid);
				DataSet ds = PLProduct.SelectPLItemNameList(ht);
				if (ds == null || ds.Tables.Count <= 0) return names;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemName name = new PLItemName();
					name.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					name.GuidType = dt.Rows[i]["GuidType"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidType"] : Guid.Empty;
					name.ItemName = dt.Rows[i]["ItemName"] != DBNull.Value ? dt.Rows[i]["ItemName"].ToString() : "";
					name.ItemSort = dt.Rows[i]["ItemSort"] != DBNull.Value ? (int)dt.Rows[i]["ItemSort"] : 0;
					name.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
					names.Add(name);
				}
				dt.Dispose();
				ds.Dispose();
				return names;
			}

			#endregion

			#region 项目价格信息

			/// <summary>
			/// 设置项目价格信息
			/// </summary>
			/// <param name="pricelist"></param>
			/// <param name="guid"></param>
			/// <returns></returns>
			public static bool ProjectPriceSet(IList<PLItemPriceInfo> pricelist, Guid guid)
			{
				// Only null is rejected; an empty list is still passed to PLProduct with the
				// target Guid.
				if (pricelist == null) return false;
				return PLProduct.PLItemPriceInfoInsert(pricelist, guid);
			}

			/// <summary>
			/// 获取项目名称下的价格列表
			/// </summary>
			/// <param name="nameguid"></param>
			/// <returns></returns>
			public static IList<PLItemPriceInfo> PNamePriceGet(Guid nameguid)
			{
				IList<PLItemPriceInfo> list = new List<PLItemPriceInfo>();
				Hashtable ht = new Hashtable();
				// Price rows are filtered by the item name they belong to, whereas
				// ProjectPriceListGet starts from an item Guid.
				ht.Add(ARule.PLItemPriceInfo.guiditemname, nameguid);
				DataSet ds;
				ds = PLProduct.SelectPLItemPriceInfoList(ht);
				if (ds == null || ds.Tables.Count <= 0) return list;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemPriceInfo info = new PLItemPriceInfo();
					info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					info.GuidItemName = dt.Rows[i]["GuidItemName"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidItemName"] : Guid.Empty;
					// Begin, end, index and time are unboxed straight to int, while the price is
					// converted through its string form to decimal.
					info.ItemBegin = dt.Rows[i]["ItemBegin"] != DBNull.Value ? (int)dt.Rows[i]["ItemBegin"] : 0;
					info.ItemEnd = dt.Rows[i]["ItemEnd"] != DBNull.Value ? (int)dt.Rows[i]["ItemEnd"] : 0;
					info.ItemIndex = dt.Rows[i]["ItemIndex"] != DBNull.Value ? (int)dt.Rows[i]["ItemIndex"] : 0;
					info.ItemPrice = dt.Rows[i]["ItemPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemPrice"].ToString()) : 0;
					info.ItemTime = dt.Rows[i]["ItemTime"] != DBNull.Value ? (int)dt.Rows[i]["ItemTime"] : 0;
					list.Add(info);
				}
				dt.Dispose();
				ds.Dispose();
				return list;
			}

			/// <summary>
			/// 获取项目项目下的价格列表
			/// </summary>
			/// <param name="guid"></param>
			/// <returns></returns>
			public static IList<PLItemPriceInfo> ProjectPriceListGet(Guid guid)
			{
				// Guid.Empty gives null, while a valid Guid with no price rows gives an empty
				// list. The DataSet's first table is read directly, so PLProduct must return a
				// DataSet with at least one table.
				if (guid == Guid.Empty) return null;
				IList<PLItemPriceInfo> list = new List<PLItemPriceInfo>();
				DataSet ds = PLProduct.SelectPLItemPriceInfoListForItemGuid(guid);
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemPriceInfo info = new PLItemPriceInfo();
					info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					info.GuidItemName = dt.Rows[i]["GuidItemName"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidItemName"] : Guid.Empty;
					info.ItemBegin = dt.Rows[i]["ItemBegin"] != DBNull.Value ? (int)dt.Rows[i]["ItemBegin"] : 0;
					info.ItemEnd = dt.Rows[i]["ItemEnd"] != DBNull.Value ? (int)dt.Rows[i]["ItemEnd"] : 0;
					info.ItemIndex = dt.Rows[i]["ItemIndex"] != DBNull.Value ? (int)dt.Rows[i]["ItemIndex"] : 0;
					info.ItemPrice = dt.Rows[i]["ItemPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemPrice"].ToString()) : 0;
					info.ItemTime = dt.Rows[i]["ItemTime"] != DBNull.Value ? (int)dt.Rows[i]["ItemTime"] : 0;
					list.Add(info);
				}
				dt.Dispose();
				ds.Dispose();
				return list;
			}

			#region 复制系列信息的2个资料相关


			/// <summary>
			/// 获取包含系列下的项目种类（一级项目）
			/// </summary>
			/// <param name="plSeriesList"></param>
			/// <returns></returns>
			public static Dictionary<string, object> GetSerieInfo(IList<Entity.PLSeries> plSeriesList)
			{
				// A null list returns null. Otherwise the result holds the four keys
				// PLItemTypeList, ItemPriceInfoList, PLItemName and ItemPropertyList, each with a
				// list that may be empty.
				Dictionary<string, object> returnDictonary = new Dictionary<string, object>();

				if (plSeriesList == null)
					return null;

				List<PLItemType> plItemTypeList = new List<PLItemType>();
				List<PLItemPriceInfo> itemPriceInfoList = new List<PLItemPriceInfo>();
				List<PLItemName> pLItemName = new List<PLItemName>();
				List<PLItemProperty> itemPropertyList = new List<PLItemProperty>();

				string serieGuids = string.Empty;
				// Series Guids are joined as quoted, comma-separated text, so two series give
				// 'a','b'. An empty input list yields an empty string.
				for (int i = 0; i < plSeriesList.Count; i++)
				{
					if (i == plSeriesList.Count - 1)
						serieGuids += "'" + plSeriesList[i].Guid + "'";
					else
						serieGuids += "'" + plSeriesList[i].Guid + "'" + ",";
				}
				// A single query returns the item types of all the listed series.
				DataSet ds = PLProduct.SelectPLItemType(serieGuids);

				string itemTypeGuids = string.Empty;
				if (ds != null && ds.Tables.Count > 0)
				{
					DataTable dt = ds.Tables[0];
					// Unlike the other mappers in this class, null columns are skipped here rather
					// than defaulted, so those properties keep whatever a new PLItemType holds.
					DataRow[] drArr = dt.Select();

					for (int i = 0; i < drArr.Length; i++)
					{
						PLItemType plItemType = new PLItemType();
						if (drArr[i]["Guid"] != DBNull.Value) plItemType.Guid = (Guid)drArr[i]["Guid"];
						if (drArr[i]["GuidSeries"] != DBNull.Value) plItemType.GuidSeries = (Guid)drArr[i]["GuidSeries"];
						// ItemTypeDescribe4 is cast straight to string, while the other text
						// columns go through ToString.
						if (drArr[i]["ItemTypeDescribe4"] != DBNull.Value) plItemType.ItemTypeDescribe4 = (string)drArr[i]["ItemTypeDescribe4"];
						if (drArr[i]["ItemTypeName"] != DBNull.Value) plItemType.ItemTypeName = drArr[i]["ItemTypeName"].ToString();
						if (drArr[i]["ItemTypePrice"] != DBNull.Value) plItemType.ItemTypePrice = Convert.ToDecimal(drArr[i]["ItemTypePrice"]);
						if (drArr[i]["Comments"] != DBNull.Value) plItemType.Comments = drArr[i]["Comments"].ToString();
						if (drArr[i]["ItemTypeDescribe1"] != DBNull.Value) plItemType.ItemTypeDescribe1 = drArr[i]["ItemTypeDescribe1"].ToString();
						if (drArr[i]["ItemTypeDescribe3"] != DBNull.Value) plItemType.ItemTypeDescribe3 = drArr[i]["ItemTypeDescribe3"].ToString();
						if (drArr[i]["ItemTypeDescribe2"] != DBNull.Value) plItemType.ItemTypeDescribe2 = drArr[i]["ItemTypeDescribe2"].ToString();
						if (drArr[i]["ItemTypeStatus"] != DBNull.Value) plItemType.ItemTypeStatus = (int)drArr[i]["ItemTypeStatus"];
						if (drArr[i]["ItemTypeType"] != DBNull.Value) plItemType.ItemTypeType = (int)drArr[i]["ItemTypeType"];
						// ItemTypeTime is read as a decimal here, as GetProjectList reads it.
						if (drArr[i]["ItemTypeTime"] != DBNull.Value) plItemType.ItemTypeTime = Convert.ToDecimal(drArr[i]["ItemTypeTime"]);
						// Convert.ToInt32 accepts any numeric column type for the index, while
						// status and type are unboxed directly as int.
						if (drArr[i]["ItemTypeIndex"] != DBNull.Value) plItemType.ItemTypeIndex = Convert.ToInt32(drArr[i]["ItemTypeIndex"]);

						plItemTypeList.Add(plItemType);

						// The item type Guids are collected in the same quoted form as the series
						// Guids, for the follow-up query.
						if (i == drArr.Length - 1)
							itemTypeGuids += "'" + drArr[i]["Guid"] + "'";
						else
							itemTypeGuids += "'" + drArr[i]["Guid"] + "'" + ",";
					}
				}

				// One call returns a list of DataSets for these item types. This code reads the
				// first table of entries 0, 1 and 2 as price info, names and properties, in that
				// order.
				List<DataSet> dsArr = PLProduct.SelectPLSeriesCopy(itemTypeGuids);

				// If that call returns nothing, the three detail lists stay empty while the item
				// type list is still returned.
				if (dsArr != null && dsArr.Count > 0)
				{
					DataTable itempriceinfoTable = dsArr[0].Tables[0];
					DataTable itemnameTable = dsArr[1].Tables[0];
					DataTable itempropertyTable = dsArr[2].Tables[0];

					for (int i = 0; i < itempriceinfoTable.Rows.Count; i++)
					{
						PLItemPriceInfo itempriceinfo = new PLItemPriceInfo();
						itempriceinfo.Guid = itempriceinfoTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)itempriceinfoTable.Rows[i]["Guid"] : Guid.Empty;
						itempriceinfo.GuidItemName = itempriceinfoTable.Rows[i]["GuidItemName"] != DBNull.Value ? (Guid)itempriceinfoTable.Rows[i]["GuidItemName"] : Guid.Empty;
						itempriceinfo.ItemBegin = itempriceinfoTable.Rows[i]["ItemBegin"] != DBNull.Value ? (int)itempriceinfoTable.Rows[i]["ItemBegin"] : 0;
						itempriceinfo.ItemEnd = itempriceinfoTable.Rows[i]["ItemEnd"] != DBNull.Value ? (int)itempriceinfoTable.Rows[i]["ItemEnd"] : 0;
						itempriceinfo.ItemIndex = itempriceinfoTable.Rows[i]["ItemIndex"] != DBNull.Value ? (int)itempriceinfoTable.Rows[i]["ItemIndex"] : 0;
						itempriceinfo.ItemPrice = itempriceinfoTable.Rows[i]["ItemPrice"] != DBNull.Value ? Convert.ToDecimal(itempriceinfoTable.Rows[i]["ItemPrice"].ToString()) : 0;
						itempriceinfo.ItemTime = itempriceinfoTable.Rows[i]["ItemTime"] != DBNull.Value ? (int)itempriceinfoTable.Rows[i]["ItemTime"] : 0;
						itemPriceInfoList.Add(itempriceinfo);
					}
					// Each detail table is disposed after its rows have been copied into models.
					itempriceinfoTable.Dispose();

					for (int i = 0; i < itemnameTable.Rows.Count; i++)
					{
						PLItemName itemname = new PLItemName();
						itemname.Guid = itemnameTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)itemnameTable.Rows[i]["Guid"] : Guid.Empty;
						itemname.GuidType = itemnameTable.Rows[i]["GuidType"] != DBNull.Value ? (Guid)itemnameTable.Rows[i]["GuidType"] : Guid.Empty;
						itemname.ItemName = itemnameTable.Rows[i]["ItemName"] != DBNull.Value ? itemnameTable.Rows[i]["ItemName"].ToString() : "";
						itemname.ItemSort = itemnameTable.Rows[i]["ItemSort"] != DBNull.Value ? (int)itemnameTable.Rows[i]["ItemSort"] : 0;

						pLItemName.Add(itemname);
					}
					itemnameTable.Dispose();

					for (int i = 0; i < itempropertyTable.Rows.Count; i++)
					{
						PLItemProperty itemproperty = new PLItemProperty();
						itemproperty.Guid = itempropertyTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)itempropertyTable.Rows[i]["Guid"] : Guid.Empty;
						itemproperty.GuidItemType = itempropertyTable.Rows[i]["GuidItemType"] != DBNull.Value ? (Guid)itempropertyTable.Rows[i]["GuidItemType"] : Guid.Empty;
						itemproperty.PropertyLevel = itempropertyTable.Rows[i]["PropertyLevel"] != DBNull.Value ? (int)itempropertyTable.Rows[i]["PropertyLevel"] : 0;
						itemproperty.PropertyName = itempropertyTable.Rows[i]["PropertyName"] != DBNull.Value ? itempropertyTable.Rows[i]["PropertyName"].ToString() : "";
						itemPropertyList.Add(itemproperty);
					}
					itempropertyTable.Dispose();
				}

				// Callers must read these exact, case-sensitive keys. AddPLItemSeries reads
				// differently named keys (plItemTypeList, plItemPriceInfo, plItemName,
				// plItemProperty, plItemSeries).
				returnDictonary.Add("PLItemTypeList", plItemTypeList);
				returnDictonary.Add("ItemPriceInfoList", itemPriceInfoList);
				returnDictonary.Add("PLItemName", pLItemName);
				returnDictonary.Add("ItemPropertyList", itemPropertyList);

				return returnDictonary;
			}

			/// <summary>
			/// 添加网站与之对应的系列信息
			/// </summary>
			/// <param name="dic">包含5个model</param>
			/// <returns></returns>
			public static bool AddPLItemSeries(Dictionary<string, object> dic)
			{
				// A null dictionary returns false. A missing key leaves its list null, and that
				// null is passed on to PLProduct.
				if (dic == null) return false;
				List<Entity.PLSeries> plItemSeriesList = null;
				List<PLItemType> plItemSecondTypeList = null;
				List<PLItemProperty> plItemProperty = null;
				List<PLItemName> plItemName = null;
				List<PLItemPriceInfo> plItemPriceInfo = null;
				string itemversguid = null;

				IList<Entity.PLSeries> itemverslist = null;
				if (dic.ContainsKey("plItemTypeList")) plItemSecondTypeList = (List<PLItemType>)dic["plItemTypeList"];
				if (dic.ContainsKey("plItemProperty")) plItemProperty = (List<PLItemProperty>)dic["plItemProperty"];
				if (dic.ContainsKey("plItemName")) plItemName = (List<PLItemName>)dic["plItemName"];
				if (dic.ContainsKey("plItemPriceInfo")) plItemPriceInfo = (List<PLItemPriceInfo>)dic["plItemPriceInfo"];
				// The series value must be a List of Entity.PLSeries; any other collection type
				// makes the cast throw.
				if (dic.ContainsKey("plItemSeries")) plItemSeriesList = (List<Entity.PLSeries>)dic["plItemSeries"];

				// Existing series are looked up for the website of the first incoming series only,
				// with no game filter. GetList also runs one item type query for each series it
				// finds.
				if (plItemSeriesList != null && plItemSeriesList.Count > 0)
					itemverslist = GetList(((PLItemSeries)plItemSeriesList[0]).WebSiteMark, null);

				if (itemverslist != null && itemverslist.Count > 0)
				{

					// The existing Guids become quoted text like 'a','b'. With no existing series,
					// itemversguid stays null rather than empty when it is passed on.
					for (int i = 0; i < itemverslist.Count; i++)
					{
						if (i == itemverslist.Count - 1)
							itemversguid += "'" + ((PLItemSeries)itemverslist[i]).Guid + "'";
						else
							itemversguid += "'" + ((PLItemSeries)itemverslist[i]).Guid + "'" + ",";
					}
				}

				// A single PLProduct call receives all five lists and the existing series Guids.
				return PLProduct.AddPLItemSeriesInfo_JN(plItemSeriesList, plItemSecondTypeList, plItemProperty, plItemName, plItemPriceInfo, itemversguid);
			}

			#endregion
			#endregion

			/// <summary>
			/// 1、批量添加记录 2、批量修改记录 
			/// </summary>
			/// <param name="d"></param>
			/// <returns></returns>
			public static bool PLItemConfigSet(Dictionary<string, object> d)
			{
				// Both values are read with as, so a missing key or a value of another type gives
				// null instead of throwing. The dictionary itself must not be null.
				IList<PLItemConfig> newlist = null;
				PLSeriesArgs oldelist = null;
				if (d.ContainsKey("newlist")) newlist = d["newlist"] as IList<PLItemConfig>;
				if (d.ContainsKey("oldelist")) oldelist = d["oldelist"] as PLSeriesArgs;
				return PLProduct.PLItemConfigSet(newlist, oldelist);
			}

			/// <summary>
			/// 获取配置信息
			/// </summary>
			/// <param name="args"></param>
			/// <returns></returns>
			public static Dictionary<string, IList<PLItemConfigEnitiy>> GetConfigEntity(PLSeriesArgs args)
			{
				// No DataSet or table gives null, while an empty table gives an empty dictionary.
				DataSet ds = PLProduct.GetConfigEntity(args);
				if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;
				Dictionary<string, IList<PLItemConfigEnitiy>> dic_list = new Dictionary<string, IList<PLItemConfigEnitiy>>();
				IList<PLItemConfigEnitiy> list;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLItemConfigEnitiy info = new PLItemConfigEnitiy();
					info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
					info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					info.GuidSeries = dt.Rows[i]["GuidSeries"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidSeries"] : Guid.Empty;
					info.ItemTypeDescribe1 = dt.Rows[i]["ItemTypeDescribe1"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe1"].ToString() : "";
					info.ItemTypeDescribe2 = dt.Rows[i]["ItemTypeDescribe2"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe2"].ToString() : "";
					info.ItemTypeDescribe3 = dt.Rows[i]["ItemTypeDescribe3"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe3"].ToString() : "";
					info.ItemTypeDescribe4 = dt.Rows[i]["ItemTypeDescribe4"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe4"].ToString() : "";
					info.ItemTypeName = dt.Rows[i]["ItemTypeName"] != DBNull.Value ? dt.Rows[i]["ItemTypeName"].ToString() : "";
					info.ItemTypePrice = dt.Rows[i]["ItemTypePrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemTypePrice"].ToString()) : 0;
					info.ItemTypeStatus = dt.Rows[i]["ItemTypeStatus"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeStatus"] : 0;
					info.ItemTypeTime = dt.Rows[i]["ItemTypeTime"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemTypeTime"].ToString()) : 0;
					info.ItemTypeType = dt.Rows[i]["ItemTypeType"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeType"] : 0;
					info.ItemTypeIndex = dt.Rows[i]["ItemTypeIndex"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeIndex"] : 0;

					info.GuidConfig = dt.Rows[i]["GuidConfig"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidConfig"] : Guid.Empty;
					info.SeriesName = dt.Rows[i]["SeriesName"] != DBNull.Value ? dt.Rows[i]["SeriesName"].ToString() : "";
					info.SeriesType = dt.Rows[i]["SeriesType"] != DBNull.Value ? (int)dt.Rows[i]["SeriesType"] : 0;
					// Rows are grouped by series name, in the order each name first appears. A
					// null name is grouped under the empty string, and two series that share a
					// name end up in one list.
					if (dic_list.ContainsKey(info.SeriesName))
					{
						list = dic_list[info.SeriesName];
						list.Add(info);
					}
					else
					{
						list = new List<PLItemConfigEnitiy>();
						list.Add(info);
						dic_list.Add(info.SeriesName, list);
					}
				}
				return dic_list;
			}

			/// <summary>
			/// 获取一级项目分类二级项目信息（后台添加代练的时候查询项目数据用）
			/// </summary>
			/// <param name="args"></param>
			/// <returns></returns>
			public static Dictionary<PLItemTypes, Dictionary<Arguments.Named.PLSeriesType, IList<PLSeries>>> PLSiteTypeSeriesList(PLSeriesArgs args)
			{
				//获取的信息 网站标识 游戏标识是必须的
				if (args.WebSiteMark == null || args.WebSiteMark == string.Empty || args.GameCode == null || args.GameCode == string.Empty) return null;
				//获取数据
				DataSet ds_list = PLProduct.PLSiteTypeSeriesList(args);
				// A missing result from PLProduct gives null, as does a missing website mark or
				// game code checked above.
				if (ds_list == null || ds_list.Tables == null || ds_list.Tables.Count <= 0) return null;
				Dictionary<PLItemTypes, Dictionary<Named.PLSeriesType, IList<PLSeries>>> dic = new Dictionary<PLItemTypes, Dictionary<Named.PLSeriesType, IList<PLSeries>>>();
				DataTable dt = ds_list.Tables[0];
				IList<PLSeries> list = null;
				IList<PLItemType> list_m_type = null;
				PLSeries series = null;
				Dictionary<Named.PLSeriesType, IList<PLSeries>> dic_r = null;
				// Each row is one item type together with its series columns. Rows are grouped by
				// ItemType, then by SeriesType, then by series Guid. For example, rows (1,2,A,x),
				// (1,2,A,y), (1,2,B,z) and (1,3,A,w) give dic[1][2] = [A with x and y, B with z]
				// and dic[1][3] = [A with w].
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					int itemType = dt.Rows[i]["ItemType"] != DBNull.Value ? (int)dt.Rows[i]["ItemType"] : 0;
					// Rows with a null or zero ItemType are skipped and never reach the result.
					if (itemType == 0) continue;
					PLItemType second = new PLItemType();
					second.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
					second.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					second.GuidSeries = dt.Rows[i]["GuidSeries"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidSeries"] : Guid.Empty;
					second.ItemTypeDescribe1 = dt.Rows[i]["ItemTypeDescribe1"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe1"].ToString() : "";
					second.ItemTypeDescribe2 = dt.Rows[i]["ItemTypeDescribe2"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe2"].ToString() : "";
					second.ItemTypeDescribe3 = dt.Rows[i]["ItemTypeDescribe3"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe3"].ToString() : "";
					second.ItemTypeDescribe4 = dt.Rows[i]["ItemTypeDescribe4"] != DBNull.Value ? dt.Rows[i]["ItemTypeDescribe4"].ToString() : "";
					second.ItemTypeName = dt.Rows[i]["ItemTypeName"] != DBNull.Value ? dt.Rows[i]["ItemTypeName"].ToString() : "";
					second.ItemTypePrice = dt.Rows[i]["ItemTypePrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemTypePrice"].ToString()) : 0;
					second.ItemTypeStatus = dt.Rows[i]["ItemTypeStatus"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeStatus"] : 0;
					second.ItemTypeTime = dt.Rows[i]["ItemTypeTime"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemTypeTime"].ToString()) : 0;
					second.ItemTypeType = dt.Rows[i]["ItemTypeType"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeType"] : 0;
					second.ItemTypeIndex = dt.Rows[i]["ItemTypeIndex"] != DBNull.Value ? (int)dt.Rows[i]["ItemTypeIndex"] : 0;
					int myType = dt.Rows[i]["SeriesType"] != DBNull.Value ? (int)dt.Rows[i]["SeriesType"] : 0;
					// This is the first row for this ItemType, so it creates the inner dictionary
					// and its first series, then moves on to the next row.
					if (!dic.ContainsKey((PLItemTypes)itemType))
					{
						PLItemSeries pserie = new PLItemSeries();
						pserie.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
						pserie.Guid = second.GuidSeries;
						pserie.SeriesDescribe = dt.Rows[i]["SeriesDescribe"] != DBNull.Value ? dt.Rows[i]["SeriesDescribe"].ToString() : "";
						pserie.SeriesIndex = dt.Rows[i]["SeriesIndex"] != DBNull.Value ? (int)dt.Rows[i]["SeriesIndex"] : 0;
						pserie.SeriesName = dt.Rows[i]["SeriesName"] != DBNull.Value ? dt.Rows[i]["SeriesName"].ToString() : "";
						// SeriesStatus is set to 1 in each of the three places a series is built,
						// rather than read from the row.
						pserie.SeriesStatus = 1;
						pserie.SeriesType = myType;
						pserie.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
						list_m_type = new List<PLItemType>();
						list_m_type.Add(second);
						// The new series starts with a list holding just this item type. Later
						// rows with the same ItemType, SeriesType and series Guid add to it in the
						// last branch.
						series = new PLSeries(pserie, list_m_type);
						list = new List<PLSeries>();
						list.Add(series);
						dic_r = new Dictionary<Named.PLSeriesType, IList<PLSeries>>();
						dic_r.Add((Named.PLSeriesType)myType, list);
						dic.Add((PLItemTypes)itemType, dic_r);
						continue;
					}
					dic_r = dic[(PLItemTypes)itemType];
					// This is the first row for this SeriesType under a known ItemType, so a new
					// series list is started.
					if (!dic_r.ContainsKey((Named.PLSeriesType)myType))
					{
						PLItemSeries pserie = new PLItemSeries();
						pserie.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
						pserie.Guid = second.GuidSeries;
						pserie.SeriesDescribe = dt.Rows[i]["SeriesDescribe"] != DBNull.Value ? dt.Rows[i]["SeriesDescribe"].ToString() : "";
						pserie.SeriesIndex = dt.Rows[i]["SeriesIndex"] != DBNull.Value ? (int)dt.Rows[i]["SeriesIndex"] : 0;
						pserie.SeriesName = dt.Rows[i]["SeriesName"] != DBNull.Value ? dt.Rows[i]["SeriesName"].ToString() : "";
						pserie.SeriesStatus = 1;
						pserie.SeriesType = myType;
						pserie.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
						list_m_type = new List<PLItemType>();
						list_m_type.Add(second);
						series = new PLSeries(pserie, list_m_type);
						list = new List<PLSeries>();
						list.Add(series);
						dic_r.Add((Named.PLSeriesType)myType, list);
						continue;
					}
					// Both keys already exist, so the item type joins the series with the same
					// Guid in this list, or a new series is appended if none matches.
					list = dic_r[(Named.PLSeriesType)myType];
					bool have = false;
					for (int j = 0; j < list.Count; j++)
					{
						if (((PLItemSeries)list[j]).Guid == second.GuidSeries)
						{
							list[j].Projects.Add(second);
							have = true;
							break;
						}
					}
					if (!have)
					{
						PLItemSeries pserie = new PLItemSeries();
						pserie.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
						pserie.Guid = second.GuidSeries;
						pserie.SeriesDescribe = dt.Rows[i]["SeriesDescribe"] != DBNull.Value ? dt.Rows[i]["SeriesDescribe"].ToString() : "";
						pserie.SeriesIndex = dt.Rows[i]["SeriesIndex"] != DBNull.Value ? (int)dt.Rows[i]["SeriesIndex"] : 0;
						pserie.SeriesName = dt.Rows[i]["SeriesName"] != DBNull.Value ? dt.Rows[i]["SeriesName"].ToString() : "";
						pserie.SeriesStatus = 1;
						pserie.SeriesType = myType;
						pserie.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
						list_m_type = new List<PLItemType>();
						list_m_type.Add(second);
						series = new PLSeries(pserie, list_m_type);
						list.Add(series);
					}
				}
				dt.Dispose();
				ds_list.Dispose();
				return dic;
			}

			#region 项目配置等

			/// <summary>
			/// 获取一级项目配置信息（提单用）
			/// </summary>
			/// <param name="dicquery"></param>
			/// <returns></returns>
			public static IList<PLItemConfig> GetPLItemConfigList(Dictionary<string,object> dicquery)
			{
				// Both the old and new keys are required with non-empty values; any missing piece
				// returns null rather than an empty list.
				if (dicquery == null || dicquery.Count==0 || !dicquery.ContainsKey("old") || !dicquery.ContainsKey("new")) return null;
				string old = dicquery["old"].ToString();
				string newWebsitMark = dicquery["new"].ToString();
				if(string.IsNullOrEmpty(old) || string.IsNullOrEmpty(newWebsitMark)) return null;
				// PLProduct is queried with the old and new website marks, and a null table or no
				// rows also gives null.
				DataTable listData = PLProduct.GetPLItemConfigList(old, newWebsitMark);
				if (listData == null || listData.Rows.Count==0) return null;
				IList<PLItemConfig> list = new List<PLItemConfig>();
				for (int i = 0, j = listData.Rows.Count; i < j; i++)
				{
					PLItemConfig config = new PLItemConfig();
					config.Guid = listData.Rows[i]["Guid"] != DBNull.Value ? (Guid)listData.Rows[i]["Guid"] : Guid.Empty;
					config.GuidItem = listData.Rows[i]["GuidItem"] != DBNull.Value ? (Guid)listData.Rows[i]["GuidItem"] : Guid.Empty;
					// Index and type are unboxed as int, and null columns give 0 or Guid.Empty.
					config.ItemIndex = listData.Rows[i]["ItemIndex"] != DBNull.Value ? (int)listData.Rows[i]["ItemIndex"] : 0;
					config.ItemType = listData.Rows[i]["ItemType"] != DBNull.Value ? (int)listData.Rows[i]["ItemType"] : 0;
					list.Add(config);
				}
				return list;
			}

			/// <summary>
			/// 批量修改、保存 配置 （批量添加、复制配置）
			/// </summary>
			/// <param name="d"></param>
			/// <returns></returns>
			public static bool PLItemConfigListSet(Dictionary<string, object> d)
			{
				IList<PLItemConfig> newlist = null;
				PLSeriesArgs oldelist = null;
				// Keys are read as in PLItemConfigSet, but the values go to
				// PLProduct.PLItemConfigListSet.
				if (d.ContainsKey("newlist")) newlist = d["newlist"] as IList<PLItemConfig>;
				if (d.ContainsKey("oldelist")) oldelist = d["oldelist"] as PLSeriesArgs;
				return PLProduct.PLItemConfigListSet(newlist, oldelist);
			}


			#region 代练推广邮箱相关

			/// <summary>
			/// 批量添加
			/// </summary>
			/// <param name="list">代练推广邮箱集合</param>
			/// <returns>是否成功</returns>
			public static bool PLEmailTemplatesAdd(List<EmailTemplates> list)
			{
				// A null or empty list returns false without a database call.
				if (list == null || list.Count == 0) return false;
				return PLProduct.PLEmailTemplatesAdd(list);
			}

			/// <summary>
			/// 获取代练推广邮箱封装集合
			/// </summary>
			/// <returns>代练推广邮箱封装集合</returns>
			public static IList<EmailTemplates> PlEmailTemplatesListGet()
			{
				return PLProduct.GetPLEmailTemplatesList();
			}

			#endregion

			/// <summary>
			/// 查询订单是否推广过邮箱
			/// </summary>
			/// <param name="_ordercodelist">订单编号</param>
			/// <returns></returns>
			public static Dictionary<string, string> PLOrderEmailGet(List<string> _ordercodelist)
			{
				// Null or empty input gives null; otherwise PLProduct's dictionary is returned
				// unchanged.
				if (_ordercodelist == null || _ordercodelist.Count == 0) return null;
				Dictionary<string, string> dicr = PLProduct.GetOrderPayEmail(_ordercodelist);
				return dicr;
			}

			#endregion

			#endregion
		}
	}
}
