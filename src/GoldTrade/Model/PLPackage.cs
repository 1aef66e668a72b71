/*
 * A package for a game and site: name, content, decimal price, index, integer status, creation
 * time, and a time limit held as a float rather than a decimal.
 */
using System;

namespace Model
{
    public class PLPackage
    {
        public DateTime CreateTime { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string PackageComtent { get; set; }
        public int PackageIndex { get; set; }
        public string PackageName { get; set; }
        public decimal PackagePrice { get; set; }
        public int PackageStatus { get; set; }
        public float PackageTimeLimit { get; set; }
        public string WebSiteMark { get; set; }
    }
}
