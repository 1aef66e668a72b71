/*
 * Returns XML text and data tables for printing. Three methods build fixed sample XML for
 * dispensing records, exam requests and lab requests. The others read the database through
 * DBSelect or CBase. GetPrintOrder joins orders with administration routes, clinic items,
 * inpatient, patient-master and nation rows, then filters by its parameters. The four lookup
 * methods fetch one table from caller-supplied conditions and rewrap any failure in an
 * ApplicationException. GetXmloBillInsurClass reads class names from the database and turns them
 * into element names inside otherwise fixed XML. All members are static and use only locals, so no
 * state carries between calls and call order does not matter.
 */
using System;
using System.Text;
using System.Data;
using DAL;
using System.Collections;

namespace BLL.PrintModel
{
    /// <summary>
    /// DataGOP 的摘要说明。
    /// </summary>
    public partial class PrintModel
    {
        /// <summary>
        /// 获取摆药DataGOP数据
        /// </summary>
        public static string GetXmlDrugDispense(string Type, string HospitalID)
        {
            // This starts empty and is returned unchanged when Type is neither "Master" nor
            // "Detail". The == comparison is ordinal and case-sensitive, so "master" or "detail"
            // also yield an empty string. For the same Type, every call returns identical text.
            string DataGOP = "";
            //摆药主记录
            if (Type == "Master")
            {
                // Each fragment ends with \\r\\n inside a regular C# literal. The compiler turns
                // that into four characters (backslash, r, backslash, n), not a line break. So the
                // result is one physical line unless a consumer translates those sequences. This
                // root line also holds a literal tab before the sequence.
                DataGOP = "<Root>	\\r\\n";
                DataGOP += "  <摆药主信息>\\r\\n";
                DataGOP += "      <病区ID>1301</病区ID>\\r\\n";
                DataGOP += "      <病区>耳鼻喉病区</病区>\\r\\n";
                DataGOP += "      <病人ID>67070</病人ID>\\r\\n";
                DataGOP += "      <姓名>赵明</姓名>\\r\\n";
                DataGOP += "      <摆药截止时间>2009-12-01 23:59:59</摆药截止时间>\\r\\n";
                DataGOP += "      <摆药药房ID>61</摆药药房ID>\\r\\n";
                DataGOP += "      <摆药药房>住院西药房</摆药药房>\\r\\n";
                DataGOP += "      <提出时间>2009-11-30 19:23:00</提出时间>\\r\\n";
                DataGOP += "      <提出人员ID>103</提出人员ID>\\r\\n";
                DataGOP += "      <申请人员>钱丽</申请人员>\\r\\n";
                DataGOP += "      <处理标志>已处理</处理标志>\\r\\n";
                DataGOP += "      <摆药人ID>328</摆药人ID>\\r\\n";
                DataGOP += "      <摆药人>孙强</摆药人>\\r\\n";
                DataGOP += "      <说明>说明</说明>\\r\\n";
                DataGOP += "      <发药单号>20091130233103</发药单号>\\r\\n";
                DataGOP += "      <摆药时间>2009-11-30 23:31:03</摆药时间>\\r\\n";
                DataGOP += "    </摆药主信息>\\r\\n";
                // The master text has exactly one 摆药主信息 element under Root, unlike the detail
                // text, which holds several numbered elements.
                DataGOP += " </Root> \\r\\n";

            }
            //摆药明细记录
            if (Type == "Detail")
            {
                // Detail rows do not share one repeated tag name. Each element carries its index
                // in its name, 摆药明细0 then 摆药明细1. A reader must therefore enumerate the children of
                // Root, or probe names with increasing suffixes, rather than select every element
                // with one tag name.
                DataGOP = "<Root>	\\r\\n";
                DataGOP += "  <摆药明细0>\\r\\n";
                DataGOP += "      <药品代码>175</药品代码>\\r\\n";
                DataGOP += "      <药品名称>糜蛋白酶注射液</药品名称>\\r\\n";
                DataGOP += "      <药品规格>4000u:2ml*2支</药品规格>\\r\\n";
                DataGOP += "      <药品批次>1</药品批次>\\r\\n";
                DataGOP += "      <换算数量>3支</换算数量>\\r\\n";
                DataGOP += "      <摆药数量>3</摆药数量>\\r\\n";
                DataGOP += "      <药品厂商>新疆华世丹</药品厂商>\\r\\n";
                DataGOP += "      <批号>908020652</批号>\\r\\n";
                DataGOP += "      <细节>住院号：67066，床号6，姓名：周静，数量：3支</细节>\\r\\n";
                DataGOP += "      <最小包装单位>支</最小包装单位>\\r\\n";
                DataGOP += "      <常规包装单位>支</常规包装单位>\\r\\n";
                DataGOP += "      <常规包装数量>1</常规包装数量>\\r\\n";
                DataGOP += "      <费用>10.00</费用>\\r\\n";
                DataGOP += "      <应收费用>10.00</应收费用>\\r\\n";
                DataGOP += "    </摆药明细0>\\r\\n";
                DataGOP += "  <摆药明细1>\\r\\n";
                DataGOP += "      <药品代码>175</药品代码>\\r\\n";
                DataGOP += "      <药品名称>注射用克林霉素磷酸酯</药品名称>\\r\\n";
                DataGOP += "      <药品规格>4000u:2ml*2支</药品规格>\\r\\n";
                DataGOP += "      <药品批次>1</药品批次>\\r\\n";
                DataGOP += "      <换算数量>3支</换算数量>\\r\\n";
                DataGOP += "      <摆药数量>3</摆药数量>\\r\\n";
                DataGOP += "      <药品厂商>新疆华世丹</药品厂商>\\r\\n";
                DataGOP += "      <批号>908020652</批号>\\r\\n";
                // This 细节 value packs two per-patient lines into one element. They are separated
                // by the same escaped line-break sequence that ends each fragment. A consumer that
                // translates or splits on that sequence changes the value's text as well as the
                // layout between elements.
                DataGOP += "      <细节>住院号：67066，床号6，姓名：周静，数量：3支\\r\\n住院号：67066，床号6，姓名：周静，数量：1支</细节>\\r\\n";
                DataGOP += "      <最小包装单位>支</最小包装单位>\\r\\n";
                DataGOP += "      <常规包装单位>支</常规包装单位>\\r\\n";
                DataGOP += "      <常规包装数量>1</常规包装数量>\\r\\n";
                DataGOP += "      <费用>10.00</费用>\\r\\n";
                DataGOP += "      <应收费用>10.00</应收费用>\\r\\n";
                DataGOP += "    </摆药明细1>\\r\\n";
                DataGOP += " </Root> \\r\\n";
            }

            // Both if blocks are tested, but at most one can match because Type cannot equal both
            // strings. The result is that branch's text, or the empty string.
            return DataGOP;

        }

