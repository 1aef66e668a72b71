/*
 * Declares a city record with two name strings and a ProvinceGuid that links it to a province.
 */
using System;

namespace Model
{
    public class CityInfo
    {
        public string CityCNName { get; set; }
        public string CityName { get; set; }
        public Guid Guid { get; set; }
        public Guid ProvinceGuid { get; set; }
    }
}
