using System;
using System.Linq;
using System.Reflection;

namespace Example
{
    /// <summary>
    /// Example.exe &lt;Part&gt;: runs a few jobs of one part on a fresh database and prints what comes back.
    /// Each part's entry is the class &lt;Part&gt;Example with a static Run() in its own file.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Type[] parts = typeof(Program).Assembly.GetTypes()
                .Where(t => t.Namespace == "Example" && t.Name.EndsWith("Example") && t.GetMethod("Run") != null)
                .OrderBy(t => t.Name).ToArray();
            Type part = args.Length == 0 ? null : parts.FirstOrDefault(t => t.Name == args[0] + "Example");
            if (part == null)
            {
                Console.WriteLine("usage: Example.exe <part>");
                Console.WriteLine("parts: " + string.Join(", ", parts.Select(t => t.Name.Substring(0, t.Name.Length - "Example".Length))));
                return 1;
            }
            part.GetMethod("Run").Invoke(null, null);
            return 0;
        }
    }
}
