using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using Arguments.CRM;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class CRMManage
    {
        public static readonly CRMManage Value = new CRMManage();

        public int AddVisitPictureInfo(VisitCheckInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool AssignPlayer(List<Guid> PlayerGuidList, Guid OperatorGuid, string OperatorName)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool BatchSetPlayerCheckSuccess(IList<PlayerCheckArgs> arglist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public ManageInfo CRMManageGet(PlayerQueryArgs query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CRMPlayerInfoStat(Dictionary<string, object> args)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CRMSaleGoldAnalyse(DateTime StartTime, DateTime EndTime, string Email, string CouponCode)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CRMSaleGoldAnalyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CRMSaleOrderQuery(Dictionary<string, object> condition)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CRMSaleOrderStatQuery(Dictionary<string, object> condition)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet ColorGet()
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool ContactLogAdd(ContactLog log)
        {
            return Table.Insert(log);
        }

        public ContactLog ContactLogGet(Guid guid)
        {
            return Table.Select<ContactLog>(guid);
        }

        public DataSet ContactLogListGet(Hashtable hashtable)
        {
            return Table.List<ContactLog>(hashtable);
        }

        public bool ContactLogUpdate(Hashtable hashtable, Guid Guid)
        {
            return Table.Update<ContactLog>(hashtable, Guid);
        }

        public DataSet CrmChangeWebSiteOrderSearch(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public int CrmOwnerChange(string manageGuid, string playerGuidstring)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CrmSaleOrderAnalysis(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool DayOfManageAdd(IList<DayOfManageInfo> managelist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool DayOfManageDelete(Guid guid)
        {
            return Table.Delete<DayOfManageInfo>(guid);
        }

        public bool DayOfManageUpdate(DayOfManageInfo info)
        {
            return Table.Update(info);
        }

        public bool DeleteVisitPictureInfo(int VisitCheckId)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public ManageInfo GetCRMOrderManage(string email)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public IList<CRMSaleOrderAnalysisEntity> GetCrmSqleOrderAnalysis(CRMSaleOrderArgs args)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DayOfManageEntity GetDayOfMangeInfo(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public string GetGroupNameByGuid(Guid GroupGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public List<ManageInfo> GetManageInfoList(Hashtable where)
        {
            return Table.Rows<ManageInfo>(Table.List<ManageInfo>(where).Tables[0]);
        }

        public IList<PlayerInfo> GetNewCrmPlayerInfo(CRMPlayerInsertQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet GetPlayerbyManageGuid(Guid manageguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }
        public DataSet GetPlayerbyManageGuid(Dictionary<ARule.PlayerQueryArgs, object> manageguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public VisitCheckInfo GetVisitPictureInfo(int id)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet GetWaitAssignPlayers()
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet GetWaitCheckPlayers(int status)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet GoldDetailCRMVisit(Dictionary<string, string> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet GoldOrderStat(string PaymentEmails, string Websitemark, int PromotionType)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet GoldOrderStat(string webSites, DateTime StartTime, DateTime EndTime, int ExtendFlags)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool ManageInfoAdd(ManageInfo info)
        {
            return Table.Insert(info);
        }

        public bool ManageInfoDelete(Guid guid)
        {
            return Table.Delete<ManageInfo>(guid);
        }

        public ManageInfo ManageInfoGet(Guid Empty, Guid manageguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet ManageInfoList()
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool ManageInfoUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<ManageInfo>(ht, Guid);
        }

        public int PlayerAdd(IList<PlayerInfo> playlist, ref IList<PlayerInfo> replicalist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool PlayerAdd(PlayerInfo player)
        {
            return Table.Insert(player);
        }

        public int PlayerBatchAdd(IList<PlayerInfo> playlist, ref IList<PlayerInfo> replicalist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet PlayerCheckTimeGet(List<Guid> guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }
        public DataSet PlayerCheckTimeGet(Guid guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable PlayerCountAnalyse()
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool PlayerDelete(Guid listguid)
        {
            return Table.Delete<PlayerInfo>(listguid);
        }
        public bool PlayerDelete(List<Guid> listguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool PlayerInfoAdd(PlayerInfo player)
        {
            return Table.Insert(player);
        }

        public bool PlayerInfoDelete(Guid listguid)
        {
            return Table.Delete<PlayerInfo>(listguid);
        }
        public bool PlayerInfoDelete(List<Guid> listguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public PlayerInfo PlayerInfoGet(Guid GuidPlayer)
        {
            return Table.Select<PlayerInfo>(GuidPlayer);
        }

        public bool PlayerInfoUpdate(Hashtable dic, Guid PlayerGuid)
        {
            return Table.Update<PlayerInfo>(dic, PlayerGuid);
        }

        public bool PlayerLogAdd(Model.PlayerLog log)
        {
            return Table.Insert(log);
        }

        public DataSet PlayerLogListGet(Guid PlayerGuid, int PlayerType)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet PlayerLogListGet(Guid PlayerGuid, int PlayerType, DateTime StartTime, DateTime EndTime)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool PlayerLogUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<Model.PlayerLog>(ht, Guid);
        }

        public DataSet PlayerRevertAnalyse(PlayerSynthesizeQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SaleDataAnalysisByCrm(DateTime start, DateTime end, DateTime playerstart, DateTime playerend, int type, Guid manageguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SaleGoldAnalyse(DateTime StartTime, DateTime EndTime, Guid ManageGuid, int Status)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SaleGoldAnalyse(DateTime StartTime, DateTime EndTime, Guid ManageGuid, string StatusCollection, string CouponCode)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SaleGoldStatistics(DateTime StartTime, DateTime EndTime, Guid ManageGuid, int Status, string CouponCode)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SaleNOCrmOrderSearch(GoldSaleOrderQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable SearchDayOfManage(DayOfManageQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SearchGoldOrderPlayer(bool IsCrm, string Start, string End, string GameCode, string WebSiteMark, string[] OrderStatus, int PageIndex, int PageSize)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SearchPlayer(Dictionary<ARule.PlayerQueryArgs, object> args, int pageIndex, int pageSize)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SearchPlayerByOrderGuid(Guid orderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable SearchPlayerConvertList(Hashtable hashtable)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SearchPlayerOrderHistory(string paypalemail)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet SelectOrderPayInfo(SaleOrderInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool TackBackPlayer(IList<Guid> playerguidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool TaskInfoAdd(TaskInfo info)
        {
            return Table.Insert(info);
        }

        public bool TaskInfoDelete(Guid guid)
        {
            return Table.Delete<TaskInfo>(guid);
        }

        public TaskInfo TaskInfoGet(Guid guid)
        {
            return Table.Select<TaskInfo>(guid);
        }

        public DataSet TaskInfoListGet(Hashtable htTable)
        {
            return Table.List<TaskInfo>(htTable);
        }

        public bool TaskInfoUpdate(Hashtable hTable, Guid guid)
        {
            return Table.Update<TaskInfo>(hTable, guid);
        }

        public DataSet TodayPlayerGet(Guid manageguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool UpdatePlayerInfo(Hashtable ht, Guid ManageGuid)
        {
            return Table.Update<PlayerInfo>(ht, ManageGuid);
        }

        public bool UpdateVisitPictureInfo(Hashtable ht, int VisitCheckId)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public Dictionary<string, object> UserGuidGetByEmail(string Email, string PriceEmail, ref Guid guidPlayer)
        {
            // The player found by e-mail or payer e-mail: its Guid comes back by reference, its
            // manager (Guid, Name) and site in the dictionary, which is empty for no player.
            Dictionary<string, object> result = new Dictionary<string, object>();
            DataTable table = Connection.Query("SELECT Guid, ManageGuid, ManageName, WebSiteMark FROM PlayerInfo WHERE (Email = @p0 AND @p0 <> '') OR (PaypalEmail = @p1 AND @p1 <> '') LIMIT 1",
                Email ?? string.Empty, PriceEmail ?? string.Empty).Tables[0];
            if (table.Rows.Count == 0) return result;
            DataRow row = table.Rows[0];
            guidPlayer = (Guid)row["Guid"];
            result.Add("Guid", row.IsNull("ManageGuid") ? Guid.Empty : (Guid)row["ManageGuid"]);
            result.Add("Name", row["ManageName"] + string.Empty);
            result.Add("WebSiteMark", row["WebSiteMark"] + string.Empty);
            return result;
        }
    }
}
