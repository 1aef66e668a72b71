using System;
using System.Data;
using DALFactory;
using IDAL;
using Model;

namespace BLL
{
                /// <summary>
                ///　黑名单,含查询，增加，删除。
                /// </summary>
    public class BllHMD
    {
        private readonly IHMDHelper dal = DataAccess.createHMD();

        /// <summary>
        /// 获取黑名单信息
        /// </summary>
        /// <param name="hphm">车牌号码</param>
        /// <param name="hpys">车牌颜色类型</param>
        /// <returns>DataSet</returns>
        public DataSet getHMD(string hphm, string hpys)
        {
            // "-1" is mapped to an empty hpys before the query. Any other value, including "", is
            // passed through. hpys must not be null, since Equals is called on it.
            string temp=hpys;
             if (hpys.Equals("-1"))
            { 
                 temp = "";
            }
             return dal.getHMD(hphm, temp);
        }

        /// <summary>
        /// 获取黑名单信息(分页）
        /// </summary>
        /// <param name="hphm">车牌号</param>
        public DataSet getHMD(string hphm, string hpys, string num, string currentNum)
        {
            // Same "-1" mapping as the unpaged overload, so both agree on the colour filter.
            string temp = hpys;
            if (hpys.Equals("-1"))
            { 
                temp = "";
            }
            return dal.getHMD(hphm,temp, num, currentNum);
        }
        
        /// <summary>
        /// 新增黑名单
        /// </summary>
        /// <param name="model">HMD Model </param>
        /// <param name="currentUser"> 当前操作的管理员</param>
        ///<returns>1为成功其他为失败</returns>
        public string insertHMD(Hmd model, string currentUser)
        {
           return  dal.insertHMD(model, currentUser);
        }

        /// <summary>
        /// 删除黑名单
        /// </summary>
        /// <param name="hphm">号牌号码</param>
        /// <param name="hpys">号牌颜色</param>
        /// <param name="currentUser">操作人</param>
        ///<returns>1为成功其他为失败</returns>
        public string deleteHMD(string hphm, string hpys, string currentUser)
        {
            // No "-1" mapping here. hpys is passed exactly as received.
            return dal.deleteHMD(hphm,hpys,currentUser);
        }
         
        /// <summary>
        /// 获取黑名单总数
        /// </summary>
        /// <param name="hphm">车牌号码</param>
        public string getCount(string hphm, string hpys)
        {  
            // Applies the same mapping, so the count agrees with getHMD for the same arguments.
            string temp=hpys;
             if (hpys.Equals("-1"))
            {
                temp = "";
            }
            return dal.getCount(hphm,temp);
        }
    
    }
}
