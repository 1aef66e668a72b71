/*
 * Empty class with no members, so an instance carries no values.
 */
namespace Arguments
{
    public class AccountDayQuery
    {
    }
}
