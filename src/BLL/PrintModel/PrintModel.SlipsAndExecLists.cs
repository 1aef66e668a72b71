/*
 * Builds the XML text for several print layouts: an instrument outbound slip, infusion bottle
 * labels, a prescription or order sheet, doctor and nurse execution lists, and an itemised fee
 * list. Each method is static and builds its result by appending literal fragments to a local
 * string, so it reads no database or shared state and returns the same text on every call. The
 * methods can therefore be called in any order and any number of times. Every result has one Root
 * element whose children are records with a numbered tag name, each holding a flat list of text
 * fields.
 */
using System;


using System.Data.SqlClient;



using DAL; 
namespace BLL.PrintModel
{
    public partial class PrintModel
    {

        /// <summary>
        /// 获取器械出库单XML数据
        /// </summary>
        public static string GetXmlInstrmExport(string Type)
        {
            // Starts from an empty string so that the first append produces only the Root opening
            // tag. Each later append adds one line in document order, so the order of these
            // statements is the order of the elements in the returned XML.
            string m_string = "";

            // The @ prefix makes \r\n four ordinary characters (backslash, r, backslash, n) rather
            // than a line break. The returned text is therefore a single line with those sequences
            // and the leading spaces sitting between tags. An XML parser reads them as text
            // content inside Root and the records, not as markup.
            m_string += @"                 <Root>\r\n";
            // Record tags here run from 记录1 to 记录5, so they start at 1, while the other methods in
            // this class start at 0. Each opening tag needs a closing tag with the same number,
            // and any new field must go between that pair.
            m_string += @"                     <记录1>\r\n";
            // All five records write the same twenty fields in the same order with identical
            // values, so the records differ only in the number in their tag name.
            m_string += @"                        <出库单号>0601172238</出库单号>\r\n";
            m_string += @"                        <出库时间>2009-01-17</出库时间>\r\n";
            m_string += @"                        <出库类别>出库类别</出库类别>\r\n";
            m_string += @"                        <入库科室>挂号室</入库科室>\r\n";
            m_string += @"                        <出库科室>药库</出库科室>\r\n";
            m_string += @"                        <设备名称>感冒通</设备名称>\r\n";
            m_string += @"                        <规格>10G</规格>\r\n";
            // A space before \r\n after a closing tag only adds whitespace text between elements
            // and does not change the value of any element.
            m_string += @"                        <设备代码>1</设备代码> \r\n";
            m_string += @"                        <设备类别>A</设备类别> \r\n";
            m_string += @"                        <出厂日期>2011-1-1</出厂日期> \r\n";
            m_string += @"                        <相关入库单号>R-01</相关入库单号> \r\n";
            m_string += @"                        <型号>袋</型号> \r\n";
            m_string += @"                        <库存量>100</库存量> \r\n";
            // Quantity, stock and price are plain text. Nothing here checks the issued quantity
            // against the stock figure or derives an amount from quantity times price.
            m_string += @"                        <出库数量>10</出库数量>\r\n";
            m_string += @"                        <出库单位>盒</出库单位>\r\n";
            m_string += @"                        <出库价>7.5</出库价>\r\n";
            m_string += @"                        <产地>北京</产地>\r\n";
            m_string += @"                        <开单人>张三</开单人>\r\n";
            m_string += @"                        <审核人>王五</审核人>\r\n";
            m_string += @"                        <制表人>赵六</制表人>\r\n";
            // Closing the first record here must match the 记录1 opening tag exactly, or the whole
            // string stops being well-formed XML.
            m_string += @"                    </记录1>\r\n";
            m_string += @"                    <记录2>\r\n";
            m_string += @"                        <出库单号>0601172238</出库单号>\r\n";
            m_string += @"                        <出库时间>2009-01-17</出库时间>\r\n";
            m_string += @"                        <出库类别>出库类别</出库类别>\r\n";
            m_string += @"                        <入库科室>挂号室</入库科室>\r\n";
            m_string += @"                        <出库科室>药库</出库科室>\r\n";
            m_string += @"                        <设备名称>感冒通</设备名称>\r\n";
            m_string += @"                        <规格>10G</规格> \r\n";
            m_string += @"                        <设备代码>1</设备代码> \r\n";
            m_string += @"                        <设备类别>A</设备类别> \r\n";
            m_string += @"                        <出厂日期>2011-1-1</出厂日期> \r\n";
            m_string += @"                        <相关入库单号>R-01</相关入库单号> \r\n";
            m_string += @"                        <型号>袋</型号> \r\n";
            m_string += @"                        <库存量>100</库存量> \r\n";
            m_string += @"                        <出库数量>10</出库数量>\r\n";
            m_string += @"                        <出库单位>盒</出库单位>\r\n";
            m_string += @"                        <出库价>7.5</出库价>\r\n";
            m_string += @"                        <产地>北京</产地>\r\n";
            m_string += @"                        <开单人>张三</开单人>\r\n";
            m_string += @"                        <审核人>王五</审核人>\r\n";
            m_string += @"                        <制表人>赵六</制表人>\r\n";
            m_string += @"                    </记录2>\r\n";
            m_string += @"                    <记录3>\r\n";
            m_string += @"                        <出库单号>0601172238</出库单号>\r\n";
            m_string += @"                        <出库时间>2009-01-17</出库时间>\r\n";
            m_string += @"                        <出库类别>出库类别</出库类别>\r\n";
            m_string += @"                        <入库科室>挂号室</入库科室>\r\n";
            m_string += @"                        <出库科室>药库</出库科室>\r\n";
            m_string += @"                        <设备名称>感冒通</设备名称>\r\n";
            m_string += @"                        <规格>10G</规格> \r\n";
            m_string += @"                        <设备代码>1</设备代码> \r\n";
            m_string += @"                        <设备类别>A</设备类别> \r\n";
            m_string += @"                        <出厂日期>2011-1-1</出厂日期> \r\n";
            m_string += @"                        <相关入库单号>R-01</相关入库单号> \r\n";
            m_string += @"                        <型号>袋</型号> \r\n";
            m_string += @"                        <库存量>100</库存量> \r\n";
            m_string += @"                        <出库数量>10</出库数量>\r\n";
            m_string += @"                        <出库单位>盒</出库单位>\r\n";
            m_string += @"                        <出库价>7.5</出库价>\r\n";
            m_string += @"                        <产地>北京</产地>\r\n";
            m_string += @"                        <开单人>张三</开单人>\r\n";
            m_string += @"                        <审核人>王五</审核人>\r\n";
            m_string += @"                        <制表人>赵六</制表人>\r\n";
            m_string += @"                    </记录3>\r\n";
            m_string += @"                    <记录4>\r\n";
            m_string += @"                        <出库单号>0601172238</出库单号>\r\n";
            m_string += @"                        <出库时间>2009-01-17</出库时间>\r\n";
            m_string += @"                        <出库类别>出库类别</出库类别>\r\n";
            m_string += @"                        <入库科室>挂号室</入库科室>\r\n";
            m_string += @"                        <出库科室>药库</出库科室>\r\n";
            m_string += @"                        <设备名称>感冒通</设备名称>\r\n";
            m_string += @"                        <规格>10G</规格> \r\n";
            m_string += @"                        <设备代码>1</设备代码> \r\n";
            m_string += @"                        <设备类别>A</设备类别> \r\n";
            m_string += @"                        <出厂日期>2011-1-1</出厂日期> \r\n";
            m_string += @"                        <相关入库单号>R-01</相关入库单号> \r\n";
            m_string += @"                        <型号>袋</型号> \r\n";
            m_string += @"                        <库存量>100</库存量> \r\n";
            m_string += @"                        <出库数量>10</出库数量>\r\n";
            m_string += @"                        <出库单位>盒</出库单位>\r\n";
            m_string += @"                        <出库价>7.5</出库价>\r\n";
            m_string += @"                        <产地>北京</产地>\r\n";
            m_string += @"                        <开单人>张三</开单人>\r\n";
            m_string += @"                        <审核人>王五</审核人>\r\n";
            m_string += @"                        <制表人>赵六</制表人>\r\n";
            m_string += @"                    </记录4>\r\n";
            m_string += @"                    <记录5>\r\n";
            m_string += @"                        <出库单号>0601172238</出库单号>\r\n";
            m_string += @"                        <出库时间>2009-01-17</出库时间>\r\n";
            m_string += @"                        <出库类别>出库类别</出库类别>\r\n";
            m_string += @"                        <入库科室>挂号室</入库科室>\r\n";
            m_string += @"                        <出库科室>药库</出库科室>\r\n";
            m_string += @"                        <设备名称>感冒通</设备名称>\r\n";
            m_string += @"                        <规格>10G</规格> \r\n";
            m_string += @"                        <设备代码>1</设备代码> \r\n";
            m_string += @"                        <设备类别>A</设备类别> \r\n";
            m_string += @"                        <出厂日期>2011-1-1</出厂日期> \r\n";
            m_string += @"                        <相关入库单号>R-01</相关入库单号> \r\n";
            m_string += @"                        <型号>袋</型号> \r\n";
            m_string += @"                        <库存量>100</库存量> \r\n";
            m_string += @"                        <出库数量>10</出库数量>\r\n";
            m_string += @"                        <出库单位>盒</出库单位>\r\n";
            m_string += @"                        <出库价>7.5</出库价>\r\n";
            m_string += @"                        <产地>北京</产地>\r\n";
            m_string += @"                        <开单人>张三</开单人>\r\n";
            m_string += @"                        <审核人>王五</审核人>\r\n";
            m_string += @"                        <制表人>赵六</制表人>\r\n";
            m_string += @"                    </记录5>\r\n";
            // Root closes only after the fifth record. Removing a record's opening or closing line
            // without its partner leaves the text ill-formed for any parser.
            m_string += @"                 </Root>\r\n";

            // The result is returned as raw text with no XML declaration and no parsing step, so a
            // malformed edit to a fragment only shows up when a consumer parses it.
            return m_string;
        }

