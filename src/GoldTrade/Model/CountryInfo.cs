/*
 * Declares a country record of two name strings and a Guid.
 */
using System;

namespace Model
{
    public class CountryInfo
    {
        public string CountryCNName { get; set; }
        public string CountryName { get; set; }
        public Guid Guid { get; set; }
    }
}
