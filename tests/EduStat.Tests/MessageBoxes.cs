using System;
using System.Windows.Forms;

namespace EduStat.Tests
{
    /// <summary>Runs code that shows a MessageBox (under Xvfb) and closes each box as it opens; counts them.</summary>
    public static class MessageBoxes
    {
        public static int Closed(Action action)
        {
            int closed = 0;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        f.Close();
                        closed++;
                        break;
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }
    }
}
