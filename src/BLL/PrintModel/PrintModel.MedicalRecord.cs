/*
 * Returns XML text with a fixed element layout for one of four kinds of record, chosen by the Type
 * string: a single admission element, a list of discharge diagnoses, a second variant of that
 * list, or a list of operations. Every element value is a literal written in the code. Only the
 * admission layout reads the database: it adds one element per row returned by GetMRClass for the
 * given hospital and one per row of GetBloodType, and both of those pass a SQL string to
 * DAL.CBase.myDataTable. The two diagnosis layouts grow by two entries when the hospital name
 * contains a given substring. All members are static and share no state, so they can be called in
 * any order.
 */
using System;
using System.Data;
using DAL;

namespace BLL.PrintModel
{
    /// <summary>
    /// 该业务逻辑类主要实现单据的打印
    /// </summary>
    public partial class PrintModel
    {
        /// <summary>
        /// 主表XML
        /// </summary>
        /// <param name="Type">Admission表示[底表]原始XML</param>
        /// <returns></returns>
        public static string GetXmlMr(string Type, string HospitalID, string HospitalName)
        {
            // Starts empty so that a Type matching none of the four branches returns an empty
            // string rather than null. The branches are separate if statements, but each compares
            // Type for equality against a different literal, so at most one runs. Each branch also
            // begins by assigning its opening tag instead of appending to it.
            string XmlStr = "";

            #region "底表XML"

            // The comparison uses string ==, which is exact and case-sensitive, so "admission" or
            // a value with surrounding spaces falls through to the empty result. A null Type
            // matches no branch and also yields "".
            if (Type == "Admission")//Types
            {
                // In a regular C# string literal, \\r\\n is the four characters backslash, r,
                // backslash, n, not a line break. The returned text therefore has no real newlines
                // unless the caller converts these sequences. The gap after <Root> is a tab
                // character inside the literal.
                XmlStr = "<Root>	\\r\\n";
                // All admission fields sit as direct children of one 住院信息 element. Each field's
                // text is a literal, so the output is the same on every call apart from the two
                // table-driven runs further down.
                XmlStr += "  <住院信息>\\r\\n";
                XmlStr += "      <病人ID>7523</病人ID>\\r\\n";
                XmlStr += "      <住院号>7523</住院号>\\r\\n";
                XmlStr += "      <病案号>7523</病案号>\\r\\n";
                XmlStr += "      <住院次数>1</住院次数>\\r\\n";
                XmlStr += "      <医疗付款方式>3</医疗付款方式>\\r\\n";
                XmlStr += "      <基本医疗保险卡号>123456</基本医疗保险卡号>\\r\\n";
                XmlStr += "      <姓名>王一</姓名>\\r\\n";
                XmlStr += "      <性别>1</性别>\\r\\n";
                XmlStr += "      <出生>1969年02月14日</出生>\\r\\n";
                XmlStr += "      <年龄>40岁</年龄>\\r\\n";
                XmlStr += "      <新年龄>40岁</新年龄>\\r\\n";
                XmlStr += "      <婚姻>2</婚姻>\\r\\n";
                XmlStr += "      <职业>个体</职业>\\r\\n";
                XmlStr += "      <出生地>新疆乌鲁木齐</出生地>\\r\\n";
                XmlStr += "      <民族>汉族</民族>\\r\\n";
                XmlStr += "      <国籍>中国</国籍>\\r\\n";
                XmlStr += "      <身份证号>000000196902140000</身份证号>\\r\\n";
                XmlStr += "      <工作单位及地址>示例市示例小区1号楼1单元101</工作单位及地址>\\r\\n";
                XmlStr += "      <电话>13800000000</电话>\\r\\n";
                XmlStr += "      <单位邮编>831100</单位邮编>\\r\\n";
                XmlStr += "      <户口地址>示例县示例乡示例村1号</户口地址>\\r\\n";
                XmlStr += "      <户口电话>0000000</户口电话>\\r\\n";
                XmlStr += "      <邮编编码>831100</邮编编码>\\r\\n";
                XmlStr += "      <联系人姓名>赵二</联系人姓名>\\r\\n";
                XmlStr += "      <关系>夫妻</关系>\\r\\n";
                XmlStr += "      <地址>示例市示例小区1号楼1单元101</地址>\\r\\n";
                XmlStr += "      <联系人电话>13800000001</联系人电话>\\r\\n";
                XmlStr += "      <入院时病情>2</入院时病情>\\r\\n";
                XmlStr += "      <入院途径>1</入院途径>\\r\\n";
                XmlStr += "      <入院前经外院诊治>2</入院前经外院诊治>\\r\\n";
                XmlStr += "      <入院日期>2009年10月14日13时</入院日期>\\r\\n";
                XmlStr += "      <入院科室>耳鼻喉科</入院科室>\\r\\n";
                XmlStr += "      <入院病区>2009年10月23日13时</入院病区>\\r\\n";
                XmlStr += "      <出院日期>2009年11月05日12时</出院日期>\\r\\n";
                XmlStr += "      <出院科室>耳鼻喉科</出院科室>\\r\\n";
                XmlStr += "      <出院病区>2009年10月14日13时</出院病区>\\r\\n";
                XmlStr += "      <转科类别>—</转科类别>\\r\\n";
                XmlStr += "      <转科病区>—</转科病区>\\r\\n";
                XmlStr += "      <实际住院>13</实际住院>\\r\\n";
                XmlStr += "      <出院方式>1</出院方式>\\r\\n";

                XmlStr += "      <治疗类别>3</治疗类别>\\r\\n";
                XmlStr += "      <自治中药制剂>2</自治中药制剂>\\r\\n";
                XmlStr += "      <门诊诊断中医>2</门诊诊断中医>\\r\\n";
                XmlStr += "      <门诊诊断编码中医>200</门诊诊断编码中医>\\r\\n";
                XmlStr += "      <门诊诊断西医>鼻骨骨折；鼻中隔偏曲</门诊诊断西医>\\r\\n";
                XmlStr += "      <门诊诊断编码西医>200；300</门诊诊断编码西医>\\r\\n";
                XmlStr += "      <门诊医师>钱三</门诊医师>\\r\\n";
                XmlStr += "      <入院诊断中医>—</入院诊断中医>\\r\\n";
                XmlStr += "      <入院诊断西医>1、鼻骨骨折2、鼻中隔偏曲</入院诊断西医>\\r\\n";
                XmlStr += "      <入院后确诊日期>—</入院后确诊日期>\\r\\n";
                XmlStr += "      <病理诊断>—</病理诊断>\\r\\n";
                XmlStr += "      <病理号>—</病理号>\\r\\n";
                XmlStr += "      <损伤中毒的外部原因>外伤</损伤中毒的外部原因>\\r\\n";
                XmlStr += "      <药物过敏>否认</药物过敏>\\r\\n";
                XmlStr += "      <过敏药物>青霉素</过敏药物>\\r\\n";

                XmlStr += "      <实施临床路径>3</实施临床路径>\\r\\n";
                XmlStr += "      <实施临床路径名称>白内障</实施临床路径名称>\\r\\n";
                XmlStr += "      <医疗机构中药制剂>2</医疗机构中药制剂>\\r\\n";

                XmlStr += "      <中医诊疗设备>2</中医诊疗设备>\\r\\n";
                XmlStr += "      <中医诊疗技术>2</中医诊疗技术>\\r\\n";
                XmlStr += "      <辨证施护>2</辨证施护>\\r\\n";
                XmlStr += "      <中医门诊与出院>1</中医门诊与出院>\\r\\n";
                XmlStr += "      <中医入院与出院>1</中医入院与出院>\\r\\n";
                XmlStr += "      <西医门诊与出院>0</西医门诊与出院>\\r\\n";
                XmlStr += "      <西医入院与出院>1</西医入院与出院>\\r\\n";

                XmlStr += "      <HBsAg>1</HBsAg>\\r\\n";
                XmlStr += "      <HCV-Ab>1</HCV-Ab>\\r\\n";
                XmlStr += "      <HIV-Ab>1</HIV-Ab>\\r\\n";
                XmlStr += "      <术前与术后>0</术前与术后>\\r\\n";
                XmlStr += "      <临床与病理>0</临床与病理>\\r\\n";
                XmlStr += "      <放射与病理>0</放射与病理>\\r\\n";

                XmlStr += "      <抢救>5005</抢救>\\r\\n";
                XmlStr += "      <抢救成功>3</抢救成功>\\r\\n";
                XmlStr += "      <抢救方法>3</抢救方法>\\r\\n";
                XmlStr += "      <住院期间是否出现危重>2</住院期间是否出现危重>\\r\\n";
                XmlStr += "      <住院期间是否出现急症>2</住院期间是否出现急症>\\r\\n";
                XmlStr += "      <住院期间是否出现疑难情况>2</住院期间是否出现疑难情况>\\r\\n";
                XmlStr += "      <科主任>五仟零五</科主任>\\r\\n";
                XmlStr += "      <主任医师>五仟零五</主任医师>\\r\\n";
                XmlStr += "      <主治医师>五仟零</主治医师>\\r\\n";
                XmlStr += "      <住院医师>五仟零五</住院医师>\\r\\n";
                XmlStr += "      <进修医师>周四</进修医师>\\r\\n";
                XmlStr += "      <研究生实习医师>吴五</研究生实习医师>\\r\\n";
                XmlStr += "      <实习医师>好老师</实习医师>\\r\\n";
                XmlStr += "      <编码员>郑六</编码员>\\r\\n";
                XmlStr += "      <病案质量>1</病案质量>\\r\\n";
                XmlStr += "      <质控医师>冯七</质控医师>\\r\\n";
                XmlStr += "      <质控护士>1234</质控护士>\\r\\n";
                XmlStr += "      <病案整理者>1234</病案整理者>\\r\\n";
                XmlStr += "      <病案整理日期>2009年10月14日</病案整理日期>\\r\\n";
                XmlStr += "      <住院费用总计>1234</住院费用总计>\\r\\n";

                // HospitalID decides which fee-class rows are read. GetMRClass turns a null ID
                // into an empty string, so the query still runs and matches rows whose HospitalID
                // is empty. If the table returns no rows, no fee elements are written and the
                // fixed fields continue straight on.
                DataTable dtMRClass = GetMRClass(HospitalID);
                for (int i = 0; i < dtMRClass.Rows.Count; i++)
                {
                    // The ClassName column value is used verbatim as the element name, and each
                    // element's text is 1234. The element set and its order therefore follow the
                    // table rows, sorted by No. For a row whose ClassName is X, the appended text
                    // is six spaces, then <X>1234</X>, then the escaped line ending.
                    XmlStr += "      <" + dtMRClass.Rows[i]["ClassName"].ToString() + ">1234</" + dtMRClass.Rows[i]["ClassName"].ToString() + ">\\r\\n";
                }

                // The fixed fields resume here, so their position in the output shifts with the
                // number of fee-class rows written above.
                XmlStr += "      <死亡根本原因>1234</死亡根本原因>\\r\\n";
                XmlStr += "      <尸检>1234</尸检>\\r\\n";
                XmlStr += "      <死亡时间>1234</死亡时间>\\r\\n";
                XmlStr += "      <随诊>1234</随诊>\\r\\n";
                XmlStr += "      <随诊期限>1234</随诊期限>\\r\\n";
                XmlStr += "      <示教病例>1</示教病例>\\r\\n";
                XmlStr += "      <科研病例>1</科研病例>\\r\\n";
                XmlStr += "      <是否为本院第一例>1</是否为本院第一例>\\r\\n";
                XmlStr += "      <医学检验结果互认>1</医学检验结果互认>\\r\\n";
                XmlStr += "      <血型>1</血型>\\r\\n";
                XmlStr += "      <Rh>1</Rh>\\r\\n";
                XmlStr += "      <输血反应>1</输血反应>\\r\\n";
                XmlStr += "      <输液反应>1</输液反应>\\r\\n";
                // Blood types are not filtered by hospital, unlike the fee classes. GetBloodType
                // returns every row in its table whose usedFlag is 1.
                DataTable dtBloodType = GetBloodType();
                for (int i = 0; i < dtBloodType.Rows.Count; i++)
                {
                    // This follows the same pattern as the fee-class run: the BloodType value
                    // becomes the element name and the text is 123. The query has no ORDER BY, so
                    // these elements appear in whatever row order the database returns.
                    XmlStr += "      <" + dtBloodType.Rows[i]["BloodType"].ToString() + ">123</" + dtBloodType.Rows[i]["BloodType"].ToString() + ">\\r\\n";
                }

                // These fixed fields follow the blood-type run, so their offset in the text
                // depends on how many blood-type rows were returned.
                XmlStr += "      <新生儿入院体重>3500</新生儿入院体重>\\r\\n";
                XmlStr += "      <新生儿出生体重>3200</新生儿出生体重>\\r\\n";
                XmlStr += "      <病理疾病诊断编码>AB10</病理疾病诊断编码>\\r\\n";
                XmlStr += "      <门诊诊断编码>AB20</门诊诊断编码>\\r\\n";
                XmlStr += "      <损伤中毒的外部原因编码>AB30</损伤中毒的外部原因编码>\\r\\n";
                XmlStr += "      <责任护士1>陈八</责任护士1>\\r\\n";
                XmlStr += "      <责任护士2>卫九</责任护士2>\\r\\n";
                XmlStr += "      <离院方式>1</离院方式>\\r\\n";
                XmlStr += "      <转诊登记医疗机构名称>社区卫生中心</转诊登记医疗机构名称>\\r\\n";
                XmlStr += "      <三十一天入院计划>无</三十一天入院计划>\\r\\n";
                XmlStr += "      <再次入院目的>康复</再次入院目的>\\r\\n";
                XmlStr += "      <入院前颅脑损伤昏迷时间>1天2小时30分钟</入院前颅脑损伤昏迷时间>\\r\\n";
                XmlStr += "      <入院后颅脑损伤昏迷时间>1天1小时10分钟</入院后颅脑损伤昏迷时间>\\r\\n";

                XmlStr += "      <统筹报销金额>11.02</统筹报销金额>\\r\\n";
                XmlStr += "      <账户支付金额>11.02</账户支付金额>\\r\\n";
                XmlStr += "      <自付金额>11.02</自付金额>\\r\\n";
                XmlStr += "      <医疗机构编码>10000000001</医疗机构编码>\\r\\n";

                // Closes the single admission element and then the root. The closing tags are
                // indented differently from the opening ones, which changes only whitespace in the
                // text, not the element structure.
                XmlStr += "    </住院信息>\\r\\n";
                XmlStr += " </Root> \\r\\n";
            }

            #endregion

            #region "诊断中医与西医XML"

            // The diagnosis layout emits numbered sibling elements 出院诊断0, 出院诊断1 and so on, each
            // with the same nine child fields. The index is part of the element name itself, not
            // an attribute, so a consumer has to address each entry by its full name.
            if (Type == "Diagnosis")//Types
            {
                XmlStr = "<Root>	\\r\\n";

                // Entries 0 to 8 are always written, giving nine entries. Their diagnosis-name
                // text is identical for entries 0 to 4 and carries the entry number from entry 5
                // on.
                XmlStr += "  <出院诊断0>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断0>\\r\\n";

                XmlStr += "  <出院诊断1>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断1>\\r\\n";

                XmlStr += "  <出院诊断2>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断2>\\r\\n";

                XmlStr += "  <出院诊断3>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断3>\\r\\n";

                XmlStr += "  <出院诊断4>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断4>\\r\\n";

                XmlStr += "  <出院诊断5>\\r\\n";
                XmlStr += "      <诊断名称>感冒5</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断5>\\r\\n";

                XmlStr += "  <出院诊断6>\\r\\n";
                XmlStr += "      <诊断名称>感冒6</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断6>\\r\\n";

                XmlStr += "  <出院诊断7>\\r\\n";
                XmlStr += "      <诊断名称>感冒7</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>无</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断7>\\r\\n";

                XmlStr += "  <出院诊断8>\\r\\n";
                XmlStr += "      <诊断名称>感冒8</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断8>\\r\\n";

                // Entries 9 and 10 are added only when HospitalName contains the substring 中医, so
                // such a hospital gets eleven entries and any other gets nine. IndexOf is called
                // on HospitalName directly, so a null name throws NullReferenceException in this
                // branch. The admission and operation branches never read HospitalName.
                if (HospitalName.IndexOf("中医") > -1)
                {
                    XmlStr += "  <出院诊断9>\\r\\n";
                    XmlStr += "      <诊断名称>感冒9</诊断名称>\\r\\n";
                    XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                    XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                    XmlStr += "      <治愈>1</治愈>\\r\\n";
                    XmlStr += "      <好转>2</好转>\\r\\n";
                    XmlStr += "      <未愈>3</未愈>\\r\\n";
                    XmlStr += "      <死亡>1</死亡>\\r\\n";
                    XmlStr += "      <其他>2</其他>\\r\\n";
                    XmlStr += "      <代码>2243</代码>\\r\\n";
                    XmlStr += "    </出院诊断9>\\r\\n";

                    XmlStr += "  <出院诊断10>\\r\\n";
                    XmlStr += "      <诊断名称>感冒10</诊断名称>\\r\\n";
                    XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                    XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                    XmlStr += "      <治愈>1</治愈>\\r\\n";
                    XmlStr += "      <好转>2</好转>\\r\\n";
                    XmlStr += "      <未愈>3</未愈>\\r\\n";
                    XmlStr += "      <死亡>1</死亡>\\r\\n";
                    XmlStr += "      <其他>2</其他>\\r\\n";
                    XmlStr += "      <代码>2243</代码>\\r\\n";
                    XmlStr += "    </出院诊断10>\\r\\n";
                }

                // The root closes after the optional entries, so entries 9 and 10 stay inside it
                // whenever they are written.
                XmlStr += " </Root> \\r\\n";
            }

            #endregion

            #region "诊断中医与西医XML"

            // This branch has the same structure and the same hospital-name rule as the Diagnosis
            // branch. The only difference in the emitted text is entry 7, whose 诊断入院代码 is 1 here,
            // where the Diagnosis branch writes 无.
            if (Type == "Diagnosis2")//Types
            {
                XmlStr = "<Root>	\\r\\n";

                XmlStr += "  <出院诊断0>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断0>\\r\\n";

                XmlStr += "  <出院诊断1>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断1>\\r\\n";

                XmlStr += "  <出院诊断2>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断2>\\r\\n";

                XmlStr += "  <出院诊断3>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断3>\\r\\n";

                XmlStr += "  <出院诊断4>\\r\\n";
                XmlStr += "      <诊断名称>感冒</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断4>\\r\\n";

                XmlStr += "  <出院诊断5>\\r\\n";
                XmlStr += "      <诊断名称>感冒5</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断5>\\r\\n";

                XmlStr += "  <出院诊断6>\\r\\n";
                XmlStr += "      <诊断名称>感冒6</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断6>\\r\\n";

                XmlStr += "  <出院诊断7>\\r\\n";
                XmlStr += "      <诊断名称>感冒7</诊断名称>\\r\\n";
                // This value is the one field that sets this branch's output apart from the
                // Diagnosis branch; keep the two branches in step if other fields change.
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断7>\\r\\n";

                XmlStr += "  <出院诊断8>\\r\\n";
                XmlStr += "      <诊断名称>感冒8</诊断名称>\\r\\n";
                XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                XmlStr += "      <治愈>1</治愈>\\r\\n";
                XmlStr += "      <好转>2</好转>\\r\\n";
                XmlStr += "      <未愈>3</未愈>\\r\\n";
                XmlStr += "      <死亡>1</死亡>\\r\\n";
                XmlStr += "      <其他>2</其他>\\r\\n";
                XmlStr += "      <代码>2243</代码>\\r\\n";
                XmlStr += "    </出院诊断8>\\r\\n";

                // As in the Diagnosis branch, there are eleven entries when the name contains 中医
                // and nine otherwise, and a null HospitalName throws here.
                if (HospitalName.IndexOf("中医") > -1)
                {
                    XmlStr += "  <出院诊断9>\\r\\n";
                    XmlStr += "      <诊断名称>感冒9</诊断名称>\\r\\n";
                    XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                    XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                    XmlStr += "      <治愈>1</治愈>\\r\\n";
                    XmlStr += "      <好转>2</好转>\\r\\n";
                    XmlStr += "      <未愈>3</未愈>\\r\\n";
                    XmlStr += "      <死亡>1</死亡>\\r\\n";
                    XmlStr += "      <其他>2</其他>\\r\\n";
                    XmlStr += "      <代码>2243</代码>\\r\\n";
                    XmlStr += "    </出院诊断9>\\r\\n";

                    XmlStr += "  <出院诊断10>\\r\\n";
                    XmlStr += "      <诊断名称>感冒10</诊断名称>\\r\\n";
                    XmlStr += "      <诊断入院代码>1</诊断入院代码>\\r\\n";
                    XmlStr += "      <诊断入院病情>无</诊断入院病情>\\r\\n";
                    XmlStr += "      <治愈>1</治愈>\\r\\n";
                    XmlStr += "      <好转>2</好转>\\r\\n";
                    XmlStr += "      <未愈>3</未愈>\\r\\n";
                    XmlStr += "      <死亡>1</死亡>\\r\\n";
                    XmlStr += "      <其他>2</其他>\\r\\n";
                    XmlStr += "      <代码>2243</代码>\\r\\n";
                    XmlStr += "    </出院诊断10>\\r\\n";
                }

                XmlStr += " </Root> \\r\\n";
            }

            #endregion

            #region "手术XML"

            // The operation layout always writes exactly four entries, 手术0 to 手术3, with identical
            // field values. Neither HospitalID nor HospitalName affects it, and it makes no
            // database call.
            if (Type == "Operation")//Types
            {
                XmlStr = "<Root>	\\r\\n";

                // Each operation entry holds eleven fields in the same order. A consumer that
                // binds by element name will see the same values in all four entries.
                XmlStr += "  <手术0>\\r\\n";
                XmlStr += "      <手术编码>1234</手术编码>\\r\\n";
                XmlStr += "      <手术级别>一级手术</手术级别>\\r\\n";
                XmlStr += "      <手术级别代码>1</手术级别代码>\\r\\n";
                XmlStr += "      <手术日期>测试</手术日期>\\r\\n";
                XmlStr += "      <手术名称>女</手术名称>\\r\\n";
                XmlStr += "      <手术者>33</手术者>\\r\\n";
                XmlStr += "      <手术助手1>1</手术助手1>\\r\\n";
                XmlStr += "      <手术助手2>2-1</手术助手2>\\r\\n";
                XmlStr += "      <麻醉方式>青霉素</麻醉方式>\\r\\n";
                XmlStr += "      <切口愈合等级>2</切口愈合等级>\\r\\n";
                XmlStr += "      <麻醉师>ml</麻醉师>\\r\\n";
                // Each closing tag matches its own numbered opening tag. Renaming an entry means
                // changing both lines, or the text stops being well-formed.
                XmlStr += " </手术0>\\r\\n";

                XmlStr += "  <手术1>\\r\\n";
                XmlStr += "      <手术编码>1234</手术编码>\\r\\n";
                XmlStr += "      <手术级别>一级手术</手术级别>\\r\\n";
                XmlStr += "      <手术级别代码>1</手术级别代码>\\r\\n";
                XmlStr += "      <手术日期>测试</手术日期>\\r\\n";
                XmlStr += "      <手术名称>女</手术名称>\\r\\n";
                XmlStr += "      <手术者>33</手术者>\\r\\n";
                XmlStr += "      <手术助手1>1</手术助手1>\\r\\n";
                XmlStr += "      <手术助手2>2-1</手术助手2>\\r\\n";
                XmlStr += "      <麻醉方式>青霉素</麻醉方式>\\r\\n";
                XmlStr += "      <切口愈合等级>2</切口愈合等级>\\r\\n";
                XmlStr += "      <麻醉师>ml</麻醉师>\\r\\n";
                XmlStr += " </手术1>\\r\\n";

                XmlStr += "  <手术2>\\r\\n";
                XmlStr += "      <手术编码>1234</手术编码>\\r\\n";
                XmlStr += "      <手术级别>一级手术</手术级别>\\r\\n";
                XmlStr += "      <手术级别代码>1</手术级别代码>\\r\\n";
                XmlStr += "      <手术日期>测试</手术日期>\\r\\n";
                XmlStr += "      <手术名称>女</手术名称>\\r\\n";
                XmlStr += "      <手术者>33</手术者>\\r\\n";
                XmlStr += "      <手术助手1>1</手术助手1>\\r\\n";
                XmlStr += "      <手术助手2>2-1</手术助手2>\\r\\n";
                XmlStr += "      <麻醉方式>青霉素</麻醉方式>\\r\\n";
                XmlStr += "      <切口愈合等级>2</切口愈合等级>\\r\\n";
                XmlStr += "      <麻醉师>ml</麻醉师>\\r\\n";
                XmlStr += " </手术2>\\r\\n";

                XmlStr += "  <手术3>\\r\\n";
                XmlStr += "      <手术编码>1234</手术编码>\\r\\n";
                XmlStr += "      <手术级别>一级手术</手术级别>\\r\\n";
                XmlStr += "      <手术级别代码>1</手术级别代码>\\r\\n";
                XmlStr += "      <手术日期>测试</手术日期>\\r\\n";
                XmlStr += "      <手术名称>女</手术名称>\\r\\n";
                XmlStr += "      <手术者>33</手术者>\\r\\n";
                XmlStr += "      <手术助手1>1</手术助手1>\\r\\n";
                XmlStr += "      <手术助手2>2-1</手术助手2>\\r\\n";
                XmlStr += "      <麻醉方式>青霉素</麻醉方式>\\r\\n";
                XmlStr += "      <切口愈合等级>2</切口愈合等级>\\r\\n";
                XmlStr += "      <麻醉师>ml</麻醉师>\\r\\n";
                XmlStr += " </手术3>\\r\\n";

                // Closes the root after the fourth entry. No further operation entries are added
                // under any input.
                XmlStr += " </Root> \\r\\n";
            }

            #endregion
            // The result is the text from whichever branch ran, or "" for any other Type. Each +=
            // on a string creates a new string holding all the text so far, so the work grows with
            // the length of the output, including one append per table row in the admission
            // layout.
            return XmlStr;
        }

