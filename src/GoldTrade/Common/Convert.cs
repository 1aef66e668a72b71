/*
 * Turns database values into .NET types: a null or DBNull date becomes DateTime.MinValue, and
 * image bytes load through a memory stream.
 */
using System;
using System.Drawing;
using System.IO;

namespace Common
{
    /// <summary>
    /// Conversions of database values.
    /// </summary>
    public static class Convert
    {
        public static DateTime DateTime(object value)
        {
            return value == null || value == DBNull.Value ? System.DateTime.MinValue : System.Convert.ToDateTime(value);
        }

        public static Image ReadImage(byte[] data)
        {
            // The stream stays open because Image.FromStream needs its source stream for the
            // image's lifetime.
            return Image.FromStream(new MemoryStream(data));
        }
    }
}
