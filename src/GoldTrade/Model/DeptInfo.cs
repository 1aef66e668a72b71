/*
 * Declares a department record with a code, a name, an int Status and two Guids.
 */
using System;

namespace Model
{
    public class DeptInfo
    {
        public string DeptCode { get; set; }
        public string DeptName { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidDept { get; set; }
        public int Status { get; set; }
    }
}
