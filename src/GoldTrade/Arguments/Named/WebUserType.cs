namespace Arguments
{
    public static partial class Named
    {
        public enum WebUserType
        {
            // a bit of a web user's UserType
            SuperAdmin = 1,
        }
    }
}
