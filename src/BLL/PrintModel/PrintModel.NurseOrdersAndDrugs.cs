/*
 * Builds XML text for print templates: injection lists, nurse orders, fee-class and payment-type
 * invoices, and drug receipt and issue forms. All of it lives as static members of the partial
 * PrintModel class. Three of the five builders return the same text on every call.
 * GetXmlInurseOrder takes its element names from the fee-class or payment-type rows, and
 * GetXmlInurseOrderss writes one record per order from the order rows that GetPrintOrder returns.
 * Nothing is shared between calls, since each method builds its string in locals and returns it,
 * so they can be called in any order. Most methods end each line with the literal four characters
 * backslash, r, backslash, n, while GetXmlInurseOrderss turns its own placeholder into real CRLFs
 * before returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using DAL;

namespace BLL.PrintModel
{
   public partial class PrintModel
    {
        /// <summary>
        /// 住院医嘱清单、长期医嘱、临时医嘱、射药清单打印模型
        /// </summary>
        public static string GetXmlInurseOrder(string Type)
        {
            // stringXml stays empty unless Type is exactly "注射单", "Class" or "Detail", so any
            // other value, null included, returns "". The == comparison is ordinal and
            // case-sensitive, so "class" or "detail" match nothing.
            string stringXml = "";
            // dtbDetail is assigned only in the Class and Detail branches; the injection-list
            // branch never touches it.
            DataTable dtbDetail = null;
            // parms stays an empty ArrayList for the whole method and is handed unchanged to
            // whichever query the chosen branch calls.
            System.Collections.ArrayList parms = new System.Collections.ArrayList();
            // code holds the trimmed ClassName of the current row in the Class branch and is
            // overwritten on every iteration.
            string code = "";
            // The injection-list branch reads no data: it writes one <发票> element holding a single
            // patient's order fields as constant text.
            if (Type == "注射单")
            {

                // "\\r\\n" in these literals puts the four characters backslash, r, backslash, n
                // into the output, not a line break. Templates reading this string see that text
                // between elements.
                stringXml = "<Root>\t\\r\\n";
                // The field set matches the per-record fields of GetXmlInurseOrderss except that
                // 长临类型 is absent, and the wrapper here is <发票> rather than a numbered <记录n>.
                stringXml += "  <发票>\\r\\n";
                stringXml += "      <病人ID>1234</病人ID>\\r\\n";
                stringXml += "      <病人姓名>张测</病人姓名>\\r\\n";
                stringXml += "      <性别>男</性别>\\r\\n";
                stringXml += "      <年龄>12</年龄>\\r\\n";
                stringXml += "      <民族>汉族</民族>\\r\\n";
                stringXml += "      <住院ID>1</住院ID>\\r\\n";
                stringXml += "      <床号>1-1</床号>\\r\\n";
                stringXml += "      <药品名称>青霉素</药品名称>\\r\\n";
                stringXml += "      <一次剂量>200</一次剂量>\\r\\n";
                stringXml += "      <剂量单位>ml</剂量单位>\\r\\n";
                stringXml += "      <给药途径>静注</给药途径>\\r\\n";
                stringXml += "      <频次>bid</频次>\\r\\n";
                stringXml += "      <医嘱描述>饭后</医嘱描述>\\r\\n";
                stringXml += "      <医嘱类型>长期</医嘱类型>\\r\\n";
                stringXml += "      <执行时刻>9-12</执行时刻>\\r\\n";
                stringXml += "    </发票>\\r\\n";
                // The closing root carries a space before it and one before the literal \r\n text;
                // nothing is trimmed, so both spaces reach the caller.
                stringXml += " </Root> \\r\\n";
            }

            // Each branch assigns stringXml from scratch, so only the branch whose Type matches
            // shapes the result.
            if (Type == "Class")
            {

                // The Class and Detail roots are followed by a run of real tab characters, because
                // \t is a C# escape here, and only then by the literal \r\n text made with doubled
                // backslashes.
                stringXml = "<Root>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
                // parms is passed empty, so the fee classes come back unfiltered.
                dtbDetail = GetIbillTable(parms);
                // With no rows, no <发票1> element is written and the result is just <Root> and
                // </Root>.
                if (dtbDetail.Rows.Count > 0)
                {
                    // The opening and closing <发票1> tags are both written inside this Rows.Count
                    // check, so they always come as a pair or not at all.
                    stringXml += "<发票1>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
                    // One child element per row, in the order the table returns them; duplicate
                    // ClassName values produce repeated elements with the same name.
                    for (int i = 0; i < dtbDetail.Rows.Count; i++)
                    {
                        // Each fee class name becomes an element name, so the template must bind
                        // fields by the exact trimmed ClassName. Every class gets the same amount,
                        // 3456.78.
                        code = dtbDetail.Rows[i]["ClassName"].ToString().Trim();

                        // A ClassName of "床位费 " with a trailing space trims to "床位费" and yields
                        // <床位费>3456.78</床位费> followed by the literal \r\n text.
                        stringXml += "      <" + code + ">3456.78</" + code + ">\\r\\n";
                    }
                    // The closing <发票1> carries the same tab run as the opening tag and the root.
                    stringXml += "</发票1>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
                }
                // The root is closed whether or not rows were found, so an empty table still
                // returns a complete opening and closing <Root> pair.
                stringXml += " </Root> \\r\\n";
            }
            // Detail reads payment types instead of fee classes, passing the same empty parms list
            // to GetPayType.
            if (Type == "Detail")
            {
                // Starts again from the root, replacing anything stringXml held. The three Type
                // values differ, so at most one branch runs per call.
                stringXml = "<Root>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
                // Unlike the Class branch, <发票1> is always written here, even when there are no
                // payment types.
                dtbDetail = GetPayType(parms);
                // This <发票1> opens with two spaces and no tab run, unlike the Class branch, and
                // its closing tag below uses four spaces. A consumer comparing raw text must not
                // expect the same layout in both branches.
                stringXml += "  <发票1>\\r\\n";
                // With no payment-type rows the loop is skipped and <发票1> is written with only
                // whitespace and the literal \r\n text inside.
                for (int i = 0; i < dtbDetail.Rows.Count; i++)
                {
                   // Each payment type yields two elements: the type itself with 100, and the type
                   // name plus "退额数" with 10. Payment type "现金" gives <现金>100</现金> and
                   // <现金退额数>10</现金退额数>. PaymentType is not trimmed, so any surrounding spaces end
                   // up inside the tag name.
                   stringXml += "      <" + dtbDetail.Rows[i]["PaymentType"] + ">100</" + dtbDetail.Rows[i]["PaymentType"] + ">\\r\\n";
                   // Written right after the first element for the same row, so each type's amount
                   // and 退额数 stay adjacent in the output, row by row.
                   stringXml += "      <" + dtbDetail.Rows[i]["PaymentType"] + "退额数>10</" + dtbDetail.Rows[i]["PaymentType"] + "退额数>\\r\\n";
                }    
                // Closes <发票1> even when the loop wrote nothing, matching the unconditional
                // opening tag.
                stringXml += "    </发票1>\\r\\n";
                stringXml += " </Root> \\r\\n";
            }
           
            // Returns "" when no branch matched, otherwise the text built by the one branch that
            // ran.
            return stringXml;
        }
        /// <summary>
        /// 住院医嘱清单、长期医嘱、临时医嘱、射药清单打印模型
        /// </summary>
        public static string GetXmlInurseOrders(string Type)
        {
            // Builds one <发票> element from constant values. Every call returns identical text
            // whatever Type is.
            string stringXml = "";

            // The element names match the 注射单 branch of GetXmlInurseOrder, but 民族 comes before 性别
            // and 年龄 here, so a reader that goes by position sees a different sequence.
            stringXml = "<Root>\t\\r\\n";
            stringXml += "  <发票>\\r\\n";
            stringXml += "      <病人ID>1234</病人ID>\\r\\n";
            stringXml += "      <病人姓名>测试</病人姓名>\\r\\n";
            stringXml += "      <民族>汉族</民族>\\r\\n";
            stringXml += "      <性别>女</性别>\\r\\n";
            stringXml += "      <年龄>33</年龄>\\r\\n";
            stringXml += "      <住院ID>1</住院ID>\\r\\n";
            stringXml += "      <床号>2-1</床号>\\r\\n";
            stringXml += "      <药品名称>青霉素</药品名称>\\r\\n";
            stringXml += "      <一次剂量>2</一次剂量>\\r\\n";
            stringXml += "      <剂量单位>ml</剂量单位>\\r\\n";
            stringXml += "      <给药途径>肌注</给药途径>\\r\\n";
            stringXml += "      <频次>Tid</频次>\\r\\n";
            stringXml += "      <医嘱描述>饭后</医嘱描述>\\r\\n";
            stringXml += "      <医嘱类型>长期</医嘱类型>\\r\\n";
            stringXml += "      <执行时刻>8-12-16</执行时刻>\\r\\n";
            stringXml += "    </发票>\\r\\n";
            // Returned untrimmed, so the space before </Root> and the one before the literal \r\n
            // text remain.
            stringXml += " </Root> \\r\\n";



            return stringXml;
        }
        /// <summary>
        /// 住院医嘱清单、长期医嘱、临时医嘱、射药清单打印模型(多条记录)
        /// </summary>
        public static string GetXmlInurseOrderss(string Type)
        {
            // stringXml is reused. Inside the loop it holds one record's text, and after the loop
            // it is cleared and rebuilt as the joined result.
            string stringXml = "";

            // clinic holds the trimmed OrderNo of the previous row; comparing it with the current
            // row decides whether that row extends the current record.
            string clinic = "";
            // clinics accumulates the drug lines written into 医嘱描述 for the current order.
            string clinics = "";
            // dosage and dosageunit accumulate the per-row values, each followed by three spaces,
            // for 一次剂量 and 剂量单位.
            string dosage = "";
            string dosageunit = "";
            // Tempclinic is the current row's trimmed OrderNo, compared against clinic.
            string Tempclinic = "";
            ArrayList listRoot = new ArrayList();
            DataTable dtbDetail = null;
            // The query arguments are fixed, so the result depends only on the data stored for
            // those values, not on Type.
            dtbDetail = GetPrintOrder("", "2009-01-23 15:30", "", "", "11", "1");
            // "/r/n" is a placeholder that is turned into a real CRLF after the pieces are joined.
            // The joined pieces are trimmed first, and trimming would strip a real line break.
            string Roots = "<Root>/r/n";
            // listRoot holds the opening tag, then one string per record, then the closing tag.
            // Its Count therefore numbers the records: after the opening tag alone Count is 1, so
            // the first record is <记录1>.
            listRoot.Add(Roots);
            // With zero rows the loop is skipped and only the opening and closing root pieces are
            // joined.
            if (dtbDetail.Rows.Count > 0)
            {
                // Rows are merged only when rows with the same order number follow each other, so
                // the row order of the query decides the grouping. For OrderNo sequence A, A, B, A
                // the output holds three records: A with two drugs, then B, then A again with one
                // drug.
                for (int j = 0; j < dtbDetail.Rows.Count; j++)
                {
                    // Trimming makes "A " and "A" count as the same order.
                    Tempclinic = dtbDetail.Rows[j]["OrderNo"].ToString().Trim();
                    // The description holds one line per drug: its name, its own dosage and its
                    // unit.
                    string drugLine = dtbDetail.Rows[j]["ClinicName"].ToString().Trim() + "   " + dtbDetail.Rows[j]["Dosage"] + "   " + dtbDetail.Rows[j]["DosageUnit"] + "   \\r\\n";
                    // The first row starts the first group and seeds the accumulated name, dosage
                    // and unit text.
                    if (j == 0)
                    {
                        // Seeding clinic here serves only the comparisons; it is set again from
                        // the same row at the end of this iteration.
                        clinic = dtbDetail.Rows[j]["OrderNo"].ToString().Trim();
                        // clinics starts empty, so for the first row this equals drugLine.
                        clinics = clinics + drugLine;
                        dosage = dosage + dtbDetail.Rows[j]["Dosage"] + "   ";
                        dosageunit = dosageunit + dtbDetail.Rows[j]["DosageUnit"] + "   ";
                    }
                    else if (Tempclinic == clinic)
                    {
                        // clinics adds this drug's line with this row's own dosage and unit, so
                        // each drug in the description sits beside its own dosage.
                        clinics = clinics + drugLine;
                        // Each row adds its dosage followed by three spaces. Dosages 2 and 5 in
                        // one order give "2   5   ".
                        dosage = dosage + dtbDetail.Rows[j]["Dosage"] + "   ";
                        // Unit values gather with the same three-space separator as the dosages,
                        // so position n in both strings belongs to the same row.
                        dosageunit = dosageunit + dtbDetail.Rows[j]["DosageUnit"] + "   ";
                        // Trace for rows A (dosage 2) and A (dosage 5): after row 0 listRoot is
                        // root plus record 1, Count 2. Row 1 removes index 1, Count falls to 1,
                        // and the rebuilt record is again 记录1, now with dosage "2   5   ". The
                        // merged record replaces the earlier one instead of sitting beside it.
                        int nums = listRoot.Count - 1;
                        // RemoveAt(Count - 1) drops the record built for the previous row and
                        // never the opening root tag. This branch runs only when j > 0, and every
                        // earlier row added one record at the end.
                        listRoot.RemoveAt(nums);
                    }
                    else
                    {
                        // A new order resets the description, dosage and unit to this row's
                        // values, so nothing of the previous order is carried over.
                        clinics = drugLine;
                        // Dosage is not trimmed, unlike OrderNo and ClinicName, so stored padding
                        // is kept.
                        dosage = dtbDetail.Rows[j]["Dosage"] + "   ";
                        dosageunit = dtbDetail.Rows[j]["DosageUnit"] + "   ";
                    }
                    // The record number comes from listRoot.Count, so it stays in step with the
                    // removal above. Adding to listRoot anywhere else would shift every following
                    // record number.
                    stringXml = "  <记录" + listRoot.Count + ">/r/n";
                    // The single-value fields of a merged record come from the last row of its
                    // group, because the record is rebuilt from row j each time. Only 一次剂量, 剂量单位
                    // and 医嘱描述 reflect every row of the order.
                    stringXml = stringXml + "      <病人ID>" + dtbDetail.Rows[j]["PatientID"].ToString() + "</病人ID>/r/n";
                    stringXml = stringXml + "      <病人姓名>" + dtbDetail.Rows[j]["Name"].ToString() + "</病人姓名>/r/n";
                    stringXml = stringXml + "      <性别>" + dtbDetail.Rows[j]["Sex"].ToString() + "</性别>/r/n";
                    stringXml = stringXml + "      <民族>" + dtbDetail.Rows[j]["NationName"].ToString() + "</民族>/r/n";
                    stringXml = stringXml + "      <年龄>" + dtbDetail.Rows[j]["Age"].ToString() + "</年龄>/r/n";
                    stringXml = stringXml + "      <住院ID>" + dtbDetail.Rows[j]["AdmissionID"].ToString() + "</住院ID>/r/n";
                    stringXml = stringXml + "      <长临类型>" + dtbDetail.Rows[j]["RepeatFlag"].ToString() + "</长临类型>/r/n";
                    stringXml = stringXml + "      <床号>" + dtbDetail.Rows[j]["RoomBedNo"].ToString() + "</床号>/r/n";
                    // 药品名称 holds only this row's ClinicName, untrimmed; the earlier drugs of the
                    // same order appear only in 医嘱描述.
                    stringXml = stringXml + "      <药品名称>" + dtbDetail.Rows[j]["ClinicName"].ToString() + "</药品名称>/r/n";
                    // For dosages 2 and 5 this writes "2   5   ". The trailing spaces sit inside
                    // the record, so the later Trim of whole pieces does not reach them.
                    stringXml = stringXml + "      <一次剂量>" + dosage + "</一次剂量>/r/n";
                    stringXml = stringXml + "      <剂量单位>" + dosageunit + "</剂量单位>/r/n";
                    stringXml = stringXml + "      <给药途径>" + dtbDetail.Rows[j]["Administration"].ToString() + "</给药途径>/r/n";
                    stringXml = stringXml + "      <频次>" + dtbDetail.Rows[j]["Frequency"].ToString() + "</频次>/r/n";
                    // drugLine separates drug lines with the literal text backslash-r-backslash-n.
                    // The final Replace looks for the forward-slash form "/r/n", so these stay as
                    // text inside 医嘱描述 rather than becoming line breaks.
                    stringXml = stringXml + "      <医嘱描述>" + clinics + "</医嘱描述>/r/n";
                    // 医嘱类型 is filled from PatientID, not from RepeatFlag; the order type as stored
                    // appears in 长临类型 above.
                    stringXml = stringXml + "      <医嘱类型>" + dtbDetail.Rows[j]["PatientID"].ToString() + "</医嘱类型>/r/n";
                    // Schedule is taken as stored, with no trimming, like the other single-value
                    // fields.
                    stringXml = stringXml + "      <执行时刻>" + dtbDetail.Rows[j]["Schedule"].ToString() + "</执行时刻>/r/n";
                    // Remembers this row's order number so the next row can tell whether it
                    // continues the same order.
                    clinic = dtbDetail.Rows[j]["OrderNo"].ToString().Trim();
                    // Count has not changed since the opening tag was built, so both tags of a
                    // record carry the same number.
                    stringXml = stringXml + "    </记录" + listRoot.Count + ">/r/n";
                    // Adding the record raises Count, which gives the next new order the next
                    // number.
                    listRoot.Add(stringXml);
                }

            }
            // With no rows the result is just the root tags: "<Root></Root>" followed by a CRLF.
            Roots = "</Root>/r/n";
            // Appended after every record, so the closing root is always the last piece joined.
            listRoot.Add(Roots);
            // Clears the last record's text so that the join below starts from an empty string.
            stringXml = "";
            // Joins the pieces in list order: opening root, records by number, closing root.
            for (int j = 0; j < listRoot.Count; j++)
            {
                // Trim removes surrounding spaces from each piece but leaves the "/r/n" text in
                // place, since it is not whitespace.
                stringXml += listRoot[j].ToString().Trim();
            }
            // Runs last, after trimming, so each placeholder becomes a real CRLF in the returned
            // string.
            stringXml = stringXml.Replace("/r/n", "\r\n");
            // The returned text has real CRLFs between lines, unlike the other builders here,
            // whose line ends stay as the four-character escape text.
            return stringXml;
        }

        /// <summary>
        /// 药品入库打印模板
        /// </summary>
        public static string GetXmlDrugImport(string Type)
        {
            // Builds three <记录n> receipt records from constant values; every call returns the same
            // text whatever Type is.
            string stringXml = "";

            // Each line keeps its leading indentation and the literal \r\n text. Nothing is
            // trimmed or replaced before returning, so that whitespace lies between elements in
            // the result.
            stringXml += "           <Root>\\r\\n";
            stringXml += "              <记录1>\\r\\n";
            stringXml += "                 <入库单号>0601172238</入库单号>\\r\\n";
            stringXml += "                 <入库时间>2006-01-17</入库时间>\\r\\n";
            stringXml += "                 <入库类别>入库类别</入库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                 <供应商>同仁堂</供应商>\\r\\n";
            stringXml += "                 <入库科室>药库</入库科室>\\r\\n";
            stringXml += "                 <药品名称>感冒通1</药品名称>\\r\\n";
            stringXml += "                 <药品号>1125458</药品号>\\r\\n";
            // Some lines put spaces before the \r\n text, and the 制表人, 发票号 and 药品类别 lines put real
            // tab characters there.
            stringXml += "                 <规格>10G</规格> \\r\\n";
            stringXml += "                 <单位>袋</单位> \\r\\n";
            stringXml += "                 <批号>20060116</批号>  \\r\\n";
            stringXml += "                 <入库数量>10</入库数量>\\r\\n";
            stringXml += "                 <入库单位>盒</入库单位>\\r\\n";
            stringXml += "                 <批发价>15</批发价>\\r\\n";
            stringXml += "                 <批发金额>150</批发金额>\\r\\n";
            // Within each record the amounts agree. 批发金额 150 = 批发价 15 × 入库数量 10, 进价 7.5 = 15 × 扣率
            // 0.5, 进价金额 75 = 7.5 × 10, and 零售金额 200 = 零售价 20 × 10.
            stringXml += "                 <扣率>0.5</扣率>\\r\\n";
            stringXml += "                 <进价>7.5</进价>\\r\\n";
            stringXml += "                 <进价金额>75</进价金额>\\r\\n";
            stringXml += "                 <零售价>20</零售价>\\r\\n";
            stringXml += "                 <零售金额>200</零售金额>\\r\\n";
            // 批零差价 5 = 零售价 20 − 批发价 15 and 进零差价 12.5 = 20 − 进价 7.5. Their amounts, 50 and 125, are
            // each difference × 入库数量 10.
            stringXml += "                 <批零差价>5</批零差价>\\r\\n";
            stringXml += "                 <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                 <批零差价金额>50</批零差价金额>\\r\\n";
            stringXml += "                 <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                 <产地>北京</产地>\\r\\n";
            stringXml += "                 <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                 <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                 <录入人>张三</录入人>\\r\\n";
            stringXml += "                 <审核人>李四</审核人>\\r\\n";
            stringXml += "                 <制表人>王五</制表人>\t\t\\r\\n";
            stringXml += "                 <发票号>12345</发票号>\t\t\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "            </记录1>\\r\\n";
            // 记录2 and 记录3 repeat 记录1's fields in the same order. They share 入库单号 0601172239, so
            // that value does not pick out a single record.
            stringXml += "            <记录2>\\r\\n";
            stringXml += "                 <入库单号>0601172239</入库单号>\\r\\n";
            stringXml += "                 <入库时间>2006-01-17</入库时间>\\r\\n";
            stringXml += "                 <入库类别>入库类别</入库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                 <供应商>同仁堂</供应商>\\r\\n";
            stringXml += "                 <入库科室>药库</入库科室>\\r\\n";
            stringXml += "                 <药品名称>感冒通</药品名称>\\r\\n";
            stringXml += "                 <药品号>1125458</药品号>\\r\\n";
            stringXml += "                 <规格>10G</规格> \\r\\n";
            stringXml += "                 <单位>袋</单位> \\r\\n";
            stringXml += "                 <批号>20060116</批号>  \\r\\n";
            stringXml += "                 <入库数量>10</入库数量>\\r\\n";
            stringXml += "                 <入库单位>盒</入库单位>\\r\\n";
            stringXml += "                 <批发价>15</批发价>\\r\\n";
            stringXml += "                 <批发金额>150</批发金额>\\r\\n";
            stringXml += "                 <扣率>0.5</扣率>\\r\\n";
            stringXml += "                 <进价>7.5</进价>\\r\\n";
            stringXml += "                 <进价金额>75</进价金额>\\r\\n";
            stringXml += "                 <零售价>20</零售价>\\r\\n";
            stringXml += "                 <零售金额>200</零售金额>\\r\\n";
            stringXml += "                 <批零差价>5</批零差价>\\r\\n";
            stringXml += "                 <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                 <批零差价金额>50</批零差价金额>\\r\\n";
            stringXml += "                 <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                 <产地>北京</产地>\\r\\n";
            stringXml += "                 <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                 <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                 <录入人>张三</录入人>\\r\\n";
            stringXml += "                 <审核人>李四</审核人>\\r\\n";
            stringXml += "                 <制表人>王五</制表人>\\r\\n";
            stringXml += "                 <发票号>12345</发票号>\t\t\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "              </记录2>\\r\\n";
            stringXml += "            <记录3>\\r\\n";
            stringXml += "                 <入库单号>0601172239</入库单号>\\r\\n";
            stringXml += "                 <入库时间>2006-01-17</入库时间>\\r\\n";
            stringXml += "                 <入库类别>入库类别</入库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                 <供应商>同仁堂</供应商>\\r\\n";
            stringXml += "                 <入库科室>药库</入库科室>\\r\\n";
            stringXml += "                 <药品名称>感冒通</药品名称>\\r\\n";
            stringXml += "                 <药品号>1125458</药品号>\\r\\n";
            stringXml += "                 <规格>10G</规格> \\r\\n";
            stringXml += "                 <单位>袋</单位> \\r\\n";
            stringXml += "                 <批号>20060116</批号>  \\r\\n";
            stringXml += "                 <入库数量>10</入库数量>\\r\\n";
            stringXml += "                 <入库单位>盒</入库单位>\\r\\n";
            stringXml += "                 <批发价>15</批发价>\\r\\n";
            stringXml += "                 <批发金额>150</批发金额>\\r\\n";
            stringXml += "                 <扣率>0.5</扣率>\\r\\n";
            stringXml += "                 <进价>7.5</进价>\\r\\n";
            stringXml += "                 <进价金额>75</进价金额>\\r\\n";
            stringXml += "                 <零售价>20</零售价>\\r\\n";
            stringXml += "                 <零售金额>200</零售金额>\\r\\n";
            stringXml += "                 <批零差价>5</批零差价>\\r\\n";
            stringXml += "                 <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                 <批零差价金额>50</批零差价金额>\\r\\n";
            stringXml += "                 <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                 <产地>北京</产地>\\r\\n";
            stringXml += "                 <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                 <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                 <录入人>张三</录入人>\\r\\n";
            stringXml += "                 <审核人>李四</审核人>\\r\\n";
            stringXml += "                 <制表人>王五</制表人>\\r\\n";
            stringXml += "                 <发票号>12345</发票号>\t\t\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "              </记录3>\\r\\n";
            // Closes the root after 记录3; the text is returned exactly as concatenated.
            stringXml += "            </Root>\\r\\n";

            return stringXml;
        }
        /// <summary>
        /// 药品出库打印模板
        /// </summary>
        public static string GetXmlDrugExport(string Type)
        {
            // Builds five <记录n> issue records from constant values; every call returns the same
            // text whatever Type is.
            string stringXml = "";
            stringXml += "                 <Root>\\r\\n";
            stringXml += "                     <记录1>\\r\\n";
            stringXml += "                        <出库单号>0601172238</出库单号>\\r\\n";
            stringXml += "                        <出库时间>2009-01-17</出库时间>\\r\\n";
            stringXml += "                        <出库类别>出库类别</出库类别>\\r\\n";
            // The 备注, 发票号 and 药品类别 lines use shallower indentation than the other fields, which
            // only changes the whitespace between elements.
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                        <入库科室>挂号室</入库科室>\\r\\n";
            stringXml += "                        <出库科室>药库</出库科室>\\r\\n";
            stringXml += "                        <药品名称>感冒通</药品名称>\\r\\n";
            stringXml += "                        <药品代码>1234</药品代码>\\r\\n";
            stringXml += "                        <药品号>1125458</药品号>\\r\\n";
            stringXml += "                        <规格>10G</规格> \\r\\n";
            stringXml += "                        <单位>袋</单位> \\r\\n";
            stringXml += "                        <批号>20060116</批号>\\r\\n";
            // 库存量 100 sits beside 出库数量 10. 进价金额 75 = 进价 7.5 × 10, 零售金额 200 = 零售价 20 × 10, and
            // 进零差价金额 125 = (20 − 7.5) × 10.
            stringXml += "                        <库存量>100</库存量> \\r\\n";
            stringXml += "                        <出库数量>10</出库数量>\\r\\n";
            stringXml += "                        <出库单位>盒</出库单位>\\r\\n";
            stringXml += "                        <批发价>7.5</批发价>\\r\\n";
            stringXml += "                        <进价>7.5</进价>\\r\\n";
            stringXml += "                        <进价金额>75</进价金额>\\r\\n";
            stringXml += "                        <零售价>20</零售价>\\r\\n";
            stringXml += "                        <零售金额>200</零售金额>\\r\\n";
            stringXml += "                        <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                        <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                        <产地>北京</产地>\\r\\n";
            stringXml += "                        <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                        <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                        <开单人>张三</开单人>\\r\\n";
            stringXml += "                        <调拨人>李四</调拨人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <制表人>赵六</制表人>\\r\\n";
            stringXml += "                        <收货方>住院药房</收货方>\\r\\n";
            stringXml += "                        <收货人>李四</收货人>\\r\\n";
            stringXml += "                 <发票号>12345</发票号>\t\t\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "                    </记录1>\\r\\n";
            // 记录1 has one <审核人> and a <发票号>. 记录2 to 记录5 each list <审核人> twice and carry no <发票号>,
            // so a template reading those records by name finds two 审核人 entries and no invoice
            // number.
            stringXml += "                    <记录2>\\r\\n";
            stringXml += "                        <出库单号>0601172238</出库单号>\\r\\n";
            stringXml += "                        <出库时间>2009-01-17</出库时间>\\r\\n";
            stringXml += "                        <出库类别>出库类别</出库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                        <入库科室>挂号室</入库科室>\\r\\n";
            stringXml += "                        <出库科室>药库</出库科室>\\r\\n";
            stringXml += "                        <药品名称>感冒通2</药品名称>\\r\\n";
            stringXml += "                        <药品代码>1234</药品代码>\\r\\n";
            stringXml += "                        <药品号>1125458</药品号>\\r\\n";
            stringXml += "                        <规格>10G</规格>\\r\\n";
            stringXml += "                        <单位>袋</单位> \\r\\n";
            stringXml += "                        <批号>20060116</批号>\\r\\n";
            stringXml += "                        <库存量>100</库存量>  \\r\\n";
            stringXml += "                        <出库数量>10</出库数量>\\r\\n";
            stringXml += "                        <出库单位>盒</出库单位>\\r\\n";
            stringXml += "                        <批发价>7.5</批发价>\\r\\n";
            stringXml += "                        <进价>7.5</进价>\\r\\n";
            stringXml += "                        <进价金额>75</进价金额>\\r\\n";
            stringXml += "                        <零售价>20</零售价>\\r\\n";
            stringXml += "                        <零售金额>200</零售金额>\\r\\n";
            stringXml += "                        <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                        <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                        <产地>北京</产地>\\r\\n";
            stringXml += "                        <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                        <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                        <开单人>张三</开单人>\\r\\n";
            stringXml += "                        <调拨人>李四</调拨人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <制表人>赵六</制表人>\\r\\n";
            stringXml += "                        <收货方>住院药房</收货方>\\r\\n";
            stringXml += "                        <收货人>李四</收货人>\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "                    </记录2>\\r\\n";

            // 记录3, 记录4 and 记录5 are identical to each other; they differ from 记录2 in 出库单号, 出库时间 and
            // 入库科室.
            stringXml += "                    <记录3>\\r\\n";
            stringXml += "                        <出库单号>0601172239</出库单号>\\r\\n";
            stringXml += "                        <出库时间>2009-01-18</出库时间>\\r\\n";
            stringXml += "                        <出库类别>出库类别</出库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                        <入库科室>药房</入库科室>\\r\\n";
            stringXml += "                        <出库科室>药库</出库科室>\\r\\n";
            stringXml += "                        <药品名称>感冒通2</药品名称>\\r\\n";
            stringXml += "                        <药品代码>1234</药品代码>\\r\\n";
            stringXml += "                        <药品号>1125458</药品号>\\r\\n";
            stringXml += "                        <规格>10G</规格>\\r\\n";
            stringXml += "                        <单位>袋</单位> \\r\\n";
            stringXml += "                        <批号>20060116</批号>\\r\\n";
            stringXml += "                        <库存量>100</库存量>  \\r\\n";
            stringXml += "                        <出库数量>10</出库数量>\\r\\n";
            stringXml += "                        <出库单位>盒</出库单位>\\r\\n";
            stringXml += "                        <批发价>7.5</批发价>\\r\\n";
            stringXml += "                        <进价>7.5</进价>\\r\\n";
            stringXml += "                        <进价金额>75</进价金额>\\r\\n";
            stringXml += "                        <零售价>20</零售价>\\r\\n";
            stringXml += "                        <零售金额>200</零售金额>\\r\\n";
            stringXml += "                        <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                        <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                        <产地>北京</产地>\\r\\n";
            stringXml += "                        <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                        <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                        <开单人>张三</开单人>\\r\\n";
            stringXml += "                        <调拨人>李四</调拨人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <制表人>赵六</制表人>\\r\\n";
            stringXml += "                        <收货方>住院药房</收货方>\\r\\n";
            stringXml += "                        <收货人>李四</收货人>\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "                    </记录3>\\r\\n";
            stringXml += "                    <记录4>\\r\\n";
            stringXml += "                        <出库单号>0601172239</出库单号>\\r\\n";
            stringXml += "                        <出库时间>2009-01-18</出库时间>\\r\\n";
            stringXml += "                        <出库类别>出库类别</出库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                        <入库科室>药房</入库科室>\\r\\n";
            stringXml += "                        <出库科室>药库</出库科室>\\r\\n";
            stringXml += "                        <药品名称>感冒通2</药品名称>\\r\\n";
            stringXml += "                        <药品代码>1234</药品代码>\\r\\n";
            stringXml += "                        <药品号>1125458</药品号>\\r\\n";

            stringXml += "                        <规格>10G</规格>\\r\\n";
            stringXml += "                        <单位>袋</单位> \\r\\n";
            stringXml += "                        <批号>20060116</批号>\\r\\n";
            stringXml += "                        <库存量>100</库存量>  \\r\\n";
            stringXml += "                        <出库数量>10</出库数量>\\r\\n";
            stringXml += "                        <出库单位>盒</出库单位>\\r\\n";
            stringXml += "                        <批发价>7.5</批发价>\\r\\n";
            stringXml += "                        <进价>7.5</进价>\\r\\n";
            stringXml += "                        <进价金额>75</进价金额>\\r\\n";
            stringXml += "                        <零售价>20</零售价>\\r\\n";
            stringXml += "                        <零售金额>200</零售金额>\\r\\n";
            stringXml += "                        <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                        <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                        <产地>北京</产地>\\r\\n";
            stringXml += "                        <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                        <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                        <开单人>张三</开单人>\\r\\n";
            stringXml += "                        <调拨人>李四</调拨人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <制表人>赵六</制表人>\\r\\n";
            stringXml += "                        <收货方>住院药房</收货方>\\r\\n";
            stringXml += "                        <收货人>李四</收货人>\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "                    </记录4>\\r\\n";
            stringXml += "                    <记录5>\\r\\n";
            stringXml += "                        <出库单号>0601172239</出库单号>\\r\\n";
            stringXml += "                        <出库时间>2009-01-18</出库时间>\\r\\n";
            stringXml += "                        <出库类别>出库类别</出库类别>\\r\\n";
            stringXml += "                 <备注>备注</备注>\\r\\n";
            stringXml += "                        <入库科室>药房</入库科室>\\r\\n";
            stringXml += "                        <出库科室>药库</出库科室>\\r\\n";
            stringXml += "                        <药品名称>感冒通2</药品名称>\\r\\n";
            stringXml += "                        <药品代码>1234</药品代码>\\r\\n";
            stringXml += "                        <药品号>1125458</药品号>\\r\\n";
            stringXml += "                        <规格>10G</规格>\\r\\n";
            stringXml += "                        <单位>袋</单位> \\r\\n";
            stringXml += "                        <批号>20060116</批号>\\r\\n";
            stringXml += "                        <库存量>100</库存量>  \\r\\n";
            stringXml += "                        <出库数量>10</出库数量>\\r\\n";
            stringXml += "                        <出库单位>盒</出库单位>\\r\\n";
            stringXml += "                        <批发价>7.5</批发价>\\r\\n";
            stringXml += "                        <进价>7.5</进价>\\r\\n";
            stringXml += "                        <进价金额>75</进价金额>\\r\\n";
            stringXml += "                        <零售价>20</零售价>\\r\\n";
            stringXml += "                        <零售金额>200</零售金额>\\r\\n";
            stringXml += "                        <进零差价>12.5</进零差价>\\r\\n";
            stringXml += "                        <进零差价金额>125</进零差价金额>\\r\\n";
            stringXml += "                        <产地>北京</产地>\\r\\n";
            stringXml += "                        <批准文号>112435</批准文号>\\r\\n";
            stringXml += "                        <截止效期>2088-12-13</截止效期>\\r\\n";
            stringXml += "                        <开单人>张三</开单人>\\r\\n";
            stringXml += "                        <调拨人>李四</调拨人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <审核人>王五</审核人>\\r\\n";
            stringXml += "                        <制表人>赵六</制表人>\\r\\n";
            stringXml += "                        <收货方>住院药房</收货方>\\r\\n";
            stringXml += "                        <收货人>李四</收货人>\\r\\n";
            stringXml += "                 <药品类别>西药</药品类别>\t\t\\r\\n";
            stringXml += "                    </记录5>\\r\\n";
            stringXml += "                 </Root>\\r\\n";

            // Returns the concatenated text untrimmed, with the literal \r\n text left in place.
            return stringXml;
        } 
    }
}