        /// <summary>
        /// 获取字典表主表费用信息
        /// </summary>
        /// <returns></returns>
        static DataTable GetMRClass(string HospitalID)
        {
            // Builds the query by concatenation. A null HospitalID becomes "", and every single
            // quote is doubled so the value stays inside the quoted SQL literal; for example a'b
            // becomes 'a''b'. Rows come back in ascending No order, which is the order GetXmlMr
            // writes the fee elements. Only ClassName is read there, although ClassCode is
            // selected too.
            string sql = "select ClassCode,ClassName from G_B_MR_Fee_Class where HospitalID='" + (HospitalID ?? "").Replace("'", "''") + "' order by No asc";
            // The DataTable from DAL.CBase.myDataTable is returned unchanged. GetXmlMr reads its
            // Rows without a null check, so a null table would throw there.
            return DAL.CBase.myDataTable(sql);
        }

        /// <summary>
        /// 获取血型数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetBloodType()
        {
            // The filter is a constant with no parameters, so the result depends only on the table
            // contents. Rows whose usedFlag is anything other than 1, including NULL, are left
            // out, because NULL = 1 is not true in SQL.
            string sql = "select BloodType from G_S_BloodType where usedFlag=1";
            // This method is public, unlike GetMRClass, so code outside this class can read the
            // same blood-type rows. The DataTable is returned as myDataTable produced it.
            return DAL.CBase.myDataTable(sql);
        }

    }
}
