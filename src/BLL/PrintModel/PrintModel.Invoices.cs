/*
 * Builds XML-like text for printing outpatient invoices, inpatient settlement invoices and
 * prepayment receipts, choosing the layout by a Type keyword. Most of the content is fixed literal
 * values. The parts that vary come from tables returned by GetObillTable, GetIbillTable,
 * GetPayType and GetInsurVsField, each given a list of filter strings holding a quoted HospitalID
 * condition. Column values from those tables become element names, paired with fixed amounts. Each
 * method tests Type against several keywords in turn, appends to one local string and returns it,
 * so an unknown Type yields an empty string; nothing is shared between calls.
 */
using System;
using System.Data;
using System.Collections;
using DAL;

namespace BLL.PrintModel
{
	public partial class PrintModel
	{
		#region Outpatient
		/// <summary>
		/// Returns outpatient print data for the kind named by Type: "Invoice" (three invoice
		/// blocks plus charge classes from the database), "Class" and "SumClass" (fixed
		/// per-category rows), "Detail" (fixed item rows) or "Insurance_Obill" (fixed insurance
		/// totals plus one zero-valued element per mapped insurance field). Only the Invoice and
		/// Insurance_Obill branches read HospitalID. Matching is exact and case-sensitive, so
		/// "invoice" or null returns an empty string.
		/// </summary>
		public static string GetXmlInVoice(string Type, string HospitalID)
		{
			// Every branch appends to this one string, and the final return hands it back
			// untouched when no branch matched.
			string strXmlinVoice = "";
			// Filter conditions passed to the data lookups; each entry is a plain string of the
			// form column='value'.
			System.Collections.ArrayList alItems = new System.Collections.ArrayList();

			DataTable dtBill = null;
			int i = 0;
			int j = 0;
			string InvoiceNumber = "";
			// Holds the current row's trimmed ClassName, which is used both as an element tag and
			// as a line of the ClassList text.
			string Class = "";
			// Collects one text line per charge class and is emitted as the content of the 费用分类
			// element.
			string ClassList = "";

			// Outpatient invoice layout: three blocks named 发票0, 发票1 and 发票2. Each has the same
			// fixed patient and payment fields, followed by one element per charge class returned
			// for the hospital.
			if (Type == "Invoice")
			{
				// The doubled backslashes make each literal end with the four characters \r\n
				// rather than a real line break, while the single-backslash \t sequences are real
				// tab characters used as padding.
				strXmlinVoice = "<Root>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
				///发票个数
				for (i = 0; i < 3; i++)
				{
					// The loop index is concatenated into the tag, giving 发票0 on the first pass
					// and 发票2 on the last. The closing tag appended at the end of the pass uses
					// the same index, so the pair matches.
					strXmlinVoice += "  <发票" + i + ">\\r\\n";
					// All patient, insurance and amount values below are fixed literals repeated
					// in each of the three blocks; only the charge class elements depend on the
					// database.
					strXmlinVoice += "            <医院名称>样本诊疗中心</医院名称>\\r\\n";
					strXmlinVoice += "            <病人ID>1234</病人ID>\\r\\n";
					strXmlinVoice += "            <病人姓名>测试</病人姓名>\\r\\n";
					strXmlinVoice += "            <性别>男</性别>\\r\\n";
					strXmlinVoice += "            <年龄>34</年龄>\\r\\n";
					strXmlinVoice += "            <出生日期>1977-02-01</出生日期>\\r\\n";
					strXmlinVoice += "            <费别>医保</费别>\\r\\n";
					strXmlinVoice += "            <医保门诊编号>0806300596</医保门诊编号>\\r\\n";
					strXmlinVoice += "            <收费标识号>0806300596</收费标识号>\\r\\n";
					strXmlinVoice += "            <发票号>1</发票号>\\r\\n";
					strXmlinVoice += "            <缴费日期>2008-6-30 0:00:00</缴费日期>\\r\\n";
					strXmlinVoice += "            <收款员ID>111</收款员ID>\\r\\n";
					strXmlinVoice += "            <收款员></收款员>\\r\\n";
					strXmlinVoice += "            <费用>534.00</费用>\\r\\n";
					strXmlinVoice += "            <应收费>427.20</应收费>\\r\\n";
					// The amount in words is a fixed string, not derived from the 应收费 figure
					// above, so editing one does not change the other.
					strXmlinVoice += "            <应收费大写>肆佰贰拾柒圆零贰角</应收费大写>\\r\\n";
					strXmlinVoice += "            <医保卡个人编号>0001</医保卡个人编号>\\r\\n";
					strXmlinVoice += "            <医保卡单位代码>0001</医保卡单位代码>\\r\\n";
					strXmlinVoice += "            <医保卡单位名称>中医院</医保卡单位名称>\\r\\n";
					strXmlinVoice += "            <医保卡账户余额>58.98</医保卡账户余额>\\r\\n";
					strXmlinVoice += "            <医保在职状态>在职</医保在职状态>\\r\\n";
					strXmlinVoice += "            <医保诊断代码>A00.051</医保诊断代码>\\r\\n";
					strXmlinVoice += "            <医保诊断名称>古典型霍乱</医保诊断名称>\\r\\n";

					// Single quotes inside HospitalID are doubled and null becomes empty before
					// the value is wrapped in quotes. For example, an input of A'B gives the
					// condition HospitalID='A''B'.
					alItems.Add("HospitalID='" + (HospitalID ?? "").Replace("'", "''") + "'");
					// The filter list goes to GetObillTable on each pass, and the returned table
					// is read only through its ClassName and ClassCode columns.
					dtBill = GetObillTable(alItems);

					// With no rows, the block still gets its 费用分类 element, just without class
					// elements from this pass.
					if (dtBill.Rows.Count > 0)
					{
						///费用个数
						for (j = 0; j < dtBill.Rows.Count; j++)
						{
							// Trimming keeps surrounding spaces out of the tag; the trimmed name
							// becomes the element name directly, so a class named 西药费 produces
							// <西药费>3456.78</西药费>.
							Class = dtBill.Rows[j]["ClassName"].ToString().Trim();
							InvoiceNumber = dtBill.Rows[j]["ClassCode"].ToString().Trim();
							// Each class adds its name, three spaces, the fixed amount, a space
							// and two \r\n markers. For classes A and B this builds "A   3456.78
							// \r\n\r\nB   3456.78 \r\n\r\n".
							ClassList = ClassList + Class + "   " + "3456.78" + " \\r\\n\\r\\n";
							// Every class gets the same fixed amount 3456.78; only the tag name
							// varies with the data.
							strXmlinVoice += "      <" + Class + ">3456.78</" + Class + ">\\r\\n";
						}
					}
					// Written after the per-class elements, so in each invoice block the class
					// elements come first and the combined class list comes last, just before the
					// closing tag.
					strXmlinVoice = strXmlinVoice + "          <费用分类>" + ClassList + "</费用分类>\\r\\n";
					strXmlinVoice += "    </发票" + i + ">\\r\\n";
				}

				// The root is closed only after all three blocks, so the three invoices are
				// siblings under one Root.
				strXmlinVoice += " </Root> \\r\\n";
			}

			// Outpatient class layout: five fixed 类别 blocks. Each is one charge category of an
			// invoice, with charge ID, invoice number, visit number, prescription number, ordering
			// department and doctor, category, amount in figures and words, and executing
			// department. Nothing here reads HospitalID or the database.
			if (Type == "Class")
			{
				// Appends rather than assigns. Only one Type keyword can match, so the string is
				// still empty here and the effect is the same as assignment.
				strXmlinVoice += "                        <Root>\\r\\n";
				strXmlinVoice += "                          <类别1>\\r\\n";
				strXmlinVoice += "                              <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "                              <发票号>K0000001</发票号>\\r\\n";
				strXmlinVoice += "                              <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "                              <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "                              <开单科室>口腔科</开单科室>\\r\\n";
				strXmlinVoice += "                              <开单医生代码>1023</开单医生代码>\\r\\n";
				strXmlinVoice += "                              <开单医生>赵明</开单医生>  \\r\\n";
				strXmlinVoice += "                              <项目类别>西药费</项目类别>\\r\\n";
				strXmlinVoice += "                              <项目费用>1500</项目费用>\\r\\n";
				strXmlinVoice += "                              <项目费用大写>壹仟伍佰元整</项目费用大写>\\r\\n";
				strXmlinVoice += "                              <执行科室>门诊西药房</执行科室> \\r\\n";
				strXmlinVoice += "                          </类别1>\\r\\n";
				strXmlinVoice += "                          <类别2>\\r\\n";
				strXmlinVoice += "                            <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "                            <发票号>K0000001</发票号>\\r\\n";
				strXmlinVoice += "                            <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "                            <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "                            <开单科室>口腔科</开单科室>\\r\\n";
				strXmlinVoice += "                            <开单医生代码>1023</开单医生代码>\\r\\n";
				strXmlinVoice += "                            <开单医生>赵明</开单医生>\\r\\n";
				strXmlinVoice += "                            <项目类别>治疗费</项目类别>\\r\\n";
				strXmlinVoice += "                            <项目费用>1000</项目费用>\\r\\n";
				strXmlinVoice += "                            <项目费用大写>壹仟元整</项目费用大写>\\r\\n";
				strXmlinVoice += "                            <执行科室>门诊输液室</执行科室>\\r\\n";
				strXmlinVoice += "                          </类别2>\\r\\n";
				strXmlinVoice += "                          <类别3>\\r\\n";
				strXmlinVoice += "                            <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "                            <发票号>K0000001</发票号>\\r\\n";
				strXmlinVoice += "                            <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "                            <处方序号>3</处方序号>\\r\\n";
				strXmlinVoice += "                            <开单科室>口腔科</开单科室>\\r\\n";
				strXmlinVoice += "                            <开单医生代码>1023</开单医生代码>\\r\\n";
				strXmlinVoice += "                            <开单医生>赵明</开单医生>\\r\\n";
				strXmlinVoice += "                            <项目类别>化验费</项目类别>\\r\\n";
				strXmlinVoice += "                            <项目费用>67.83</项目费用>\\r\\n";
				strXmlinVoice += "                            <项目费用大写>拾柒元八角叁分</项目费用大写>\\r\\n";
				strXmlinVoice += "                            <执行科室>化验室</执行科室>\\r\\n";
				strXmlinVoice += "                          </类别3>\\r\\n";
				strXmlinVoice += "                          <类别4>\\r\\n";
				strXmlinVoice += "                            <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "                            <发票号>K0000002</发票号>\\r\\n";
				strXmlinVoice += "                            <就诊号>106051200213</就诊号>\\r\\n";
				strXmlinVoice += "                            <处方序号>1</处方序号>\\r\\n";
				strXmlinVoice += "                            <开单科室>口腔科</开单科室>\\r\\n";
				strXmlinVoice += "                            <开单医生代码>1023</开单医生代码>\\r\\n";
				strXmlinVoice += "                            <开单医生>赵明</开单医生>\\r\\n";
				strXmlinVoice += "                            <项目类别>西药费</项目类别>\\r\\n";
				strXmlinVoice += "                            <项目费用>290</项目费用>\\r\\n";
				strXmlinVoice += "                            <项目费用大写>贰佰玖元整</项目费用大写>\\r\\n";
				strXmlinVoice += "                            <执行科室>门诊西药房</执行科室> \\r\\n";
				strXmlinVoice += "                          </类别4>\\r\\n";
				strXmlinVoice += "                        <类别5>\\r\\n";
				strXmlinVoice += "                          <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "                          <发票号>K0000002</发票号>\\r\\n";
				strXmlinVoice += "                          <就诊号>106051200213</就诊号>\\r\\n";
				strXmlinVoice += "                          <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "                          <开单科室>口腔科</开单科室>\\r\\n";
				strXmlinVoice += "                          <开单医生代码>1023</开单医生代码>\\r\\n";
				strXmlinVoice += "                          <开单医生>赵明</开单医生>\\r\\n";
				strXmlinVoice += "                          <项目类别>治疗费</项目类别>\\r\\n";
				strXmlinVoice += "                          <项目费用>10.05</项目费用>\\r\\n";
				strXmlinVoice += "                          <项目费用大写>拾元零伍分</项目费用大写>\\r\\n";
				strXmlinVoice += "                          <执行科室>处置室</执行科室>\\r\\n";
				strXmlinVoice += "                        </类别5>\\r\\n";
				strXmlinVoice += "                       </Root>\\r\\n";
			}

			// Outpatient summed-class layout: five fixed 类别 blocks, each with a category name, the
			// full charge 费用 and the amount due 应收费用. The first category, for example, is 1500
			// charged against 1000 due.
			if (Type == "SumClass")
			{
				strXmlinVoice += "                        <Root>\\r\\n";
				strXmlinVoice += "                          <类别1>\\r\\n";
				strXmlinVoice += "                              <项目类别>西药费</项目类别>\\r\\n";
				strXmlinVoice += "                              <费用>1500</费用>\\r\\n";
				strXmlinVoice += "                              <应收费用>1000</应收费用>\\r\\n";
				strXmlinVoice += "                          </类别1>\\r\\n";
				strXmlinVoice += "                          <类别2>\\r\\n";
				strXmlinVoice += "                            <项目类别>检查费</项目类别>\\r\\n";
				strXmlinVoice += "                            <费用>1000</费用>\\r\\n";
				strXmlinVoice += "                            <应收费用>800</应收费用>\\r\\n";
				strXmlinVoice += "                          </类别2>\\r\\n";
				strXmlinVoice += "                          <类别3>\\r\\n";
				strXmlinVoice += "                            <项目类别>化验费</项目类别>\\r\\n";
				strXmlinVoice += "                            <费用>67.83</费用>\\r\\n";
				strXmlinVoice += "                            <应收费用>65</应收费用>\\r\\n";
				strXmlinVoice += "                          </类别3>\\r\\n";
				strXmlinVoice += "                          <类别4>\\r\\n";
				strXmlinVoice += "                            <项目类别>中药费</项目类别>\\r\\n";
				strXmlinVoice += "                            <费用>290</费用>\\r\\n";
				strXmlinVoice += "                            <应收费用>290</应收费用>\\r\\n";
				strXmlinVoice += "                          </类别4>\\r\\n";
				strXmlinVoice += "                        <类别5>\\r\\n";
				strXmlinVoice += "                          <项目类别>治疗费</项目类别>\\r\\n";
				strXmlinVoice += "                          <费用>10.05</费用>\\r\\n";
				strXmlinVoice += "                          <应收费用>10.05</应收费用>\\r\\n";
				strXmlinVoice += "                        </类别5>\\r\\n";
				strXmlinVoice += "                       </Root>\\r\\n";
			}

			// Outpatient detail layout: four fixed 记录 rows, one per charged item. Each carries
			// unit price, quantity, amount, reimbursed amount, self-pay ratio, outpatient and
			// inpatient invoice names, executing department, dosage form and insurance class. The
			// literal amounts equal price times quantity, for example 30 × 30 = 900 in the first
			// record and 20 × 30 = 600 in the second, but nothing computes them.
			if (Type == "Detail")
			{
				strXmlinVoice += "       \t <Root>\\r\\n";
				strXmlinVoice += "       \t\t<记录1>\\r\\n";
				strXmlinVoice += "       \t    <收费标识号>200808080008</收费标识号> \\r\\n";
				strXmlinVoice += "       \t    <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "       \t    <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "       \t    <项目序号>1</项目序号>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目分类>西药</项目分类>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目名称>开赛路</项目名称>\\r\\n";
				strXmlinVoice += "       \t\t\t<规格>支</规格>\\r\\n";
				strXmlinVoice += "       \t\t\t<单价>30</单价>\\r\\n";
				strXmlinVoice += "       \t\t\t<单位>支</单位>\\r\\n";
				strXmlinVoice += "       \t\t\t<付数>1</付数>\\r\\n";
				strXmlinVoice += "       \t\t\t<数量>30</数量>\\r\\n";
				strXmlinVoice += "       \t\t\t<费用>900</费用>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额>900</金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<报销金额>300</报销金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额大写>玖佰元整</金额大写>\\r\\n";
				strXmlinVoice += " \t                <自付比例>100</自付比例>\\r\\n";
				strXmlinVoice += " \t                <门诊发票名称>西药费</门诊发票名称>\\r\\n";
				strXmlinVoice += " \t                <住院发票名称>西药费</住院发票名称>\\r\\n";
				strXmlinVoice += "       \t        <执行科室>门诊西药房</执行科室>\\r\\n";
				strXmlinVoice += "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
				strXmlinVoice += "       \t\t\t<医保类别>甲类药</医保类别>\t\\r\\n";
				strXmlinVoice += "       \t  </记录1>\\r\\n";
				strXmlinVoice += "       \t\t<记录2>\\r\\n";
				strXmlinVoice += "       \t    <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "       \t    <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "       \t    <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "       \t    <项目序号>2</项目序号>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目分类>西药</项目分类>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目名称>青霉素</项目名称>\\r\\n";
				strXmlinVoice += "       \t\t\t<规格>支</规格>\\r\\n";
				strXmlinVoice += "       \t\t\t<单价>20</单价>\\r\\n";
				strXmlinVoice += "       \t\t\t<单位>支</单位>\\r\\n";
				strXmlinVoice += "       \t\t\t<付数>1</付数>\\r\\n";
				strXmlinVoice += "       \t\t\t<数量>30</数量>\\r\\n";
				strXmlinVoice += "       \t\t\t<费用>600</费用>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额>600</金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<报销金额>300</报销金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额大写>陆佰元整</金额大写>\\r\\n";
				strXmlinVoice += " \t                <自付比例>100</自付比例>\\r\\n";
				strXmlinVoice += " \t                <门诊发票名称>西药费</门诊发票名称>\\r\\n";
				strXmlinVoice += " \t                <住院发票名称>西药费</住院发票名称>\\r\\n";
				strXmlinVoice += "       \t    <执行科室>门诊西药房</执行科室>\\r\\n";
				strXmlinVoice += "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
				strXmlinVoice += "       \t\t\t<医保类别>乙类药</医保类别>\t\\r\\n";
				strXmlinVoice += "       \t  </记录2>\\r\\n";
				strXmlinVoice += "       \t\t<记录3>\\r\\n";
				strXmlinVoice += "       \t    <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "       \t    <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "       \t    <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "       \t    <项目序号>3</项目序号>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目分类>化验</项目分类>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目名称>血常规</项目名称>\\r\\n";
				strXmlinVoice += "       \t\t\t<规格>次</规格>\\r\\n";
				strXmlinVoice += "       \t\t\t<单价>67.83</单价>\\r\\n";
				strXmlinVoice += "       \t\t\t<单位>次</单位>\\r\\n";
				strXmlinVoice += "       \t\t\t<付数>1</付数>\\r\\n";
				strXmlinVoice += "       \t\t\t<数量>1</数量>\\r\\n";
				strXmlinVoice += "       \t\t\t<费用>67.83</费用>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额>67.83</金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<报销金额>30</报销金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额大写>拾柒元八角叁分</金额大写>\\r\\n";
				strXmlinVoice += " \t                <自付比例>100</自付比例>\\r\\n";
				strXmlinVoice += " \t                <门诊发票名称>西药费</门诊发票名称>\\r\\n";
				strXmlinVoice += " \t                <住院发票名称>西药费</住院发票名称>\\r\\n";
				strXmlinVoice += "       \t    <执行科室>化验室</执行科室>\\r\\n";
				strXmlinVoice += "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
				strXmlinVoice += "       \t\t\t<医保类别>无</医保类别>\t\\r\\n";
				strXmlinVoice += "       \t  </记录3>\\r\\n";
				strXmlinVoice += "       \t\t<记录4>\\r\\n";
				strXmlinVoice += "       \t    <收费标识号>200808080008</收费标识号>\\r\\n";
				strXmlinVoice += "       \t    <就诊号>106051200212</就诊号>\\r\\n";
				strXmlinVoice += "       \t    <处方序号>2</处方序号>\\r\\n";
				strXmlinVoice += "       \t    <项目序号>4</项目序号>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目分类>治疗</项目分类>\\r\\n";
				strXmlinVoice += "       \t\t\t<项目名称>静脉输液</项目名称>\\r\\n";
				strXmlinVoice += "       \t\t\t<规格>次</规格>\\r\\n";
				strXmlinVoice += "       \t\t\t<单价>100</单价>\\r\\n";
				strXmlinVoice += "       \t\t\t<单位>次</单位>\\r\\n";
				strXmlinVoice += "       \t\t\t<付数>1</付数>\\r\\n";
				strXmlinVoice += "       \t\t\t<数量>10</数量>\\r\\n";
				strXmlinVoice += "       \t\t\t<费用>1000</费用>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额>1000</金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<报销金额>300</报销金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<金额大写>壹仟元整</金额大写>\\r\\n";
				strXmlinVoice += " \t                <自付比例>100</自付比例>\\r\\n";
				strXmlinVoice += " \t                <门诊发票名称>西药费</门诊发票名称>\\r\\n";
				strXmlinVoice += " \t                <住院发票名称>西药费</住院发票名称>\\r\\n";
				strXmlinVoice += "       \t\t\t<执行科室>处置室</执行科室>\\r\\n";
				strXmlinVoice += "       \t\t\t<剂型>针剂</剂型>\t\\r\\n";
				strXmlinVoice += "       \t\t\t<医保类别>无</医保类别>\\r\\n";
				strXmlinVoice += "       \t\t</记录4>\\r\\n";
				strXmlinVoice += "       \t</Root>\\r\\n";
			}

			// Outpatient insurance settlement layout, all inside one 记录1 block: fixed totals
			// first, then one element per configured insurance field for this hospital, then fixed
			// face-value, discount, compensation and paid amounts.
			if (Type == "Insurance_Obill")
			{
				// Uses the same quoting rule as the invoice branch. The list starts empty when
				// this branch runs, so GetInsurVsField receives exactly one condition.
				alItems.Add("HospitalID='" + (HospitalID ?? "").Replace("'", "''") + "'");
				// The returned rows are read only through their InsuranceType and DataDesc
				// columns.
				DataTable dt = GetInsurVsField(alItems);

				strXmlinVoice += "       \t <Root>\\r\\n";
				strXmlinVoice += "       \t\t<记录1>\\r\\n";
				strXmlinVoice += "       \t\t\t<费用总金额>59.40</费用总金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<医保内总金额>59.40</医保内总金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<起付线>59.40</起付线>\\r\\n";
				strXmlinVoice += "       \t\t\t<医保基金支付金额>59.40</医保基金支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<个人帐户支付金额>59.40</个人帐户支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<现金支付金额>59.40</现金支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<统筹支付>59.40</统筹支付>\\r\\n";
				strXmlinVoice += "       \t\t\t<统筹自付金额>59.40</统筹自付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<大病支付金额>59.40</大病支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<大病自付金额>59.40</大病自付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<公务员支付金额>59.40</公务员支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<公务员自付金额>59.40</公务员自付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<个人应付总金额>59.40</个人应付总金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<个人自付二金额>59.40</个人自付二金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<本次交易统筹封顶后医保内金额>59.40</本次交易统筹封顶后医保内金额>\\r\\n";

				for (i = 0; i < dt.Rows.Count; i++)
				{
					// Each tag is 接口_ plus the trimmed InsuranceType, an underscore and the
					// trimmed DataDesc, with value 0. A row with type 01 and description 统筹 yields
					// <接口_01_统筹>0</接口_01_统筹>. Both parts are trimmed the same way in the opening
					// and closing tags, so they match.
					strXmlinVoice += "<接口_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString().Trim() + ">0</接口_" + dt.Rows[i]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[i]["DataDesc"].ToString().Trim() + ">\\r\\n";

				}

				// These trailing fields come after the per-field loop, so the configured interface
				// fields always sit between the fixed totals and this group.
				strXmlinVoice += "       \t\t\t<票面金额>59.40</票面金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<优惠金额>59.40</优惠金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<补偿金额>59.40</补偿金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<实付>59</实付>\\r\\n";
				strXmlinVoice += "       \t  </记录1>\\r\\n";
				strXmlinVoice += "       \t</Root>\\r\\n";
			}
			// An unmatched Type falls through every branch and returns the initial empty string.
			return strXmlinVoice;
		}
		#endregion

