/*
 * DayOfManageInfo plus the name of its manager.
 */
using Model;

namespace Entity
{
    public class DayOfManageEntity : DayOfManageInfo
    {
        public string ManageName { get; set; }
    }
}
