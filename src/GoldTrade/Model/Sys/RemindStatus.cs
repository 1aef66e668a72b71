/*
 * Single-member enum; Wait is 0, which is also the default of the type.
 */
namespace Model.Sys
{
    public enum RemindStatus
    {
        Wait,
    }
}