        /// <summary>
        /// 检查申请单
        /// </summary>
        public static string GetXmlExamApplyNote(string Type)
        {
            // The same three records come back on every call. Nothing here depends on the database
            // or on the hospital.
            string DataGOP = "";

            // The records are separate elements 记录1, 记录2 and 记录3. Each is a full copy of the
            // patient and request header fields. Between records only 序号 and the numbered 检查名称
            // change, so shared fields are repeated per record rather than nested under one
            // header.
            DataGOP += "           <Root>\\r\\n";
            DataGOP += "              <记录1>\\r\\n";
            DataGOP += "                 <检查申请号>12345</检查申请号>\\r\\n";
            DataGOP += "                 <病人ID>68077</病人ID>\\r\\n";
            DataGOP += "                 <检查病人ID>54321</检查病人ID>\\r\\n";
            DataGOP += "                 <住院ID>1</住院ID>\\r\\n";
            DataGOP += "                 <就诊号>201005060001</就诊号>\\r\\n";
            DataGOP += "                 <姓名>姓名</姓名>\\r\\n";
            DataGOP += "                 <费别>自费</费别>\\r\\n";
            // Several fragments place spaces between the closing tag and the escaped line break.
            // Those spaces are text between elements, not part of the field's value.
            DataGOP += "                 <性别>男</性别> \\r\\n";
            DataGOP += "                 <出生日期>2000-02-12</出生日期> \\r\\n";
            DataGOP += "                 <年龄>32岁</年龄> \\r\\n";
            DataGOP += "                 <诊断>感冒</诊断>  \\r\\n";
            DataGOP += "                 <申请日期>2010-04-05</申请日期>\\r\\n";
            DataGOP += "                 <申请科室>申请科室</申请科室>\\r\\n";
            DataGOP += "                 <申请医生>申请医生</申请医生>\\r\\n";
            DataGOP += "                 <序号>1</序号>\\r\\n";
            DataGOP += "                 <检查名称>检查名称1</检查名称>\\r\\n";
            DataGOP += "                 <项目应收费用>25</项目应收费用>\\r\\n";
            DataGOP += "                 <项目实收费用>25</项目实收费用>\\r\\n";
            DataGOP += "                 <病人来源>门诊</病人来源>\\r\\n";
            DataGOP += "                 <执行科室>放射科</执行科室>\\r\\n";
            DataGOP += "                 <注意事项>注意事项</注意事项>\\r\\n";
            DataGOP += "                 <检查类别>检查类别</检查类别>\\r\\n";
            DataGOP += "                 <检查子类别>检查子类别</检查子类别>\\r\\n";
            DataGOP += "                 <临床症状>临床症状</临床症状>\\r\\n";
            // The two total fields appear inside every record with the same values, rather than
            // once for the whole request. A template that adds them up across records counts them
            // once per record.
            DataGOP += "                 <总实收费用>60.00</总实收费用>\\r\\n";
            DataGOP += "                 <总应收费用>60.00</总应收费用>\\r\\n";
            DataGOP += "                 <医院ID>11</医院ID>\\r\\n";
            DataGOP += "                 <医院名称>医院名称</医院名称>\\r\\n";
            DataGOP += "                 <床号>床号</床号>\\r\\n";
            DataGOP += "                 <体征>体征</体征>\\r\\n";
            DataGOP += "                 <相关化验结果>相关化验结果</相关化验结果>\\r\\n";
            DataGOP += "                 <其他诊断>其他诊断</其他诊断>\\r\\n";
            DataGOP += "                 <申请备注>申请备注</申请备注>\\r\\n";
            DataGOP += "            </记录1>\\r\\n";
            DataGOP += "            <记录2>\\r\\n";
            DataGOP += "                 <检查申请号>12345</检查申请号>\\r\\n";
            DataGOP += "                 <病人ID>68077</病人ID>\\r\\n";
            DataGOP += "                 <检查病人ID>54321</检查病人ID>\\r\\n";
            DataGOP += "                 <住院ID>1</住院ID>\\r\\n";
            DataGOP += "                 <就诊号>201005060001</就诊号>\\r\\n";
            DataGOP += "                 <姓名>姓名</姓名>\\r\\n";
            DataGOP += "                 <费别>自费</费别>\\r\\n";
            DataGOP += "                 <性别>男</性别> \\r\\n";
            DataGOP += "                 <出生日期>2000-02-12</出生日期> \\r\\n";
            DataGOP += "                 <年龄>32岁</年龄> \\r\\n";
            DataGOP += "                 <诊断>感冒</诊断>  \\r\\n";
            DataGOP += "                 <申请日期>2010-04-05</申请日期>\\r\\n";
            DataGOP += "                 <申请科室>申请科室</申请科室>\\r\\n";
            DataGOP += "                 <申请医生>申请医生</申请医生>\\r\\n";
            DataGOP += "                 <序号>2</序号>\\r\\n";
            DataGOP += "                 <检查名称>检查名称2</检查名称>\\r\\n";
            DataGOP += "                 <项目应收费用>25</项目应收费用>\\r\\n";
            DataGOP += "                 <项目实收费用>25</项目实收费用>\\r\\n";
            DataGOP += "                 <病人来源>门诊</病人来源>\\r\\n";
            DataGOP += "                 <执行科室>放射科</执行科室>\\r\\n";
            DataGOP += "                 <注意事项>注意事项</注意事项>\\r\\n";
            DataGOP += "                 <检查类别>检查类别</检查类别>\\r\\n";
            DataGOP += "                 <检查子类别>检查子类别</检查子类别>\\r\\n";
            DataGOP += "                 <临床症状>临床症状</临床症状>\\r\\n";
            DataGOP += "                 <总实收费用>60.00</总实收费用>\\r\\n";
            DataGOP += "                 <总应收费用>60.00</总应收费用>\\r\\n";
            DataGOP += "                 <医院ID>11</医院ID>\\r\\n";
            DataGOP += "                 <医院名称>医院名称</医院名称>\\r\\n";
            DataGOP += "                 <床号>床号</床号>\\r\\n";
            DataGOP += "                 <体征>体征</体征>\\r\\n";
            DataGOP += "                 <相关化验结果>相关化验结果</相关化验结果>\\r\\n";
            DataGOP += "                 <其他诊断>其他诊断</其他诊断>\\r\\n";
            DataGOP += "                 <申请备注>申请备注</申请备注>\\r\\n";
            // The indentation of closing tags varies between records, which is harmless because
            // whitespace between elements carries no field data.
            DataGOP += "              </记录2>\\r\\n";
            DataGOP += "            <记录3>\\r\\n";
            DataGOP += "                 <检查申请号>12345</检查申请号>\\r\\n";
            DataGOP += "                 <病人ID>68077</病人ID>\\r\\n";
            DataGOP += "                 <检查病人ID>54321</检查病人ID>\\r\\n";
            DataGOP += "                 <住院ID>1</住院ID>\\r\\n";
            DataGOP += "                 <就诊号>201005060001</就诊号>\\r\\n";
            DataGOP += "                 <姓名>姓名</姓名>\\r\\n";
            DataGOP += "                 <费别>自费</费别>\\r\\n";
            DataGOP += "                 <性别>男</性别> \\r\\n";
            DataGOP += "                 <出生日期>2000-02-12</出生日期> \\r\\n";
            DataGOP += "                 <年龄>32岁</年龄> \\r\\n";
            DataGOP += "                 <诊断>感冒</诊断>  \\r\\n";
            DataGOP += "                 <申请日期>2010-04-05</申请日期>\\r\\n";
            DataGOP += "                 <申请科室>申请科室</申请科室>\\r\\n";
            DataGOP += "                 <申请医生>申请医生</申请医生>\\r\\n";
            DataGOP += "                 <序号>3</序号>\\r\\n";
            DataGOP += "                 <检查名称>检查名称3</检查名称>\\r\\n";
            DataGOP += "                 <项目应收费用>25</项目应收费用>\\r\\n";
            DataGOP += "                 <项目实收费用>25</项目实收费用>\\r\\n";
            DataGOP += "                 <病人来源>门诊</病人来源>\\r\\n";
            DataGOP += "                 <执行科室>放射科</执行科室>\\r\\n";
            DataGOP += "                 <注意事项>注意事项</注意事项>\\r\\n";
            DataGOP += "                 <检查类别>检查类别</检查类别>\\r\\n";
            DataGOP += "                 <检查子类别>检查子类别</检查子类别>\\r\\n";
            DataGOP += "                 <临床症状>临床症状</临床症状>\\r\\n";
            DataGOP += "                 <总实收费用>60.00</总实收费用>\\r\\n";
            DataGOP += "                 <总应收费用>60.00</总应收费用>\\r\\n";
            DataGOP += "                 <医院ID>11</医院ID>\\r\\n";
            DataGOP += "                 <医院名称>医院名称</医院名称>\\r\\n";
            DataGOP += "                 <床号>床号</床号>\\r\\n";
            DataGOP += "                 <体征>体征</体征>\\r\\n";
            DataGOP += "                 <相关化验结果>相关化验结果</相关化验结果>\\r\\n";
            DataGOP += "                 <其他诊断>其他诊断</其他诊断>\\r\\n";
            DataGOP += "                 <申请备注>申请备注</申请备注>\\r\\n";
            DataGOP += "              </记录3>\\r\\n";
            DataGOP += "            </Root>\\r\\n";

            return DataGOP;
        }

