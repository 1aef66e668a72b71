/*
 * Holds only a Guid, which is Guid.Empty until set.
 */
using System;

namespace Model
{
    public class UserWebInfoStorageDB
    {
        public Guid Guid { get; set; }
    }
}
