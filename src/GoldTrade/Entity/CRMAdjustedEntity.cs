namespace Entity
{
    public class CRMAdjustedEntity
    {
    }
}
