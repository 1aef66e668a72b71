/*
 * A ServerCodeAccount plus the account's name and password.
 */
using Model;

namespace Entity
{
    public class AccountServerEntity : ServerCodeAccount
    {
        public string AccountName { get; set; }
        public string AccountPassWord { get; set; }
    }
}
