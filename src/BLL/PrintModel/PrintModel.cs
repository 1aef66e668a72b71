/*
 * Looks up print-template paths in the printModel table by template type, hospital ID, fee type
 * and name, and builds fixed sample XML text for three report kinds. Every lookup passes its
 * arguments through SqlText, splices them into SQL text and runs it through CBase, either as a
 * DataTable or through a reader whose first row supplies PrtMPath. Each path lookup tries a narrow
 * query first and, when that finds no row, reruns it with the FeeType condition dropped or
 * relaxed; it returns "" when both miss. Overloads without a hospital ID pass the fixed value
 * "11". The XML builder reads the database only for the Insurance_Regist kind, which adds one
 * element per row returned by GetInsurVsField.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using DAL;
namespace BLL.PrintModel
{
    public partial class PrintModel
    {
        /// <summary>
        /// Doubles each single quote so the value stays inside the '...' literal it is spliced
        /// into; for example, O'Neil becomes O''Neil. A null input returns null, and concatenating
        /// null in C# adds nothing to the SQL text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Returns every column of the printModel rows whose PMType and HospitalID both match
        /// exactly; no fallback is tried.
        /// </summary>
        public static DataTable GetPrtMNameByType(string PMType,string HospitalID)
        {
            DataTable dt = null;
            string sql = "select * from printModel where PMType='" + SqlText(PMType) + "' and HospitalID='"+SqlText(HospitalID)+"'";
            dt = CBase.myDataTable(sql);
            return dt;
        }
        /// <summary>
        /// Overload resolution picks the single-string overload below, so "11" is used as the
        /// HospitalID and not as a PMType; the result holds templates of every type for that
        /// hospital.
        /// </summary>
        public static DataTable GetPrtMNameByType()
        {
            return GetPrtMNameByType("11");
        }
        /// <summary>
        /// Same query as the two-argument overload without the PMType condition.
        /// </summary>
        public static DataTable GetPrtMNameByType(string HospitalID)
        {
            DataTable dt = null;
            string sql = "select * from printModel where HospitalID='" + SqlText(HospitalID) + "'";
            dt = CBase.myDataTable(sql);
            return dt;
        }
        /// <summary>
        /// Finds the path of an active (Flag='1') template whose name contains PMName. It first
        /// requires the given FeeType; if no row matches, it repeats the query without FeeType, so
        /// a template for any fee type can serve. It returns "" when neither query finds a row.
        /// </summary>
        public static string GetPrtMPathByName(string PMType, string PMName, string FeeType, string HospitalID)
        {
            IDataReader sdr = null;
            string path = "";
            // The '%...%' pattern matches PMName anywhere in prtModelName. SqlText only doubles
            // quotes, so % and _ inside PMName keep their LIKE meaning.
            string sql = "select * from printModel where PMType='" + SqlText(PMType) + "' and prtModelName like '%" + SqlText(PMName) + "%' and FeeType='" + SqlText(FeeType) + "' and Flag='1' and Hospitalid='"+SqlText(HospitalID)+"' ";
            sdr = DAL.CBase.ExecuteReader(sql);
            // Only the first row is read. The query has no ORDER BY, so when several templates
            // match, the database decides which one wins.
            if (sdr.Read() == true)
            {
                path = sdr["PrtMPath"].ToString();
                // The reader is closed in both branches because the else branch reassigns sdr to a
                // second reader.
                sdr.Close();
                sdr.Dispose();
            }
            else
            {
                sdr.Close();
                sdr.Dispose();
                // Fallback query: the FeeType condition is gone, but the name, Flag='1' and
                // hospital conditions remain.
                sql = "select * from printModel where PMType='" + SqlText(PMType) + "'  and prtModelName like '%" + SqlText(PMName) + "%'  and Flag='1'  and Hospitalid='"+SqlText(HospitalID)+"'";
                sdr = DAL.CBase.ExecuteReader(sql);
                if (sdr.Read() == true)
                {
                    path = sdr["PrtMPath"].ToString();
                }
                else
                {
                    path = "";
                }
                sdr.Close();
                sdr.Dispose();
            }
            return path;
        }
        /// <summary>
        /// Mirrors GetPrtMPathByName, including the fallback that drops FeeType, but selects
        /// templates whose Flag is not 1. Here Flag is compared as a number, while the other
        /// queries compare it with the string '1'.
        /// </summary>
        public static string GetPrtMPathByNameFlag(string PMType, string PMName, string FeeType, string HospitalID)
        {
            IDataReader sdr = null;
            string path = "";
            string sql = "select * from printModel where PMType='" + SqlText(PMType) + "' and prtModelName like '%" + SqlText(PMName) + "%' and FeeType='" + SqlText(FeeType) + "' and Flag <> 1 and hospitalID='" + SqlText(HospitalID) + "' ";
            sdr = DAL.CBase.ExecuteReader(sql);
            if (sdr.Read() == true)
            {
                path = sdr["PrtMPath"].ToString();
                sdr.Close();
            }
            else
            {
                sdr.Close();
                // The fallback keeps Flag <> 1, so an active template is never returned from this
                // method.
                sql = "select * from printModel where PMType='" + SqlText(PMType) + "'  and prtModelName like '%" + SqlText(PMName) + "%'  and Flag <> 1 and hospitalID='" + SqlText(HospitalID) + "' ";
                sdr = DAL.CBase.ExecuteReader(sql);
                if (sdr.Read() == true)
                {
                    path = sdr["PrtMPath"].ToString();
                }
                else
                {
                    path = "";
                }
                sdr.Close();
            }
            return path;
        }
        /// <summary>
        /// Looks up an active template by type and fee type with no name filter. Unlike
        /// GetPrtMPathByName, the fallback does not accept any fee type. It takes only rows whose
        /// FeeType is NULL or empty, so a default template can serve fee types that have no
        /// template of their own.
        /// </summary>
        public static string GetPrtMPath(string PMType, string FeeType, string hospitalID)
        {
            IDataReader sdr = null;
            string path = "";
            string sql = "select * from printModel where PMType='" + SqlText(PMType) + "' and FeeType='" + SqlText(FeeType) + "' and Flag='1' and hospitalID='"+SqlText(hospitalID)+"' ";
            sdr = DAL.CBase.ExecuteReader(sql);
            if (sdr.Read() == true)
            {
                path = sdr["PrtMPath"].ToString();
                sdr.Close();
                sdr.Dispose();
            }
            else
            {
                sdr.Close();
                // isnull(FeeType,'')='' treats a NULL FeeType and an empty one the same way. For
                // example, with FeeType "A", a row with FeeType "B" is never picked, but a row
                // with NULL is.
                sql = "select * from printModel where PMType='" + SqlText(PMType) + "'  and Flag='1' and isnull(FeeType,'')=''  and hospitalID='" + SqlText(hospitalID) + "' ";
                sdr = DAL.CBase.ExecuteReader(sql);
                if (sdr.Read() == true)
                {
                    path = sdr["PrtMPath"].ToString();
                }
                else
                {
                    path = "";
                }
                sdr.Close();
                sdr.Dispose();
            }
            return path;
        }
        /// <summary>
        /// Convenience overload that fixes the hospital ID to "11".
        /// </summary>
        public static string GetPrtMPaths(string PMType, string FeeType, ref string PrtMPath) 
        {
            string HospitalID = "11";
            return GetPrtMPaths(PMType, FeeType,ref PrtMPath, HospitalID);
        }
        /// <summary>
        /// Builds a list of all active templates for the type as "name,path|" entries and also sets
        /// PrtMPath to the first row's path. For example, rows (A, p1) and (B, p2) give
        /// "A,p1|B,p2|" and PrtMPath = "p1".
        /// </summary>
        public static string GetPrtMPaths(string PMType, string FeeType, ref string PrtMPath,string hospitalID)
        {
            DataTable dt = null;
            string s = "";
            string sql = "select PrtMPath,prtModelName from printModel where PMType='" + SqlText(PMType) + "' and FeeType='" + SqlText(FeeType) + "' and Flag='1' and hospitalID='"+SqlText(hospitalID)+"' ";
            dt = CBase.myDataTable(sql);
            // The fallback depends on the row count. If the first query finds no row for this
            // FeeType, the method lists every active template of the type, whatever its fee type.
            if (dt.Rows.Count == 0)
            {
                sql = "select PrtMPath,prtModelName from printModel where PMType='" + SqlText(PMType) + "'  and Flag='1' and hospitalID='" + SqlText(hospitalID) + "' ";
                dt = CBase.myDataTable(sql);
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                s = s +dt.Rows[i]["prtModelName"].ToString()+ "," + dt.Rows[i]["PrtMPath"].ToString()+ "|";
            }
            // With no rows, s stays "" and PrtMPath keeps whatever value the caller passed in.
            if (s.Length > 0)
            {
                s.Substring(0, s.Length - 2);
                // This is the same row as the first entry in the returned list, so the default
                // path matches the first listed name.
                PrtMPath = dt.Rows[0]["PrtMPath"].ToString();
            }
            return s;
        }

        /// <summary>
        /// Returns hard-coded sample XML text for the kinds "Invoice", "Detail" and
        /// "Insurance_Regist". The field values are fixed. Only the Insurance_Regist kind uses
        /// HospitalID, to fetch the extra fields it appends.
        /// </summary>
        public static string GetRegistXmlInVoice(string  Type,string HospitalID)
        {
            string reportxml = "";
            ArrayList paraList=new ArrayList ();


            // Each kind is tested in its own if with an exact, case-sensitive comparison. Only one
            // can match, and any other Type returns "".
            if (Type == "Invoice")
            {
                // In C#, "\\r\\n" is a backslash, r, backslash, n as literal characters, not a
                // line break. "\t", by contrast, is a real tab character.
                reportxml = "<Root>\t \\r\\n";
                // Emits three invoice elements named 发票0, 发票1 and 发票2. Only the element name
                // changes with i; every child value is identical.
                for (int i = 0; i < 3; i++)
                {
                    reportxml = reportxml + "  <发票" + i + ">\\r\\n";
                    reportxml = reportxml + "            <医院名称>示例医疗中心</医院名称>\\r\\n"; 
                    reportxml = reportxml + "            <病人ID>1234</病人ID>\\r\\n";
                    reportxml = reportxml + "            <病人姓名>测试</病人姓名>\\r\\n";
                    reportxml = reportxml + "            <性别>男</性别>\\r\\n";
                    reportxml = reportxml + "            <年龄>23</年龄>\\r\\n";
                    reportxml = reportxml + "            <费别>医保</费别>\\r\\n";
                    reportxml = reportxml + "            <号别>内科</号别>\\r\\n";
                    reportxml = reportxml + "            <挂号员>挂号员</挂号员>\\r\\n";
                    reportxml = reportxml + "            <就诊号>0806300596</就诊号>\\r\\n";
                    reportxml = reportxml + "            <发票号>1</发票号>\\r\\n";
                    reportxml = reportxml + "            <缴费日期>2008-6-30 0:00:00</缴费日期>\\r\\n";
                    reportxml = reportxml + "            <收款员ID>111</收款员ID>\\r\\n";
                    reportxml = reportxml + "            <收款员></收款员>\\r\\n";
                    reportxml = reportxml + "            <费用>534.00</费用>\\r\\n";
                    reportxml = reportxml + "            <应收费>427.20</应收费>\\r\\n";
                    reportxml = reportxml + "            <应收费大写>肆佰贰拾柒圆零贰角</应收费大写>\\r\\n";
                    reportxml = reportxml + "            <挂号费>250</挂号费>\\r\\n";
                    reportxml = reportxml + "            <诊疗费>177</诊疗费>\\r\\n";
                    reportxml = reportxml + "            <附加费>0.20</附加费>\\r\\n";
                    reportxml = reportxml + "            <挂号诊疗附加费大写>肆佰贰拾柒圆零贰角</挂号诊疗附加费大写>\\r\\n";
                    reportxml = reportxml + "            <医保门诊编号>6523091345542</医保门诊编号>\\r\\n";
                    reportxml = reportxml + "            <医保卡个人编号>0001</医保卡个人编号>\\r\\n";
                    reportxml = reportxml + "            <医保卡单位代码>0001</医保卡单位代码>\\r\\n";
                    reportxml = reportxml + "            <医保卡单位名称>中医院</医保卡单位名称>\\r\\n";
                    reportxml = reportxml + "            <医保卡账户余额>100.00</医保卡账户余额>\\r\\n";
                    reportxml = reportxml + "            <医保诊断代码>A00.051</医保诊断代码>\\r\\n";
                    reportxml = reportxml + "            <医保诊断名称>古典型霍乱</医保诊断名称>\\r\\n";
                    reportxml = reportxml + "    </发票" + i + ">\\r\\n";
                }
                reportxml = reportxml + " </Root> \\r\\n";
            }
            // Four fixed records, 记录1 to 记录4, are written out line by line with no loop. Their
            // leading whitespace differs from line to line.
            if (Type == "Detail")
            {
                reportxml = reportxml + "       \t <Root>\\r\\n";
                reportxml = reportxml + "       \t\t<记录1>\\r\\n";
                reportxml = reportxml + "       \t    <收费标识号>200808080008</收费标识号> \\r\\n";
                reportxml = reportxml + "       \t    <就诊号>106051200212</就诊号>\\r\\n";
                reportxml = reportxml + "       \t    <处方序号>2</处方序号>\\r\\n";
                reportxml = reportxml + "       \t    <项目序号>1</项目序号>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目分类>西药</项目分类>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目名称>开赛路</项目名称>\\r\\n";
                reportxml = reportxml + "       \t\t\t<规格>支</规格>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单价>30</单价>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单位>支</单位>\\r\\n";
                reportxml = reportxml + "       \t\t\t<付数>1</付数>\\r\\n";
                reportxml = reportxml + "       \t\t\t<数量>30</数量>\\r\\n";
                reportxml = reportxml + "       \t\t\t<费用>900</费用>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额>900</金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<报销金额>300</报销金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额大写>玖佰元整</金额大写>\\r\\n";
                reportxml = reportxml + "       \t        <执行科室>门诊西药房</执行科室>\\r\\n";
                reportxml = reportxml + "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
                reportxml = reportxml + "       \t\t\t<医保类别>甲类药</医保类别>\t\\r\\n";
                reportxml = reportxml + "       \t  </记录1>\\r\\n";
                reportxml = reportxml + "       \t\t<记录2>\\r\\n";
                reportxml = reportxml + "       \t    <收费标识号>200808080008</收费标识号>\\r\\n";
                reportxml = reportxml + "       \t    <就诊号>106051200212</就诊号>\\r\\n";
                reportxml = reportxml + "       \t    <处方序号>2</处方序号>\\r\\n";
                reportxml = reportxml + "       \t    <项目序号>2</项目序号>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目分类>西药</项目分类>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目名称>青霉素</项目名称>\\r\\n";
                reportxml = reportxml + "       \t\t\t<规格>支</规格>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单价>20</单价>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单位>支</单位>\\r\\n";
                reportxml = reportxml + "       \t\t\t<付数>1</付数>\\r\\n";
                reportxml = reportxml + "       \t\t\t<数量>30</数量>\\r\\n";
                reportxml = reportxml + "       \t\t\t<费用>600</费用>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额>600</金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<报销金额>300</报销金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额大写>陆佰元整</金额大写>\\r\\n";
                reportxml = reportxml + "       \t    <执行科室>门诊西药房</执行科室>\\r\\n";
                reportxml = reportxml + "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
                reportxml = reportxml + "       \t\t\t<医保类别>乙类药</医保类别>\t\\r\\n";
                reportxml = reportxml + "       \t  </记录2>\\r\\n";
                reportxml = reportxml + "       \t\t<记录3>\\r\\n";
                reportxml = reportxml + "       \t    <收费标识号>200808080008</收费标识号>\\r\\n";
                reportxml = reportxml + "       \t    <就诊号>106051200212</就诊号>\\r\\n";
                reportxml = reportxml + "       \t    <处方序号>2</处方序号>\\r\\n";
                reportxml = reportxml + "       \t    <项目序号>3</项目序号>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目分类>化验</项目分类>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目名称>血常规</项目名称>\\r\\n";
                reportxml = reportxml + "       \t\t\t<规格>次</规格>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单价>67.83</单价>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单位>次</单位>\\r\\n";
                reportxml = reportxml + "       \t\t\t<付数>1</付数>\\r\\n";
                reportxml = reportxml + "       \t\t\t<数量>1</数量>\\r\\n";
                reportxml = reportxml + "       \t\t\t<费用>67.83</费用>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额>67.83</金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<报销金额>30</报销金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额大写>拾柒元八角叁分</金额大写>\\r\\n";
                reportxml = reportxml + "       \t    <执行科室>化验室</执行科室>\\r\\n";
                reportxml = reportxml + "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
                reportxml = reportxml + "       \t\t\t<医保类别>无</医保类别>\t\\r\\n";
                reportxml = reportxml + "       \t  </记录3>\\r\\n";
                reportxml = reportxml + "       \t\t<记录4>\\r\\n";
                reportxml = reportxml + "       \t    <收费标识号>200808080008</收费标识号>\\r\\n";
                reportxml = reportxml + "       \t    <就诊号>106051200212</就诊号>\\r\\n";
                reportxml = reportxml + "       \t    <处方序号>2</处方序号>\\r\\n";
                reportxml = reportxml + "       \t    <项目序号>4</项目序号>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目分类>治疗</项目分类>\\r\\n";
                reportxml = reportxml + "       \t\t\t<项目名称>静脉输液</项目名称>\\r\\n";
                reportxml = reportxml + "       \t\t\t<规格>次</规格>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单价>100</单价>\\r\\n";
                reportxml = reportxml + "       \t\t\t<单位>次</单位>\\r\\n";
                reportxml = reportxml + "       \t\t\t<付数>1</付数>\\r\\n";
                reportxml = reportxml + "       \t\t\t<数量>10</数量>\\r\\n";
                reportxml = reportxml + "       \t\t\t<费用>1000</费用>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额>1000</金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<报销金额>300</报销金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<金额大写>壹仟元整</金额大写>\\r\\n";
                reportxml = reportxml + "       \t\t\t<执行科室>处置室</执行科室>\\r\\n";
                reportxml = reportxml + "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
                reportxml = reportxml + "       \t\t\t<医保类别>无</医保类别>\\r\\n";
                reportxml = reportxml + "       \t\t</记录4>\\r\\n";
                reportxml = reportxml + "       \t</Root>\\r\\n";

            }

            // The condition is passed as a ready-made SQL fragment in an ArrayList, quoted with
            // SqlText in the same way as the queries above.
            if (Type == "Insurance_Regist")
            {
                paraList.Add("HospitalID='"+SqlText(HospitalID)+"'");
                // Each row of the result must have InsuranceType and DataDesc columns, because the
                // loop below reads them by name.
                DataTable tmpdt=GetInsurVsField(paraList);

                reportxml = reportxml + "       \t <Root>\\r\\n";
                reportxml = reportxml + "       \t\t<记录1>\\r\\n";
                reportxml = reportxml + "       \t\t\t<费用总金额>59.40</费用总金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<医保内总金额>59.40</医保内总金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<起付线>59.40</起付线>\\r\\n";
                reportxml = reportxml + "       \t\t\t<医保基金支付金额>59.40</医保基金支付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<个人帐户支付金额>59.40</个人帐户支付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<现金支付金额>59.40</现金支付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<统筹支付>59.40</统筹支付>\\r\\n";
                reportxml = reportxml + "       \t\t\t<统筹自付金额>59.40</统筹自付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<大病支付金额>59.40</大病支付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<大病自付金额>59.40</大病自付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<公务员支付金额>59.40</公务员支付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<公务员自付金额>59.40</公务员自付金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<个人应付总金额>59.40</个人应付总金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<个人自付二金额>59.40</个人自付二金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<本次交易统筹封顶后医保内金额>59.40</本次交易统筹封顶后医保内金额>\\r\\n";
                // Adds one element per row between the fixed amounts and 票面金额. Both parts of the
                // name are trimmed, and the value is always 0. For example, InsuranceType "A " and
                // DataDesc " B" give <接口_A_B>0</接口_A_B>.
                for (int i = 0; i < tmpdt.Rows.Count; i++)
                {
                    reportxml = reportxml + "<接口_" + tmpdt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + tmpdt.Rows[i]["DataDesc"].ToString().Trim() + ">0" + "</接口_" + tmpdt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + tmpdt.Rows[i]["DataDesc"].ToString().Trim() + ">" + "\\r\\n";
           
                }

                // These four amounts follow the per-row elements, so their position depends on how
                // many rows came back.
                reportxml = reportxml + "       \t\t\t<票面金额>59.40</票面金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<优惠金额>59.40</优惠金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<补偿金额>59.40</补偿金额>\\r\\n";
                reportxml = reportxml + "       \t\t\t<实付>59</实付>\\r\\n";

                
                
                reportxml = reportxml + "       \t  </记录1>\\r\\n";
                reportxml = reportxml + "       \t</Root>\\r\\n";
            }






            // For the Invoice and Detail kinds no database call is made, and the same text is
            // returned on every call.
            return reportxml;
        }
    }
}
