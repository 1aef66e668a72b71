/*
 * Account operation kinds numbered from 1: Add 1, Modify 2, Delete 3.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum AccountOperationType
        {
            Add = 1,
            Modify,
            Delete,
        }
    }
}
