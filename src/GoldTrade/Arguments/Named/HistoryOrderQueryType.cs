/*
 * Eight query kinds numbered 0 to 7 in declared order, CHARACTERNAME 0 through CREDITCARD 7, with
 * CHARACTERNAME the default.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum HistoryOrderQueryType
        {
            CHARACTERNAME,
            CREATEIP,
            EMAIL,
            PAYMENTEMAIL,
            PAYMENTPHONE,
            PAYMENTUSERNAME,
            USERNAME,
            CREDITCARD,
        }
    }
}