        /// <summary>
        /// 获取输液瓶签XML数据
        /// </summary>
        public static string GetXmlBottleSlip(string Type)
        {
            // Builds three bottle-label records with a loop instead of writing each record out, so
            // the record count is set by the loop bound alone.
            string m_string = "";
            int i;
            // Plain assignment replaces the empty initial value. The opening line also holds a tab
            // and a space before the \r\n characters, which become whitespace text inside Root.
            m_string = @"<Root>	 \r\n";
            // With i taking the values 0, 1 and 2, the loop emits exactly three records. Raising
            // the bound to 5 would emit 发票0 through 发票4.
            for (i = 0; i < 3; i++)
            {
                // Concatenating the int i produces the tag names 发票0, 发票1 and 发票2. For example,
                // when i is 1 this line writes <发票1> and the closing line writes </发票1>. Both
                // lines must use the same expression, or the tags will not match.
                m_string += @"  <发票" + i + @">\r\n";
                // Only the tag name depends on i. Every field value is the same literal in each
                // iteration, so all three labels carry identical content.
                m_string += @"            <病人姓名>阿里爷爷</病人姓名>\r\n";
                m_string += @"            <性别>男</性别>\r\n";
                m_string += @"            <年龄>20</年龄>\r\n";
                m_string += @"            <民族>汉族</民族>\r\n";
                m_string += @"            <病人ID>10023</病人ID>\r\n";
                m_string += @"            <长临类型>长期</长临类型>\r\n";
                m_string += @"            <床号>101-2</床号>\r\n";
                m_string += @"            <病区>外一科</病区>\r\n";
                m_string += @"            <操作人>操作人1</操作人>\r\n";
                m_string += @"            <序号>1-1</序号>\r\n";
                m_string += @"            <药品名>乳酸依沙丫定注射液</药品名>\r\n";
                m_string += @"            <规格>250ml*1瓶</规格>\r\n";
                m_string += @"            <执行频率>Qd</执行频率>\r\n";
                m_string += @"            <每次用量>50</每次用量>\r\n";
                m_string += @"            <每次用量单位>mg</每次用量单位>\r\n";
                m_string += @"            <使用方法>静注</使用方法>\r\n";
                // The combined field repeats the drug name, then two spaces, then the dose 50 and
                // the unit mg, matching the separate name, dose and unit lines above. Editing one
                // of those lines does not change this combined text.
                m_string += @"            <药名-用量-用量单位>乳酸依沙丫定注射液  50mg</药名-用量-用量单位>\r\n";
                m_string += @"            <执行时间>2008-1-1</执行时间>\r\n";
                m_string += @"            <说明>80滴</说明>\r\n";
                m_string += @"    </发票" + i + @">\r\n";
            }
            // Root closes after the loop, so the closing tag always comes after the last record no
            // matter how many iterations run.
            m_string += @" </Root> \r\n";

            return m_string;
        }

