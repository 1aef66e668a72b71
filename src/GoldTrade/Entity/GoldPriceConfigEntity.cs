using System;

namespace Entity
{
    public class GoldPriceConfigEntity
    {
        public Guid Guid { get; set; }
    }
}
