/*
 * A manager record: name, its own Guid and a separate ManageGuid, a group Guid, creation time,
 * email, coupon and remark, plus one string for each of six instant-messaging or social accounts.
 * It is data only, with no logic.
 */
using System;

namespace Model
{
    public class ManageInfo
    {
        public string Aim { get; set; }
        public string Coupon { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public string FaceBook { get; set; }
        public Guid GroupGuid { get; set; }
        public string Gtalk { get; set; }
        public Guid Guid { get; set; }
        public string MSN { get; set; }
        public Guid ManageGuid { get; set; }
        public string ManageName { get; set; }
        public string MySpace { get; set; }
        public string Remark { get; set; }
        public string Yahoo { get; set; }
    }
}
