// A replacement for the outside approval server's SOAP service accreditinfo.asmx (method getAccreditInfo),
// written from its caller BLL.com.dalbero.wf.AccreditInfo: an HttpListener on 127.0.0.1 that answers from
// its own table of employees. The calling system's id and password are not checked (sign-in is not rebuilt).
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace AccreditInfoStub
{
    public class AccreditInfoServer : IDisposable
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNs = "http://tempuri.org/";
        private readonly HttpListener listener = new HttpListener();
        private readonly DataTable employees = new DataTable("Employee");

        /// <summary>Starts answering at the URL (http://127.0.0.1:port/...), which the caller's setting names.</summary>
        public AccreditInfoServer(string url)
        {
            foreach (string column in new[] { "emp_no", "emp_name", "emp_charge", "emp_group", "emp_app" })
                employees.Columns.Add(column);
            listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The employees that the service knows: emp_no, emp_name, emp_charge, emp_group, emp_app.</summary>
        public DataTable Employees
        {
            get { return employees; }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                byte[] body = Encoding.UTF8.GetBytes(Answer(request));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// getAccreditInfo(userid, pwd, empno, empname): Tables[0] "Result" (code, message) and
        /// Tables[1] the employees with that number, or whose name holds empname when no number is given.
        /// </summary>
        private string Answer(XmlDocument request)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("t", ServiceNs);
            string empNo = Text(request, ns, "empno");
            string empName = Text(request, ns, "empname");
            DataSet result = new DataSet("NewDataSet");
            DataTable status = result.Tables.Add("Result");
            status.Columns.Add("code");
            status.Columns.Add("message");
            DataTable found = employees.Clone();
            foreach (DataRow row in employees.Rows)
            {
                if (empNo.Length > 0 ? row["emp_no"].ToString() == empNo : empName.Length > 0 && row["emp_name"].ToString().Contains(empName))
                    found.ImportRow(row);
            }
            result.Tables.Add(found);
            status.Rows.Add(found.Rows.Count > 0 ? "0" : "1", found.Rows.Count > 0 ? "found" : "not found");

            StringWriter text = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(text))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                w.WriteStartElement("getAccreditInfoResponse", ServiceNs);
                w.WriteStartElement("getAccreditInfoResult", ServiceNs);
                result.WriteXmlSchema(w);
                result.WriteXml(w, XmlWriteMode.DiffGram);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private static string Text(XmlDocument request, XmlNamespaceManager ns, string name)
        {
            XmlNode node = request.SelectSingleNode("//t:getAccreditInfo/t:" + name, ns);
            return node == null ? "" : node.InnerText;
        }
    }
}
