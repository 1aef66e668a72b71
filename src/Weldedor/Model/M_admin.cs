namespace Weldedor.Model
{
    /// <summary>An administrator (table T_Admin) with the name of its role.</summary>
    public class M_admin
    {
        public string AdminName { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }
}
