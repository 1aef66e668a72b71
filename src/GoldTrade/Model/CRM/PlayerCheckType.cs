namespace Model.CRM
{
    public enum PlayerCheckType
    {
        AccountCheck,
        OrderCheck,
        ManagerChange,
    }
}
