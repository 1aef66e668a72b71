/*
 * Runs one of two adminsj queries for a given banji value and returns only the first table of the
 * result.
 */
using System.Data;
using Systemsj;
namespace Bll
{
    public class banjitable
    {
        public banjitable()
        { }
        public DataTable xueyuanxinxi(string banji)
        {
            DataTable xueyuan;
            // Each call builds its own adminsj, so no state is shared between calls.
            adminsj s = new adminsj();
            xueyuan = s.banjixueyuan(banji).Tables[0];
            return xueyuan;
        }
       
        public DataTable kecheng(string banji)
        {
            DataTable kecheng;
            adminsj s = new adminsj();
            kecheng = s.kechengshzh(banji).Tables[0];
            return kecheng;
        }
    }
}
