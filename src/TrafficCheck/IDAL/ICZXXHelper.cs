/*
 * Declares owner-information (CZXX) storage keyed by plate number and colour; CZXXDAL implements
 * it with paged and unpaged filtered queries and a matching count.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 车主信息的数据访问
    /// </summary>
    public interface ICZXXHelper
    {
        string addAndUpdate(Czxx czxx, string currentUser);
        DataSet getCZXX(Czxx czxx, string num, string currentNum);
        DataSet getCZXX(Czxx czxx);
        string delCZXX(string id, string currentUser);
        string insertCZXX(Czxx czxx, string currentUser);
        string updateCZXX(Czxx czxx, string currentUser);
        int getCount(Czxx czxx);
    }
}
