namespace Model
{
    public class AccountRecordData
    {
    }
}
