/*
 * Gives the admin table its basic reads and writes plus a lookup by the un column. Listing, lookup
 * by id, update and insert each go to a new adminService, with des.修改 or des.增加 choosing the
 * write. Delete builds its own statement for DBHelper. GetadminByUn runs a parameterised query
 * over a Commn connection and fills an admin by reflection.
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
    public class adminManage
    {
        //获取全部
        public List<admin> getAll()
        {
            return new adminService().SearchAl();
        }

        //通过id查找
        public admin getById(int id)
        {
            return new adminService().SearchOneById(id);
        }


        //修改
        public int modifyadmin(admin el)
        {
            return new adminService().NonSearch(el, des.修改);
        }
        //添加
        public int Addadmin(admin el)
        {
            return new adminService().NonSearch(el, des.增加);
        }

        //删除
        public int deladmin(int id)
        {
            string sql = "delete from admin where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }
        //登录用户验证
        public admin GetadminByUn(string un)
        {
            admin el = null;
            using (Commn conn = new Commn())
            {
                SqlConnection con = conn.getcon();
                SqlCommand comm = con.CreateCommand();
                comm.CommandText = "select * from admin where un = @un";
                // A null name is sent as an empty string, so it looks for rows whose un is empty
                // instead of binding NULL.
                comm.Parameters.AddWithValue("@un", un ?? "");
                SqlDataReader read = comm.ExecuteReader();
                // Each matching row replaces el, so with several matches the last row read is
                // returned; with no match the result stays null.
                while (read.Read())
                {
                    el = new admin();
                    // Each private instance field is matched to the column of the same name. NULL
                    // columns are skipped, leaving the field at its default; other values go
                    // through Convert.ChangeType to the field's type.
                    foreach (FieldInfo f in el.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(el, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                }

            }
            return el;
        }
    }
}
