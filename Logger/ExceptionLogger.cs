/*
 * Formats error and information messages into single lines. It appends each line, stamped with the
 * local time, to the log file whose path the constructor fixes. The three LogError overloads
 * reduce an exception to its type name and message, and all of them end in write. write holds a
 * per-instance lock so lines from threads sharing this logger do not interleave.
 */
using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Appends one dated line per call to "&lt;name&gt;.log" in the program's base directory.
    /// </summary>
    public class ExceptionLogger
    {
        private readonly string m_strLogPath;
        private readonly object m_objLock = new object();

        public ExceptionLogger(string p_strName)
        {
            m_strLogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_strName + ".log");
        }

        public void LogError(string p_strClass, string p_strMethod, Exception p_objException)
        {
            // Example: an IOException "Disk full" raised in Reader.Open gives "ERROR Reader.Open:
            // IOException: Disk full".
            LogError(p_strClass, p_strMethod, p_objException.GetType().Name + ": " + p_objException.Message);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage)
        {
            write("ERROR " + p_strClass + "." + p_strMethod + ": " + p_strMessage);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage, Exception p_objException)
        {
            LogError(p_strClass, p_strMethod, p_strMessage + ": " + p_objException.GetType().Name + ": " + p_objException.Message);
        }

        public void LogInformation(string p_strMessage)
        {
            write("INFO " + p_strMessage);
        }

        private void write(string p_strLine)
        {
            lock (m_objLock)
            {
                File.AppendAllText(m_strLogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + p_strLine + Environment.NewLine);
            }
        }
    }
}
