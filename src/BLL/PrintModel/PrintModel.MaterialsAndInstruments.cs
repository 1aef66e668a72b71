/*
 * Builds three fixed sample documents as plain strings: a materials stock-in list, a materials
 * stock-out list and an equipment stock-in list. Each one is a Root element that holds numbered 记录
 * elements, with one child element per field. Every method is static, shares no state with the
 * others and can be called in any order. Each call joins the same literals, so repeated calls
 * return equal text. No XML library is involved, and nothing here parses or validates the markup,
 * so keeping tags balanced is left to whoever edits the literals.
 */
using System;
using System.Data.SqlClient;

namespace BLL.PrintModel
{
    public partial class PrintModel
    {
        #region 物资药品调入单----GetXmlMaterlImport

        /// <summary>
        /// 物资入库单----GetXmlMaterlImport
        /// </summary>
        /// <returns></returns>
        public static string GetXmlMaterlImport(string Type)
        {
            // XmlStr starts empty and grows one literal at a time through +=. Each step allocates
            // a new string, which costs little at roughly fifty appends per record. The final text
            // is simply these pieces in source order.
            string XmlStr = "";
            // In a regular C# literal, "\\r\\n" is an escaped backslash followed by r, then
            // another escaped backslash followed by n. Each line therefore ends with those four
            // visible characters rather than a carriage return and line feed. The leading spaces
            // are also kept in the output.
            XmlStr += "           <Root>\\r\\n";
            // Records are distinct numbered tags (记录1, 记录2, 记录3) rather than one repeated tag.
            // Adding a record means choosing the next number and writing a closing tag with
            // exactly the same name, or the markup no longer pairs.
            XmlStr += "              <记录1>\\r\\n";
            // The 19 elements from 入库单号 through 备注 hold identical values in all three records.
            // These document-level values are repeated inside every record instead of appearing
            // once under Root.
            XmlStr += "                 <入库单号>0439888845</入库单号>\\r\\n";
            XmlStr += "                 <源单据号>8754878754</源单据号>\\r\\n";
            XmlStr += "                 <入库类型>采购入库</入库类型>\\r\\n";
            XmlStr += "                 <库房>物资库房一</库房>\\r\\n"; 
            XmlStr += "                 <供货商>河北信浓</供货商>\\r\\n";
            XmlStr += "                 <供货人员>周小雨</供货人员>\\r\\n";
            XmlStr += "                 <采购计划编号>yt65665</采购计划编号>\\r\\n";  
            XmlStr += "                 <采购员>孙建国</采购员>\\r\\n";
            XmlStr += "                 <采购日期>2011-10-10</采购日期>\\r\\n";
            XmlStr += "                 <用途>消毒</用途>\\r\\n"; 
            XmlStr += "                 <接收医院>和别黄总医院</接收医院>\\r\\n"; 
            // The spaces between this closing tag and the line-end sequence sit outside any
            // element's content. If the text is parsed as XML they do not change the value of 录入人
            // or of the elements that follow.
            XmlStr += "                 <录入人>张三</录入人> \\r\\n";
            XmlStr += "                 <录入时间>2011-10-10</录入时间> \\r\\n";
            XmlStr += "                 <审核人>李四</审核人>  \\r\\n";
            XmlStr += "                 <审核时间>2011-10-11</审核时间>  \\r\\n";
            XmlStr += "                 <审核信息>通过</审核信息>  \\r\\n";
            XmlStr += "                 <确认人>李四</确认人>  \\r\\n";
            XmlStr += "                 <确认日期>2011-10-11</确认日期>  \\r\\n";
            XmlStr += "                 <备注>无备注</备注>  \\r\\n";                           
            // From 物资编号 through 物资类别, 22 elements describe the item, for 41 children per record in
            // total. Across the three records the only item value that differs is 物资名称.
            XmlStr += "                 <物资编号>8u89889</物资编号>\\r\\n";
            XmlStr += "                 <物资名称>酒精</物资名称>\\r\\n";
            XmlStr += "                 <物资规格>100瓶200ml</物资规格>\\r\\n";
            XmlStr += "                 <生产厂商>河北酒精制造厂</生产厂商>\\r\\n";   
            XmlStr += "                 <入库单位>箱</入库单位>\\r\\n";
            // Quantities such as 入库数量 and 物资数量 are plain text. Nothing converts them to numbers or
            // checks them against each other.
            XmlStr += "                 <入库数量>100</入库数量>\\r\\n";
            XmlStr += "                 <物资单位>瓶</物资单位>\\r\\n"; 
            XmlStr += "                 <物资数量>100</物资数量>\\r\\n"; 
            // 进价金额, 出库金额 and 零售金额 are written as literals and are not derived from any price or
            // quantity. Editing 进货价 or 入库数量 leaves these amounts exactly as they are.
            XmlStr += "                 <进价金额>200</进价金额>\\r\\n";  
            XmlStr += "                 <出库金额>200</出库金额>\\r\\n";  
            XmlStr += "                 <零售金额>200</零售金额>\\r\\n"; 
            XmlStr += "                 <进货价>2</进货价>\\r\\n";      
            XmlStr += "                 <出库价>3</出库价>\\r\\n";  
            XmlStr += "                 <出库零售价>5</出库零售价>\\r\\n";  
            // The date fields are literal strings in year-month-day form. They are not DateTime
            // values, so no culture formatting applies to them.
            XmlStr += "                 <生产日期>2011-09-10</生产日期>\\r\\n"; 
            XmlStr += "                 <入库日期>2011-10-10</入库日期>\\r\\n"; 
            XmlStr += "                 <有效日期>2014-09-10</有效日期>\\r\\n"; 
            XmlStr += "                 <注册证号>t6556</注册证号>\\r\\n"; 
            XmlStr += "                 <批次>1</批次>\\r\\n";  
            // Long numeric-looking codes such as 条码, and 入库单号 with its leading zero, stay exact
            // because the code only ever treats them as text.
            XmlStr += "                 <条码>456566767767667</条码>\\r\\n"; 
            XmlStr += "                 <存量>17</存量>\\r\\n"; 
            XmlStr += "                 <物资类别>卫生材料</物资类别>\\r\\n";            
            // This closing tag is indented differently from its opening tag. The difference is
            // whitespace only, and the names still pair.
            XmlStr += "            </记录1>\\r\\n";            
            // 记录2 repeats all 41 elements of 记录1 in the same order. A field added to one record
            // has to be added to each of the others to keep the set uniform.
            XmlStr += "              <记录2>\\r\\n";
            XmlStr += "                 <入库单号>0439888845</入库单号>\\r\\n";
            XmlStr += "                 <源单据号>8754878754</源单据号>\\r\\n";
            XmlStr += "                 <入库类型>采购入库</入库类型>\\r\\n";
            XmlStr += "                 <库房>物资库房一</库房>\\r\\n";
            XmlStr += "                 <供货商>河北信浓</供货商>\\r\\n";
            XmlStr += "                 <供货人员>周小雨</供货人员>\\r\\n";
            XmlStr += "                 <采购计划编号>yt65665</采购计划编号>\\r\\n";
            XmlStr += "                 <采购员>孙建国</采购员>\\r\\n";
            XmlStr += "                 <采购日期>2011-10-10</采购日期>\\r\\n";
            XmlStr += "                 <用途>消毒</用途>\\r\\n";
            XmlStr += "                 <接收医院>和别黄总医院</接收医院>\\r\\n";
            XmlStr += "                 <录入人>张三</录入人> \\r\\n";
            XmlStr += "                 <录入时间>2011-10-10</录入时间> \\r\\n";
            XmlStr += "                 <审核人>李四</审核人>  \\r\\n";
            XmlStr += "                 <审核时间>2011-10-11</审核时间>  \\r\\n";
            XmlStr += "                 <审核信息>通过</审核信息>  \\r\\n";
            XmlStr += "                 <确认人>李四</确认人>  \\r\\n";
            XmlStr += "                 <确认日期>2011-10-11</确认日期>  \\r\\n";
            XmlStr += "                 <备注>无备注</备注>  \\r\\n";
            XmlStr += "                 <物资编号>8u89889</物资编号>\\r\\n";
            XmlStr += "                 <物资名称>棉签</物资名称>\\r\\n";
            XmlStr += "                 <物资规格>100瓶200ml</物资规格>\\r\\n";
            XmlStr += "                 <生产厂商>河北酒精制造厂</生产厂商>\\r\\n";
            XmlStr += "                 <入库单位>箱</入库单位>\\r\\n";
            XmlStr += "                 <入库数量>100</入库数量>\\r\\n";
            XmlStr += "                 <物资单位>瓶</物资单位>\\r\\n";
            XmlStr += "                 <物资数量>100</物资数量>\\r\\n";
            XmlStr += "                 <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                 <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                 <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                 <进货价>2</进货价>\\r\\n";
            XmlStr += "                 <出库价>3</出库价>\\r\\n";
            XmlStr += "                 <出库零售价>5</出库零售价>\\r\\n";
            XmlStr += "                 <生产日期>2011-09-10</生产日期>\\r\\n";
            XmlStr += "                 <入库日期>2011-10-10</入库日期>\\r\\n";
            XmlStr += "                 <有效日期>2014-09-10</有效日期>\\r\\n";
            XmlStr += "                 <注册证号>t6556</注册证号>\\r\\n";
            XmlStr += "                 <批次>1</批次>\\r\\n";
            XmlStr += "                 <条码>456566767767667</条码>\\r\\n";
            XmlStr += "                 <存量>17</存量>\\r\\n";
            XmlStr += "                 <物资类别>卫生材料</物资类别>\\r\\n";
            XmlStr += "            </记录2>\\r\\n";
            // 记录3 uses the same layout again and differs from the earlier records only in 物资名称.
            XmlStr += "              <记录3>\\r\\n";
            XmlStr += "                 <入库单号>0439888845</入库单号>\\r\\n";
            XmlStr += "                 <源单据号>8754878754</源单据号>\\r\\n";
            XmlStr += "                 <入库类型>采购入库</入库类型>\\r\\n";
            XmlStr += "                 <库房>物资库房一</库房>\\r\\n";
            XmlStr += "                 <供货商>河北信浓</供货商>\\r\\n";
            XmlStr += "                 <供货人员>周小雨</供货人员>\\r\\n";
            XmlStr += "                 <采购计划编号>yt65665</采购计划编号>\\r\\n";
            XmlStr += "                 <采购员>孙建国</采购员>\\r\\n";
            XmlStr += "                 <采购日期>2011-10-10</采购日期>\\r\\n";
            XmlStr += "                 <用途>消毒</用途>\\r\\n";
            XmlStr += "                 <接收医院>和别黄总医院</接收医院>\\r\\n";
            XmlStr += "                 <录入人>张三</录入人> \\r\\n";
            XmlStr += "                 <录入时间>2011-10-10</录入时间> \\r\\n";
            XmlStr += "                 <审核人>李四</审核人>  \\r\\n";
            XmlStr += "                 <审核时间>2011-10-11</审核时间>  \\r\\n";
            XmlStr += "                 <审核信息>通过</审核信息>  \\r\\n";
            XmlStr += "                 <确认人>李四</确认人>  \\r\\n";
            XmlStr += "                 <确认日期>2011-10-11</确认日期>  \\r\\n";
            XmlStr += "                 <备注>无备注</备注>  \\r\\n";
            XmlStr += "                 <物资编号>8u89889</物资编号>\\r\\n";
            XmlStr += "                 <物资名称>注射器</物资名称>\\r\\n";
            XmlStr += "                 <物资规格>100瓶200ml</物资规格>\\r\\n";
            XmlStr += "                 <生产厂商>河北酒精制造厂</生产厂商>\\r\\n";
            XmlStr += "                 <入库单位>箱</入库单位>\\r\\n";
            XmlStr += "                 <入库数量>100</入库数量>\\r\\n";
            XmlStr += "                 <物资单位>瓶</物资单位>\\r\\n";
            XmlStr += "                 <物资数量>100</物资数量>\\r\\n";
            XmlStr += "                 <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                 <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                 <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                 <进货价>2</进货价>\\r\\n";
            XmlStr += "                 <出库价>3</出库价>\\r\\n";
            XmlStr += "                 <出库零售价>5</出库零售价>\\r\\n";
            XmlStr += "                 <生产日期>2011-09-10</生产日期>\\r\\n";
            XmlStr += "                 <入库日期>2011-10-10</入库日期>\\r\\n";
            XmlStr += "                 <有效日期>2014-09-10</有效日期>\\r\\n";
            XmlStr += "                 <注册证号>t6556</注册证号>\\r\\n";
            XmlStr += "                 <批次>1</批次>\\r\\n";
            XmlStr += "                 <条码>456566767767667</条码>\\r\\n";
            XmlStr += "                 <存量>17</存量>\\r\\n";
            XmlStr += "                 <物资类别>卫生材料</物资类别>\\r\\n";
            XmlStr += "            </记录3>\\r\\n";
            // Root closes without a trailing line-end sequence, so the returned text ends at the
            // closing angle bracket. Anything a caller appends starts directly after it.
            XmlStr += "            </Root>";
            // A freshly built string is returned on every call, and nothing is cached between
            // calls.
            return XmlStr;
        }
        #endregion 物资药品调入单----GetXmlMaterlImport