        /// <summary>
        /// 检验申请单
        /// </summary>
        public static string GetXmlLabApplyNote(string Type)
        {
            string DataGOP = "";

            // Like the exam builder, this returns three fixed records, named 检验申请单1 to 检验申请单3.
            // Each record carries its own 条码, and the first record's barcode differs from the
            // other two.
            DataGOP += "           <Root>\\r\\n";
            DataGOP += "              <检验申请单1>\\r\\n";
            DataGOP += "                 <条码>12345</条码>\\r\\n";
            DataGOP += "                 <检验号>12345</检验号>\\r\\n";
            DataGOP += "                 <病人ID>68077</病人ID>\\r\\n";
            DataGOP += "                 <检查病人ID>54321</检查病人ID>\\r\\n";
            DataGOP += "                 <住院ID>1</住院ID>\\r\\n";
            DataGOP += "                 <就诊号>201005060001</就诊号>\\r\\n";
            DataGOP += "                 <姓名>姓名</姓名>\\r\\n";
            DataGOP += "                 <费别>自费</费别>\\r\\n";
            DataGOP += "                 <性别>男</性别> \\r\\n";
            DataGOP += "                 <出生日期>2000-02-12</出生日期> \\r\\n";
            DataGOP += "                 <年龄>32岁</年龄> \\r\\n";
            DataGOP += "                 <诊断>感冒</诊断>  \\r\\n";
            DataGOP += "                 <检验分类>检查类别</检验分类>\\r\\n";
            DataGOP += "                 <检验目的>检验目的</检验目的>\\r\\n";
            DataGOP += "                 <序号>1</序号>\\r\\n";
            DataGOP += "                 <检验项目>检验项目</检验项目>\\r\\n";
            DataGOP += "                 <项目应收费用>25</项目应收费用>\\r\\n";
            DataGOP += "                 <项目实收费用>25</项目实收费用>\\r\\n";
            DataGOP += "                 <标本>标本</标本>\\r\\n";
            DataGOP += "                 <采集部位>采集部位</采集部位>\\r\\n";
            DataGOP += "                 <申请日期>2010-04-05</申请日期>\\r\\n";
            DataGOP += "                 <申请科室>申请科室</申请科室>\\r\\n";
            DataGOP += "                 <申请医生>申请医生</申请医生>\\r\\n";
            DataGOP += "                 <病人来源>门诊</病人来源>\\r\\n";
            DataGOP += "                 <执行科室>放射科</执行科室>\\r\\n";
            DataGOP += "                 <总实收费用>60.00</总实收费用>\\r\\n";
            DataGOP += "                 <总应收费用>60.00</总应收费用>\\r\\n";
            DataGOP += "                 <医院ID>11</医院ID>\\r\\n";
            DataGOP += "                 <医院名称>医院名称</医院名称>\\r\\n";
            DataGOP += "                 <床号>床号</床号>\\r\\n";
            DataGOP += "                 <注意事项>注意事项</注意事项>\\r\\n";
            // The barcode print count and the request-form print count are separate fields in each
            // record, with values 1 and 2 in every copy.
            DataGOP += "                 <条码打印次数>1</条码打印次数>\\r\\n";
            DataGOP += "                 <申请单打印次数>2</申请单打印次数>\\r\\n";
            DataGOP += "            </检验申请单1>\\r\\n";
            DataGOP += "              <检验申请单2>\\r\\n";
            DataGOP += "                 <条码>123</条码>\\r\\n";
            DataGOP += "                 <检验号>12345</检验号>\\r\\n";
            DataGOP += "                 <病人ID>68077</病人ID>\\r\\n";
            DataGOP += "                 <检查病人ID>54321</检查病人ID>\\r\\n";
            DataGOP += "                 <住院ID>1</住院ID>\\r\\n";
            DataGOP += "                 <就诊号>201005060001</就诊号>\\r\\n";
            DataGOP += "                 <姓名>姓名</姓名>\\r\\n";
            DataGOP += "                 <费别>自费</费别>\\r\\n";
            DataGOP += "                 <性别>男</性别> \\r\\n";
            DataGOP += "                 <出生日期>2000-02-12</出生日期> \\r\\n";
            DataGOP += "                 <年龄>32岁</年龄> \\r\\n";
            DataGOP += "                 <诊断>感冒</诊断>  \\r\\n";
            DataGOP += "                 <检验分类>检查类别</检验分类>\\r\\n";
            DataGOP += "                 <检验目的>检验目的</检验目的>\\r\\n";
            DataGOP += "                 <序号>2</序号>\\r\\n";
            DataGOP += "                 <检验项目>检验项目</检验项目>\\r\\n";
            DataGOP += "                 <项目应收费用>25</项目应收费用>\\r\\n";
            DataGOP += "                 <项目实收费用>25</项目实收费用>\\r\\n";
            DataGOP += "                 <标本>标本</标本>\\r\\n";
            DataGOP += "                 <采集部位>采集部位</采集部位>\\r\\n";
            DataGOP += "                 <申请日期>2010-04-05</申请日期>\\r\\n";
            DataGOP += "                 <申请科室>申请科室</申请科室>\\r\\n";
            DataGOP += "                 <申请医生>申请医生</申请医生>\\r\\n";
            DataGOP += "                 <病人来源>门诊</病人来源>\\r\\n";
            DataGOP += "                 <执行科室>放射科</执行科室>\\r\\n";
            DataGOP += "                 <总实收费用>60.00</总实收费用>\\r\\n";
            DataGOP += "                 <总应收费用>60.00</总应收费用>\\r\\n";
            DataGOP += "                 <医院ID>11</医院ID>\\r\\n";
            DataGOP += "                 <医院名称>医院名称</医院名称>\\r\\n";
            DataGOP += "                 <床号>床号</床号>\\r\\n";
            DataGOP += "                 <注意事项>注意事项</注意事项>\\r\\n";
            DataGOP += "                 <条码打印次数>1</条码打印次数>\\r\\n";
            DataGOP += "                 <申请单打印次数>2</申请单打印次数>\\r\\n";
            DataGOP += "            </检验申请单2>\\r\\n";
            DataGOP += "              <检验申请单3>\\r\\n";
            DataGOP += "                 <条码>123</条码>\\r\\n";
            DataGOP += "                 <检验号>12345</检验号>\\r\\n";
            DataGOP += "                 <病人ID>68077</病人ID>\\r\\n";
            DataGOP += "                 <检查病人ID>54321</检查病人ID>\\r\\n";
            DataGOP += "                 <住院ID>1</住院ID>\\r\\n";
            DataGOP += "                 <就诊号>201005060001</就诊号>\\r\\n";
            DataGOP += "                 <姓名>姓名</姓名>\\r\\n";
            DataGOP += "                 <费别>自费</费别>\\r\\n";
            DataGOP += "                 <性别>男</性别> \\r\\n";
            DataGOP += "                 <出生日期>2000-02-12</出生日期> \\r\\n";
            DataGOP += "                 <年龄>32岁</年龄> \\r\\n";
            DataGOP += "                 <诊断>感冒</诊断>  \\r\\n";
            DataGOP += "                 <检验分类>检查类别</检验分类>\\r\\n";
            DataGOP += "                 <检验目的>检验目的</检验目的>\\r\\n";
            DataGOP += "                 <序号>3</序号>\\r\\n";
            DataGOP += "                 <检验项目>检验项目</检验项目>\\r\\n";
            DataGOP += "                 <项目应收费用>25</项目应收费用>\\r\\n";
            DataGOP += "                 <项目实收费用>25</项目实收费用>\\r\\n";
            DataGOP += "                 <标本>标本</标本>\\r\\n";
            DataGOP += "                 <采集部位>采集部位</采集部位>\\r\\n";
            DataGOP += "                 <申请日期>2010-04-05</申请日期>\\r\\n";
            DataGOP += "                 <申请科室>申请科室</申请科室>\\r\\n";
            DataGOP += "                 <申请医生>申请医生</申请医生>\\r\\n";
            DataGOP += "                 <病人来源>门诊</病人来源>\\r\\n";
            DataGOP += "                 <执行科室>放射科</执行科室>\\r\\n";
            DataGOP += "                 <总实收费用>60.00</总实收费用>\\r\\n";
            DataGOP += "                 <总应收费用>60.00</总应收费用>\\r\\n";
            DataGOP += "                 <医院ID>11</医院ID>\\r\\n";
            DataGOP += "                 <医院名称>医院名称</医院名称>\\r\\n";
            DataGOP += "                 <床号>床号</床号>\\r\\n";
            DataGOP += "                 <注意事项>注意事项</注意事项>\\r\\n";
            DataGOP += "                 <条码打印次数>1</条码打印次数>\\r\\n";
            DataGOP += "                 <申请单打印次数>2</申请单打印次数>\\r\\n";
            DataGOP += "            </检验申请单3>\\r\\n";
            DataGOP += "            </Root>\\r\\n";

            // The concatenated text is returned without being parsed, so its well-formedness is
            // never checked before the caller receives it.
            return DataGOP;
        }