        /// <summary>
        /// Builds three order records that share the same visit and prescription number. Their 成组
        /// values mark them as one group.
        /// </summary>
        public static string GetXmloDoctOrder(string Type) {
            string m_string = "";

            m_string += @"<Root>\r\n";
                m_string += @"   <记录0>\r\n";
                // Record 0 carries three fields that records 1 and 2 lack: the insurance
                // prescription flag, the signature image path and the work unit. A reader
                // therefore cannot assume every record has the same child elements.
                m_string += @"       <就诊号>200907031113</就诊号>\r\n";
            m_string += @"       <处方号>1</处方号>\r\n";
            m_string += @"       <医保处方标志>是</医保处方标志>\r\n";
            m_string += @"       <姓名>张三</姓名>\r\n";
            m_string += @"       <民族>汉族</民族>\r\n";
            m_string += @"       <地址>示例市示例路1号</地址>\r\n";
            m_string += @"       <门诊号>20101208</门诊号>\r\n";
            // Inside a verbatim string C:\\1.jpg keeps both backslashes, so the element's text
            // holds a doubled backslash rather than a single one.
            m_string += @"       <个人签名图片地址>C:\\1.jpg</个人签名图片地址>\r\n";
            m_string += @"       <性别>男</性别>\r\n";
            m_string += @"       <年龄>23</年龄>\r\n";
            m_string += @"       <费别>自费</费别>\r\n";
            m_string += @"       <工作单位>工作单位</工作单位>\r\n";
            m_string += @"       <号别>内科</号别>\r\n";
                m_string += @"       <挂号科室>内科</挂号科室>\r\n";
                m_string += @"       <就诊日期>2009-09-13 15:00:00</就诊日期>\r\n";
            m_string += @"       <病人诊断>诊断描述</病人诊断>\r\n";
            m_string += @"       <病人其他诊断>其他诊断描述</病人其他诊断>\r\n";
            m_string += @"       <医嘱正文>青霉素</医嘱正文>\r\n";
            m_string += @"       <一次剂量>10</一次剂量>\r\n";
            m_string += @"       <剂量单位>g</剂量单位>\r\n";
            m_string += @"       <最小剂量>5</最小剂量>\r\n";
            // Elements written as an empty open and close pair give an empty string to a parser,
            // which differs from the element being absent.
            m_string += @"       <医嘱说明></医嘱说明>\r\n";
            m_string += @"       <规格>10mg--1</规格>\r\n";
            m_string += @"       <单位>粒</单位>\r\n";
            m_string += @"       <最小包装单位>粒</最小包装单位>\r\n";
            m_string += @"       <常规包装数量>10</常规包装数量>\r\n";
            // The price 10.00 times the quantity 10.00 gives the fee 100.00, but all three are
            // fixed text and nothing here computes or checks that product.
            m_string += @"       <单价>10.00</单价>\r\n";
            m_string += @"       <数量>10.00</数量>\r\n";
            m_string += @"       <费用>100.00</费用>\r\n";
            m_string += @"       <用药方法>口服</用药方法>\r\n";
            m_string += @"       <执行频率></执行频率>\r\n";
            m_string += @"       <执行时刻></执行时刻>\r\n";
            m_string += @"       <持续时间></持续时间>\r\n";
            m_string += @"       <持续时间单位></持续时间单位>\r\n";
            m_string += @"       <付数>4</付数>\r\n";
            m_string += @"       <皮试></皮试>\r\n";
            m_string += @"       <处方备注></处方备注>\r\n";
            m_string += @"       <开单科室></开单科室>\r\n";
            m_string += @"       <开单医生></开单医生>\r\n";
            m_string += @"       <处方日期></处方日期>\r\n";
            m_string += @"       <总费用></总费用>\r\n";
            // 成组 takes ┓ in record 0, ┃ in record 1 and ┛ in record 2. These are the top, middle
            // and bottom of one bracket when the records print as rows of a column. Reordering or
            // removing a record breaks the bracket.
            m_string += @"       <成组>┓</成组>\r\n";
                m_string += @"   </记录0>\r\n";
                m_string += @"   <记录1>\r\n";
                m_string += @"       <就诊号>200907031113</就诊号>\r\n";
                m_string += @"       <处方号>1</处方号>\r\n";
                m_string += @"       <姓名>张三</姓名>\r\n";
                m_string += @"       <民族>汉族</民族>\r\n";
                m_string += @"       <地址>示例市示例路1号</地址>\r\n";
                m_string += @"       <门诊号>20101208</门诊号>\r\n";
                m_string += @"       <性别>男</性别>\r\n";
                m_string += @"       <年龄>23</年龄>\r\n";
                m_string += @"       <费别>自费</费别>\r\n";
                m_string += @"       <号别>内科</号别>\r\n";
                m_string += @"       <挂号科室>内科</挂号科室>\r\n";
                m_string += @"       <就诊日期>2009-09-13 15:00:00</就诊日期>\r\n";
                m_string += @"       <病人诊断>诊断描述</病人诊断>\r\n";
                m_string += @"       <病人其他诊断>其他诊断描述</病人其他诊断>\r\n";
                m_string += @"       <医嘱正文>青霉素</医嘱正文>\r\n";
                m_string += @"       <一次剂量>10</一次剂量>\r\n";
                m_string += @"       <剂量单位>g</剂量单位>\r\n";
                m_string += @"       <最小剂量>5</最小剂量>\r\n";
                m_string += @"       <医嘱说明></医嘱说明>\r\n";
                m_string += @"       <规格>10mg--1</规格>\r\n";
                m_string += @"       <单位>粒</单位>\r\n";
                m_string += @"       <最小包装单位>粒</最小包装单位>\r\n";
                m_string += @"       <常规包装数量>10</常规包装数量>\r\n";
                m_string += @"       <单价>10.00</单价>\r\n";
                m_string += @"       <数量>10.00</数量>\r\n";
                m_string += @"       <费用>100.00</费用>\r\n";
                m_string += @"       <用药方法>口服</用药方法>\r\n";
                m_string += @"       <执行频率></执行频率>\r\n";
                m_string += @"       <执行时刻></执行时刻>\r\n";
                m_string += @"       <持续时间></持续时间>\r\n";
                m_string += @"       <持续时间单位></持续时间单位>\r\n";
                m_string += @"       <付数>4</付数>\r\n";
                m_string += @"       <皮试></皮试>\r\n";
                m_string += @"       <处方备注></处方备注>\r\n";
                m_string += @"       <开单科室></开单科室>\r\n";
                m_string += @"       <开单医生></开单医生>\r\n";
                m_string += @"       <处方日期></处方日期>\r\n";
                m_string += @"       <总费用></总费用>\r\n";
                // The middle glyph belongs only to records between the first and the last of a
                // group. A group of two would go straight from ┓ to ┛.
                m_string += @"       <成组>┃</成组>\r\n";
                m_string += @"   </记录1>\r\n";
                m_string += @"   <记录2>\r\n";
                m_string += @"       <就诊号>200907031113</就诊号>\r\n";
                m_string += @"       <处方号>1</处方号>\r\n";
                m_string += @"       <姓名>张三</姓名>\r\n";
                m_string += @"       <民族>汉族</民族>\r\n";
                m_string += @"       <地址>示例市示例路1号</地址>\r\n";
                m_string += @"       <门诊号>20101208</门诊号>\r\n";
                m_string += @"       <性别>男</性别>\r\n";
                m_string += @"       <年龄>23</年龄>\r\n";
                m_string += @"       <费别>自费</费别>\r\n";
                m_string += @"       <号别>内科</号别>\r\n";
                m_string += @"       <挂号科室>内科</挂号科室>\r\n";
                m_string += @"       <就诊日期>2009-09-13 15:00:00</就诊日期>\r\n";
                m_string += @"       <病人诊断>诊断描述</病人诊断>\r\n";
                m_string += @"       <病人其他诊断>其他诊断描述</病人其他诊断>\r\n";
                m_string += @"       <医嘱正文>青霉素</医嘱正文>\r\n";
                m_string += @"       <一次剂量>10</一次剂量>\r\n";
                m_string += @"       <剂量单位>g</剂量单位>\r\n";
                m_string += @"       <最小剂量>5</最小剂量>\r\n";
                m_string += @"       <医嘱说明></医嘱说明>\r\n";
                m_string += @"       <规格>10mg--1</规格>\r\n";
                m_string += @"       <单位>粒</单位>\r\n";
                m_string += @"       <最小包装单位>粒</最小包装单位>\r\n";
                m_string += @"       <常规包装数量>10</常规包装数量>\r\n";
                m_string += @"       <单价>10.00</单价>\r\n";
                m_string += @"       <数量>10.00</数量>\r\n";
                m_string += @"       <费用>100.00</费用>\r\n";
                m_string += @"       <用药方法>口服</用药方法>\r\n";
                m_string += @"       <执行频率></执行频率>\r\n";
                m_string += @"       <执行时刻></执行时刻>\r\n";
                m_string += @"       <持续时间></持续时间>\r\n";
                m_string += @"       <持续时间单位></持续时间单位>\r\n";
                m_string += @"       <付数>4</付数>\r\n";
                m_string += @"       <皮试></皮试>\r\n";
                m_string += @"       <处方备注></处方备注>\r\n";
                m_string += @"       <开单科室></开单科室>\r\n";
                m_string += @"       <开单医生></开单医生>\r\n";
                m_string += @"       <处方日期></处方日期>\r\n";
                m_string += @"       <总费用></总费用>\r\n";
                // The closing glyph ends the group, and it must sit on the last record before Root
                // closes.
                m_string += @"       <成组>┛</成组>\r\n";
            m_string += @"   </记录2>\r\n";
            m_string += @"</Root>\r\n";
            return m_string;
        }

