using System;
using System.IO;

namespace VelviBex
{
    /// <summary>
    /// Appends the plug-in's log lines to a file.
    /// </summary>
    public class LogWriter
    {
        private string logPath;

        public LogWriter(string path)
        {
            logPath = path;
        }

        public void WL(string text)
        {
            File.AppendAllText(logPath, text + Environment.NewLine);
        }
    }
}
