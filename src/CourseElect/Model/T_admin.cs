/*
 * Plain holder for one administrator row; its property names let SQLhelper.GetObject fill it,
 * because that method matches columns to properties while ignoring case.
 */
namespace Model
{
    /// <summary>An administrator (table T_admin).</summary>
    public class T_admin
    {
        public int adminID { get; set; }
        public string adminName { get; set; }
        public string adminPwd { get; set; }
        public string adminRealName { get; set; }
        public string adminEmail { get; set; }
        public string adminTel { get; set; }
        public string adminIP { get; set; }
    }
}
