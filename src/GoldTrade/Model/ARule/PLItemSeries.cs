/*
 * Adds enum PLItemSeries to ARule: seven lowercase members, seriesdescribe 0 through gamecode 6.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLItemSeries
        {
            seriesdescribe,
            seriesindex,
            seriesname,
            seriesstatus,
            seriestype,
            websitemark,
            gamecode,
        }
    }
}
