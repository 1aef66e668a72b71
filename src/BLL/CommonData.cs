/*
 * Returns fee types with their linked insurance types by handing a fixed join, a fixed column list
 * and the caller's conditions and sort settings to DBSelect.SeletDataTable.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using DAL;


namespace BLL
{/// <summary>
    /// 公用类
    /// </summary>
   public class CommonData
    {
       #region 基础数据

       #region 收费级别 疾病诊断 检验信息
        /// <summary>
        /// 查询费用类别
        /// </summary>
        /// <param name="al">查询条件</param>
        /// <param name="strOrder">排序字段</param>
        /// <param name="bOrder">是否倒序</param>
        /// <returns>DataTable</returns>
        public static DataTable GetFeeTypeInur(ArrayList al,string strOrder,bool bOrder)
        {
            // Commas are wrapped around both sides before charindex, so fee type 1 matches the
            // list ',1,3,' but not ',11,'. Insurance rows with BIZInsuranceFlag '1' are dropped
            // first, with null counted as 0.
            string[] strT ={ "G_B_Fee_Type left join (select * from G_S_InsuranceType where isnull(BIZInsuranceFlag,0)<>'1') gsit on G_B_Fee_Type.HospitalID=gsit.HospitalID and charindex(','+G_B_Fee_Type.FeeType+',' , ','+gsit.FeeType+',')>0 " };
            string[] strC ={
                             "G_B_Fee_Type.FeeType", "PriceNumerator",
                             "PriceDenominator", "PriceFlag", "InvoicePrintFlag",
                             "InsuranceType", "OutpHandleFlag", "InpHandleFlag",
                             "ServerInt"
                };
            DataTable dT = DBSelect.SeletDataTable(strT, strC, al, strOrder, bOrder);
             
            return dT;
        }
       #endregion

       #endregion
    }
}
