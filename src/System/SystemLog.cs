/*
 * Appends one error record per call to log.txt beside the running assembly: a separator line, then
 * time, module and message, each written as passed in.
 */
using System;
using System.IO;
using System.Reflection;

namespace System
{
    public class SystemLog
    {
        //---写DB错误日志
        public static void WriteLog(string dateTime, string operate, string erorContent)
        {
            string systemPath = "";
            
            Assembly objExcutingAssembly = Assembly.GetExecutingAssembly();
            // Takes the directory part of the assembly location with its trailing separator kept,
            // so log.txt lands next to the assembly.
            systemPath = objExcutingAssembly.Location.Substring(0, objExcutingAssembly.Location.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            StreamWriter sw = new StreamWriter(systemPath + "log.txt", true);

            sw.WriteLine("*****************************");
            sw.WriteLine("操作时间：" + dateTime);
            sw.WriteLine("操作模块：" + operate);
            sw.WriteLine("错误信息：" + erorContent);
            sw.Close();
        }


    }
}
