/*
 * A page of character logs with a page total.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class GoldSaleCharacterLogEntity
    {
        public IList<CharacterLog> LogList { get; set; }
        public int PageSum { get; set; }
    }
}
