/*
 * Declares a class with no members, so its instances carry no data.
 */
namespace Model
{
    public class EmailOrderStatus
    {
    }
}
