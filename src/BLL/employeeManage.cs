/*
 * Reads and writes the employee table. Listing, lookup by id, update and insert go to a new
 * employeeService per call, with des.修改 or des.增加 choosing the write, and delete goes through
 * DBHelper. The other methods each open a Commn connection, run one parameterised select on mart,
 * num, msrid or rssj, and map each row to an employee. That mapping copies every private instance
 * field from the column of the same name, skipping NULL columns. The list methods return an empty
 * list when nothing matches; GetemployeeDyNum returns a single object.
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
    public class employeeManage
    {
        //获取全部
        public List<employee> getAll()
        {
            return new employeeService().SearchAl();
        }

        //通过id查找
        public employee getById(int id)
        {
            return new employeeService().SearchOneById(id);
        }


        //修改
        public int modifyemployee(employee el)
        {
            return new employeeService().NonSearch(el, des.修改);
        }
        //添加
        public int Addemployee(employee el)
        {
            return new employeeService().NonSearch(el, des.增加);
        }

        //删除
        public int delemployee(int id)
        {
            // id is an int, so the statement always ends in a plain number, e.g. id 7 gives
            // "delete from employee where id = 7".
            string sql = "delete from employee where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }




        //通过部门查找部门下所有人员信息
        public List<employee> GetemployeeByMart(string eid)
        {
            List<employee> list = new List<employee>();
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                comm.CommandText = "select * from employee where mart=@mart";
                // A null department is sent as an empty string, so it matches rows whose mart is
                // empty.
                comm.Parameters.AddWithValue("@mart", eid ?? "");
                SqlDataReader read = comm.ExecuteReader();
                while (read.Read())
                {
                    employee el = new employee();
                    // Fields are matched to columns by exact name. A NULL column leaves the field
                    // at its default, and other values are converted to the field's type with
                    // Convert.ChangeType.
                    foreach (FieldInfo f in el.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(el, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                    // A fresh employee is created per row, so each list entry holds one row's
                    // values.
                    list.Add(el);
                }
            }
            return list;
        }


        //通过工号查找人员信息
        public List<employee> GetemployeeByNum(string num)
        {
            List<employee> list = new List<employee>();
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                // This is a substring match, not an exact one. For num "12" the pattern is "%12%",
                // which matches "A123" and "912". A null num concatenates to "%%", which matches
                // every non-null num. Any % or _ inside num also acts as a wildcard.
                comm.CommandText = "select * from employee where num like @num";
                comm.Parameters.AddWithValue("@num", "%" + num + "%");
                SqlDataReader read = comm.ExecuteReader();
                while (read.Read())
                {
                    employee el = new employee();
                    foreach (FieldInfo f in el.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(el, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                    list.Add(el);
                }
            }
            return list;
        }



        public employee GetemployeeDyNum(string num)
        {
            // el is created before the query, so this never returns null; with no match the caller
            // gets an employee whose fields all hold their defaults.
            employee el = new employee();
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                comm.CommandText = "select * from employee where num = @num";
                comm.Parameters.AddWithValue("@num", num ?? "");
                SqlDataReader read = comm.ExecuteReader();
                // If several rows share the num, each row writes over the same object. A column
                // that is NULL in a later row keeps the value from the earlier row.
                while (read.Read())
                {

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


        public List<employee> GetemployeeseByNum(string  num)
        {
            List<employee> list = new List<employee>();
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                // Despite the parameter name, this compares msrid for exact equality; a null
                // argument becomes an empty string.
                comm.CommandText = "select * from employee where msrid = @msrid";
                comm.Parameters.AddWithValue("@msrid", num ?? "");
                SqlDataReader read = comm.ExecuteReader();
                while (read.Read())
                {
                    employee el = new employee();
                    foreach (FieldInfo f in el.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(el, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                    list.Add(el);
                }
            }
            return list;
        }



        //获取日期大于5 年 人员的信息
        public List<employee> GetemployeeseByNum(string num, string datee)
        {
            List<employee> list = new List<employee>();
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                // Combines a substring match on msrid with a cutoff on rssj. For num "3" the
                // pattern is "%3%". A null num gives "%%", so only the rssj test then filters.
                comm.CommandText = "select * from employee where msrid like @msrid and rssj < @rssj";
                comm.Parameters.AddWithValue("@msrid", "%" + num + "%");
                // The cutoff comes from the caller; no date arithmetic happens here. If rssj is
                // stored as text, SQLite compares character by character. In that case dates order
                // correctly only in a fixed-width, year-first form, e.g. "2019-05-01" <
                // "2020-01-01".
                comm.Parameters.AddWithValue("@rssj", datee ?? "");
                SqlDataReader read = comm.ExecuteReader();
                while (read.Read())
                {
                    employee el = new employee();
                    foreach (FieldInfo f in el.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(el, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                    list.Add(el);
                }
            }
            return list;
        }

        //获取日期大于5 年 的人员的信息 
        public List<employee> GetemployeeseByDate( string datee)
        {
            List<employee> list = new List<employee>();
            using (Commn db = new Commn())
            {
                SqlConnection con = db.getcon();
                SqlCommand comm = con.CreateCommand();
                // Same cutoff rule as the previous method, with no msrid filter; a null date
                // becomes "", and no text sorts below "".
                comm.CommandText = "select * from employee where rssj < @rssj";
                comm.Parameters.AddWithValue("@rssj", datee ?? "");
                SqlDataReader read = comm.ExecuteReader();
                while (read.Read())
                {
                    employee el = new employee();
                    foreach (FieldInfo f in el.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (!Convert.IsDBNull(read[f.Name]))
                        {
                            f.SetValue(el, Convert.ChangeType(read[f.Name], f.FieldType));
                        }
                    }
                    list.Add(el);
                }
            }
            return list;
        }
    }
}