        /// <summary>
        /// Builds two doctor execution records for the same patient, visit and prescription. Both
        /// use sequence 0 and the same drug fields.
        /// </summary>
        public static string GetXmloDoctExecList(string Type)
        {
            string m_string = "";

            m_string += @"<Root>\r\n";
                m_string += @"   <记录0>\r\n";
                m_string += @"       <病人姓名>张三</病人姓名>\r\n";
                m_string += @"       <性别>男</性别>\r\n";
                m_string += @"       <年龄>20</年龄>\r\n";
            m_string += @"       <费别>自费</费别>\r\n";
            m_string += @"       <民族>汉族</民族>\r\n";
            m_string += @"       <地址>示例市示例路1号</地址>\r\n";
            // The outpatient and visit numbers are written as literal text, so leading zeros or
            // length are kept exactly as typed. No numeric conversion happens here.
            m_string += @"       <门诊号>1102030400139951</门诊号>\r\n";
            m_string += @"       <就诊号>10801240001</就诊号>\r\n";
            m_string += @"       <处方号>1</处方号>\r\n";
            m_string += @"       <医生姓名>孙七</医生姓名>\r\n";
            m_string += @"       <开方科室>眼科门诊</开方科室>\r\n";
            m_string += @"       <序号>0</序号>\r\n";
            m_string += @"       <药品名>曲安奈德益康唑乳膏</药品名>\r\n";
            m_string += @"       <规格>15g*1支</规格>\r\n";
            m_string += @"       <执行频率>Qd</执行频率>\r\n";
            m_string += @"       <每次用量>15</每次用量>\r\n";
            m_string += @"       <每次用量单位>g</每次用量单位>\r\n";
            m_string += @"       <使用方法>口服</使用方法>\r\n";
            // 药名-用量 joins the drug name, a single space and the dose 15g. 药名-用量-皮试 adds a third
            // part after another space, and both are fixed text independent of the separate
            // fields.
            m_string += @"       <药名-用量>曲安奈德益康唑乳膏 15g</药名-用量>\r\n";
            m_string += @"       <药名-用量-皮试>曲安奈德益康唑乳膏 15g 不需皮试</药名-用量-皮试>\r\n";
                m_string += @"       <打印人>李四</打印人>\r\n";
                m_string += @"       <说明></说明>\r\n";
                m_string += @"   </记录0>\r\n";
                m_string += @"   <记录1>\r\n";
                m_string += @"       <病人姓名>张三</病人姓名>\r\n";
                m_string += @"       <性别>男</性别>\r\n";
                m_string += @"       <年龄>20</年龄>\r\n";
                m_string += @"       <费别>自费</费别>\r\n";
                m_string += @"       <民族>汉族</民族>\r\n";
                m_string += @"       <地址>示例市示例路1号</地址>\r\n";
                m_string += @"       <门诊号>1102030400139951</门诊号>\r\n";
                m_string += @"       <就诊号>10801240001</就诊号>\r\n";
                m_string += @"       <处方号>1</处方号>\r\n";
                m_string += @"       <医生姓名>孙七</医生姓名>\r\n";
                m_string += @"       <开方科室>眼科门诊</开方科室>\r\n";
                m_string += @"       <序号>0</序号>\r\n";
                m_string += @"       <药品名>曲安奈德益康唑乳膏</药品名>\r\n";
                m_string += @"       <规格>15g*1支</规格>\r\n";
                m_string += @"       <执行频率>Qd</执行频率>\r\n";
                m_string += @"       <每次用量>15</每次用量>\r\n";
                m_string += @"       <每次用量单位>g</每次用量单位>\r\n";
                m_string += @"       <使用方法>口服</使用方法>\r\n";
                m_string += @"       <药名-用量>曲安奈德益康唑乳膏 15g</药名-用量>\r\n";
                m_string += @"       <药名-用量-皮试>曲安奈德益康唑乳膏 15g 15g</药名-用量-皮试>\r\n";
                m_string += @"       <打印人>李四</打印人>\r\n";
                m_string += @"       <说明></说明>\r\n";
                m_string += @"   </记录1>\r\n";
            // Root closes after record 1, so the result holds exactly two records, 记录0 and 记录1.
            m_string += @"</Root>\r\n";
            return m_string;
        }

