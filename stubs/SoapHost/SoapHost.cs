// A replacement for the host of an outside SOAP web service (ASMX, document/literal, wrapped), written
// from the proxies that call it: an HttpListener on 127.0.0.1 that answers each request by calling the
// public method of the service object named like the request's body element, with the parameters
// read from its child elements by name, and writes the return value back (text, or a DataSet as schema
// and diffgram, as ASMX does).
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Stubs
{
	public class SoapHost : IDisposable
	{
		private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		private readonly HttpListener listener = new HttpListener();
		private readonly object service;
		private readonly string ns;

		/// <summary>The address the proxies are pointed at: http://127.0.0.1:port/path.</summary>
		public string Url { get; private set; }

		/// <summary>Starts answering for the service object on a free port; ns is the service's XML namespace.</summary>
		public SoapHost(object service, string ns, string path)
		{
			this.service = service;
			this.ns = ns;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			Url = "http://127.0.0.1:" + port + "/" + path;
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		private void OnRequest(IAsyncResult ar)
		{
			HttpListenerContext ctx;
			try { ctx = listener.EndGetContext(ar); }
			catch (Exception) { return; }
			listener.BeginGetContext(OnRequest, null);
			string reply;
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(ctx.Request.InputStream);
				XmlElement call = (XmlElement)request.GetElementsByTagName("Body", SoapNs)[0].FirstChild;
				while (call.NodeType != XmlNodeType.Element) call = (XmlElement)call.NextSibling;
				MethodInfo method = service.GetType().GetMethod(call.LocalName);
				ParameterInfo[] prms = method.GetParameters();
				object[] args = new object[prms.Length];
				for (int i = 0; i < prms.Length; i++)
					args[i] = Read(call[prms[i].Name, ns], prms[i].ParameterType);
				object result;
				lock (service) result = method.Invoke(service, args);
				reply = Envelope("<" + call.LocalName + "Response xmlns=\"" + ns + "\">" + Write(call.LocalName + "Result", result) + "</" + call.LocalName + "Response>");
			}
			catch (Exception ex)
			{
				ctx.Response.StatusCode = 500;
				Exception inner = ex.InnerException ?? ex;
				reply = Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + Escape(inner.Message) + "</faultstring></soap:Fault>");
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.ContentType = "text/xml; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		private static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
		}

		private static string Escape(string text)
		{
			return System.Security.SecurityElement.Escape(text);
		}

		private static object Read(XmlElement e, Type type)
		{
			if (e == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return e.InnerText;
			if (type == typeof(int)) return XmlConvert.ToInt32(e.InnerText);
			if (type == typeof(double)) return XmlConvert.ToDouble(e.InnerText);
			if (type == typeof(float)) return XmlConvert.ToSingle(e.InnerText);
			if (type == typeof(DateTime)) return XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.RoundtripKind);
			if (type == typeof(DataSet))
			{
				DataSet ds = new DataSet();
				foreach (XmlNode child in e.ChildNodes)
					if (child.LocalName == "schema") ds.ReadXmlSchema(new XmlNodeReader(child));
					else if (child.LocalName == "diffgram") ds.ReadXml(new XmlNodeReader(child), XmlReadMode.DiffGram);
				return ds;
			}
			throw new NotSupportedException("parameter type " + type);
		}

		/// <summary>The result element: text, or a DataSet's schema and diffgram.</summary>
		private string Write(string name, object value)
		{
			StringWriter sw = new StringWriter();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			using (XmlWriter w = XmlWriter.Create(sw, settings))
			{
				w.WriteStartElement(name, ns);
				DataSet ds = value as DataSet;
				if (ds == null)
					w.WriteString(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
				else
				{
					w.WriteRaw(ds.GetXmlSchema().Substring(ds.GetXmlSchema().IndexOf("?>") + 2));
					ds.WriteXml(w, XmlWriteMode.DiffGram);
				}
				w.WriteEndElement();
			}
			return sw.ToString();
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