        /// <summary>
        /// 取得医嘱打印数据
        /// </summary>
        public static DataTable GetPrintOrder(string OrderPrnForm, string PrintDate, string PatientID, string AdmissionID, string HospitalID, string Flag)
        {
            // Collects filter conditions as raw SQL fragments. DBSelect.SeletDataTable receives
            // them together with the FROM text, the column list and the sort text.
            ArrayList al = new ArrayList();
            // The two inner joins keep only orders whose Administration has a G_S_Administration
            // row and whose class and code match a Clinic_Item row in the same hospital. The left
            // joins keep an order even without an inpatient, patient-master or nation row. In that
            // case, columns from those tables come back null.
            string[] SelFrom = { "Pat_Order po inner join G_S_Administration gsa on po.Administration=gsa.Administration inner join Clinic_Item ci on ci.ClinicClass=OrderClass and ci.ClinicCode=OrderCode and ci.HospitalID=po.HospitalID left join Pat_In_Hospital pih on po.PatientID=pih.PatientID and po.AdmissionID=pih.AdmissionID and po.HospitalID=pih.HospitalID left join Pat_Master_Info pmi on pmi.PatientID=po.PatientID and pmi.HospitalID=po.HospitalID  left join G_S_Nation  on pmi.Nation=G_S_Nation.NationCode" };
            // PrintDate is embedded as a quoted literal in the FGetOrderTimeNew call, with
            // po.StartDate passed as both of its first two arguments. Age counts full years. For
            // example, a birthday of 2000-12-31 gives 0 on 2001-01-01.
            string[] SelSearchItem = new string[] { "po.PatientID", "po.AdmissionID", "po.OrderClass", "po.OrderCode", "ClinicName", "Dosage", "DosageUnit", "po.Administration", "Schedule","dbo.FGetOrderTimeNew(po.StartDate,po.StartDate,'"+SqlText(PrintDate)+"',po.Schedule,po.FreqCounter,po.FreqInterval,po.FreqIntervalUnit,po.Duration,po.DurationUnit) as TimeCount","RoomBedNo","po.RepeatFlag","po.OrderNo","po.OrderSubNo" ,"pmi.Name","pmi.Sex","datediff(year,Birthday,getdate())-case when dateadd(year,datediff(year,Birthday,getdate()),Birthday)>getdate() then 1 else 0 end as 'Age'","Frequency" ,"G_S_Nation.NationName "};

            // Conditions are added only when Flag is exactly "1". Any other value, null included,
            // leaves the list empty, so none of the form, date, hospital or patient filters is
            // added.
            if (Flag == "1")
            {
                //取得病人指定的医嘱样式
                al.Add("gsa.OrderPrnForm='" + SqlText(OrderPrnForm) + "'");
                //医嘱的开始日期小于当前日期
                al.Add("po.StartDate <='" + SqlText(PrintDate) + "'");
                // HospitalID filters po directly. Clinic_Item, Pat_In_Hospital and Pat_Master_Info
                // follow the same hospital through their join conditions on po.HospitalID. The
                // joins to G_S_Administration and G_S_Nation carry no hospital column.
                al.Add("po.HospitalID='" + SqlText(HospitalID) + "'");
                // An empty PatientID widens the result to every patient who matches the form, date
                // and hospital. When PatientID is given, AdmissionID is always added with it and
                // is not checked separately.
                if (PatientID != "")
                {
                    al.Add("po.PatientID='" + SqlText(PatientID) + "'");
                    al.Add("po.AdmissionID='" + SqlText(AdmissionID) + "'");
                }
            }

            // Rows are sorted by order number, then sub-number, then start date. This keeps the
            // sub-items of one order next to each other in the table.
            DataTable PrintOrderTable = DBSelect.SeletDataTable(SelFrom, SelSearchItem, al, "OrderNo asc,OrderSubNo asc,StartDate", true);

            // The table is returned as DBSelect produced it. Consumers read the computed columns
            // by their aliases, TimeCount and Age.
            return PrintOrderTable;
        }

