/*
 * A site-manage entry's code and name, tied to a site by WebGuid.
 */
using System;

namespace Model
{
    public class WebSiteManage
    {
        public string SiteManageCode { get; set; }
        public string SiteManageName { get; set; }
        public Guid WebGuid { get; set; }
    }
}
