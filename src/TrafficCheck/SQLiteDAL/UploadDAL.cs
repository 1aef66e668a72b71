using System;
using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 上传记录 (UPLOAD): a record put up for upload, with its 审核状态 SHZT and its 打印, 导出 and
    /// 上传 marks (DYBJ, DCBJ, SCBJ)
    /// </summary>
    public class UploadDAL : IUploadHelper
    {
        private static readonly string[] Flags = { "SHZT", "DYBJ", "DCBJ", "SCBJ" };

        public string insertUpload(string jlid, string shyh, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增上传记录", "insert into UPLOAD(JLID,SHYH,SHSJ) values(@p0,@p1,@p2)", jlid, shyh, DbHelper.Now());
        }

        /// <summary>
        /// 设置记录 (ids "1,2,3") 的一个标记 (type: shzt, dybj, dcbj or scbj) to updateType
        /// </summary>
        public string updateUpload(string id, string type, string updateType, string currentUser)
        {
            string flag = type.ToUpper();
            if (Array.IndexOf(Flags, flag) < 0)
                return "unknown mark " + type;
            return DbHelper.Change(currentUser, "更新上传记录", "update UPLOAD set " + flag + "=@p1 where " + DbHelper.InList("ID", 0), id, updateType);
        }

        public DataSet getUploadInfo(string jlid)
        {
            return DbHelper.Query("select u.*,c.HPHM,c.HPYS,c.JGSJ,c.DDMC from UPLOAD u join V_CLTXJL c on c.JLID=u.JLID where u.JLID=@p0", jlid);
        }

        /// <summary>
        /// by passing time and site, state and marks (each empty: any)
        /// </summary>
        public DataSet searchUploadInfo(string stime, string etime, string shzt, string dybj, string dcbj, string scbj, string ddid)
        {
            return DbHelper.Query("select u.*,c.HPHM,c.HPYS,c.JGSJ,c.DDMC from UPLOAD u join V_CLTXJL c on c.JLID=u.JLID where (@p0='' or c.JGSJ>=@p0) " +
                "and (@p1='' or c.JGSJ<=@p1) and (@p2='' or u.SHZT=@p2) and (@p3='' or u.DYBJ=@p3) and (@p4='' or u.DCBJ=@p4) and (@p5='' or u.SCBJ=@p5) " +
                "and (@p6='' or c.DDID=@p6) order by c.JGSJ", stime, etime, shzt, dybj, dcbj, scbj, ddid);
        }
    }
}
