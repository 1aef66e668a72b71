/*
 * Implements IPLWorkRoomManage but declares no members of its own.
 */
using IDAL;

namespace SQLServerImp
{
    public class PLWorkRoomManage : IPLWorkRoomManage
    {
    }
}
