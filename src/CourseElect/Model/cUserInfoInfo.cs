/*
 * Plain holder for one user row: ID, name and password.
 */
namespace Model
{
    /// <summary>A user (table cUserInfo).</summary>
    public class cUserInfoInfo
    {
        public int U_ID { get; set; }
        public string U_Name { get; set; }
        public string U_Pwd { get; set; }
    }
}
