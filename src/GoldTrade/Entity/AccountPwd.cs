/*
 * An account name and Guid with a list of its property values.
 */
using System;
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class AccountPwd
    {
        public string Account { get; set; }
        public Guid AccountGuid { get; set; }
        public List<AccountPropertyValue> ValueList { get; set; }
    }
}
