/*
 * Adds enum SystemMoneyRate to ARule: MoneyName 0, MoneyRate 1, MoneyUnit 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SystemMoneyRate
        {
            MoneyName,
            MoneyRate,
            MoneyUnit,
        }
    }
}
