/*
 * Carries four extra account text fields; the AccountInfo constructor fills whichever of them
 * AccountInfo has as same-named column properties of an assignable type.
 */
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class AccountEntity
    {
        public AccountEntity()
        {
        }
        public AccountEntity(AccountInfo info)
        {
            Table.Copy(info, this);
        }

        public string ArmoryLink { get; set; }
        public string CDKEY { get; set; }
        public string RegisterAddress { get; set; }
        public string RidingSkill { get; set; }
    }
}
