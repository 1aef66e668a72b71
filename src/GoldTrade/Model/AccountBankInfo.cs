/*
 * Declares a class that holds only a Guid, which starts as Guid.Empty until it is set.
 */
using System;

namespace Model
{
    public class AccountBankInfo
    {
        public Guid Guid { get; set; }
    }
}
