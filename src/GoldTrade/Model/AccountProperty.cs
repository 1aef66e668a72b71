/*
 * Declares a record of two Guids, an image name and a Value string, all of them settable.
 */
using System;

namespace Model
{
    public class AccountProperty
    {
        public Guid AccountGameConfigGuid { get; set; }
        public Guid Guid { get; set; }
        public string ImageName { get; set; }
        public string Value { get; set; }
    }
}
