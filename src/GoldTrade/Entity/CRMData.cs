/*
 * Pairs a CRMCmd with the CRM order it applies to.
 */
using Model;

namespace Entity
{
    public class CRMData
    {
        public CRMCmd Cmd { get; set; }
        public CRMOrderInfo Info { get; set; }
    }
}
