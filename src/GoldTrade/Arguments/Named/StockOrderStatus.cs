namespace Arguments
{
    public static partial class Named
    {
        public enum StockOrderStatus
        {
            WrongOrder,
            ProblemOrder,
            NewOrder,
            RelationOrder,
            InvalidOrder,
            PaymentCheck,
            OutOfOrder,
            Payment,
        }
    }
}