        #region 物资药品调出单----GetXmlMaterlExport

        /// <summary>
        /// 物资出库单----GetXmlMaterlExport
        /// </summary>
        /// <returns></returns>
        public static string GetXmlMaterlExport(string Type)
        {
            // This method builds the stock-out list with five records. Each record has 34
            // children: 15 document-level elements from 出库单号 through 备注, then 19 item elements
            // from 物资编码 through 物资类别.
            string XmlStr = "";
            XmlStr += "                 <Root>\\r\\n";
            // The blank source line that follows adds nothing to the string. Only the appended
            // literals shape the output.
            XmlStr += "                     <记录1>\\r\\n";

            // 出库单号 keeps its leading zero because it is text. Every record repeats the same 15
            // document-level values.
            XmlStr += "                        <出库单号>0601172238</出库单号>\\r\\n";
            XmlStr += "                        <出库类型>出库类型</出库类型>\\r\\n";
            XmlStr += "                        <出库库房>物资库房1</出库库房>\\r\\n";
            XmlStr += "                        <申请医院>朝阳医院</申请医院>\\r\\n";
            XmlStr += "                        <申请科室>外科</申请科室>\\r\\n";
            XmlStr += "                        <申请人>张三</申请人>\\r\\n";
            XmlStr += "                        <申请日期>2011-10-10</申请日期>\\r\\n";
            XmlStr += "                        <审核人>李四</审核人>\\r\\n";
            XmlStr += "                        <审核时间>2011-10-10</审核时间>\\r\\n";
            XmlStr += "                        <审核信息>审核通过</审核信息>\\r\\n";
            XmlStr += "                        <确认人>王五</确认人>\\r\\n";
            XmlStr += "                        <确认时间>2011-10-11</确认时间>\\r\\n";
            XmlStr += "                        <领用人>赵六</领用人>\\r\\n";
            XmlStr += "                        <用途>物品用途</用途>\\r\\n";
            XmlStr += "                        <备注>备注</备注>\\r\\n";

            // Like the next line, this one carries spaces before its line-end sequence. These
            // spaces fall outside the element content.
            XmlStr += "                        <物资编码>6565656565</物资编码> \\r\\n";
            XmlStr += "                        <物资名称>棉签</物资名称>  \\r\\n";
            XmlStr += "                        <物资规格>100包*1箱</物资规格>\\r\\n";
            XmlStr += "                        <物资单位>箱</物资单位>\\r\\n";
            XmlStr += "                        <物资数量>50</物资数量>\\r\\n";
            XmlStr += "                        <生产厂商>河北密码制品厂</生产厂商>\\r\\n";
            // The prices and the three amount fields below are independent literals. No line
            // computes an amount from 物资数量 and a price, so changing one of them does not update
            // the others.
            XmlStr += "                        <进货价>0.1</进货价>\\r\\n";
            XmlStr += "                        <出库价>1</出库价>\\r\\n";
            XmlStr += "                        <出库零售价>2</出库零售价>\\r\\n";
            XmlStr += "                        <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                        <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                        <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                        <生产日期>2011-10-01</生产日期>\\r\\n";
            XmlStr += "                        <有效日期>2014-10-01</有效日期>\\r\\n";
            XmlStr += "                        <注册证号>55665656565</注册证号>\\r\\n";
            XmlStr += "                        <批次>1002</批次>\\r\\n";
            XmlStr += "                        <条码>6787899898989</条码>\\r\\n";
            XmlStr += "                        <存量>17</存量>\\r\\n";
            XmlStr += "                        <物资类别>卫生材料</物资类别>\\r\\n";
            // This closing tag is indented one space less than 记录1's opening tag, which only
            // changes whitespace.
            XmlStr += "                    </记录1>\\r\\n";
            // 记录2 keeps the 34-element order of 记录1. Among its values, only 物资名称 differs from the
            // first record.
            XmlStr += "                     <记录2>\\r\\n";
            XmlStr += "                        <出库单号>0601172238</出库单号>\\r\\n";
            XmlStr += "                        <出库类型>出库类型</出库类型>\\r\\n";
            XmlStr += "                        <出库库房>物资库房1</出库库房>\\r\\n";
            XmlStr += "                        <申请医院>朝阳医院</申请医院>\\r\\n";
            XmlStr += "                        <申请科室>外科</申请科室>\\r\\n";
            XmlStr += "                        <申请人>张三</申请人>\\r\\n";
            XmlStr += "                        <申请日期>2011-10-10</申请日期>\\r\\n";
            XmlStr += "                        <审核人>李四</审核人>\\r\\n";
            XmlStr += "                        <审核时间>2011-10-10</审核时间>\\r\\n";
            XmlStr += "                        <审核信息>审核通过</审核信息>\\r\\n";
            XmlStr += "                        <确认人>王五</确认人>\\r\\n";
            XmlStr += "                        <确认时间>2011-10-11</确认时间>\\r\\n";
            XmlStr += "                        <领用人>赵六</领用人>\\r\\n";
            XmlStr += "                        <用途>物品用途</用途>\\r\\n";
            XmlStr += "                        <备注>备注</备注>\\r\\n";
            XmlStr += "                        <物资编码>6565656565</物资编码> \\r\\n";
            XmlStr += "                        <物资名称>酒精</物资名称>  \\r\\n";
            XmlStr += "                        <物资规格>100包*1箱</物资规格>\\r\\n";
            XmlStr += "                        <物资单位>箱</物资单位>\\r\\n";
            XmlStr += "                        <物资数量>50</物资数量>\\r\\n";
            XmlStr += "                        <生产厂商>河北密码制品厂</生产厂商>\\r\\n";
            XmlStr += "                        <进货价>0.1</进货价>\\r\\n";
            XmlStr += "                        <出库价>1</出库价>\\r\\n";
            XmlStr += "                        <出库零售价>2</出库零售价>\\r\\n";
            XmlStr += "                        <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                        <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                        <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                        <生产日期>2011-10-01</生产日期>\\r\\n";
            XmlStr += "                        <有效日期>2014-10-01</有效日期>\\r\\n";
            XmlStr += "                        <注册证号>55665656565</注册证号>\\r\\n";
            XmlStr += "                        <批次>1002</批次>\\r\\n";
            XmlStr += "                        <条码>6787899898989</条码>\\r\\n";
            XmlStr += "                        <存量>17</存量>\\r\\n";
            XmlStr += "                        <物资类别>卫生材料</物资类别>\\r\\n";
            XmlStr += "                    </记录2>\\r\\n";
            // 记录3 differs from 记录1 in 物资名称, 注册证号 and 条码. Its 物资编码 is unchanged.
            XmlStr += "                     <记录3>\\r\\n";
            XmlStr += "                        <出库单号>0601172238</出库单号>\\r\\n";
            XmlStr += "                        <出库类型>出库类型</出库类型>\\r\\n";
            XmlStr += "                        <出库库房>物资库房1</出库库房>\\r\\n";
            XmlStr += "                        <申请医院>朝阳医院</申请医院>\\r\\n";
            XmlStr += "                        <申请科室>外科</申请科室>\\r\\n";
            XmlStr += "                        <申请人>张三</申请人>\\r\\n";
            XmlStr += "                        <申请日期>2011-10-10</申请日期>\\r\\n";
            XmlStr += "                        <审核人>李四</审核人>\\r\\n";
            XmlStr += "                        <审核时间>2011-10-10</审核时间>\\r\\n";
            XmlStr += "                        <审核信息>审核通过</审核信息>\\r\\n";
            XmlStr += "                        <确认人>王五</确认人>\\r\\n";
            XmlStr += "                        <确认时间>2011-10-11</确认时间>\\r\\n";
            XmlStr += "                        <领用人>赵六</领用人>\\r\\n";
            XmlStr += "                        <用途>物品用途</用途>\\r\\n";
            XmlStr += "                        <备注>备注</备注>\\r\\n";
            XmlStr += "                        <物资编码>6565656565</物资编码> \\r\\n";
            XmlStr += "                        <物资名称>针头</物资名称>  \\r\\n";
            XmlStr += "                        <物资规格>100包*1箱</物资规格>\\r\\n";
            XmlStr += "                        <物资单位>箱</物资单位>\\r\\n";
            XmlStr += "                        <物资数量>50</物资数量>\\r\\n";
            XmlStr += "                        <生产厂商>河北密码制品厂</生产厂商>\\r\\n";
            XmlStr += "                        <进货价>0.1</进货价>\\r\\n";
            XmlStr += "                        <出库价>1</出库价>\\r\\n";
            XmlStr += "                        <出库零售价>2</出库零售价>\\r\\n";
            XmlStr += "                        <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                        <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                        <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                        <生产日期>2011-10-01</生产日期>\\r\\n";
            XmlStr += "                        <有效日期>2014-10-01</有效日期>\\r\\n";
            XmlStr += "                        <注册证号>wewewrtryt</注册证号>\\r\\n";
            XmlStr += "                        <批次>1002</批次>\\r\\n";
            XmlStr += "                        <条码>6567898988</条码>\\r\\n";
            XmlStr += "                        <存量>17</存量>\\r\\n";
            XmlStr += "                        <物资类别>卫生材料</物资类别>\\r\\n";
            XmlStr += "                    </记录3>\\r\\n";
            // 记录4 differs from 记录1 in 物资编码, 物资名称, 注册证号 and 条码.
            XmlStr += "                     <记录4>\\r\\n";
            XmlStr += "                        <出库单号>0601172238</出库单号>\\r\\n";
            XmlStr += "                        <出库类型>出库类型</出库类型>\\r\\n";
            XmlStr += "                        <出库库房>物资库房1</出库库房>\\r\\n";
            XmlStr += "                        <申请医院>朝阳医院</申请医院>\\r\\n";
            XmlStr += "                        <申请科室>外科</申请科室>\\r\\n";
            XmlStr += "                        <申请人>张三</申请人>\\r\\n";
            XmlStr += "                        <申请日期>2011-10-10</申请日期>\\r\\n";
            XmlStr += "                        <审核人>李四</审核人>\\r\\n";
            XmlStr += "                        <审核时间>2011-10-10</审核时间>\\r\\n";
            XmlStr += "                        <审核信息>审核通过</审核信息>\\r\\n";
            XmlStr += "                        <确认人>王五</确认人>\\r\\n";
            XmlStr += "                        <确认时间>2011-10-11</确认时间>\\r\\n";
            XmlStr += "                        <领用人>赵六</领用人>\\r\\n";
            XmlStr += "                        <用途>物品用途</用途>\\r\\n";
            XmlStr += "                        <备注>备注</备注>\\r\\n";
            XmlStr += "                        <物资编码>788788787</物资编码> \\r\\n";
            XmlStr += "                        <物资名称>注射器</物资名称>  \\r\\n";
            XmlStr += "                        <物资规格>100包*1箱</物资规格>\\r\\n";
            XmlStr += "                        <物资单位>箱</物资单位>\\r\\n";
            XmlStr += "                        <物资数量>50</物资数量>\\r\\n";
            XmlStr += "                        <生产厂商>河北密码制品厂</生产厂商>\\r\\n";
            XmlStr += "                        <进货价>0.1</进货价>\\r\\n";
            XmlStr += "                        <出库价>1</出库价>\\r\\n";
            XmlStr += "                        <出库零售价>2</出库零售价>\\r\\n";
            XmlStr += "                        <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                        <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                        <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                        <生产日期>2011-10-01</生产日期>\\r\\n";
            XmlStr += "                        <有效日期>2014-10-01</有效日期>\\r\\n";
            XmlStr += "                        <注册证号>788888</注册证号>\\r\\n";
            XmlStr += "                        <批次>1002</批次>\\r\\n";
            XmlStr += "                        <条码>7887989898</条码>\\r\\n";
            XmlStr += "                        <存量>17</存量>\\r\\n";
            XmlStr += "                        <物资类别>卫生材料</物资类别>\\r\\n";
            XmlStr += "                    </记录4>\\r\\n";
            // 记录5 differs from 记录1 in 物资编码, 物资名称 and 条码. Its 注册证号 matches the first two records.
            XmlStr += "                     <记录5>\\r\\n";
            XmlStr += "                        <出库单号>0601172238</出库单号>\\r\\n";
            XmlStr += "                        <出库类型>出库类型</出库类型>\\r\\n";
            XmlStr += "                        <出库库房>物资库房1</出库库房>\\r\\n";
            XmlStr += "                        <申请医院>朝阳医院</申请医院>\\r\\n";
            XmlStr += "                        <申请科室>外科</申请科室>\\r\\n";
            XmlStr += "                        <申请人>张三</申请人>\\r\\n";
            XmlStr += "                        <申请日期>2011-10-10</申请日期>\\r\\n";
            XmlStr += "                        <审核人>李四</审核人>\\r\\n";
            XmlStr += "                        <审核时间>2011-10-10</审核时间>\\r\\n";
            XmlStr += "                        <审核信息>审核通过</审核信息>\\r\\n";
            XmlStr += "                        <确认人>王五</确认人>\\r\\n";
            XmlStr += "                        <确认时间>2011-10-11</确认时间>\\r\\n";
            XmlStr += "                        <领用人>赵六</领用人>\\r\\n";
            XmlStr += "                        <用途>物品用途</用途>\\r\\n";
            XmlStr += "                        <备注>备注</备注>\\r\\n";
            XmlStr += "                        <物资编码>656434554</物资编码> \\r\\n";
            XmlStr += "                        <物资名称>输液管</物资名称>  \\r\\n";
            XmlStr += "                        <物资规格>100包*1箱</物资规格>\\r\\n";
            XmlStr += "                        <物资单位>箱</物资单位>\\r\\n";
            XmlStr += "                        <物资数量>50</物资数量>\\r\\n";
            XmlStr += "                        <生产厂商>河北密码制品厂</生产厂商>\\r\\n";
            XmlStr += "                        <进货价>0.1</进货价>\\r\\n";
            XmlStr += "                        <出库价>1</出库价>\\r\\n";
            XmlStr += "                        <出库零售价>2</出库零售价>\\r\\n";
            XmlStr += "                        <进价金额>200</进价金额>\\r\\n";
            XmlStr += "                        <出库金额>200</出库金额>\\r\\n";
            XmlStr += "                        <零售金额>200</零售金额>\\r\\n";
            XmlStr += "                        <生产日期>2011-10-01</生产日期>\\r\\n";
            XmlStr += "                        <有效日期>2014-10-01</有效日期>\\r\\n";
            XmlStr += "                        <注册证号>55665656565</注册证号>\\r\\n";
            XmlStr += "                        <批次>1002</批次>\\r\\n";
            XmlStr += "                        <条码>56656565</条码>\\r\\n";
            XmlStr += "                        <存量>17</存量>\\r\\n";
            XmlStr += "                        <物资类别>卫生材料</物资类别>\\r\\n";
            XmlStr += "                    </记录5>\\r\\n";


            // The two blank source lines above contribute nothing. Root closes with no trailing
            // line-end sequence, the same as in the other methods.
            XmlStr += "                 </Root>";
            // Each call returns a newly built string. The text is identical across calls.
            return XmlStr;
        }
        #endregion 物资药品调出单----GetXmlMaterlExport

