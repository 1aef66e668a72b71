/*
 * Paged order query criteria. Client and Status are nullable, so an unset value stays distinct
 * from zero.
 */
namespace Arguments
{
    public class PLOrderQuery
    {
        public System.Guid? Client { get; set; }
        public string Email { get; set; }
        public string[] GameSeverCode { get; set; }
        public string OrderCode { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int? Status { get; set; }
    }
}
