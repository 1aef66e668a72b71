/*
 * Loads a patient's medical record XML from MR_File_Index and renders it as a simple fixed-width
 * HTML page. GetMrXml builds a query from six identifiers, each escaped by SqlText, and returns
 * the XMLContent of the first matching row, or an empty string if none matches. MrXml2Html calls
 * GetMrXml and parses the result. It then writes a centred header from the embedded headstring
 * document and walks the body elements, turning input and select fields into their displayed text.
 * Any failure while rendering, including an empty result, yields a placeholder page instead of an
 * exception.
 */
using System;
using System.Xml;

namespace BLL
{
    public class PatMrService
    {
        /// <summary>
        /// 根据条件查询病人病历Xml。
        /// </summary>
        /// <returns>整个病历Xml内容。</returns>
        public static string GetMrXml(string PatientID, string AdmissionID, string MRClass, string MRThemeClass,string VisitNo,string HospitalID)
        {
            try
            {
                string mrXml = "";
                string sql = "";
                // The outpatient theme value also matches rows stored under the second theme
                // literal in the query, so either spelling is found; any other theme must match
                // exactly.
                if (MRThemeClass == "门诊病人病历")
                {
                    // The embedded line break and spaces are only whitespace inside the SQL text.
                    // With top 1 and order by SerialNo asc, the row with the lowest serial number
                    // wins when several match.
                    sql = "select top 1 XMLContent from MR_File_Index where MRClass='" + SqlText(MRClass) + "'  and PatientID='" + SqlText(PatientID) + "' and AdmissionID='" + SqlText(AdmissionID) + "' and VisitNo='" + SqlText(VisitNo) +
                                  "' \r\n                                  and HospitalID='" + SqlText(HospitalID) + "' and (MRThemeClass='" + SqlText(MRThemeClass) + "' or MRThemeClass='门诊病历') order by SerialNo asc ";
                }
                else
                {
                    sql = "select top 1 XMLContent from MR_File_Index where MRClass='" + SqlText(MRClass) + "'  and PatientID='" + SqlText(PatientID) + "' and AdmissionID='" + SqlText(AdmissionID) + "' and VisitNo='" + SqlText(VisitNo) +
                                  "' \r\n                                  and HospitalID='" + SqlText(HospitalID) + "' and  MRThemeClass='" + SqlText(MRThemeClass) + "' order by SerialNo asc ";
                }
                System.Data.DataTable dataTable = DAL.CBase.myDataTable(sql);
                // With no matching row, mrXml stays empty, and an empty string is not valid XML
                // for callers that parse it.
                if (dataTable.Rows.Count > 0)
                {
                    mrXml = dataTable.Rows[0]["XMLContent"].ToString();
                }
                return mrXml;              
            }
            catch (Exception e)
            {

                // Wraps any database or conversion error, reusing its message and keeping the
                // original as the inner exception.
                throw new ApplicationException(e.Message, e);
            }
        }
        /// <summary>
        /// 把Xml转化为Html文本。
        /// </summary>
        /// <returns>Html文本</returns>
        public static string MrXml2Html(string PatientID, string AdmissionID, string MrClas, string MrThemClass,string VisitNo,string HospitalID)
        {
            string htmlText = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // An empty or malformed record makes LoadXml throw, which reaches the catch block
                // below and produces the placeholder page.
                xmlDoc.LoadXml(PatMrService.GetMrXml(PatientID,AdmissionID,MrClas,MrThemClass,VisitNo,HospitalID));
                htmlText += "<html>";
                htmlText += "<head><title></title></head>";
                htmlText += @"<style>p{text-indent:2em}</style>";
                htmlText += "<body style=\"text-align:center;\">";
                htmlText += "<div style=\"margin:0 auto;width:646px;text-align:left;\">";
                //页头
                XmlDocument pageTitle = new XmlDocument();
                // The headstring element holds a second XML document as text, so its inner text is
                // parsed separately. SelectNodes is relative to the root element; if nothing
                // matches, the indexer returns null and the resulting exception is also caught
                // below.
                pageTitle.LoadXml(xmlDoc.DocumentElement.SelectNodes("headstring")[0].InnerText);
                // Header child 0 becomes the title and child 2 the centred subtitle; child 1 is
                // not rendered.
                htmlText += @"<div style=""text-align:center;line-height:1.2""><h3>" + System.Net.WebUtility.HtmlEncode(pageTitle.DocumentElement.ChildNodes[0].InnerText) + @"</h3></div>";
                htmlText += @"<div style=""text-align:center;"">" + System.Net.WebUtility.HtmlEncode(pageTitle.DocumentElement.ChildNodes[2].InnerText) + @"</div>";
                htmlText += @"<div style=""text-align:center;""><hr style=""width:90%;""/></div>";
                //页体
                XmlDocument pageBody = new XmlDocument();
                // Copying the first emrtextdoc/body element into its own document makes
                // ChildNodes[0] that body element, whose children are then walked in order.
                pageBody.LoadXml(xmlDoc.DocumentElement.SelectNodes("//emrtextdoc/body")[0].OuterXml);
                XmlNodeList childNodes = pageBody.ChildNodes[0].ChildNodes;
                foreach (XmlNode elBody in childNodes)
                {
                    // Elements named text are dropped. Plain character data nodes are named #text,
                    // so they reach the last branch and are written through OuterXml, which keeps
                    // XML escaping.
                    if (elBody.Name == "text")
                    {
                        continue;
                    }

                    if (elBody.Name == "div")
                    {
                        // A div's title attribute becomes a section heading placed before its
                        // children.
                        for (int j = 0; j < elBody.Attributes.Count; j++)
                        {
                            if (elBody.Attributes[j].Name == "title")
                            {
                                htmlText += "<h3>" + System.Net.WebUtility.HtmlEncode(elBody.Attributes[j].Value) + "</h3><p/>";
                            }
                        }
                        // Only the div's direct children are interpreted; deeper nesting is
                        // emitted as raw markup by the final branch.
                        foreach (XmlNode elSon in elBody.ChildNodes)
                        {
                            if (elSon.Name == "text")
                            {
                                continue;
                            }
                            // An input shows its entered text followed by its unit attribute, e.g.
                            // inner text 37.5 with unit kg gives 37.5kg.
                            if (elSon.Name == "input")
                            {
                                htmlText += System.Net.WebUtility.HtmlEncode(elSon.InnerText);
                                for (int k = 0; k < elSon.Attributes.Count; k++)
                                {
                                    if (elSon.Attributes[k].Name == "unit")
                                    {
                                        htmlText += System.Net.WebUtility.HtmlEncode(elSon.Attributes[k].Value);
                                    }
                                }
                            }
                            else if (elSon.Name == "select")
                            {
                                // A select contributes only its text attribute; its child nodes
                                // are ignored.
                                for (int k = 0; k < elSon.Attributes.Count; k++)
                                {
                                    if (elSon.Attributes[k].Name == "text")
                                    {
                                        htmlText += System.Net.WebUtility.HtmlEncode(elSon.Attributes[k].Value);
                                    }
                                }
                            }
                            else
                            {
                                // Other elements are copied without HTML encoding, so their markup
                                // reaches the page as is.
                                htmlText += elSon.OuterXml;
                            }
                        }
                        // Each div ends with an empty paragraph that separates sections.
                        htmlText += "<p />";
                    }
                    else if (elBody.Name == "input")
                    {
                        // Top-level input and select elements are rendered the same way as inside
                        // a div.
                        htmlText += System.Net.WebUtility.HtmlEncode(elBody.InnerText);
                        for (int k = 0; k < elBody.Attributes.Count; k++)
                        {
                            if (elBody.Attributes[k].Name == "unit")
                            {
                                htmlText += System.Net.WebUtility.HtmlEncode(elBody.Attributes[k].Value);
                            }
                        }
                    }
                    else if (elBody.Name == "select")
                    {
                        for (int k = 0; k < elBody.Attributes.Count; k++)
                        {
                            if (elBody.Attributes[k].Name == "text")
                            {
                                htmlText += System.Net.WebUtility.HtmlEncode(elBody.Attributes[k].Value);
                            }
                        }
                    }
                    else
                    {
                        htmlText += elBody.OuterXml;
                    }
                }

                htmlText += "</div></body></html>";


            }
            catch (Exception ex)
            {
                // Any exception in this method, including one from GetMrXml, discards the partial
                // output. It is replaced with a page stating the patient has no record of the
                // requested theme class, with the theme name HTML-encoded.
                htmlText = @"<html><head><title></title></head><style>p{text-indent:2em}</style><body style=""text-align:center;""><div style=""margin:0 auto;width:646px;text-align:left;"">该病人没有类别为" + System.Net.WebUtility.HtmlEncode(MrThemClass) + @"的病历。</div></body></html>";
            }
            return htmlText;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号。
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value stays inside its quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
