/*
 * Gives the tjsj table its CRUD operations. Reads, updates and inserts go to a new tjsjService per
 * call, while delete sends a statement to DBHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Dal;
using System.Data.SqlClient;

namespace Bll
{
    public class tjsjManage
    {
        //获取全部
        public List<tjsj> getAll()
        {
            return new tjsjService().SearchAl();
        }

        //通过id查找
        public tjsj getById(int id)
        {
            return new tjsjService().SearchOneById(id);
        }


        //修改
        public int modifytjsj(tjsj el)
        {
            return new tjsjService().NonSearch(el, des.修改);
        }
        //添加
        public int Addtjsj(tjsj el)
        {
            return new tjsjService().NonSearch(el, des.增加);
        }

        //删除
        public int deltjsj(int id)
        {
            // id is an int, so the text always ends in a plain number.
            string sql = "delete from tjsj where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }
    }
}
