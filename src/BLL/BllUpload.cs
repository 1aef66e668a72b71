/*
 * Records and updates upload entries through the IUploadHelper data helper. updateUpload takes a
 * comma-separated id list and, above 800 ids, splits it into text chunks. It sends the chunks to
 * the data layer one at a time and stops at the first result other than "1". The other methods
 * pass their arguments through unchanged.
 */
using System;
using System.Data;
using IDAL;
using DALFactory;
using System.Collections.Generic;


namespace BLL
{
    public class BllUpload
    {
        private readonly IUploadHelper dal = DataAccess.createUpload();
        public string insertUpload(string jlid, string shyh, string currentUser)
        {
            return dal.insertUpload(jlid, shyh, currentUser);
        }

        public string updateUpload(string id, string type, string updateType, string currentUser)
        {
            string returnResult = "1";
            string[] allArrString = id.Split(',');
            string returnstr = "";
            List<string> strLit = new List<string>();
            // The count test is on ids, but chunks are cut by text length: a chunk closes once its
            // text passes 800 characters. With four-character ids (five including the comma), a
            // chunk closes at 805 characters and holds 161 ids.
            if (allArrString.Length > 800)
            {
                for (int j = 0; j < allArrString.Length; j++)
                {
                    if (returnstr.Length > 800)
                    {
                        strLit.Add(returnstr);
                        returnstr = "";
                    }
                    returnstr += allArrString[j] + ",";
                }
                if (returnstr.Trim(',').Length > 0)
                {
                    // Keeps the last partial chunk and ends it with a single comma, like the other
                    // chunks.
                    strLit.Add(returnstr.TrimEnd(',') + ",");
                }
            }
            else
            {
                returnstr = "";
                for (int j = 0; j < allArrString.Length; j++)
                {
                    returnstr = returnstr + allArrString[j];
                    if (j != allArrString.Length - 1)
                    {
                        returnstr = returnstr + ",";
                    }
                }
                strLit.Add(returnstr);
            }

            for (int j = 0; j < strLit.Count; j++)
            {
                // An empty id gives one empty entry, which is skipped, so the method returns "1"
                // without calling the data layer.
                if (!(strLit[j].ToString().Length == 1 || strLit[j].Equals("")))
                {
                    // On the chunked path, this removes the trailing comma from each chunk.
                    string idTwo = strLit[j].ToString().Substring(0, strLit[j].ToString().Length - 1);
                    returnResult = dal.updateUpload(idTwo, type, updateType, currentUser);
                    // Stops at the first chunk whose result is not "1" and returns that result;
                    // later chunks are not sent.
                    if (returnResult != "1")
                    {
                        break;
                    }
                }
            }
            return returnResult;
        }
        /// <summary>
        /// 上传记录查询 -知道jlid
        /// </summary>
        /// <param name="jlid">图片记录查询</param>
        /// <returns>Data</returns>
        public DataSet getUploadInfo(string jlid)
        {
            return dal.getUploadInfo(jlid);
        }

        public DataSet searchUploadInfo(string stime, string etime, string shzt, string dybj , string dcbj, string scbj, string ddid)
        {
            return dal.searchUploadInfo(stime, etime, shzt, dybj, dcbj, scbj, ddid);
        }
    }
}
