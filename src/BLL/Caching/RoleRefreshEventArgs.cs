/*
 * Holds an immutable pair of an EventType and an arbitrary data object, both set once in the
 * constructor and exposed read-only.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;

namespace BLL.Caching
{
    public class RoleRefreshEventArgs
    {
        private object data;
        private EventType eventType;

        public RoleRefreshEventArgs(EventType eventType, object data)
        {
            this.eventType = eventType;
            this.data = data;
        }

        public EventType EventType
        {
            get { return this.eventType; }
        }
        public object Data
        {
            get { return this.data; }
        }
    }
}
