/*
 * Bundles an AccountGameConfig's column values, copied by Table.Copy, with the account property
 * list passed in, which is stored, not copied.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class AccountConfig : AccountGameConfig
    {
        public AccountConfig()
        {
        }
        public AccountConfig(AccountGameConfig config, IList<AccountProperty> properties)
        {
            Table.Copy(config, this);
            Properties = properties;
        }

        public IList<AccountProperty> Properties { get; set; }
    }
}
