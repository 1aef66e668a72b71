/*
 * Builds XML-shaped report strings for insurance reconciliation statements, drug, patient, refund
 * and clinical records, each returned to the caller as plain text with a Root element wrapping one
 * or more record elements. The insurance statement builders read Insurance_VS_Field rows for the
 * hospital whose SettleField starts with Dec and emit one zero-valued element per row, naming it
 * from the row's InsuranceType and DataDesc. Fixed literal elements surround these generated ones.
 * The other builders never touch the database and return the same text for any HospitalID. Every
 * method is static and shares no state, so they can be called in any order.
 */
using System;
using System.Text;
using System.Collections;
using System.Data;
using DAL;

namespace BLL.PrintModel
{
    public partial class PrintModel
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // A null value becomes an empty string and each single quote is doubled, so a'b
            // becomes a''b; the result can then sit between quotes in the concatenated WHERE
            // clauses below without ending the literal early.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 医保结算对账单(临时接口使用) 医院根据自己的接口情况修改
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmloBillInsurMaster(string HospitalID)
        {
            string xmlStr = "";
           

            // Each list entry is one SQL condition fragment: one limits rows to the escaped
            // hospital, the other keeps only SettleField values that begin with Dec.
            ArrayList paraList = new ArrayList();
            paraList.Add("HospitalID='" + EscapeSqlValue(HospitalID) + "'");
            paraList.Add("SettleField like 'Dec%'");

            // The returned rows must carry InsuranceType and DataDesc columns, because both loops
            // below read them by name; their row order sets the order of the generated elements.
            DataTable dt = GetInsurVsField(paraList);

            //按类查询信息
            string strClass = "select distinct ClassName from Insurance_Worker_Class where HospitalID='" + EscapeSqlValue(HospitalID) + "' ;";

            // Each distinct class name found for the hospital produces one block of elements
            // below; if none exist, only the total block is written.
            DataTable dtClass = DAL.CBase.myDataTable(strClass);

            xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录1>\\r\\n";


            // Output size grows as classes × (7 + field rows) plus 7 + field rows for the totals;
            // with 3 classes and 4 field rows that is 3 × 11 + 11 = 44 elements inside 记录1.
            for (int i = 0; i < dtClass.Rows.Count; i++)
            {
                // The class name is trimmed before it goes into the tag, and the same text must
                // appear in the opening and closing tag, so it is read twice per line; the figures
                // are fixed literals that do not vary with the class.
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_就诊人次>1500</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_就诊人次>                \\r\\n";
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_总费用>1000.00</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_总费用>                 \\r\\n";
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_医保基金支付>500.00</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_医保基金支付>      \\r\\n";
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_个人账户支付>100.00</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_个人账户支付>      \\r\\n";
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_大病统筹支付>50.00</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_大病统筹支付>       \\r\\n";
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_公务员统筹支付>50.00</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_公务员统筹支付>   \\r\\n";
                xmlStr += "   <接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_个人现金支付>570.50</接口_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_个人现金支付>      \\r\\n";
                // The field rows are repeated inside every class block, so the same
                // InsuranceType/DataDesc pair appears once per class with a different class
                // segment.
                for (int j = 0; j < dt.Rows.Count; j++)
                { 
                    // Tag pattern is 接口_{InsuranceType}_{ClassName}_{DataDesc}; for InsuranceType
                    // A, class B and DataDesc C this writes <接口_A_B_C>0</接口_A_B_C>, and the output
                    // stays well formed only if those trimmed values are valid in an XML name.
                    xmlStr += "<接口_" + dt.Rows[j]["InsuranceType"].ToString().Trim() + "_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_" + dt.Rows[j]["DataDesc"].ToString().Trim() + ">0</接口_" + dt.Rows[j]["InsuranceType"].ToString().Trim() + "_" + dtClass.Rows[i]["ClassName"].ToString().Trim() + "_" + dt.Rows[j]["DataDesc"].ToString().Trim() + ">\\r\\n";
                }
            }
           
            // The total block follows all class blocks and is written even when the class query
            // returns no rows; its seven figures are fixed literals, not sums of the class
            // figures.
            xmlStr += "   <接口_总计_就诊人次>1500</接口_总计_就诊人次>                \\r\\n";
            xmlStr += "   <接口_总计_总费用>1000.00</接口_总计_总费用>                 \\r\\n";
            xmlStr += "   <接口_总计_医保基金支付>500.00</接口_总计_医保基金支付>      \\r\\n";
            xmlStr += "   <接口_总计_个人账户支付>100.00</接口_总计_个人账户支付>      \\r\\n";
            xmlStr += "   <接口_总计_大病统筹支付>50.00</接口_总计_大病统筹支付>       \\r\\n";
            xmlStr += "   <接口_总计_公务员统筹支付>50.00</接口_总计_公务员统筹支付>   \\r\\n";
            xmlStr += "   <接口_总计_个人现金支付>570.50</接口_总计_个人现金支付>      \\r\\n";

            // Totals omit the class segment, giving 接口_总计_{InsuranceType}_{DataDesc}, one element
            // per field row in the same order as above.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                xmlStr += "<接口_总计_" + dt.Rows[j]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[j]["DataDesc"].ToString().Trim() + ">0</接口_总计_" + dt.Rows[j]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[j]["DataDesc"].ToString().Trim() + ">\\r\\n";
            }

