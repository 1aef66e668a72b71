/*
 * Reports whether a string converts to a DateTime, turning any conversion exception into false.
 */
using System;
using BLL.CS;

namespace BLL.CS
{
    public class ImportDataCheck:BLLBase
    {
        public ImportDataCheck()
        {
        }
        /// <summary>
        /// 檢測時間是否合法
        /// </summary>
        /// <param name="pDatetime"></param>
        /// <returns></returns>
        public bool ChkDateTime(string pDatetime)
        {
            bool RTVal = true;

            try
            {
                // The parsed value is discarded; only whether Convert.ToDateTime throws decides
                // the result.
                DateTime dt = Convert.ToDateTime(pDatetime);
            }
            catch (Exception)
            {
                RTVal = false;
            }

            return RTVal;
        }
    }
}