		#region Inpatient
		/// <summary>
		/// Returns inpatient print data for "Invoice" (one fixed settlement invoice), "Class" (one
		/// element per charge class from GetIbillTable), "Detail" (two elements per payment type
		/// from GetPayType), "Insurance_Ibill" (fixed totals plus insurance interface fields) or
		/// "InvoiceDetail" (five fixed category rows). Any other Type returns an empty string.
		/// </summary>
		public static string GetXmliBillInvoice(string Type, string HospitalID)
		{
			string strXmlinVoice = "";
			DataTable dtBill = null;
			System.Collections.ArrayList alItems = new System.Collections.ArrayList();
			// The HospitalID condition is added once, before any branch, with the same quote
			// doubling and null handling as the outpatient method; the Invoice and InvoiceDetail
			// branches do not use it.
			alItems.Add("HospitalID='" + (HospitalID ?? "").Replace("'", "''") + "'");

			string Class = "";

			// Inpatient invoice layout: a single 发票 block with no index suffix, holding fixed
			// admission, discharge, totals, insurance and prepayment fields.
			if (Type == "Invoice")
			{
				strXmlinVoice = "<Root>\t\\r\\n";

				strXmlinVoice += "  <发票>\\r\\n";
				strXmlinVoice += "      <病人ID>7523</病人ID>\\r\\n";
				strXmlinVoice += "      <住院ID>1</住院ID>\\r\\n";
				strXmlinVoice += "      <住院号>7523</住院号>\\r\\n";
				strXmlinVoice += "      <结算日期>2009-4-19</结算日期>\\r\\n";
				strXmlinVoice += "      <姓名>测试</姓名>\\r\\n";
				strXmlinVoice += "      <性别>女</性别>\\r\\n";
				strXmlinVoice += "      <费别>自费</费别>\\r\\n";
				strXmlinVoice += "      <医保类别>新农合</医保类别>\\r\\n";
				strXmlinVoice += "      <住院科室>妇产科</住院科室>\\r\\n";
				strXmlinVoice += "      <住院日期>2009-3-2</住院日期>\\r\\n";
				strXmlinVoice += "      <出院科室>妇产科</出院科室>\\r\\n";
				strXmlinVoice += "      <出院日期>2009-4-5</出院日期>\\r\\n";
				strXmlinVoice += "      <住院天数>35</住院天数>\\r\\n";
				strXmlinVoice += "      <入院诊断>感冒</入院诊断>\\r\\n";
				strXmlinVoice += "      <出院诊断>轻微感冒</出院诊断>\\r\\n";
				strXmlinVoice += "      <总费用>5005</总费用>\\r\\n";
				strXmlinVoice += "      <总费用大写>五仟零五</总费用大写>\\r\\n";
				strXmlinVoice += "      <应收费用>5005</应收费用>\\r\\n";
				strXmlinVoice += "      <应收费用大写>五仟零五</应收费用大写>\\r\\n";
				strXmlinVoice += "      <实收费用>5005</实收费用>\\r\\n";
				strXmlinVoice += "      <实收费用大写>五仟零五</实收费用大写>\\r\\n";
				strXmlinVoice += "      <出生时间>1991-1-1</出生时间>\\r\\n";
				strXmlinVoice += "      <年龄>25</年龄>\\r\\n";
				strXmlinVoice += "      <工作单位>北京</工作单位>\\r\\n";
				strXmlinVoice += "      <出院结算方式>出院</出院结算方式>\\r\\n";
				strXmlinVoice += "      <发票号>3</发票号>\\r\\n";
				strXmlinVoice += "      <医疗证号>2510936</医疗证号>\\r\\n";
				strXmlinVoice += "      <医保卡账户余额>1063.25</医保卡账户余额>\\r\\n";
				strXmlinVoice += "      <医保卡工作单位代码>600001</医保卡工作单位代码>\\r\\n";
				strXmlinVoice += "      <医保卡工作单位名称>市医院</医保卡工作单位名称>\\r\\n";
				strXmlinVoice += "      <医保在职状态>在职</医保在职状态>\\r\\n";
				strXmlinVoice += "      <医保登记号>6500322586</医保登记号>\\r\\n";
				strXmlinVoice += "      <医保结算号>6500322586</医保结算号>\\r\\n";
				strXmlinVoice += "      <预交金总额>8000</预交金总额>\\r\\n";
				// The prepayment note is one text value that lists each method with its amount,
				// separated by semicolons.
				strXmlinVoice += "      <预交金总额支付说明>现金 1000;支票 500</预交金总额支付说明>\\r\\n";
				strXmlinVoice += "      <收款员>1234</收款员>\\r\\n";
				strXmlinVoice += "      <证件类型>身份证</证件类型>\\r\\n";
				strXmlinVoice += "      <证件号码>123456789</证件号码>\\r\\n";
				strXmlinVoice += "    </发票>\\r\\n";
				strXmlinVoice += " </Root> \\r\\n";
			}

			// Inpatient class layout: one element per charge class for the hospital, each with the
			// fixed amount 3456.78, wrapped in a 发票1 block.
			if (Type == "Class")
			{
				strXmlinVoice = "<Root>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";

				// GetIbillTable receives the single HospitalID condition, and only its ClassName
				// column is read.
				dtBill = GetIbillTable(alItems);

				// With no rows the 发票1 wrapper is left out entirely, so the result is just an
				// opening and closing Root. This differs from the outpatient invoice, which always
				// writes its blocks.
				if (dtBill.Rows.Count > 0)
				{
					strXmlinVoice += "<发票1>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";

					///费用个数
					for (int j = 0; j < dtBill.Rows.Count; j++)
					{
						// Trimmed so surrounding spaces do not become part of the tag; a class
						// named 床位费 yields <床位费>3456.78</床位费>.
						Class = dtBill.Rows[j]["ClassName"].ToString().Trim();
						strXmlinVoice += "      <" + Class + ">3456.78</" + Class + ">\\r\\n";
					}

					strXmlinVoice += "</发票1>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
				}

				// Written whether or not rows were found, so this branch always returns a closed
				// root.
				strXmlinVoice += " </Root> \\r\\n";
			}

			// Inpatient payment detail layout: for each payment type returned by GetPayType, a
			// paid amount of 100 and a refund amount of 10, all inside one 发票1 block.
			if (Type == "Detail")
			{
				strXmlinVoice = "<Root>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";

				// dtBill is reused here for the payment-type table; its PaymentType column
				// supplies the tag names.
				dtBill = GetPayType(alItems);

				// Unlike the Class branch, the 发票1 wrapper is written even when no payment types
				// come back, leaving an empty block.
				strXmlinVoice += "  <发票1>\\r\\n";
				///费用个数
				for (int j = 0; j < dtBill.Rows.Count; j++)
				{
					// The cell value is concatenated as an object, so its ToString text is used
					// without trimming; a type of 现金 produces <现金>100</现金>.
					strXmlinVoice += "      <" + dtBill.Rows[j]["PaymentType"] + ">100</" + dtBill.Rows[j]["PaymentType"] + ">\\r\\n";
					// Appending 退额数 to the same payment type name gives the matching refund
					// element, so <现金>100</现金> is followed by <现金退额数>10</现金退额数>.
					strXmlinVoice += "      <" + dtBill.Rows[j]["PaymentType"] + "退额数>10</" + dtBill.Rows[j]["PaymentType"] + "退额数>\\r\\n";

				}
				strXmlinVoice += "    </发票1>\\r\\n";
				strXmlinVoice += " </Root> \\r\\n";
			}

			// Built like the outpatient insurance branch, with one tag name differing: 统筹支付金额
			// here, against 统筹支付 in the outpatient method.
			if (Type == "Insurance_Ibill")
			{

				// GetInsurVsField gets the list prepared at the top of the method, which holds
				// exactly the one HospitalID entry.
				DataTable dt = GetInsurVsField(alItems);
				strXmlinVoice += "       \t <Root>\\r\\n";
				strXmlinVoice += "       \t\t<记录1>\\r\\n";
				strXmlinVoice += "       \t\t\t<费用总金额>59.40</费用总金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<医保内总金额>59.40</医保内总金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<起付线>59.40</起付线>\\r\\n";
				strXmlinVoice += "       \t\t\t<医保基金支付金额>59.40</医保基金支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<个人帐户支付金额>59.40</个人帐户支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<现金支付金额>59.40</现金支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<统筹支付金额>59.40</统筹支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<统筹自付金额>59.40</统筹自付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<大病支付金额>59.40</大病支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<大病自付金额>59.40</大病自付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<公务员支付金额>59.40</公务员支付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<公务员自付金额>59.40</公务员自付金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<个人应付总金额>59.40</个人应付总金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<个人自付二金额>59.40</个人自付二金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<本次交易统筹封顶后医保内金额>59.40</本次交易统筹封顶后医保内金额>\\r\\n";


				// Uses a loop-local counter, unlike the outpatient method, which reuses its
				// method-level i. The generated elements have the same 接口_type_description form
				// with value 0.
				for (int j = 0; j < dt.Rows.Count; j++)
				{
					strXmlinVoice += "<接口_" + dt.Rows[j]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[j]["DataDesc"].ToString().Trim() + ">0</接口_" + dt.Rows[j]["InsuranceType"].ToString().Trim() + "_" + dt.Rows[j]["DataDesc"].ToString().Trim() + ">\\r\\n";

				}

				// The fixed face-value, discount, compensation and paid amounts follow the
				// interface fields, in the same order as the outpatient branch.
				strXmlinVoice += "       \t\t\t<票面金额>59.40</票面金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<优惠金额>59.40</优惠金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<补偿金额>59.40</补偿金额>\\r\\n";
				strXmlinVoice += "       \t\t\t<实付>59</实付>\\r\\n";
				strXmlinVoice += "       \t  </记录1>\\r\\n";
				strXmlinVoice += "       \t</Root>\\r\\n";
			}

			// Inpatient invoice-detail layout: five fixed 类别 blocks holding only a category name
			// and an amount. HospitalID is not consulted.
			if (Type == "InvoiceDetail")
			{

				strXmlinVoice += "                        <Root>\\r\\n";
				strXmlinVoice += "                          <类别1>\\r\\n";
				strXmlinVoice += "                              <项目类别>西药费</项目类别>\\r\\n";
				strXmlinVoice += "                              <项目费用>1500</项目费用>\\r\\n";
				strXmlinVoice += "                          </类别1>\\r\\n";
				strXmlinVoice += "                          <类别2>\\r\\n";
				strXmlinVoice += "                            <项目类别>治疗费</项目类别>\\r\\n";
				strXmlinVoice += "                            <项目费用>1000</项目费用>\\r\\n";
				strXmlinVoice += "                          </类别2>\\r\\n";
				strXmlinVoice += "                          <类别3>\\r\\n";
				strXmlinVoice += "                            <项目类别>化验费</项目类别>\\r\\n";
				strXmlinVoice += "                            <项目费用>67.83</项目费用>\\r\\n";
				strXmlinVoice += "                          </类别3>\\r\\n";
				strXmlinVoice += "                          <类别4>\\r\\n";
				strXmlinVoice += "                            <项目类别>西药费</项目类别>\\r\\n";
				strXmlinVoice += "                            <项目费用>290</项目费用>\\r\\n";
				strXmlinVoice += "                          </类别4>\\r\\n";
				strXmlinVoice += "                        <类别5>\\r\\n";
				strXmlinVoice += "                          <项目类别>治疗费</项目类别>\\r\\n";
				strXmlinVoice += "                          <项目费用>10.05</项目费用>\\r\\n";
				strXmlinVoice += "                        </类别5>\\r\\n";
				strXmlinVoice += "                       </Root>\\r\\n";
			}
			// Returns the empty string when Type matches none of the five keywords.
			return strXmlinVoice;
		}