        /// <summary>
        /// 取得病案表头数据
        /// </summary>
        public static DataTable GetObillTable(ArrayList al)
        {
            // Selects every column of G_B_obill_invoice_class, so the shape of the returned table
            // follows the database table.
            string[] SelFrom = { "G_B_obill_invoice_class" };
            string[] SelSearchItem = { "*" };
            // arlList refers to the same ArrayList instance as al, not a copy. Anything DBSelect
            // does to the list is therefore visible to the caller.
            ArrayList arlList = al;
            // The empty table assigned here is replaced on success. On any failure the method
            // throws instead, so callers never receive this empty instance.
            DataTable obillTable = new DataTable();
            try
            {
                DataSet sDataSet = DBSelect.SeletMutDS(SelFrom, SelSearchItem, arlList, "", true);
                // Only the first table of the returned DataSet is used. If the DataSet holds no
                // tables, indexing throws here, and the catch below rewraps that exception like
                // any other.
                obillTable = sDataSet.Tables[0];
            }
            catch (Exception errordate)
            {
                // Every exception becomes an ApplicationException. Its message joins a fixed
                // prefix, the original message, a newline and the inner exception's ToString text,
                // which concatenates as empty when there is none. The original exception stays
                // available as InnerException.
                throw new ApplicationException("星河友情提示：" + errordate.Message + "\n" + errordate.InnerException, errordate);
            }
            return obillTable;

        }

