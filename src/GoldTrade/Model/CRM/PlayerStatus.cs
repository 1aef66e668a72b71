namespace Model.CRM
{
    public enum PlayerStatus
    {
        Failed,
        ConfirmFailed,
        ToBeChecked,
        VisitCheck,
        Formal,
    }
}