        /// <summary>
        /// Builds two nurse execution records. They differ in patient name, visit number, sequence
        /// (1 and 2) and frequency (Qd and Td), while the drug, dose and usage fields are the same.
        /// </summary>
        public static string GetXmloNurseExecList(string Type)
        {
            string m_string = "";

            m_string += @"<Root>\r\n";
                m_string += @"   <记录0>\r\n";
                m_string += @"       <病人姓名>张三</病人姓名>\r\n";
                m_string += @"       <处方号>1</处方号>\r\n";
                m_string += @"       <费别>自费</费别>\r\n";
            // These lines are indented by six spaces instead of seven. That changes only the
            // whitespace text between elements, not any value.
            m_string += @"      <医生姓名>张三</医生姓名>\r\n";
            m_string += @"      <开方科室>内科</开方科室>\r\n";
            m_string += @"       <民族>汉族</民族>\r\n";
            m_string += @"       <地址>示例市示例路1号</地址>\r\n";
            m_string += @"       <门诊号>20101208</门诊号>\r\n";
            m_string += @"       <性别>男</性别>\r\n";
                m_string += @"       <年龄>20</年龄>\r\n";
                m_string += @"       <就诊号>10801240001</就诊号>\r\n";
                m_string += @"       <序号>1</序号>\r\n";
                m_string += @"       <药品名>曲安奈德益康唑乳膏</药品名>\r\n";
                m_string += @"       <规格>15g*1支</规格>\r\n";
                m_string += @"       <执行频率>Qd</执行频率>\r\n";
                m_string += @"       <每次用量>15</每次用量>\r\n";
                m_string += @"       <每次用量单位>g</每次用量单位>\r\n";
                m_string += @"       <使用方法>外用</使用方法>\r\n";
                // The combined field names here begin with 药品- where the doctor list uses 药名-. A
                // reader that handles both lists must look up different tag names for these
                // fields.
                m_string += @"       <药品-用量-用量单位>曲安奈德益康唑乳膏 15g</药品-用量-用量单位>\r\n";
                m_string += @"       <药品-用量-皮试>曲安奈德益康唑乳膏(10mg*1) 15g 皮试</药品-用量-皮试>\r\n";
                m_string += @"       <打印人>张三</打印人>\r\n";
                m_string += @"       <说明>禁止口服</说明>\r\n";
                m_string += @"   </记录0>\r\n";
                m_string += @"   <记录1>\r\n";
                m_string += @"       <病人姓名>李四</病人姓名>\r\n";
                m_string += @"       <处方号>1</处方号>\r\n";
                m_string += @"       <费别>自费</费别>\r\n";
            m_string += @"      <医生姓名>张三</医生姓名>\r\n";
            m_string += @"      <开方科室>内科</开方科室>\r\n";
            m_string += @"       <民族>汉族</民族>\r\n";
            m_string += @"       <地址>示例市示例路1号</地址>\r\n";
            m_string += @"       <门诊号>20101208</门诊号>\r\n";
            m_string += @"       <性别>男</性别>\r\n";
                m_string += @"       <年龄>20</年龄>\r\n";
                // The visit number ends in 2 here instead of 1, so the two records belong to
                // different visits even though the prescription number is 1 in both.
                m_string += @"       <就诊号>10801240002</就诊号>\r\n";
                m_string += @"       <序号>2</序号>\r\n";
                m_string += @"       <药品名>曲安奈德益康唑乳膏</药品名>\r\n";
                m_string += @"       <规格>15g*1支</规格>\r\n";
                // Frequency is the only dosing field that differs from record 0. The dose, unit
                // and usage method stay the same.
                m_string += @"       <执行频率>Td</执行频率>\r\n";
                m_string += @"       <每次用量>15</每次用量>\r\n";
                m_string += @"       <每次用量单位>g</每次用量单位>\r\n";
                m_string += @"       <使用方法>外用</使用方法>\r\n";
                m_string += @"       <药品-用量-用量单位>曲安奈德益康唑乳膏 15g</药品-用量-用量单位>\r\n";
                m_string += @"       <药品-用量-皮试>曲安奈德益康唑乳膏(10mg*1) 15g 皮试</药品-用量-皮试>\r\n";
                m_string += @"       <打印人>张三</打印人>\r\n";
                m_string += @"       <说明>禁止口服</说明>\r\n";
                m_string += @"   </记录1>\r\n";
            m_string += @"</Root>\r\n";
            return m_string;
        }