        /// <summary>
        /// 取得保险对应字段
        /// </summary>
        public static DataTable GetInsurVsField(ArrayList al)
        {
            // SelSearchItem has a single element that holds both column names separated by a
            // comma. The column list therefore reaches the SQL text exactly as written.
            string[] SelFrom = { "Insurance_VS_Field" };
            string[] SelSearchItem = { "InsuranceType,DataDesc" };
            // This is left unassigned on purpose. The return below still compiles because the try
            // block either assigns it or throws.
            DataTable dtoInsuranceData;
            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            try
            {
                // The condition-based SQL comes first, and the sort is appended afterwards.
                // GetSqlByCondition must therefore return text that an ORDER BY may follow, and
                // the leading space keeps the clause from running into its last token.
                sbSql.Append(DBSelect.GetSqlByCondition(SelFrom, SelSearchItem, al));
                sbSql.Append(" order by InsuranceType asc ");
                // CBase.myDataTable runs the finished SQL text directly. The other lookups instead
                // pass their pieces to DBSelect.SeletMutDS.
                dtoInsuranceData = CBase.myDataTable(sbSql.ToString());
            }
            catch (Exception errordate)
            {
                // Failures are wrapped the same way as in the other lookups. The SQL text built so
                // far is not included in the message.
                throw new ApplicationException("星河友情提示：" + errordate.Message + "\n" + errordate.InnerException, errordate);
            }

            return dtoInsuranceData;
        }


