/*
 * Settable values; PlayerGuidList starts null and nothing here blocks duplicate Guids in it.
 */
using System;
using System.Collections.Generic;

namespace Arguments.CRM
{
    public class AssignPlayerArgs
    {
        public Guid OperatorGuid { get; set; }
        public string OperatorName { get; set; }
        public List<Guid> PlayerGuidList { get; set; }
    }
}
