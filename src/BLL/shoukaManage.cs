/*
 * Reads and writes the shouka table. Listing, lookup by id, update and insert go to a new
 * shoukaService per call, with des.修改 or des.增加 choosing the write. Delete goes through DBHelper.
 * GetshoukaByEid queries shouka by enumber but returns an orgchartset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Dal;
using SqlConnection = Mono.Data.Sqlite.SqliteConnection; using SqlCommand = Mono.Data.Sqlite.SqliteCommand; using SqlDataReader = Mono.Data.Sqlite.SqliteDataReader;
using System.Reflection;

namespace Bll
{
    public class shoukaManage
    {
        //获取全部
        public List<shouka> getAll()
        {
            return new shoukaService().SearchAl();
        }

        //通过id查找
        public shouka getById(int id)
        {
            return new shoukaService().SearchOneById(id);
        }


        //修改
        public int modifyshouka(shouka el)
        {
            return new shoukaService().NonSearch(el, des.修改);
        }
        //添加
        public int Addshouka(shouka el)
        {
            return new shoukaService().NonSearch(el, des.增加);
        }

        //删除
        public int delshouka(int id)
        {
            string sql = "delete from shouka where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }


        //获取权重通过编号
        public orgchartset GetshoukaByEid(string enumber)
        {
            orgchartset ocs = null;
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                // Rows come from shouka while the object filled is an orgchartset. Each private
                // field of orgchartset is therefore looked up by name among shouka's columns, and
                // NULL columns are skipped.
                comm.CommandText = "select * from shouka where enumber=@enumber";
                comm.Parameters.AddWithValue("@enumber", enumber ?? "");
                SqlDataReader read = comm.ExecuteReader();
                // Each row makes a new object, so several matches return the last one read, and
                // none returns null.
                while (read.Read())
                {
                    ocs = new orgchartset();
                    foreach (FieldInfo f in ocs.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(ocs, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                }
            }
            return ocs;
        }
    }
}
