namespace Arguments
{
    public static partial class Named
    {
        public enum LockStatus
        {
            No_Lock,
            Normal,
            Locked,
        }
    }
}
