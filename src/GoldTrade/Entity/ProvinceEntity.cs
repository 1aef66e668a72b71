/*
 * A province with English and Chinese names, its country's Guid and its cities.
 */
using System;
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class ProvinceEntity
    {
        /// <summary>
        /// Starts as an empty list on construction, not null.
        /// </summary>
        public List<CityInfo> CityList { get; set; } = new List<CityInfo>();
        public Guid CountryGuid { get; set; }
        public Guid Guid { get; set; }
        public string ProvinceCNName { get; set; }
        public string ProvinceName { get; set; }
    }
}
