/*
 * Reads and writes the orgchartset table. Listing, lookup by id, update and insert go to a new
 * orgchartsetService, and delete goes through DBHelper. GetorgchartsetByAid and
 * modifyorgchartsetByAid work by aid over a Commn connection. The first fills an orgchartset by
 * copying private fields from matching columns, and the second rewrites only cs.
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
    public class orgchartsetManage
    {
        //获取全部
        public List<orgchartset> getAll()
        {
            return new orgchartsetService().SearchAl();
        }

        //通过id查找
        public orgchartset getById(int id)
        {
            return new orgchartsetService().SearchOneById(id);
        }


        //修改
        public int modifyorgchartset(orgchartset el)
        {
            return new orgchartsetService().NonSearch(el, des.修改);
        }
        //添加
        public int Addorgchartset(orgchartset el)
        {
            return new orgchartsetService().NonSearch(el, des.增加);
        }

        //删除
        public int delorgchartset(int id)
        {
            string sql = "delete from orgchartset where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }

        //获取权重通过职位
        public orgchartset GetorgchartsetByAid(string aid)
        {
            orgchartset ocs = null;
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                comm.CommandText = "select * from orgchartset where aid=@aid";
                // A null aid is sent as an empty string, so it matches rows whose aid is empty.
                comm.Parameters.AddWithValue("@aid", aid ?? "");
                SqlDataReader read = comm.ExecuteReader();
                // Each matching row makes a new object, so the last row read wins; with no match
                // the method returns null.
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

        public int modifyorgchartsetByAid(orgchartset  ocs)
        {
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                // Every row with this aid gets the new cs, not just one. ExecuteNonQuery returns
                // how many rows changed, and that count is passed back.
                comm.CommandText = "update orgchartset set cs = @cs where aid = @aid";
                // The cast to object lets ?? send DBNull.Value when the property is null. With a
                // NULL aid, "aid = NULL" matches no row and the result is 0.
                comm.Parameters.AddWithValue("@cs", (object)ocs.Cs ?? DBNull.Value);
                comm.Parameters.AddWithValue("@aid", (object)ocs.Aid ?? DBNull.Value);
                return comm.ExecuteNonQuery();
            }
        }
    }
}