        /// <summary>
        /// 取得门诊病案表头数据
        /// </summary>
        public static DataTable GetIbillTable(ArrayList al)
        {
            // Follows the same pattern as GetObillTable, but against G_B_ibill_invoice_class. The
            // caller's list is again passed on by reference.
            string[] SelFrom = { "G_B_ibill_invoice_class" };
            string[] SelSearchItem = { "*" };
            ArrayList arlList = al;
            DataTable obillTable = new DataTable();
            try
            {
                DataSet sDataSet = DBSelect.SeletMutDS(SelFrom, SelSearchItem, arlList, "", true);
                // As in GetObillTable, only the first table is kept. A DataSet with no tables
                // throws here and is rewrapped below.
                obillTable = sDataSet.Tables[0];
            }
            catch (Exception errordate)
            {
                // This wrapping matches GetObillTable, so callers can handle both lookups with the
                // same exception type.
                throw new ApplicationException("星河友情提示：" + errordate.Message + "\n" + errordate.InnerException, errordate);
            }
            return obillTable;

        }

        /// <summary>
        /// 取得付账类型
        /// </summary>
        public static DataTable GetPayType(ArrayList al)
        {
            // Same select-all pattern, against G_B_Payment_Type. Every filter comes from the
            // caller's list.
            string[] SelFrom = { "G_B_Payment_Type" };
            string[] SelSearchItem = { "*" };
            ArrayList arlList = al;
            DataTable obillTable = new DataTable();
            try
            {
                DataSet sDataSet = DBSelect.SeletMutDS(SelFrom, SelSearchItem, arlList, "", true);
                // Only the first table of the DataSet is used, as in the other DBSelect lookups.
                obillTable = sDataSet.Tables[0];
            }
            catch (Exception errordate)
            {
                // Failures are rewrapped with the same prefix and message layout as the sibling
                // lookups.
                throw new ApplicationException("星河友情提示：" + errordate.Message + "\n" + errordate.InnerException, errordate);
            }
            return obillTable;
        }

