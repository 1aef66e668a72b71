using System.IO;

namespace Common.FSO
{
    /// <summary>File and folder work on the site's disk; a '\' in a path is the separator of this system.</summary>
    public class FObject
    {
        private static string Local(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static bool IsExist(string path, FsoMethod method)
        {
            return method == FsoMethod.File ? File.Exists(Local(path)) : Directory.Exists(Local(path));
        }

        /// <summary>Deletes the file, or the folder with all it holds.</summary>
        public static void Delete(string path, FsoMethod method)
        {
            if (method == FsoMethod.File)
                File.Delete(Local(path));
            else
                Directory.Delete(Local(path), true);
        }
    }
}
