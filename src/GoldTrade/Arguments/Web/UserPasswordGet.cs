/*
 * Identifies a user by name, email and site mark.
 */
namespace Arguments.Web
{
    public class UserPasswordGet
    {
        public string Email { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
