/*
 * A country with English and Chinese names and its provinces.
 */
using System;
using System.Collections.Generic;

namespace Entity
{
    public class CountryEntity
    {
        public string CountryCNName { get; set; }
        public string CountryName { get; set; }
        public Guid Guid { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check.
        /// </summary>
        public List<ProvinceEntity> ProvinceList { get; set; } = new List<ProvinceEntity>();
    }
}