        #region 设备入库单----GetXmlInstrmImport

        /// <summary>
        /// 设备入库单----GetXmlInstrmImport
        /// </summary>
        /// <returns></returns>
        public static string GetXmlInstrmImport(string Type)
        {
            // This method builds the equipment stock-in list with two records of 23 children each:
            // 12 document-level elements from 入库单号 through 审核人, then 11 equipment elements from
            // 设备类别 through 设备档案号.
            string XmlStr = "";
            XmlStr += "                 <Root>\\r\\n";
            XmlStr += "                     <记录1>\\r\\n";
            XmlStr += "                        <入库单号>0601172238</入库单号>\\r\\n";
            // 入库时间 appears twice in each record, here and again after 进货日期. Both copies hold the
            // same text, so a lookup by that name returns the same value whichever occurrence it
            // finds.
            XmlStr += "                        <入库时间>2009-01-17</入库时间>\\r\\n";
            XmlStr += "                        <入库类别>采购入库</入库类别>\\r\\n";
            XmlStr += "                        <供货方>泰达实业</供货方>\\r\\n";
            XmlStr += "                        <供货人员>张三</供货人员>\\r\\n";
            // 总费用 is a fixed literal. It is not computed from 入库数量 and 单价, so editing either of
            // those leaves this total unchanged.
            XmlStr += "                        <总费用>10000</总费用>\\r\\n";
            XmlStr += "                        <采购员>李四</采购员>\\r\\n";
            XmlStr += "                        <进货日期>2009-01-17</进货日期>\\r\\n";
            XmlStr += "                        <入库时间>2009-01-17</入库时间>\\r\\n";
            XmlStr += "                        <库存科室>设备科</库存科室>\\r\\n";
            XmlStr += "                        <录入人>王五</录入人>\\r\\n";
            XmlStr += "                        <审核人>赵六</审核人>\\r\\n";

            XmlStr += "                        <设备类别>车辆</设备类别>\\r\\n";
            XmlStr += "                        <设备名称>僧帽电动车</设备名称>\\r\\n";
            XmlStr += "                        <设备代码>11111</设备代码>\\r\\n";
            // 规格, 型号 and 厂家 carry trailing spaces before the line-end sequence, which sit outside
            // their element content.
            XmlStr += "                        <规格>10G</规格> \\r\\n";
            XmlStr += "                        <型号>XP100</型号> \\r\\n";
            XmlStr += "                        <厂家>任丘僧帽电动车厂</厂家> \\r\\n";
            XmlStr += "                        <出厂日期>2008-01-17</出厂日期>\\r\\n";
            // 入库数量 and 单价 are text. 入库单位 next to them labels the unit, and nothing here converts
            // it or applies it to the quantity.
            XmlStr += "                        <入库数量>10</入库数量>\\r\\n";
            XmlStr += "                        <入库单位>辆</入库单位>\\r\\n";
            XmlStr += "                        <单价>2300</单价>\\r\\n";
            XmlStr += "                        <设备档案号>ASPX</设备档案号>\\r\\n";
            XmlStr += "                    </记录1>\\r\\n";
            // 记录2 matches 记录1 value for value. Its opening tag has one fewer leading space, which
            // changes whitespace only.
            XmlStr += "                    <记录2>\\r\\n";
            XmlStr += "                        <入库单号>0601172238</入库单号>\\r\\n";
            XmlStr += "                        <入库时间>2009-01-17</入库时间>\\r\\n";
            XmlStr += "                        <入库类别>采购入库</入库类别>\\r\\n";
            XmlStr += "                        <供货方>泰达实业</供货方>\\r\\n";
            XmlStr += "                        <供货人员>张三</供货人员>\\r\\n";
            XmlStr += "                        <总费用>10000</总费用>\\r\\n";
            XmlStr += "                        <采购员>李四</采购员>\\r\\n";
            XmlStr += "                        <进货日期>2009-01-17</进货日期>\\r\\n";
            XmlStr += "                        <入库时间>2009-01-17</入库时间>\\r\\n";
            XmlStr += "                        <库存科室>设备科</库存科室>\\r\\n";
            XmlStr += "                        <录入人>王五</录入人>\\r\\n";
            XmlStr += "                        <审核人>赵六</审核人>\\r\\n";

            XmlStr += "                        <设备类别>车辆</设备类别>\\r\\n";
            XmlStr += "                        <设备名称>僧帽电动车</设备名称>\\r\\n";
            XmlStr += "                        <设备代码>11111</设备代码>\\r\\n";
            XmlStr += "                        <规格>10G</规格> \\r\\n";
            XmlStr += "                        <型号>XP100</型号> \\r\\n";
            XmlStr += "                        <厂家>任丘僧帽电动车厂</厂家> \\r\\n";
            XmlStr += "                        <出厂日期>2008-01-17</出厂日期>\\r\\n";
            XmlStr += "                        <入库数量>10</入库数量>\\r\\n";
            XmlStr += "                        <入库单位>辆</入库单位>\\r\\n";
            XmlStr += "                        <单价>2300</单价>\\r\\n";
            XmlStr += "                        <设备档案号>ASPX</设备档案号>\\r\\n";
            XmlStr += "                    </记录2>\\r\\n";
            // Root closes without a trailing line-end sequence, which gives all three documents
            // the same ending.
            XmlStr += "                 </Root>";
            // The returned string is built fresh on each call, and no state carries over to the
            // next call.
            return XmlStr;
        }
        #endregion 设备入库单----GetXmlInstrmImport
    }
}
