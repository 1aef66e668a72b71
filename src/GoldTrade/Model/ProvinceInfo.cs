/*
 * A province under a country Guid, with two name forms.
 */
using System;

namespace Model
{
    public class ProvinceInfo
    {
        public Guid CountryGuid { get; set; }
        public Guid Guid { get; set; }
        public string ProvinceCNName { get; set; }
        public string ProvinceName { get; set; }
    }
}
