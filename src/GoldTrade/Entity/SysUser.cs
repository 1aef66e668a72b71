/*
 * Wraps a UserSystemInfo record, handed to Table.Copy together with the new instance, and adds IP,
 * a login-check flag and module, game-server and site-mark lists.
 */
using System;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class SysUser : UserSystemInfo
    {
        public SysUser(UserSystemInfo userinfo)
        {
            Table.Copy(userinfo, this);
        }

        public IList<string> GameAndServerList { get; set; }
        public string IP { get; set; }
        public bool LoginCheck { get; set; }
        public List<string> ModuleList { get; set; }
        public IList<string> WebSiteMarkList { get; set; }

        /// <summary>
        /// Takes the Guids of the user's roles.
        /// </summary>
        public void InitRole(IList<Guid> list)
        {
            // A fresh copy keeps later edits to the caller's list out of GuidRoleList; a null
            // argument leaves it null.
            GuidRoleList = list == null ? null : new List<Guid>(list);
        }
    }
}
