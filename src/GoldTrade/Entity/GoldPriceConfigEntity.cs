/*
 * A named gold price config of a site, with its Guid.
 */
using System;

namespace Entity
{
    public class GoldPriceConfigEntity
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public string WebSiteMark { get; set; }
    }
}