		/// <summary>
		/// Returns prepayment receipt data. Only Type "Invoice" produces output and any other value
		/// yields an empty string; nothing is read from the database.
		/// </summary>
		public static string GetXmlPreFeeInvoice(string Type)
		{
			string strXmlinVoice = "";
			if (Type == "Invoice")
			{
				// Assigns a root tag padded with real tabs; three identical receipt blocks follow,
				// differing only in the index in their tag names.
				strXmlinVoice = "<Root>\t\t\t\t\t\t\t\t\t\t\t\\r\\n";
				///发票个数
				for (int i = 0; i < 3; i++)
				{
					// Tags run 发票0, 发票1, 发票2, the same numbering as the outpatient invoice layout,
					// and the closing tag reuses the same index.
					strXmlinVoice += "  <发票" + i + ">\\r\\n";
					strXmlinVoice += "      <医院名称>测试医院</医院名称>\\r\\n";
					strXmlinVoice += "      <发票号>1</发票号>\\r\\n";
					strXmlinVoice += "      <费用大写>五千零五</费用大写>\\r\\n";
					strXmlinVoice += "      <费用>5000</费用>\\r\\n";
					strXmlinVoice += "      <支付方式>现金</支付方式>\\r\\n";
					strXmlinVoice += "      <银行>22</银行>\\r\\n";
					strXmlinVoice += "      <支票信息>19807 某公司</支票信息>\\r\\n";
					strXmlinVoice += "      <病人ID>11</病人ID>\\r\\n";
					strXmlinVoice += "      <病人姓名>张三</病人姓名>\\r\\n";
					strXmlinVoice += "      <工作单位>北京</工作单位>\\r\\n";
					strXmlinVoice += "      <住院号>1</住院号>\\r\\n";
					strXmlinVoice += "      <科别>内科</科别>\\r\\n";
					// The date is split into separate year, month and day elements instead of one
					// date value.
					strXmlinVoice += "      <年>1990</年>\\r\\n";
					strXmlinVoice += "      <月>3</月>\\r\\n";
					strXmlinVoice += "      <日>5</日>\\r\\n";
					strXmlinVoice += "      <经手人>测试</经手人>\\r\\n";
					strXmlinVoice += "      <说明>无</说明>\\r\\n";
					strXmlinVoice += "      <出生地>北京</出生地>\\r\\n";
					strXmlinVoice += "      <证件类型>身份证</证件类型>\\r\\n";
					strXmlinVoice += "      <证件号码>123456789</证件号码>\\r\\n";
					strXmlinVoice += "      <累计预交金>15000</累计预交金>\\r\\n";
					strXmlinVoice += "      <预交金类别>住院</预交金类别>\\r\\n";
					// Each pass closes its own block, so the three blocks are siblings and never
					// nest.
					strXmlinVoice += "    </发票" + i + ">\\r\\n";
				}

				strXmlinVoice += " </Root> \\r\\n";
			}

			return strXmlinVoice;
		}
		#endregion
	}
}
