/*
 * Declares picture-record reads: by raw command text, by id and type, and by another SQL string.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 图片记录的数据访问
    /// </summary>
    public interface ITPJLHelper
    {
        DataSet getTPJL(string cmdText);
        DataSet getTPJLById(string id, string type);
        DataSet getSingleTPJL(string strsql);
    }
}
