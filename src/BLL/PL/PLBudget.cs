/*
 * Checks and passes budget create, update, delete and list calls to DAL.PLBudgetManage, and builds
 * a report that sets stored budget totals for a period against realised figures per website type.
 * The report reads the budget totals once. For each website type it then loads per-game cost
 * records and the sale, order and payment tables, folds the orders into one row per game code, and
 * turns each row into revenue, accrual and profit amounts. Per-type results go into WebRealize and
 * are summed into Realize. Any exception during the report returns null instead of a partial
 * result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Model;
using System.Data.SqlClient;
using System.Data;
using Entity;
using Arguments;
namespace BLL.PL {
	/// <summary>
	/// Class PLBudget.
	/// 用于预算管理
	/// </summary>
	public class PLBudget {
		/// <summary>
		/// 添加预算
		/// </summary>
		/// <param name="plbudgetinfo">预算内容</param>
		/// <returns>返回是否添加成功</returns>
		public static bool AddPLBudget(PLBudgetInfo plbudgetinfo) {
			// Null info or an empty Guid is refused before the data layer is reached, so false
			// covers both a failed check and a failed insert.
			if (plbudgetinfo == null || plbudgetinfo.Guid == Guid.Empty)
				return false;
			return DAL.PLBudgetManage.AddPLBudgetInfo(plbudgetinfo);
		}

		/// <summary>
		/// 更新预算
		/// </summary>
		/// <param name="budgetinfo">预算内容</param>
		/// <returns>返回是否更新成功</returns>
		public static bool UpdatePLBudgetInfo(PLBudgetInfo budgetinfo)
		{
			if (budgetinfo == null || budgetinfo.Guid == Guid.Empty)
				return false;
			return DAL.PLBudgetManage.UpdatePLBudgetInfo(budgetinfo);
		}

		/// <summary>
		/// 删除指定预算
		/// </summary>
		public static bool DeletePLBudgetInfo(Guid budgetguid)
		{
			if (budgetguid == Guid.Empty) return false;
			return DAL.PLBudgetManage.DeletePLBudgetInfo(budgetguid);
		}		

		/// <summary>
		/// 条件查询预算管理列表
		/// </summary>
		/// <param name="query">查询参数实体</param>
		/// <returns>返回预算列表</returns>
		public static IList<PLBudgetInfo> SearchBudgetList(GoldBudgetQuery query) {			
			// No checks or filtering happen here; the query goes to the data layer as given.
			IList<PLBudgetInfo> list = DAL.PLBudgetManage.SelectPLBudgetInfoList(query);
			return list;
		}

		/// <summary>
		/// 获取预算与实际入账、应计、广告费及利润
		/// </summary>
		public static PLBudgetResult SearchPLBudgetDayPeport(PLBudgetQuery query) {
			try {
				// This stays a default entity when no stored budget covers the period, so Budget
				// in a returned result is never null.
				BudgetEntity bugetEntity = new BudgetEntity();
				PLBudgetInfo info = DAL.PLBudgetManage.TotalUpBudget(query.StartTime,query.EndTime);
				if(info != null) {
					bugetEntity = new BudgetEntity();
					bugetEntity.Accrual = info.Accrual;
					bugetEntity.AdRate = info.AdRate;
					bugetEntity.InCome = info.InCome;
					bugetEntity.Proffer = info.Proffer;
				}

				
				IList<PLWebSiteRealize> list = new List<PLWebSiteRealize>();
				Dictionary<string, object> bParameters = new Dictionary<string, object>();				
				Dictionary<string, object> reportParameters = new Dictionary<string, object>();
				bParameters.Add("StartTime", query.StartTime);
				bParameters.Add("EndTime", query.EndTime);
				bParameters.Add("Rate", query.USDRate);
				bParameters.Add("Status", query.OrderStatus);
				// siteManage is overwritten with each website type's site array before the report
				// query uses it; the empty string only creates the key.
				bParameters["siteManage"] = "";
				reportParameters.Add("sEffectTime", query.StartTime);
				reportParameters.Add("eEffectTime", query.EndTime);
				IList<string> gameCodeL = new List<string>();
				BudgetEntity entity = new BudgetEntity();
				StringBuilder otherGame = new StringBuilder();
				foreach (Game game in query.GameList) {
					gameCodeL.Add(game.Code);
					// Each code is wrapped in two single quotes per side and comma-joined, so
					// codes A and B give ''A'',''B'', and the Substring cuts the last comma. An
					// empty GameList makes that length -1, the Substring throws, and the method
					// returns null.
					otherGame.Append("''" + game.Code + "'',");
				}
				bParameters.Add("GameCode", otherGame.ToString().Substring(0,otherGame.ToString().Length-1));				
				// Each website type is handled on its own: its site list, cost records, report
				// tables and dedup maps are rebuilt on every pass.
				for(int i = 0;i < query.TypeEntity.Count; i++) {
					StringBuilder builder1 = new StringBuilder();
					string[] siteL = new string[query.TypeEntity[i].WebSiteList.Count];
					for (int j = 0; j < query.TypeEntity[i].WebSiteList.Count; j++)
						siteL[j] = query.TypeEntity[i].WebSiteList[j];
					bParameters["siteManage"] = siteL;
					StringBuilder siteBuilder = new StringBuilder();
					foreach (string str in query.TypeEntity[i].WebSiteList) siteBuilder.Append(str + ",");
					// Comma-joined site list for the cost-record query. An empty site list throws
					// here in the same way as the game codes.
					reportParameters["sites"] = siteBuilder.ToString().Substring(0, siteBuilder.ToString().Length - 1);
					Dictionary<string, string> pkgameL = new Dictionary<string, string>();					
					decimal usdRate = query.USDRate;
					Dictionary<string, PLRecordData> datas = new Dictionary<string, PLRecordData>();
					IList<PLRecordData> dataList = Order.GetPLRecordDataByEffectTime(reportParameters);
					if(dataList != null && dataList.Count > 0) {
						// Merges cost records by game code. The first record for a code is kept,
						// and later ones add their ADRate, CBPrice, PLCost, REFUNDCost,
						// REFUNDPrice and Regulate into it, so each code ends with one total.
						foreach(PLRecordData data in dataList) {
							if (!datas.ContainsKey(data.GameCode)) {
								datas.Add(data.GameCode, data);
							} else {
								PLRecordData newData = datas[data.GameCode];
								newData.ADRate += data.ADRate;
								newData.CBPrice += data.CBPrice;
								newData.PLCost += data.PLCost;
								newData.REFUNDCost += data.REFUNDCost;
								newData.REFUNDPrice += data.REFUNDPrice;
								newData.Regulate += data.Regulate;
								datas[data.GameCode] = newData;
							}
						}
					}

					Dictionary<string, DataTable> dic = DAL.PLBudgetManage.GetPLSaleClientReport(bParameters,query.TypeEntity[i].WebSiteList);
					int saleNum = 0;
					decimal regulateCount = 0;
					decimal incomeCount = 0;
					decimal proffer = 0;
					decimal otherPrice = 0;
					decimal realMoney = 0;
					decimal accountMoney = 0;
					decimal plCost = 0;
					decimal confirmCost = 0;
					decimal accrualCost = 0;
					decimal productCost = 0;
					decimal meritRate = 0;
					decimal orderLoss = 0;
					decimal refundMoney = 0;
					decimal refundCost = 0;
					decimal cbPrice = 0;
					decimal adRate = 0;
					decimal orderMerit = 0;

					if (dic != null) {
						Dictionary<string, DataRow> guidL = new Dictionary<string, DataRow>();
						Dictionary<string, PLOrderClient> guidClient = new Dictionary<string, PLOrderClient>();
						
						// All three keys must be present; a missing one throws and the report
						// returns null.
						DataTable dtPayList = dic["payList"];
						DataTable dtOrderList = dic["orderList"];
						DataTable dtGuidList = dic["guidList"];
						// guidL keeps the first guidList row for each GuidOrder and ignores later
						// duplicates.
						if(dtGuidList != null && dtGuidList.Rows.Count > 0) {
							foreach(DataRow dr in dtGuidList.Rows) {
								string guidOrder = dr["GuidOrder"].ToString();
								DataRow dr1 = dr;
								if(!guidL.ContainsKey(guidOrder))
									guidL.Add(guidOrder, dr1);
							}
						}

						
						// Unless there are game codes, payments and orders, nothing for this
						// website type is added to WebRealize or Realize.
						if(gameCodeL != null && gameCodeL.Count > 0 && dtPayList != null && dtPayList.Rows.Count > 0 &&
							dtOrderList != null && dtOrderList.Rows.Count > 0)
						{
							


							DataTable dtRate = new DataTable();
							dtRate.Columns.Add("GameCode", typeof(String));
							dtRate.Columns.Add("SaleCount", typeof(int));
							dtRate.Columns.Add("FactRevenueFee", typeof(decimal));
							dtRate.Columns.Add("ClientPrice", typeof(decimal));
							dtRate.Columns.Add("OtherPrice", typeof(decimal));
							dtRate.Columns.Add("RegulateNum", typeof(decimal));
							dtRate.Columns.Add("PaymentPrice", typeof(decimal));
							dtRate.Columns.Add("FactPayFee", typeof(decimal));
							dtRate.Columns.Add("PLCost", typeof(decimal));
							dtRate.Columns.Add("TotalCost", typeof(decimal));							
							dtRate.Columns.Add("PaiDanML", typeof(decimal));
							dtRate.Columns.Add("PaiDanMLL", typeof(String));
							dtRate.Columns.Add("XiaoShouML", typeof(decimal));
							dtRate.Columns.Add("MaoLiLu", typeof(decimal));
							dtRate.Columns.Add("RefundPrice", typeof(decimal));
							dtRate.Columns.Add("RefundCost", typeof(decimal));
							dtRate.Columns.Add("CBPrice", typeof(decimal));
							dtRate.Columns.Add("ADRate", typeof(decimal));
							dtRate.Columns.Add("FeiHouGX", typeof(decimal));
							dtRate.Columns.Add("ClientUser", typeof(String));
							
							// Adds one dtRate row per distinct GameCode in the order list, in
							// first-seen order. The other columns start as DBNull and are filled
							// by the pass below.
							foreach(DataRow dr in dtOrderList.Rows) {								
								string gamecode = dr["GameCode"].ToString();
								if(!pkgameL.ContainsKey(gamecode)) {
									DataRow dr1 = dtRate.NewRow();
									dr1["GameCode"] = gamecode;									
									dtRate.Rows.Add(dr1);
									pkgameL.Add(gamecode, "");
								}
							}

							foreach (DataRow dr in dtRate.Rows) {
								string gamecode = dr["GameCode"].ToString().Trim();
								foreach (DataRow dr1 in dtOrderList.Rows) {
									string gamecode1 = dr1["GameCode"].ToString().Trim();
									string guid = dr1["Guid"].ToString().Trim();
									if (gamecode.Equals(gamecode1)) {
										decimal clientP = dr1["ClientPrice"] != DBNull.Value ? Convert.ToDecimal(dr1["ClientPrice"]) : 0;
										decimal otherP = dr1["OtherPrice"] != DBNull.Value ? Convert.ToDecimal(dr1["OtherPrice"]) : 0;
										string clientName = dr1["ClientUserName"] != DBNull.Value ? dr1["ClientUserName"].ToString() : String.Empty;
										// An order whose guid is in guidList with the same client
										// name and price adds nothing. On any other mismatch its
										// prices are still added, but unlike a first sighting it
										// neither counts a sale nor takes a payment.
										if (guidL.ContainsKey(guid)) {
											DataRow df = guidL[guid];
											if (clientName.Equals(df["ClientUserName"].ToString()) && clientP == (decimal)df["ClientPrice"]) {
												clientP = 0;
												otherP = 0;
											}
										} else if (guidClient.ContainsKey(guid)) {
											PLOrderClient client = guidClient[guid];
											if (clientName.Equals(client.ClientUserName) && clientP == client.ClientPrice) {
												clientP = 0;
												otherP = 0;
											} else if (clientName.Equals(client.ClientUserName) && clientP != client.ClientPrice) {
												SetDataRow(dtRate, gamecode, client.ClientPrice, client.OtherPrice);
											}
										} else {
											// On the first sighting of a guid, it is remembered
											// with its prices and counted as one sale, and the
											// RealAmount of its first matching payment is added to
											// FactRevenueFee.
											PLOrderClient client = new PLOrderClient();
											client.ClientPrice = clientP;
											client.OtherPrice = otherP;
											client.ClientUserName = clientName;
											guidClient.Add(guid, client);
											dr["SaleCount"] = dr["SaleCount"] != DBNull.Value ? Convert.ToInt32(dr["SaleCount"]) + 1 : 1;
											foreach(DataRow dr2 in dtPayList.Rows) {
												string guid1 = dr2["guidorder"].ToString().Trim();
												if(guid.Equals(guid1)) {
													dr["FactRevenueFee"] = dr["FactRevenueFee"] != DBNull.Value ? Convert.ToDecimal(dr["FactRevenueFee"]) + Convert.ToDecimal(dr2["RealAmount"]) : Convert.ToDecimal(dr2["RealAmount"]);
													// Removing the payment row keeps it from being
													// counted for a later order. The break is needed
													// because the foreach cannot continue over a
													// collection that was just modified.
													dtPayList.Rows.Remove(dr2);
													break;
												}
											}
											
										}
										// Prices are added for every order row of this game, as
										// zero where a branch above cleared them.
										dr["ClientPrice"] = dr["ClientPrice"] != DBNull.Value ? Convert.ToDecimal(dr["ClientPrice"]) + clientP : clientP;										
										dr["OtherPrice"] = dr["OtherPrice"] != DBNull.Value ? Convert.ToDecimal(dr["OtherPrice"]) + otherP : otherP;
									}
								}
							}
							if (dtRate != null && dtRate.Rows.Count > 0) {
								for (int i1 = 0; i1 < dtRate.Rows.Count; i1++) {
									decimal plMoney = 0;
										decimal refundM = 0;
										decimal refundC = 0;
										decimal cbP = 0;
										decimal adR = 0;
										decimal regulate = 0;
									int saleNum1 = 0;
									saleNum1 = dtRate.Rows[i1]["SaleCount"] != DBNull.Value ? Convert.ToInt32(dtRate.Rows[i1]["SaleCount"]) : 0;
									string gameCode = dtRate.Rows[i1]["GameCode"].ToString().Trim();
									// Cost-record totals apply only to game codes that also appear
									// in orders. Records for other codes are ignored, and a code
									// with no record uses zeros.
									if (datas != null && datas.ContainsKey(gameCode)) {
										PLRecordData data = datas[gameCode];
										plMoney = data.PLCost;
										refundC = data.REFUNDCost;
										refundM = data.REFUNDPrice;
										cbP = data.CBPrice;
										adR = data.ADRate;
										regulate = data.Regulate;
									}
									decimal otherPrice1 = dtRate.Rows[i1]["OtherPrice"] != DBNull.Value ? (Decimal)dtRate.Rows[i1]["OtherPrice"] : 0;
									// Payment totals are converted with the query's USDRate. A
									// missing ClientPrice makes accountMoney1 zero even if
									// OtherPrice is set.
									decimal realMoney1 = (dtRate.Rows[i1]["FactRevenueFee"] != DBNull.Value ? (Decimal)dtRate.Rows[i1]["FactRevenueFee"] : 0)*usdRate;
									decimal accountMoney1 = dtRate.Rows[i1]["ClientPrice"] != DBNull.Value ? (Decimal)dtRate.Rows[i1]["ClientPrice"] - otherPrice1 : 0;
									// Worked example: FactRevenueFee 100 at rate 6.5 gives
									// realMoney1 650, and ClientPrice 400 with OtherPrice 50 gives
									// accountMoney1 350. Regulate 20 then gives regulateCount1 370
									// and incomeCount1 420, and plMoney 100 gives plCost1 520.
									// proffer1 is 650-350-50 = 250 and orderMerit1 is 650-520 =
									// 130.
									decimal regulateCount1 = accountMoney1+regulate;
									decimal incomeCount1 = otherPrice1 + regulateCount1;
									decimal plCost1 = plMoney + incomeCount1;
									decimal proffer1 = realMoney1 - accountMoney1 - otherPrice1;
									decimal meritRate1 = realMoney1 != 0 ? proffer1 / realMoney1 : 0;
									decimal orderMerit1 = realMoney1 - plCost1;
									decimal orderLoss1 = realMoney1 != 0 ? orderMerit1 / realMoney1 : 0;
									// With refundC 10, refundM 30, cbP 5 and adR 15, the example
									// gives 130+10-30-5-15 = 90; this net figure is what ends up
									// in Proffer.
									decimal adRate1 = orderMerit1 + refundC - refundM - cbP - adR;

									saleNum += saleNum1;
									incomeCount += regulate;
									realMoney += realMoney1;
									accountMoney += accountMoney1;
									otherPrice += otherPrice1;
									regulateCount += regulateCount1;
									incomeCount += incomeCount1;
									plCost += plCost1;
									productCost += plMoney;
									orderLoss += orderMerit1;
									accrualCost += proffer1;
									refundMoney += refundM;
									refundCost += refundC;
									cbPrice += cbP;
									adRate += adR;
									// meritRate sums the adRate1 amounts, not ratios, and
									// orderLoss sums the orderMerit1 amounts.
									meritRate += adRate1;
								}

							}
							// Per-type output: InCome is the converted revenue, Accrual the summed
							// proffer1, AdRate the summed record ADRate, and Proffer the summed
							// net figure from adRate1.
							PLWebSiteRealize rli = new PLWebSiteRealize();
							rli.InCome = realMoney;
							rli.Accrual = accrualCost;
							rli.AdRate = adRate;
							rli.Proffer = meritRate;
							rli.WebSiteType = query.TypeEntity[i].WebSiteType;
							list.Add(rli);
							// Realize totals every website type that produced an entry in the
							// list.
							entity.InCome += realMoney;
							entity.Accrual += accrualCost;
							entity.AdRate += adRate;
							entity.Proffer += meritRate;
						}
						
					}

				}
				
				PLBudgetResult result = new PLBudgetResult();
				result.Budget = bugetEntity;
				result.Realize = entity;
				result.WebRealize = list;
				return result;
			
			} catch {
				// Any exception, including the empty-list and missing-key cases, ends the report
				// with null, so callers must check for it.
				return null;
			}
		}

		/// <summary>
		/// Finds the first dtRate row for the game code and subtracts the given prices; a DBNull
		/// column becomes 0 rather than a negative value. It backs out the prices recorded for an
		/// earlier sighting of the same order.
		/// </summary>
		static void SetDataRow(DataTable dt, string gameCode, decimal clientPrice, decimal otherPrice) {
			foreach(DataRow dr in dt.Rows) {
				string gameCode1 = dr["GameCode"].ToString();
				if (gameCode.Equals(gameCode1)) {
					dr["ClientPrice"] = dr["ClientPrice"] != DBNull.Value ? Convert.ToDecimal(dr["ClientPrice"]) - clientPrice : 0;
					dr["OtherPrice"] = dr["OtherPrice"] != DBNull.Value ? Convert.ToDecimal(dr["OtherPrice"]) - otherPrice : 0;
					break;
				}
			}
		}
		
	}
}
