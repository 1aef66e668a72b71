/*
 * Declares upload-record access: adding one for a record id, updating by id and type, and reads by
 * record id or by time span, flags and site.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 上传记录的数据访问
    /// </summary>
    public interface IUploadHelper
    {
        string insertUpload(string jlid, string shyh, string currentUser);
        string updateUpload(string id, string type, string updateType, string currentUser);
        DataSet getUploadInfo(string jlid);
        DataSet searchUploadInfo(string stime, string etime, string shzt, string dybj, string dcbj, string scbj, string ddid);
    }
}
