/*
 * Hands callers their data access objects through the IDAL interfaces, each backed by the
 * SQLiteDAL class of the same stem, so callers depend only on an interface and the storage behind
 * all of them is chosen here alone. Every method builds a new object on each call, and the factory
 * holds no state, so callers decide how long each object lives.
 */
using IDAL;

namespace DALFactory
{
    /// <summary>
    /// Creates the program's data access for each IDAL interface (its SQLite implementation in SQLiteDAL)
    /// </summary>
    public sealed class DataAccess
    {
        /// <summary>
        /// Swapping a back end means changing the return here and in each sibling method, while the
        /// interface types stay the same.
        /// </summary>
        public static IBMDHelper createBMD()
        {
            return new SQLiteDAL.BMDDAL();
        }

        public static ICDCSHelper createCDCS()
        {
            return new SQLiteDAL.CDCSDAL();
        }

        public static ICDXXHelper createCDXX()
        {
            return new SQLiteDAL.CDXXDAL();
        }

        public static ICLTXJLHelper createCLTXJL()
        {
            return new SQLiteDAL.CLTXJLDAL();
        }

        public static ICZXXHelper createCZXX()
        {
            return new SQLiteDAL.CZXXDAL();
        }

        public static IDDXXHelper createDDXX()
        {
            return new SQLiteDAL.DDXXDAL();
        }

        public static IDeviceHelper createDevice()
        {
            return new SQLiteDAL.DeviceDAL();
        }

        public static IHMDHelper createHMD()
        {
            return new SQLiteDAL.HMDDAL();
        }

        /// <summary>
        /// This interface has no Helper suffix, unlike its siblings, but its object still comes
        /// from ProBackupDAL.
        /// </summary>
        public static IProBackup createProBackup()
        {
            return new SQLiteDAL.ProBackupDAL();
        }

        public static IQJSZHelper createQJSZ()
        {
            return new SQLiteDAL.QJSZDAL();
        }

        public static IRegionInterfaceHelper createRegionInterface()
        {
            return new SQLiteDAL.RegionInterfaceDAL();
        }

        /// <summary>
        /// Each call returns its own RegionInterfaceConfigDAL, not one shared with
        /// createRegionInterface.
        /// </summary>
        public static IRegionInterfaceConfigHelper createRegionInterfaceConfig()
        {
            return new SQLiteDAL.RegionInterfaceConfigDAL();
        }

        public static ISysLogHelper createSysLog()
        {
            return new SQLiteDAL.SysLogDAL();
        }

        public static ISysconfigHelper createSysconfig()
        {
            return new SQLiteDAL.SysconfigDAL();
        }

        public static ISysverHelper createSysver()
        {
            return new SQLiteDAL.SysverDAL();
        }

        public static ITPJLHelper createTPJL()
        {
            return new SQLiteDAL.TPJLDAL();
        }

        public static IUploadHelper createUpload()
        {
            return new SQLiteDAL.UploadDAL();
        }

        /// <summary>
        /// Two calls give two distinct UserDAL objects, so a reference comparison between them is
        /// false.
        /// </summary>
        public static IUserHelper createUser()
        {
            return new SQLiteDAL.UserDAL();
        }

        public static IUserConfigHelper createUserConfig()
        {
            return new SQLiteDAL.UserConfigDAL();
        }

        public static IUserDeptHelper createUserDept()
        {
            return new SQLiteDAL.UserDeptDAL();
        }

        public static IUserLogHelper createUserLog()
        {
            return new SQLiteDAL.UserLogDAL();
        }

        public static IUserRoleHelper createUserRole()
        {
            return new SQLiteDAL.UserRoleDAL();
        }

        /// <summary>
        /// Adding an IDAL interface means adding a method like this one that returns its SQLiteDAL
        /// class.
        /// </summary>
        public static IWFLXHelper createWFLX()
        {
            return new SQLiteDAL.WFLXDAL();
        }
    }
}
