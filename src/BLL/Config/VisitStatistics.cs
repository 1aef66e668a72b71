/*
 * Times one page request and stores a visit record for it. The constructor notes the start time,
 * session and page class, and Init keeps the URL and, if enabled, a WebNetTracer; Record later
 * saves the elapsed time with the tracer's IP, host and MAC.
 */
using System;
using CommonFuns;
using System.Web;
using System.Web.UI;
using Websharp.Base;
using BLL.CS;

namespace BLL.Config
{
	/// <summary>
	/// 统计访问量 的摘要说明。
	/// </summary>
	public class VisitStatistics
	{
		private string _ClassName;
		private string _Url;
		private string _SessionID;
		private DateTime _InitTime;
		private INetTracer _Tracer =new DefaultNetTracer();
		public VisitStatistics(System.Web.UI.Page page,bool enableTracer)
		{
			_InitTime = DateTime.Now; 
			_SessionID = page.Session.SessionID;
			// BaseType is taken because an ASP.NET page's runtime type is a generated subclass of
			// its code-behind class.
			_ClassName = page.GetType().BaseType.FullName;
			Init(page.Request,enableTracer);
		}

		public INetTracer Tracer
		{
			get{return _Tracer;}
			set{_Tracer=value;}
		}

		public void Init(HttpRequest request,bool enableTracer)
		{
			if(enableTracer)
			{
				Tracer = new WebNetTracer(request);
			}
			_Url = request.Url.ToString();
		}

		public void Record(string LoginUser)
		{
			QueryParameterCollection QPC = new SQLParam().SQLParams;
			QPC.Add("@trantype","New");
			QPC.Add("@RequestTime",_InitTime);
			QPC.Add("@ClassName",_ClassName);
			QPC.Add("@LoginUser",LoginUser);
			// Elapsed milliseconds: for example 1.2345 s gives 1234.5, which Convert.ToInt32
			// rounds to the even 1234.
			QPC.Add("@TimeSpend",Convert.ToInt32((DateTime.Now-_InitTime).TotalSeconds*1000));
			QPC.Add("@Url",_Url);
			QPC.Add("@SessionID",_SessionID);
			QPC.Add("@IP",Tracer.IPAddress.ToString());
			QPC.Add("@PCName",Tracer.HostName);
			QPC.Add("@Mac",Tracer.HostMac);
			new csRequest().Save("eVisitStatisticsSave_sp",QPC);
		}
	}
}
