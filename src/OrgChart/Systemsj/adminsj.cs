using System.Data;
using Dal;

namespace Systemsj
{
    /// <summary>The trainees and the courses of a class (banji), from the part's database.</summary>
    public class adminsj
    {
        public DataSet banjixueyuan(string banji)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(DBHelper.GetDataTable("select * from xueyuan where banji = @p0", banji));
            return ds;
        }

        public DataSet kechengshzh(string banji)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(DBHelper.GetDataTable("select * from kecheng where banji = @p0", banji));
            return ds;
        }
    }
}