        /// <summary>
        /// 获取门诊发票14种费用类别
        /// </summary>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public static string GetXmloBillInsurClass(string HospitalID)
        {
            // Combines one database read with fixed amounts. The class names come from
            // Insurance_Worker_Class for the given hospital, and every other value is constant
            // text.
            string XmlData = "";

            //绑定表格 
            string strsql = "select distinct ClassName from Insurance_Worker_Class where HospitalID='" + SqlText(HospitalID) + "' ;";
            // DISTINCT keeps each class name once, so no record repeats an element name. The query
            // has no ORDER BY, so the order of elements within a record is whatever order the
            // database returns.
            DataTable tabdata = CBase.myDataTable(strsql);


            // Each record holds one invoice category, then a total and a reimbursed element per
            // class name, then a subtotal. For example, with classes A and B, 记录1 contains
            // 接口_A_总费用 5.25, 接口_A_报销费用 3.25, 接口_B_总费用 5.25, 接口_B_报销费用 3.25 and finally 接口_发票小计
            // 5.25.
            XmlData = "<Root>\\r\\n";
            //记录1	
            XmlData += "<记录1>\\r\\n";
            XmlData += "      <医保发票类别>西药费</医保发票类别>\\r\\n";
            // If there are no class rows, this loop is skipped and the record carries only the
            // category and the subtotal.
            for (int i = 0; i < tabdata.Rows.Count; i++)
            {
                // Element names are built from the trimmed ClassName, so the output is well-formed
                // XML only when every trimmed name is legal inside an XML element name. The same
                // expression appears in both the opening and closing tag, so the pair always
                // matches.
                XmlData += "   <接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_总费用>5.25</接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_总费用>\\r\\n";
                XmlData += "   <接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_报销费用>3.25</接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_报销费用>\\r\\n";
            }
            // The subtotal is fixed text. It is not computed from the per-class amounts written by
            // the loop.
            XmlData += "   <接口_发票小计>5.25</接口_发票小计>\\r\\n";
            XmlData += "  </记录1>\\r\\n";

            //记录2
            XmlData += "  <记录2>\\r\\n";
            // 记录2 repeats the loop with a fixed total of 6.00 and a reimbursed amount of 3.25. The
            // subtotal stays 5.25.
            XmlData += "      <医保发票类别>成药费</医保发票类别>  \\r\\n";
            for (int i = 0; i < tabdata.Rows.Count; i++)
            {
                XmlData += "   <接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_总费用>6.00</接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_总费用>\\r\\n";
                XmlData += "   <接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_报销费用>3.25</接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_报销费用>\\r\\n";
            }
            XmlData += "   <接口_发票小计>5.25</接口_发票小计>\\r\\n";
            XmlData += "  </记录2>\\r\\n";

            //记录3
            XmlData += "  <记录3>\\r\\n";
            // 记录3 uses a total of 7.00 and a reimbursed amount of 4.50. The loop runs over the
            // same rows, so all three records list the class names in the same order.
            XmlData += "      <医保发票类别>草药费</医保发票类别>  \\r\\n";
            for (int i = 0; i < tabdata.Rows.Count; i++)
            {
                XmlData += "   <接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_总费用>7.00</接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_总费用>\\r\\n";
                XmlData += "   <接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_报销费用>4.50</接口_" + tabdata.Rows[i]["ClassName"].ToString().Trim() + "_报销费用>\\r\\n";
            }
            XmlData += "   <接口_发票小计>5.25</接口_发票小计>\\r\\n";
            XmlData += "  </记录3>\\r\\n";




            // Only these three categories are emitted. The root closes right after 记录3.
            XmlData += "</Root>\\r\\n";

            // The text is returned with the same escaped line-break sequences as the fixed
            // builders above, and with no XML escaping of the class names.
            return XmlData;
        }
    }
}
