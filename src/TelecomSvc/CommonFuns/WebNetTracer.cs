using System.Net;
using System.Web;

namespace CommonFuns
{
    /// <summary>The browser that sent a web request.</summary>
    public class WebNetTracer : INetTracer
    {
        private readonly HttpRequest request;

        public WebNetTracer(HttpRequest request)
        {
            this.request = request;
        }

        public IPAddress IPAddress
        {
            get { return IPAddress.Parse(request.UserHostAddress); }
        }

        public string HostName
        {
            get { return request.UserHostName; }
        }

        /// <summary>A request does not carry the client's network card address, so this is empty.</summary>
        public string HostMac
        {
            get { return string.Empty; }
        }
    }
}
