namespace BLL
{
    /// <summary>
    /// Writes the CRM player log.
    /// </summary>
    public class PlayerLog
    {
        /// <summary>
        /// Stores the entry under the given operator's name.
        /// </summary>
        public static void Add(Model.PlayerLog loginfo, string Username)
        {
            loginfo.ManageName = Username;
            DAL.CRMManager.PlayerLogAdd(loginfo);
        }
    }
}
