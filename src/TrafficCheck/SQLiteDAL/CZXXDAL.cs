/*
 * Keeps owner rows in CZXX through DbHelper. Filter turns a Czxx into the three parameters the
 * shared Where fragment expects, so the paged listing, the full listing and the count apply the
 * same conditions; changes are logged for the current user.
 */
using System;
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 车主信息 (CZXX), one row a plate (号牌号码 and 颜色); queries match the model's plate
    /// (a LIKE pattern), colour and owner's name (in part) where they are given
    /// </summary>
    public class CZXXDAL : ICZXXHelper
    {
        private const string Where = " from CZXX where HPHM like @p0 and (@p1='' or HPYS=@p1) and ifnull(CZXM,'') like '%'||@p2||'%'";

        private static object[] Filter(Czxx czxx)
        {
            // The order must stay @p0 to @p2; an empty plate becomes % to match every plate, and a
            // null colour or name becomes empty so that test is off.
            return new object[] { string.IsNullOrEmpty(czxx.HPHM) ? "%" : czxx.HPHM, czxx.HPYS ?? "", czxx.CZXM ?? "" };
        }

        /// <summary>
        /// 新增, or update the owner of a plate already there
        /// </summary>
        public string addAndUpdate(Czxx czxx, string currentUser)
        {
            // Values follow Upsert's column order HPHM,HPYS,CZXM,LXDH,LXDZ; on a conflict with an
            // existing plate and colour, only the three other columns are overwritten.
            return DbHelper.Change(currentUser, "保存车主信息", DbHelper.Upsert("CZXX", "HPHM,HPYS", "CZXM,LXDH,LXDZ"), czxx.HPHM, czxx.HPYS, czxx.CZXM, czxx.LXDH, czxx.LXDZ);
        }

        public DataSet getCZXX(Czxx czxx, string num, string currentNum)
        {
            // Page turns num and currentNum into limit and offset, so num 20 with currentNum 3
            // skips 40 rows and returns up to 20.
            return DbHelper.Query("select *" + Where + " order by ID" + DbHelper.Page(num, currentNum), Filter(czxx));
        }

        public DataSet getCZXX(Czxx czxx)
        {
            return DbHelper.Query("select *" + Where + " order by ID", Filter(czxx));
        }

        public string delCZXX(string id, string currentUser)
        {
            return DbHelper.Change(currentUser, "删除车主信息", "delete from CZXX where ID=@p0", id);
        }

        public string insertCZXX(Czxx czxx, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增车主信息", "insert into CZXX(HPHM,HPYS,CZXM,LXDH,LXDZ) values(@p0,@p1,@p2,@p3,@p4)", czxx.HPHM, czxx.HPYS, czxx.CZXM, czxx.LXDH, czxx.LXDZ);
        }

        public string updateCZXX(Czxx czxx, string currentUser)
        {
            return DbHelper.Change(currentUser, "更新车主信息", "update CZXX set HPHM=@p1,HPYS=@p2,CZXM=@p3,LXDH=@p4,LXDZ=@p5 where ID=@p0", czxx.ID, czxx.HPHM, czxx.HPYS, czxx.CZXM, czxx.LXDH, czxx.LXDZ);
        }

        public int getCount(Czxx czxx)
        {
            return Convert.ToInt32(DbHelper.Scalar("select count(*)" + Where, Filter(czxx)));
        }
    }
}