            // Closing tags are written in reverse order of the opening ones so 记录1 nests inside
            // Root.
            xmlStr += "</记录1>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }
        /// <summary>
        /// 门诊医保对账单(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmloBillSum(string HospitalID)
        {
            // Unlike the reconciliation statement above, the single record element here carries no
            // number.
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            // The query is written inline rather than through a condition list, with the same
            // hospital and Dec filters; descending SettleField order decides the order of the
            // generated elements.
            string str1 = "select * from Insurance_VS_Field where HospitalID='" + EscapeSqlValue(HospitalID) + "' and SettleField like 'Dec%' order by SettleField desc ;";
            DataTable dt = DAL.CBase.myDataTable(str1);

            // The statistics start and end elements come before the totals and are fixed literals,
            // not derived from HospitalID or the query.
            xmlStr += "   <统计_开始日期>2011-03-02</统计_开始日期>                \\r\\n";
            xmlStr += "   <统计_结束日期>2011-03-23</统计_结束日期>                \\r\\n";
            // These seven outpatient totals share one naming scheme, 门诊_总计_{measure}, and carry
            // fixed figures.
            xmlStr += "   <门诊_总计_就诊人次>12</门诊_总计_就诊人次>                \\r\\n";
            xmlStr += "   <门诊_总计_总费用>3500.00</门诊_总计_总费用>                 \\r\\n";
            xmlStr += "   <门诊_总计_医保基金支付>2000.00</门诊_总计_医保基金支付>      \\r\\n";
            xmlStr += "   <门诊_总计_个人账户支付>1000.00</门诊_总计_个人账户支付>      \\r\\n";
            xmlStr += "   <门诊_总计_大病统筹支付>300.00</门诊_总计_大病统筹支付>       \\r\\n";
            xmlStr += "   <门诊_总计_公务员统筹支付>400.00</门诊_总计_公务员统筹支付>   \\r\\n";
            xmlStr += "   <门诊_总计_个人现金支付>500.00</门诊_总计_个人现金支付>      \\r\\n";

            // Each field row adds 门诊_接口_总计_{InsuranceType}_{DataDesc} with value 0; InsuranceType
            // is trimmed while DataDesc is used as returned.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                xmlStr += "<门诊_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">0</门诊_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">\\r\\n";
            }

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 住院医保对账单(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmliBillSum(string HospitalID)
        {
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            // Same filter and ordering as the outpatient statement, so both statements list their
            // generated elements in the same order for a given hospital.
            string str1 = "select * from Insurance_VS_Field where HospitalID='" + EscapeSqlValue(HospitalID) + "' and SettleField like 'Dec%' order by SettleField desc ;";

            DataTable dt = DAL.CBase.myDataTable(str1);

          
            // Inpatient totals use the 住院 prefix and, unlike the outpatient statement, no
            // statistics date elements precede them.
            xmlStr += "   <住院_总计_就诊人次>12</住院_总计_就诊人次>                \\r\\n";
            xmlStr += "   <住院_总计_总费用>3500.00</住院_总计_总费用>                 \\r\\n";
            xmlStr += "   <住院_总计_医保基金支付>2000.00</住院_总计_医保基金支付>      \\r\\n";
            xmlStr += "   <住院_总计_个人账户支付>1000.00</住院_总计_个人账户支付>      \\r\\n";
            xmlStr += "   <住院_总计_大病统筹支付>300.00</住院_总计_大病统筹支付>       \\r\\n";
            xmlStr += "   <住院_总计_公务员统筹支付>400.00</住院_总计_公务员统筹支付>   \\r\\n";
            xmlStr += "   <住院_总计_个人现金支付>500.00</住院_总计_个人现金支付>      \\r\\n";

            // Generated names follow 住院_接口_总计_{InsuranceType}_{DataDesc}, each with value 0.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                xmlStr += "<住院_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">0</住院_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">\\r\\n";
            }

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 门诊医保特殊病对账单(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmlSpecialoBillSum(string HospitalID)
        {
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            // The query matches the other statement builders, so only the element prefix
            // distinguishes this outpatient special-disease output.
            string str1 = "select * from Insurance_VS_Field where HospitalID='" + EscapeSqlValue(HospitalID) + "' and SettleField like 'Dec%' order by SettleField desc ;";
            DataTable dt = DAL.CBase.myDataTable(str1);

            // The seven fixed totals use the 门诊特殊病_总计 prefix.
            xmlStr += "   <门诊特殊病_总计_就诊人次>12</门诊特殊病_总计_就诊人次>                \\r\\n";
            xmlStr += "   <门诊特殊病_总计_总费用>3500.00</门诊特殊病_总计_总费用>                 \\r\\n";
            xmlStr += "   <门诊特殊病_总计_医保基金支付>2000.00</门诊特殊病_总计_医保基金支付>      \\r\\n";
            xmlStr += "   <门诊特殊病_总计_个人账户支付>1000.00</门诊特殊病_总计_个人账户支付>      \\r\\n";
            xmlStr += "   <门诊特殊病_总计_大病统筹支付>300.00</门诊特殊病_总计_大病统筹支付>       \\r\\n";
            xmlStr += "   <门诊特殊病_总计_公务员统筹支付>400.00</门诊特殊病_总计_公务员统筹支付>   \\r\\n";
            xmlStr += "   <门诊特殊病_总计_个人现金支付>500.00</门诊特殊病_总计_个人现金支付>      \\r\\n";

            // One zero-valued element per field row, named 门诊特殊病_接口_总计_{InsuranceType}_{DataDesc}.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                xmlStr += "<门诊特殊病_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">0</门诊特殊病_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">\\r\\n";
            }

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 住院医保特殊病对账单(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmlSpecialiBillSum(string HospitalID)
        {
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            // Same hospital and Dec filter as the other statement builders, ordered by SettleField
            // descending.
            string str1 = "select * from Insurance_VS_Field where HospitalID='" + EscapeSqlValue(HospitalID) + "' and SettleField like 'Dec%' order by SettleField desc ;";
            DataTable dt = DAL.CBase.myDataTable(str1);

            // The seven fixed totals use the 住院特殊病_总计 prefix.
            xmlStr += "   <住院特殊病_总计_就诊人次>12</住院特殊病_总计_就诊人次>                \\r\\n";
            xmlStr += "   <住院特殊病_总计_总费用>3500.00</住院特殊病_总计_总费用>                 \\r\\n";
            xmlStr += "   <住院特殊病_总计_医保基金支付>2000.00</住院特殊病_总计_医保基金支付>      \\r\\n";
            xmlStr += "   <住院特殊病_总计_个人账户支付>1000.00</住院特殊病_总计_个人账户支付>      \\r\\n";
            xmlStr += "   <住院特殊病_总计_大病统筹支付>300.00</住院特殊病_总计_大病统筹支付>       \\r\\n";
            xmlStr += "   <住院特殊病_总计_公务员统筹支付>400.00</住院特殊病_总计_公务员统筹支付>   \\r\\n";
            xmlStr += "   <住院特殊病_总计_个人现金支付>500.00</住院特殊病_总计_个人现金支付>      \\r\\n";

            // One zero-valued element per field row, named 住院特殊病_接口_总计_{InsuranceType}_{DataDesc}.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                xmlStr += "<住院特殊病_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">0</住院特殊病_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + ">\\r\\n";
            }

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 药品信息结果集(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmlFeeInfo(string HospitalID)
        {
            // HospitalID is not used and no query runs; the result is always one record with eight
            // fixed elements.
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            xmlStr += "   <类别>西药</类别>                \\r\\n";
            xmlStr += "   <代码>449</代码>                 \\r\\n";
            xmlStr += "   <名称>开塞露</名称>      \\r\\n";
            xmlStr += "   <规格>20ml*1--1</规格>      \\r\\n";
            xmlStr += "   <单位>支</单位>       \\r\\n";
            xmlStr += "   <数量>6</数量>   \\r\\n";
            // The listed unit price times the quantity gives the fee: 0.748 × 6 = 4.488, shown
            // rounded as 4.49.
            xmlStr += "   <单价>0.748</单价>      \\r\\n";
            xmlStr += "   <费用>4.49</费用>      \\r\\n";

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 门诊/住院患者信息结果集(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmlPatientInfo(string HospitalID)
        {
            // HospitalID is not used; the single record holds fourteen fixed elements covering
            // patient, billing and stay details.
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            xmlStr += "   <病人ID>123</病人ID>                \\r\\n";
            xmlStr += "   <姓名>张三</姓名>                 \\r\\n";
            xmlStr += "   <性别>男</性别>      \\r\\n";
            xmlStr += "   <费别>自费</费别>      \\r\\n";
            xmlStr += "   <主管医生>陈明</主管医生>       \\r\\n";
            xmlStr += "   <诊断>sss</诊断>   \\r\\n";
            xmlStr += "   <预交金余额>1200</预交金余额>      \\r\\n";
            xmlStr += "   <预交金金额>5000</预交金金额>      \\r\\n";
            xmlStr += "   <住院费用>3800</住院费用>      \\r\\n";
            xmlStr += "   <床号>2</床号>      \\r\\n";
            xmlStr += "   <住院科室>内科</住院科室>      \\r\\n";
            xmlStr += "   <入院日期>2011-02-12</入院日期>      \\r\\n";
            xmlStr += "   <出院日期>2011-02-28</出院日期>      \\r\\n";
            xmlStr += "   <年龄>32</年龄>      \\r\\n";
            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

         /// <summary>
        /// 外部病人信息结果集(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmlPatMasterInfo(string HospitalID)
        {
            // HospitalID is not used; the single record holds twelve fixed elements of patient
            // master data.
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            xmlStr += "   <病人ID>2011030301</病人ID>                \\r\\n";
            xmlStr += "   <姓名>张三</姓名>                 \\r\\n";
            xmlStr += "   <性别>男</性别>      \\r\\n";
            xmlStr += "   <年龄>66</年龄>      \\r\\n";
            xmlStr += "   <费别>自费</费别>      \\r\\n";
            xmlStr += "      <民族>汉族</民族>\\r\\n";
            xmlStr += "      <婚姻>已婚</婚姻>\\r\\n";
            xmlStr += "      <职业>软件开发</职业>\\r\\n";
            xmlStr += "      <医保类别>农合</医保类别>\\r\\n";
            xmlStr += "      <通信地址>北京</通信地址>\\r\\n";
            xmlStr += "      <联系人>李四</联系人>\\r\\n";
            xmlStr += "      <手机号码>13121231231</手机号码>\\r\\n";
            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 处方退药信息结果集(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <param name="type">MASTER或DETAIL</param>
        /// <returns></returns>
        public static string GetXmlReRecipeInfo(string HospitalID, string type)
        {
            // A StringBuilder collects the pieces here instead of repeated string concatenation.
            System.Text.StringBuilder xmlStr = new System.Text.StringBuilder();
            xmlStr.Append("<Root>\\r\\n");
            // The comparison upper-cases type first, so master, Master and MASTER all pick the
            // header branch; any other value, including an empty string, picks the detail branch,
            // and type must not be null because ToUpper is called on it.
            if (type.ToUpper() == "MASTER")
            {
                // The header branch writes exactly one record, 记录0, describing the prescription
                // itself.
                xmlStr.Append("<记录0>\\r\\n");

                xmlStr.Append("<处方日期>201001031113</处方日期>\\r\\n");
                xmlStr.Append("<就诊号>201001031113</就诊号>\\r\\n");
                xmlStr.Append("<处方号>1</处方号>\\r\\n");
                xmlStr.Append("<姓名>张三</姓名>\\r\\n");
                xmlStr.Append("<费别>自费</费别>\\r\\n");
                xmlStr.Append("<处方类别>西药</处方类别>\\r\\n");
                xmlStr.Append("<毒麻属性></毒麻属性>\\r\\n");
                xmlStr.Append("<处方来源>门诊收费</处方来源>\\r\\n");
                xmlStr.Append("<开单科室>外科</开单科室>\\r\\n");
                xmlStr.Append("<开单医生>李四</开单医生>\\r\\n");
                xmlStr.Append("<录方人>李四</录方人>\\r\\n");
                xmlStr.Append("<发药人>赵丽</发药人>\\r\\n");

                xmlStr.Append("</记录0>\\r\\n");
            }
            else
            {
                // The detail branch writes two item records, 记录0 and 记录1, one per returned drug
                // line.
                xmlStr.Append("<记录0>\\r\\n");
                xmlStr.Append("<项目序号>1</项目序号>\\r\\n");
                xmlStr.Append("<药品名称>罗红霉素软胶囊</药品名称>\\r\\n");
                xmlStr.Append("<规格>0.15g*12粒</规格>\\r\\n");
                xmlStr.Append("<批次>1</批次>\\r\\n");
                xmlStr.Append("<批号>124</批号>\\r\\n");
                xmlStr.Append("<厂家>西安杨森</厂家>\\r\\n");
                xmlStr.Append("<单位>盒</单位>\\r\\n");
                xmlStr.Append("<付数>1</付数>\\r\\n");
                xmlStr.Append("<原数量>5</原数量>\\r\\n");
                xmlStr.Append("<原费用>20</原费用>\\r\\n");
                xmlStr.Append("<原应收费用>20</原应收费用>\\r\\n");
                xmlStr.Append("<退药数量>3</退药数量>\\r\\n");
                // Refund fee follows the original unit cost: 20 ÷ 5 units × 3 returned units = 12,
                // and the actually refunded fee equals it.
                xmlStr.Append("<退药费用>12</退药费用>\\r\\n");
                xmlStr.Append("<实退费用>12</实退费用>\\r\\n");
                xmlStr.Append("</记录0>\\r\\n");
                // The second item is appended as one line and follows the same arithmetic: 64.9 ÷
                // 4 × 2 = 32.45.
                xmlStr.Append("<记录1> <项目序号>2</项目序号> <药品名称>双黄连颗粒</药品名称> <规格>5g*10袋</规格> <批次>1</批次> <批号>100148</批号> <厂家>哈药二厂</厂家> <单位>盒</单位> <付数>1</付数> <原数量>4.00</原数量> <原费用>64.900</原费用> <原应收费用>64.900</原应收费用> <退药数量>2.00</退药数量> <退药费用>32.450</退药费用> <实退费用>32.450</实退费用> </记录1>");
            }
            // The closing Root tag is shared by both branches, so every path returns a single Root
            // element.
            xmlStr.Append("</Root>\\r\\n");

            return xmlStr.ToString();
        }

        /// <summary>
        /// 科研信息1/2--返回i-Doct自定义标签值信息结果集(临时接口使用)
        /// </summary>
        /// <param name="hospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetIDoct_CustomizeInfo(string hospitalID)
        {
            // HospitalID is not used; elements are appended with no separators between them, so
            // the whole result is one line.
            System.Text.StringBuilder XmlStr = new System.Text.StringBuilder();
            XmlStr.Append("<Root>");
            XmlStr.Append("<记录0>");
            XmlStr.Append("<病人ID>01</病人ID>");
            XmlStr.Append("<姓名>张三</姓名>");
            XmlStr.Append("<住院ID>2</住院ID>");
            XmlStr.Append("<费别>自费</费别>");
            XmlStr.Append("<国籍>2</国籍>");
            XmlStr.Append("<性别>男</性别>");
            XmlStr.Append("<年龄>23</年龄>");
            XmlStr.Append("<出生地>北京市海淀区</出生地>");
            XmlStr.Append("<民族>汉族</民族>");
            XmlStr.Append("<婚姻>已婚</婚姻>");
            XmlStr.Append("<职业>务工</职业>");
            XmlStr.Append("<证件>身份证</证件>");
            XmlStr.Append("<证件号>110123198506043356</证件号>");
            XmlStr.Append("<血型>A</血型>");
            XmlStr.Append("<重要病人级别>一般人物</重要病人级别>");
            XmlStr.Append("<经济担保人>李四</经济担保人>");
            XmlStr.Append("<担保人单位>国务院刑侦处</担保人单位>");
            XmlStr.Append("<担保人电话>010-12233456</担保人电话>");
            XmlStr.Append("<诊断>荨麻疹</诊断>");
            XmlStr.Append("<主管医生>李斌</主管医生>");
            XmlStr.Append("<主管护士>陈丽</主管护士>");
            XmlStr.Append("<接诊医生>赵武</接诊医生>");
            XmlStr.Append("<接诊日期>2011-05-18</接诊日期>");
            XmlStr.Append("<住院目的>治疗</住院目的>");
            XmlStr.Append("<入院病情>一般</入院病情>");
            XmlStr.Append("<入院方式>门诊</入院方式>");
            XmlStr.Append("<办理入院者>赵文</办理入院者>");
            XmlStr.Append("<入院日期>2011-05-18</入院日期>");
            XmlStr.Append("<住院科室>内科</住院科室>");
            XmlStr.Append("<入科日期>2011-05-18</入科日期>");
            XmlStr.Append("<床号>218</床号>");
            XmlStr.Append("<住院病区>内科病区</住院病区>");
            // The loop runs for i from 1 through 60 and adds 60 elements, each with identical name
            // and value, from 自定义标签_1 up to 自定义标签_60.
            for (int i = 1; i <= 60; i++)
            {
                XmlStr.Append("<自定义标签_" + i + ">自定义标签_" + i + "</自定义标签_" + i + ">");
            }
            XmlStr.Append("</记录0>");
            XmlStr.Append("</Root>");
            return XmlStr.ToString();
        }

        /// <summary>
        /// 临床信息--快速维护信息结果集(临时接口使用)
        /// </summary>
        /// <param name="hospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetoDoct_LogInfo(string hospitalID)
        {
            // HospitalID is not used; two records, 记录0 and 记录1, are written with the same fifteen
            // element names in the same order, again with no separators.
            System.Text.StringBuilder XmlStr = new System.Text.StringBuilder();
            XmlStr.Append("<Root>");
            XmlStr.Append("<记录0>");
            XmlStr.Append("<医院名称>01</医院名称>");
            XmlStr.Append("<就诊日期>2011-1-1</就诊日期>");
            XmlStr.Append("<患者姓名>张三</患者姓名>");
            XmlStr.Append("<性别>男</性别>");
            XmlStr.Append("<年龄>30</年龄>");
            XmlStr.Append("<职业>教师</职业>");
            XmlStr.Append("<国籍>中国</国籍>");
            XmlStr.Append("<现住址>海淀区复兴路</现住址>");
            XmlStr.Append("<联系电话>13812345678</联系电话>\\");
            // The symptom element joins several items with full-width semicolons, while the
            // symptom-and-description element pairs each item with its detail after a full-width
            // colon.
            XmlStr.Append("<症状>发烧时间；腹泻；咳嗽</症状>");
            XmlStr.Append("<描述>2011-10-10无</描述>");
            XmlStr.Append("<症状和描述>发烧时间：2011-10-10；腹泻：无</症状和描述>");
            XmlStr.Append("<诊断>发烧；咳嗽</诊断>");
            XmlStr.Append("<出复诊>初诊</出复诊>");
            XmlStr.Append("<处理措施>葡萄糖5%注射等等</处理措施>");
            XmlStr.Append("</记录0>");
            XmlStr.Append("<记录1>");
            XmlStr.Append("<医院名称>01</医院名称>");
            XmlStr.Append("<就诊日期>2011-1-1</就诊日期>");
            XmlStr.Append("<患者姓名>李四</患者姓名>");
            XmlStr.Append("<性别>女</性别>");
            XmlStr.Append("<年龄>33</年龄>");
            XmlStr.Append("<职业>技师</职业>");
            XmlStr.Append("<国籍>中国</国籍>");
            XmlStr.Append("<现住址>朝阳区</现住址>");
            XmlStr.Append("<联系电话>13822335566</联系电话>\\");
            XmlStr.Append("<症状>发烧时间；腹泻；咳嗽</症状>");
            XmlStr.Append("<描述>2011-10-10无</描述>");
            XmlStr.Append("<症状和描述>发烧时间：2011-10-10；腹泻：无</症状和描述>");
            XmlStr.Append("<诊断>发烧；咳嗽</诊断>");
            XmlStr.Append("<出复诊>初诊</出复诊>");
            XmlStr.Append("<处理措施>氯化钠注射液</处理措施>");
            XmlStr.Append("</记录1>");
            XmlStr.Append("</Root>");
            return XmlStr.ToString();
        }

        /// <summary>
        /// 基本医疗保险年度信息(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmloBillSum_Year(string HospitalID)
        {
            // This follows the outpatient statement but omits the date elements and adds the _本年度
            // suffix to every element name.
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            // Same Insurance_VS_Field filter and descending SettleField order as the per-period
            // statements.
            string str1 = "select * from Insurance_VS_Field where HospitalID='" + EscapeSqlValue(HospitalID) + "' and SettleField like 'Dec%' order by SettleField desc ;";
            DataTable dt = DAL.CBase.myDataTable(str1);


            // Seven fixed yearly totals, each name ending in _本年度.
            xmlStr += "   <门诊_总计_就诊人次_本年度>12</门诊_总计_就诊人次_本年度>                \\r\\n";
            xmlStr += "   <门诊_总计_总费用_本年度>3500.00</门诊_总计_总费用_本年度>                 \\r\\n";
            xmlStr += "   <门诊_总计_医保基金支付_本年度>2000.00</门诊_总计_医保基金支付_本年度>      \\r\\n";
            xmlStr += "   <门诊_总计_个人账户支付_本年度>1000.00</门诊_总计_个人账户支付_本年度>      \\r\\n";
            xmlStr += "   <门诊_总计_大病统筹支付_本年度>300.00</门诊_总计_大病统筹支付_本年度>       \\r\\n";
            xmlStr += "   <门诊_总计_公务员统筹支付_本年度>400.00</门诊_总计_公务员统筹支付_本年度>   \\r\\n";
            xmlStr += "   <门诊_总计_个人现金支付_本年度>500.00</门诊_总计_个人现金支付_本年度>      \\r\\n";

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The suffix is appended after DataDesc in both the opening and closing tag,
                // giving 门诊_接口_总计_{InsuranceType}_{DataDesc}_本年度 with value 0.
                xmlStr += "<门诊_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + "_本年度>0</门诊_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + "_本年度>\\r\\n";
            }

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }

        /// <summary>
        /// 住院医保年度信息(临时接口使用)
        /// </summary>
        /// <param name="HospitalID">医疗机构标识</param>
        /// <returns></returns>
        public static string GetXmliBillSum_Year(string HospitalID)
        {
            // This is the inpatient counterpart of the yearly outpatient builder, differing only
            // in the 住院 prefix.
            string xmlStr = "<Root>\\r\\n";
            xmlStr += "<记录>\\r\\n";

            // Same filter and ordering as the other statement queries.
            string str1 = "select * from Insurance_VS_Field where HospitalID='" + EscapeSqlValue(HospitalID) + "' and SettleField like 'Dec%' order by SettleField desc ;";

            DataTable dt = DAL.CBase.myDataTable(str1);


            // Seven fixed yearly inpatient totals, each name ending in _本年度.
            xmlStr += "   <住院_总计_就诊人次_本年度>12</住院_总计_就诊人次_本年度>                \\r\\n";
            xmlStr += "   <住院_总计_总费用_本年度>3500.00</住院_总计_总费用_本年度>                 \\r\\n";
            xmlStr += "   <住院_总计_医保基金支付_本年度>2000.00</住院_总计_医保基金支付_本年度>      \\r\\n";
            xmlStr += "   <住院_总计_个人账户支付_本年度>1000.00</住院_总计_个人账户支付_本年度>      \\r\\n";
            xmlStr += "   <住院_总计_大病统筹支付_本年度>300.00</住院_总计_大病统筹支付_本年度>       \\r\\n";
            xmlStr += "   <住院_总计_公务员统筹支付_本年度>400.00</住院_总计_公务员统筹支付_本年度>   \\r\\n";
            xmlStr += "   <住院_总计_个人现金支付_本年度>500.00</住院_总计_个人现金支付_本年度>      \\r\\n";

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Generated names follow 住院_接口_总计_{InsuranceType}_{DataDesc}_本年度, one zero-valued
                // element per field row.
                xmlStr += "<住院_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + "_本年度>0</住院_接口_总计_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString() + "_本年度>\\r\\n";
            }

            xmlStr += "</记录>\\r\\n";
            xmlStr += "</Root>\\r\\n";

            return xmlStr;
        }
    }
}
