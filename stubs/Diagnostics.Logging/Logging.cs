// Stand-in for the maker's logging library (Diagnostics.Logging / Diagnostics.Logging.Applet), which no
// registry serves. Only the members the project calls: each Log appends time-stamped lines to one file
// under the "logFilePath" base property, with the "logFileExtension", filtered by "loggingLevel"
// (0 nothing, 1 errors, 2 and information, 3 and traces).
using System;
using System.Collections.Generic;
using System.IO;

namespace Diagnostics.Logging.Applet
{
    /// <summary>The one logging mechanism: every line of a log goes to a single file.</summary>
    public class SingleFileLoggingMethod
    {
    }

    public class LogManager
    {
        private static readonly LogManager instance = new LogManager();
        private readonly Dictionary<string, string> baseProperties = new Dictionary<string, string>();

        public static LogManager Instance
        {
            get { return instance; }
        }

        public void SetBaseProperty(string name, string value)
        {
            lock (baseProperties)
            {
                baseProperties[name] = value;
            }
        }

        public void SetBaseProperty(Log log, string name, string value)
        {
            log.SetProperty(name, value);
        }

        internal string GetBaseProperty(string name, string defaultValue)
        {
            lock (baseProperties)
            {
                string value;
                return baseProperties.TryGetValue(name, out value) ? value : defaultValue;
            }
        }

        /// <summary>A log writing to fileName (its extension replaced by logFileExtension) in logFilePath.</summary>
        public Log GetLog(string fileName)
        {
            string folder = GetBaseProperty("logFilePath", string.Empty);
            string extension = GetBaseProperty("logFileExtension", null);
            if (extension != null)
            {
                fileName = Path.ChangeExtension(fileName, extension);
            }
            return new Log(Path.Combine(folder, fileName), GetBaseProperty("loggingLevel", "3"));
        }
    }

    public class Log
    {
        private readonly string filePath;
        private int level;

        internal Log(string filePath, string level)
        {
            this.filePath = filePath;
            SetProperty("loggingLevel", level);
        }

        internal void SetProperty(string name, string value)
        {
            if (name == "loggingLevel")
            {
                level = int.Parse(value);
            }
        }

        public void Error(string source, string message)
        {
            Write(1, "ERROR", source, message);
        }

        public void Info(string source, string message)
        {
            Write(2, "INFO", source, message);
        }

        public void Trace(string source, string message)
        {
            Write(3, "TRACE", source, message);
        }

        private void Write(int messageLevel, string kind, string source, string message)
        {
            if (messageLevel > level)
            {
                return;
            }
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}{4}", DateTime.Now, kind, source, message, Environment.NewLine);
            lock (this)
            {
                string folder = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.AppendAllText(filePath, line);
            }
        }
    }
}
