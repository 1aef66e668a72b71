/*
 * One item inside a package (GuidPackage): name, content, decimal price, creation time and a float
 * time limit.
 */
using System;

namespace Model
{
    public class PLPackageItem
    {
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidPackage { get; set; }
        public string ItemContent { get; set; }
        public string ItemName { get; set; }
        public decimal ItemPrice { get; set; }
        public float PackageTimeLimit { get; set; }
    }
}
