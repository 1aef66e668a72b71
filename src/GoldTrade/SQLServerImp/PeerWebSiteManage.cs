/*
 * Stores and reads rows of the PeerWebSite table through the shared Connection and Table helpers.
 * Writes report how many rows they changed, and reads come back as PeerWebSite models, with
 * GetList ordered by site name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    /// <summary>
    /// Peer web sites, keyed by PGuid. The int results are the number of rows changed.
    /// </summary>
    public class PeerWebSiteManage
    {
        public int AddSite(PeerWebSite model)
        {
            // Table.Insert answers with a bool, so success becomes 1 and failure 0, matching the
            // row counts the other writes return.
            return Table.Insert(model) ? 1 : 0;
        }

        public int DeleteSite(Guid PGuid)
        {
            return Connection.Execute("DELETE FROM PeerWebSite WHERE PGuid = @p0", PGuid);
        }

        public List<PeerWebSite> GetList(PeerSiteQuery query)
        {
            return Table.Rows<PeerWebSite>(Connection.Query("SELECT * FROM PeerWebSite ORDER BY SiteName").Tables[0]);
        }

        public PeerWebSite GetModel(Guid PGuid)
        {
            DataTable table = Connection.Query("SELECT * FROM PeerWebSite WHERE PGuid = @p0", PGuid).Tables[0];
            // An unknown PGuid yields no row and so null.
            return table.Rows.Count == 0 ? null : Table.Fill(new PeerWebSite(), table.Rows[0]);
        }

        public int UpdateSite(PeerWebSite model)
        {
            return Connection.Execute("UPDATE PeerWebSite SET SiteName = @p0, SiteUrl = @p1 WHERE PGuid = @p2", model.SiteName, model.SiteUrl, model.PGuid);
        }
    }
}