        /// <summary>
        /// Builds two fee line items under one visit and prescription number. Each record gives
        /// category, code, name, unit, price, quantity, fee, receivable fee, executing department
        /// and invoice class.
        /// </summary>
        public static string GetXmloNurseExecListDetial(string Type) {
            string m_string = "";
            m_string += @"<Root>\r\n";
            m_string += @"   <记录0>\r\n";
            m_string += @"       <就诊号>2012031500003</就诊号>\r\n";
            m_string += @"       <处方号>1</处方号>\r\n";
            m_string += @"       <类别>其他</类别>\r\n";
            m_string += @"       <代码>M-1</代码>\r\n";
            m_string += @"       <名称>挂号费</名称>\r\n";
            m_string += @"       <规格>次</规格>\r\n";
            m_string += @"       <单位>次</单位>\r\n";
            // The price 0.5000 times the quantity 1 gives the fee 0.500, and the receivable fee
            // repeats it. Prices carry four decimal places and fees three, all as fixed text.
            m_string += @"       <单价>0.5000</单价>\r\n";
            m_string += @"       <数量>1</数量>\r\n";
            m_string += @"       <付>1</付>\r\n";
            m_string += @"       <费用>0.500</费用>\r\n";
            m_string += @"       <应收费用>0.500</应收费用>\r\n";
            m_string += @"       <执行科室>肾病内科</执行科室>\r\n";
            m_string += @"       <发票分类>挂号费</发票分类>\r\n";
            m_string += @"   </记录0>\r\n";
            m_string += @"   <记录1>\r\n";
            m_string += @"       <就诊号>2012031500003</就诊号>\r\n";
            m_string += @"       <处方号>1</处方号>\r\n";
            m_string += @"       <类别>其他</类别>\r\n";
            // The second item follows the same pattern: the price 0.4000 times the quantity 1
            // gives the fee 0.400. Its invoice class differs from the first record's.
            m_string += @"       <代码>M-45155</代码>\r\n";
            m_string += @"       <名称>病历资料复印A4</名称>\r\n";
            m_string += @"       <规格>张</规格>\r\n";
            m_string += @"       <单位>张</单位>\r\n";
            m_string += @"       <单价>0.4000</单价>\r\n";
            m_string += @"       <数量>1</数量>\r\n";
            m_string += @"       <付>1</付>\r\n";
            m_string += @"       <费用>0.400</费用>\r\n";
            m_string += @"       <应收费用>0.400</应收费用>\r\n";
            m_string += @"       <执行科室>肾病内科</执行科室>\r\n";
            m_string += @"       <发票分类>其他费</发票分类>\r\n";
            m_string += @"   </记录1>\r\n";
            // Root closes after two records. Each record's field order matches the other's, so a
            // reader can go through them field by field in the same sequence.
            m_string += @"</Root>\r\n";
            return m_string;
        }
    }
}
