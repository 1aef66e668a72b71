namespace Model.CRM
{
    public enum PlayerLogType
    {
        PLOperation,
        EditPlayerInfo,
    }
}
