/*
 * Gives the jigou table its CRUD operations. Reads, updates and inserts go to a new jigouService
 * per call, while delete sends a statement to DBHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Dal;
using System.Data.SqlClient;

namespace Bll
{
    public class jigouManage
    {
        //获取全部
        public List<jigou> getAll()
        {
            return new jigouService().SearchAl();
        }

        //通过id查找
        public jigou getById(int id)
        {
            return new jigouService().SearchOneById(id);
        }


        //修改
        public int modifyjigou(jigou el)
        {
            return new jigouService().NonSearch(el, des.修改);
        }
        //添加
        public int Addjigou(jigou el)
        {
            return new jigouService().NonSearch(el, des.增加);
        }

        //删除
        public int deljigou(int id)
        {
            // id is an int, so the text always ends in a plain number.
            string sql = "delete from jigou where id = " + id;
            int i = DBHelper.ExecuteCommand(sql);
            return i;
        }
    }
}
