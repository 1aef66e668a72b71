/*
 * Each method builds a new DA.RoomFeeDA in a using block, forwards its arguments unchanged, and
 * returns the first table of the result, a count, or a string. Nothing is cached or shared, so the
 * calls can be made in any order.
 */
using System.Data;

namespace BLL
{
    public class RoomFeeBLL
    {
        public RoomFeeBLL() { }

        /// <summary>
        /// Six filter strings are passed positionally and unchecked, so a swapped pair compiles but
        /// filters on the wrong values.
        /// </summary>
        public DataTable GetGstListTB(string strRoom1, string strRoom2, string strBldg, string strFloor, string strCompanyName, string strGrpName)
        {
            using (DA.RoomFeeDA gstlist = new DA.RoomFeeDA())
            {
                return gstlist.GetGstListDB(strRoom1, strRoom2, strBldg, strFloor, strCompanyName, strGrpName).Tables[0];
            }
        }

        public DataTable GetSpecAcctListTB(string strAcct, string strName)
        {
            using (DA.RoomFeeDA specacctlist = new DA.RoomFeeDA())
            {
                return specacctlist.GetSpecAcctListData(strAcct, strName).Tables[0];
            }
        }

        public DataTable GetAccountItemTB()
        {
            using (DA.RoomFeeDA acctitemlist = new DA.RoomFeeDA())
            {
                return acctitemlist.GetAccountItemData().Tables[0];
            }
        }

        public DataTable GetAccountListTB(string ItemType)
        {
            using (DA.RoomFeeDA acctlist = new DA.RoomFeeDA())
            {
                return acctlist.GetAccountListData(ItemType).Tables[0];
            }
        }

        /// <summary>
        /// Both flags are forwarded as strings, so their accepted values are set by the callee and
        /// are not checked here.
        /// </summary>
        public DataTable GetRoomArticleItemTB(string strTemp, string strIsDel)
        {
            using (DA.RoomFeeDA rmarticleitem = new DA.RoomFeeDA())
            {
                return rmarticleitem.GetRoomArticleItemData(strTemp, strIsDel).Tables[0];
                
            }
        }

        public DataTable GetRoomArticleItemTypeTB()
        {
            using (DA.RoomFeeDA rmarticleitemType = new DA.RoomFeeDA())
            {
                return rmarticleitemType.GetRoomArticleItemTypeData().Tables[0];

            }
        }

        /// <summary>
        /// The initial 0 is always replaced when GetRecourCountDA succeeds. If that call throws,
        /// the exception propagates and 0 is never returned.
        /// </summary>
        public int GetRecordCountBLL(string strCode)
        {
            int intCount = 0;
            using (DA.RoomFeeDA rmarticleitemcount = new DA.RoomFeeDA())
            {
                intCount = rmarticleitemcount.GetRecourCountDA(strCode);
            }
            return intCount;
            
        }

        /// <summary>
        /// Unlike the other lookups, this method returns the data layer's string result directly,
        /// with no table indexing.
        /// </summary>
        public string GetPostGtrlTB(string strRegister, string strAcct)
        {
            using (DA.RoomFeeDA postctrl = new DA.RoomFeeDA())
            {
                return postctrl.GetPostCtrlData(strRegister, strAcct);
            }
        }

        /// <summary>
        /// The date bounds arrive as strings and are passed on unparsed, so their format and range
        /// order rest with the caller.
        /// </summary>
        public DataTable GetHkReceiptTB(string strInvoice, string strRoom, string strClerk, string strBDate, string strEDate)
        {
            using (DA.RoomFeeDA hkreceiptLIst = new DA.RoomFeeDA())
            {
                return hkreceiptLIst.GetHkReceiptData(strInvoice,strRoom,strClerk,strBDate,strEDate).Tables[0];

            }
        }

        public DataTable GetHkTransTB(string strInvoice)
        {
            using (DA.RoomFeeDA hkreceiptLIst = new DA.RoomFeeDA())
            {
                return hkreceiptLIst.GetHkTransData(strInvoice).Tables[0];

            }
        }

        public DataTable GetTrnCfgItemTB()
        {
            using (DA.RoomFeeDA trncfgitem = new DA.RoomFeeDA())
            {
                return trncfgitem.GetTrnCfgItemData().Tables[0];
            }
        }

    }
}
