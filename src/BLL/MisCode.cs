/*
 * Declares an internal class that has only an empty constructor and holds no state.
 */
namespace BLL
{
	internal class MisCode
	{
		public MisCode()
		{
		}
	}
}
