/*
 * Appends one timing record per call to performanceLog.txt beside the running assembly, opening
 * and closing the file each time. The operation code chooses the label, and only
 * non-initialization records add the record count and search condition.
 */
using System;
using System.IO;
using System.Reflection;
namespace BLL
{
    public class PerformanceLog
    {
        //---写DB使用时间日志
        public static void WritePerformanceLog(string formName, string operateType, DateTime startTime, DateTime endTime, double recordCount, string searchCondition)
        {
            string systemPath = "";

            Assembly objExcutingAssembly = Assembly.GetExecutingAssembly();
            // Keeps the trailing separator, so the file name appends directly.
            systemPath = objExcutingAssembly.Location.Substring(0, objExcutingAssembly.Location.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            StreamWriter sw = new StreamWriter(systemPath + "performanceLog.txt", true);

            sw.WriteLine("******************************************************");
            sw.WriteLine("页面名称：" + formName);

            // Codes are compared after trimming; any code other than 0 or 1 is logged as detail
            // viewing.
            if (operateType.Trim() == "0")
            {
                sw.WriteLine("操作类别：初始化");
            }
            else if (operateType.Trim() == "1")
            {
                sw.WriteLine("操作类别：检索");
            }
            else
            {
                sw.WriteLine("操作类别：查看明细");
            }
            sw.WriteLine("开始时间：" + startTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            sw.WriteLine("结束时间：" + endTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            TimeSpan ts =  endTime - startTime;
            // Rounded to one decimal: a 1.26 second gap logs as 1.3.
            sw.WriteLine("时 间 差：" + System.Math.Round(ts.TotalSeconds, 1) + "秒");

            if (operateType.Trim() != "0")
            {
                sw.WriteLine("记 录 数："+recordCount.ToString()+"件");
                sw.WriteLine("检索条件：" + searchCondition);
            }

            sw.Close();
        }


    }
}
