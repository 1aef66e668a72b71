/*
 * Handles PL packages and the items inside them. Each operation hands its database work to
 * PLProduct and turns the returned DataSet rows into Model or Entity objects. A write either
 * passes a model straight through or builds a Hashtable of ARule column keys for a Guid-keyed
 * update. A read passes a Hashtable of optional filters and maps each DataRow column by column,
 * replacing DBNull with an empty string, zero, Guid.Empty or DateTime.MinValue. GetPackage and
 * GetPackageList join a package with its items, and GetPackageList also recomputes the package
 * price and time limit from those items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using static BLL.DAL;
using Model;
using Entity;

namespace BLL.PL
{
	public partial class Product
	{
		/// <summary>
		/// Package
		/// </summary>
		public class Package
		{
			#region 代练套餐项目

			/// <summary>
			/// 添加代练套餐
			/// </summary>
			/// <param name="package"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool Add(Model.PLPackage package, SysUser operateuser)
			{
				return PLProduct.InsertPLPackage(package);
			}

			/// <summary>
			/// 修改代练套餐
			/// </summary>
			/// <param name="package"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool Edit(Model.PLPackage package, SysUser operateuser)
			{
				// Only content, name, status and index go into the update set, so price, time
				// limit, website mark and game code keep their stored values.
				Hashtable ht = new Hashtable();
				ht.Add(ARule.PLPackage.packagecomtent, package.PackageComtent);
				ht.Add(ARule.PLPackage.packagename, package.PackageName);
				ht.Add(ARule.PLPackage.packagestatus, package.PackageStatus);
				ht.Add(ARule.PLPackage.packageindex, package.PackageIndex);
				return PLProduct.UpdatePLPackage(ht, package.Guid);
			}

			/// <summary>
			/// 删除代练套餐
			/// </summary>
			/// <param name="packageguid"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool Delete(Guid packageguid, SysUser operateuser)
			{
				return PLProduct.DeletePLPackage(packageguid);
			}

			/// <summary>
			/// 获得代练套餐列表
			/// </summary>
			/// <param name="websitemark">网站标识</param>
			/// <param name="gamecode">游戏代练标识</param>
			/// <returns>代练套餐列表</returns>
			public static IList<Model.PLPackage> GetList(string websitemark, string gamecode)
			{
				IList<Model.PLPackage> packages = new List<Model.PLPackage>();
				Hashtable ht = new Hashtable();
				// A null or empty argument adds no key, so the query is not filtered on that
				// column; passing both empty asks PLProduct for packages with neither filter.
				if (websitemark != null && websitemark != string.Empty) ht.Add(ARule.PLPackage.websitemark, websitemark);
				if (gamecode != null && gamecode != string.Empty) ht.Add(ARule.PLPackage.gamecode, gamecode);
				DataSet ds = PLProduct.SelectPLPackageList(ht);
				// No DataSet or no table gives an empty list, not null, so callers can iterate the
				// result directly.
				if (ds == null || ds.Tables.Count <= 0) return packages;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// Each column is read on its own and DBNull becomes a default. Price and time
					// limit are converted through their string form, so a non-numeric value there
					// throws a FormatException.
					Model.PLPackage package = new Model.PLPackage();
					package.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
					package.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
					package.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					package.PackageComtent = dt.Rows[i]["PackageComtent"] != DBNull.Value ? dt.Rows[i]["PackageComtent"].ToString() : "";
					package.PackageName = dt.Rows[i]["PackageName"] != DBNull.Value ? dt.Rows[i]["PackageName"].ToString() : "";
					package.PackagePrice = dt.Rows[i]["PackagePrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["PackagePrice"].ToString()) : 0;
					package.PackageStatus = dt.Rows[i]["PackageStatus"] != DBNull.Value ? (int)dt.Rows[i]["PackageStatus"] : 0;
					package.PackageTimeLimit = dt.Rows[i]["PackageTimeLimit"] != DBNull.Value ? (float)Convert.ToDouble(dt.Rows[i]["PackageTimeLimit"].ToString()) : 0f;
					package.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
					package.PackageIndex = dt.Rows[i]["PackageIndex"] != DBNull.Value ? (int)dt.Rows[i]["PackageIndex"] : 0;
					packages.Add(package);
				}
				// The table and its DataSet are disposed after every row has been copied into
				// plain models.
				dt.Dispose();
				ds.Dispose();
				return packages;
			}

			/// <summary>
			/// 获得代练套餐
			/// </summary>
			/// <param name="packageguid">代练套餐标识</param>
			/// <returns>代练套餐</returns>
			public static Entity.PLPackage GetPackage(Guid packageguid)
			{
				// A missing package yields null before any item query runs; otherwise the items
				// come from the single-package GetItemList overload.
				Model.PLPackage package = PLProduct.SelectPLPackage(packageguid);
				if (package == null) return null;
				return new Entity.PLPackage(package,GetItemList(packageguid));
			}

			/// <summary>
			/// 获得代练套餐列表列表
			/// </summary>
			/// <param name="websitemark">网站标识</param>
			/// <param name="gamecode">游戏代练标识</param>
			/// <returns>代练套餐列表</returns>
			public static IList<Entity.PLPackage> GetPackageList(string websitemark, string gamecode)
			{
				// GetList already applies the optional website and game filters; no matching
				// packages gives an empty list here.
				IList<Model.PLPackage> packages = GetList(websitemark,gamecode);
				if (packages == null) return null;
				IList<Entity.PLPackage> list = new List<Entity.PLPackage>();
				for (int i = 0; i < packages.Count; i++)
				{
					// Items are queried one package at a time, so N packages cost N item queries
					// after the package query.
					IList<PLPackageItem> packageitemslist = new List<PLPackageItem>();
					Hashtable ht = new Hashtable();
					ht.Add(ARule.PLPackageItem.guidpackage, packages[i].Guid );
					DataSet dsitems = PLProduct.SelectPLPackageItemList(ht);
					// If the item query for any package returns no DataSet or table, the whole
					// method returns null and the packages already built are dropped.
					if (dsitems == null || dsitems.Tables.Count <= 0) return null;
					DataTable itemsdt = dsitems.Tables[0];
					// These running totals for this package's items replace the stored package
					// price and time limit below.
					decimal packageprice = 0;
					float packagetimelimit= 0f;
					for (int j = 0; j < itemsdt.Rows.Count; j++)
					{
						PLPackageItem packageitems = new PLPackageItem();
						packageitems.CreateTime = itemsdt.Rows[j]["CreateTime"] != DBNull.Value ? (DateTime)itemsdt.Rows[j]["CreateTime"] : DateTime.MinValue;
						packageitems.Guid = itemsdt.Rows[j]["Guid"] != DBNull.Value ? (Guid)itemsdt.Rows[j]["Guid"] : Guid.Empty;
						packageitems.GuidPackage = itemsdt.Rows[j]["GuidPackage"] != DBNull.Value ? (Guid)itemsdt.Rows[j]["GuidPackage"] : Guid.Empty;
						packageitems.ItemContent = itemsdt.Rows[j]["ItemContent"] != DBNull.Value ? itemsdt.Rows[j]["ItemContent"].ToString() : "";
						packageitems.ItemName = itemsdt.Rows[j]["ItemName"] != DBNull.Value ? itemsdt.Rows[j]["ItemName"].ToString() : "";
						packageitems.ItemPrice = itemsdt.Rows[j]["ItemPrice"] != DBNull.Value ? Convert.ToDecimal(itemsdt.Rows[j]["ItemPrice"].ToString()) : 0;
						// The item's ItemTimeLimit column goes into its PackageTimeLimit property,
						// and float.Parse throws if the text is not numeric.
						packageitems.PackageTimeLimit = itemsdt.Rows[j]["ItemTimeLimit"] != DBNull.Value ? float.Parse(itemsdt.Rows[j]["ItemTimeLimit"].ToString()) : 0f;
						packageprice += packageitems.ItemPrice;
						packagetimelimit += packageitems.PackageTimeLimit;
						packageitemslist.Add(packageitems);
					}
					itemsdt.Dispose();
					dsitems.Dispose();
					// The stored PackagePrice and PackageTimeLimit from GetList are overwritten
					// with the item sums. Items priced 30 and 20 with limits 1.5 and 2 give a
					// package price of 50 and a limit of 3.5. A package with no items gets 0 and
					// 0.
					packages[i].PackagePrice = packageprice;
					packages[i].PackageTimeLimit = packagetimelimit;
					list.Add(new Entity.PLPackage(packages[i], packageitemslist));
				}
				return list;
			}

			/// <summary>
			/// 添加代练套餐项目
			/// </summary>
			/// <param name="packageitem"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool ItemAdd(PLPackageItem packageitem, SysUser operateuser)
			{
				return PLProduct.InsertPLPackageItem(packageitem);
			}

			/// <summary>
			/// 修改代练套餐项目
			/// </summary>
			/// <param name="packageitem"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool ItemEdit(PLPackageItem packageitem, SysUser operateuser)
			{
				// The update set covers content, name, price and time limit; the item's
				// GuidPackage link is left as stored.
				Hashtable ht = new Hashtable();
				ht.Add(ARule.PLPackageItem.itemcontent, packageitem.ItemContent);
				ht.Add(ARule.PLPackageItem.itemname, packageitem.ItemName);
				ht.Add(ARule.PLPackageItem.itemprice, packageitem.ItemPrice);
				ht.Add(ARule.PLPackageItem.itemtimelimit, packageitem.PackageTimeLimit);
				return PLProduct.UpdatePLPackageItem(ht, packageitem.Guid);
			}

			/// <summary>
			/// 删除代练套餐项目
			/// </summary>
			/// <param name="packageitemguid"></param>
			/// <param name="operateuser"></param>
			/// <returns></returns>
			public static bool ItemDelete(Guid packageitemguid, SysUser operateuser)
			{
				return PLProduct.DeletePLPackageItem(packageitemguid);
			}

			/// <summary>
			/// 获得代练套餐项目列表
			/// </summary>
			/// <param name="packgeguid">代练套餐标识</param>
			/// <returns></returns>
			public static IList<PLPackageItem> GetItemList(Guid packgeguid)
			{
				IList<PLPackageItem> packageitems = new List<PLPackageItem>();
				Hashtable ht = new Hashtable();
				// Items are filtered by their package Guid; Guid.Empty is still sent as a filter
				// value rather than dropped.
				ht.Add(ARule.PLPackageItem.guidpackage , packgeguid);
				DataSet ds = PLProduct.SelectPLPackageItemList(ht);
				// No table gives an empty list here, while the batch overload below returns null
				// in that case.
				if (ds == null || ds.Tables.Count <= 0) return packageitems;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLPackageItem packageitem = new PLPackageItem();
					packageitem.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
					packageitem.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					packageitem.GuidPackage = dt.Rows[i]["GuidPackage"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidPackage"] : Guid.Empty;
					packageitem.ItemContent = dt.Rows[i]["ItemContent"] != DBNull.Value ? dt.Rows[i]["ItemContent"].ToString() : "";
					packageitem.ItemName = dt.Rows[i]["ItemName"] != DBNull.Value ? dt.Rows[i]["ItemName"].ToString() : "";
					packageitem.ItemPrice = dt.Rows[i]["ItemPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ItemPrice"].ToString()) : 0;
					packageitem.PackageTimeLimit = dt.Rows[i]["ItemTimeLimit"] != DBNull.Value ? float.Parse( dt.Rows[i]["ItemTimeLimit"].ToString()) : 0f;
					packageitems.Add(packageitem);
				}
				dt.Dispose();
				ds.Dispose();
				return packageitems;
			}

			/// <summary>
			/// 批量获取代练细项
			/// </summary>
			/// <param name="guidlist"></param>
			/// <returns></returns>
			public static Dictionary<Guid, IList<PLPackageItem>> GetItemList(List<object> guidlist)
			{
				// Batch form that runs one item query for many packages, then splits the rows per
				// package in memory. Every Guid in guidlist gets a key, with an empty list when it
				// has no items. The elements must be boxed Guid values because of the cast when
				// they are added.
				Dictionary<Guid, IList<PLPackageItem>> returnInfo = new Dictionary<Guid, IList<PLPackageItem>>();
				IList<PLPackageItem> packageitems = null;
				string guidss = string.Empty;
				if (guidlist != null && guidlist.Count > 0)
				{
					// This builds a quoted, comma-separated list for the query, so two Guids a and
					// b give 'a','b'. An empty or null list leaves the string empty.
					for (int i = 0; i < guidlist.Count; i++)
					{
						if (i == guidlist.Count - 1)
							guidss += "'" + guidlist[i] + "'";
						else
							guidss += "'" + guidlist[i] + "'" + ",";
					}
				}

				DataSet ds = PLProduct.SelectPLPackageItemList(guidss);
				// No DataSet or table gives null rather than an empty dictionary.
				if (ds == null || ds.Tables.Count <= 0) return null;
				DataTable dt = ds.Tables[0];

				PLPackageItem packageitem = null;
				for (int i = 0; i < guidlist.Count; i++)
				{
					// DataTable.Select filters the rows already loaded by the package Guid's text
					// form, so there is no database round trip per package.
					DataRow[] arrDataRow = dt.Select("GuidPackage='" + guidlist[i].ToString() + "'");
					packageitems = new List<PLPackageItem>();
					for (int j = 0; j < arrDataRow.Length; j++)
					{
						packageitem = new PLPackageItem();
						packageitem.Guid = arrDataRow[j]["Guid"] != DBNull.Value ? (Guid)arrDataRow[j]["Guid"] : Guid.Empty;
						packageitem.GuidPackage = arrDataRow[j]["GuidPackage"] != DBNull.Value ? (Guid)arrDataRow[j]["GuidPackage"] : Guid.Empty;
						packageitem.ItemName = arrDataRow[j]["ItemName"] != DBNull.Value ? arrDataRow[j]["ItemName"].ToString() : string.Empty;
						// Price and creation time are converted through their string form with
						// Decimal.Parse and DateTime.Parse, so they follow the current culture's
						// formats.
						packageitem.ItemPrice = arrDataRow[j]["ItemPrice"] != DBNull.Value ? Decimal.Parse(arrDataRow[j]["ItemPrice"].ToString()) : 0;
						packageitem.CreateTime = arrDataRow[j]["CreateTime"] != DBNull.Value ? DateTime.Parse(arrDataRow[j]["CreateTime"].ToString()) : DateTime.MinValue;
						packageitem.ItemContent = arrDataRow[j]["ItemContent"] != DBNull.Value ? arrDataRow[j]["ItemContent"].ToString() : string.Empty;
						packageitem.PackageTimeLimit = arrDataRow[j]["ItemTimeLimit"] != DBNull.Value ? float.Parse(arrDataRow[j]["ItemTimeLimit"].ToString()) : 0;

						packageitems.Add(packageitem);
					}
					// Dictionary.Add throws ArgumentException if the same Guid appears twice in
					// guidlist.
					returnInfo.Add((Guid)guidlist[i], packageitems);
				}

				dt.Dispose();
				ds.Dispose();

				return returnInfo;
			}

			/// <summary>
			/// 获取新代练项目列表
			/// </summary>
			/// <param name="websitemark"></param>
			/// <returns></returns>
			public static DataTable GetPLItemListNew(string websitemark)
			{
				// A null or empty website mark returns null without a query; otherwise the
				// DataTable from PLProduct is returned as is.
				if (string.IsNullOrEmpty(websitemark)) return null;
				return PLProduct.GetPLItemListNew(websitemark);
			}

			/// <summary>
			/// 拷贝代练套餐与其项目
			/// </summary>
			/// <param name="dic">套餐信息与套餐项目信息</param>
			/// <returns></returns>
			[Obsolete("不在使用--在下改进方法PLPackageAndItemCopy_new")]
			public static bool PLPackageAndItemCopy(Dictionary<string, object> dic)
			{
				IList<Model.PLPackage> packages = null;
				List<PLPackageItem> items = null;
				List<object> guidlist = new List<object>();
				IList<Model.PLPackage> listinfo = null;

				// A null dictionary returns false. A missing key leaves its list null, and that
				// null is passed on to PLProduct.
				if (dic == null) return false;
				// Keys are matched case-sensitively, and each cast throws InvalidCastException if
				// the value has another collection type.
				if (dic.ContainsKey("PLPackageList")) packages = (IList<Model.PLPackage>)dic["PLPackageList"];
				if (dic.ContainsKey("PLPackageItemList")) items = (List<PLPackageItem>)dic["PLPackageItemList"];

				if (packages != null && packages.Count > 0)
				{
					// Existing packages are looked up for the website of the first incoming
					// package only, and with no game filter, so every package of that site is
					// collected.
					listinfo = GetList(packages[0].WebSiteMark, null);

					for (int i = 0; i < listinfo.Count; i++)
					{
						guidlist.Add(listinfo[i].Guid);
					}
				}

				string guidss = string.Empty;
				if (guidlist != null && guidlist.Count > 0)
				{
					// This uses the same quoting as the batch item lookup, so Guids a and b become
					// 'a','b'. With no existing packages the string stays empty.
					for (int i = 0; i < guidlist.Count; i++)
					{
						if (i == guidlist.Count - 1)
							guidss += "'" + guidlist[i] + "'";
						else
							guidss += "'" + guidlist[i] + "'" + ",";
					}
				}

				// The existing package Guids go to PLProduct together with the new packages and
				// items in a single call.
				return PLProduct.AddPLPackageAndItems_TC(guidss, packages, items);

			}

			/// <summary>
			/// 拷贝代练套餐与其项目
			/// </summary>
			/// <param name="dic">套餐信息与套餐项目信息</param>
			/// <returns></returns>
			public static bool PLPackageAndItemCopy_new(Dictionary<string, object> dic)
			{
				IList<Model.PLPackage> packages = null;
				List<PLPackageItem> items = null;

				if (dic == null) return false;
				// The lists are read under the keys package and items, not PLPackageList and
				// PLPackageItemList. Both go to PLProduct without any lookup of existing packages.
				if (dic.ContainsKey("package")) packages = (IList<Model.PLPackage>)dic["package"];
				if (dic.ContainsKey("items")) items = (List<PLPackageItem>)dic["items"];

				return PLProduct.AddPLPackageAndItems_New(packages, items);

			}
			#endregion
		}

	}
}
