namespace Arguments
{
    public static partial class Named
    {
        public enum AccountOperationType
        {
            Add,
            Modify,
            Delete,
        }
    }
}
