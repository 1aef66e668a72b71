/*
 * Gives the slsz table its CRUD operations. Reads, updates and inserts go to a new slszService per
 * call, while delete sends a statement to DBHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Dal;
using System.Data.SqlClient;

namespace Bll
{
    public class slszmanage
    {
        //获取全部
        public List<slsz> getAll()
        {
            return new slszService().SearchAl();
        }

        //通过id查找
        public slsz getById(int id)
        {
            return new slszService().SearchOneById(id);
        }


        //修改
        public int modifyslsz(slsz el)
        {
            return new slszService().NonSearch(el, des.修改);
        }
        //添加
        public int Addslsz(slsz el)
        {
            return new slszService().NonSearch(el, des.增加);
        }

        //删除
        public int delslsz(int id)
        {
            // id is an int, so the text always ends in a plain number.
            string sql = "delete from slsz where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }
    }
}
