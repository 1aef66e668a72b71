namespace Entity
{
    public class ConfigPriceSetEntity
    {
    }
}
