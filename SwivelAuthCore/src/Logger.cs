using System;
using System.IO;

namespace com.cydalix.authprovider
{
    /// <summary> 
    ///     Small logging class to log events
    /// </summary>
    public class Logger
    {
        private readonly string logFile;
        private readonly string backupLogFile;
        private readonly LoggingLevel logLevel;

        private static Logger defaultLogger;

        /// <summary>
        /// Gets the default logger using the log file and level from SwivelSettings.
        /// </summary>
        public static Logger DefaultLogger
        {
            get
            {
                // If no settings are available, revert to debug logging.
                if (!SwivelSettings.Configured)
                {
                    return new Logger(SwivelSettings.LogFile, LoggingLevel.Debug);
                }

                if (defaultLogger == null)
                {
                    var settings = SwivelSettings.SettingsFromConfiguration;
                    defaultLogger = new Logger(SwivelSettings.LogFile, settings.LogLevel);
                }

                return defaultLogger;
            }
        }

        /// <summary>
        /// Create a new instance of the Logger class with the specified log
        /// file location and logging settings. 
        /// </summary>
        /// <param name="location">Path and filename pattern to log events to.</param>
        /// <param name="level">Verbosity of logger</param>
        public Logger(string location, LoggingLevel level)
        {
            logFile = location;
            logLevel = level;
            backupLogFile = "C:\\Users\\Public\\Documents\\SwivelAuthProvider.log";
        }

        /// <summary>
        /// Write a log message with LogLevel Debug if debug logging is enabled in the settings
        /// </summary>
        /// <param name="format">C# format string to use</param>
        /// <param name="args">format arguments</param>
        public void LogDebug(string format, params object[] args)
        {
            if (logLevel == LoggingLevel.Debug)
            {
                Write(LoggingLevel.Debug, format, args);
            }
        }

        /// <summary>
        /// Write a log message with LogLevel Info if info or debug logging is enabled in the settings
        /// </summary>
        /// <param name="format">C# format string to use</param>
        /// <param name="args">format arguments</param>
        public void LogInfo(string format, params object[] args)
        {
            if (logLevel >= LoggingLevel.Info)
            {
                Write(LoggingLevel.Info, format, args);
            }
        }

        /// <summary>
        /// Write a log message with error logging if error or a higher level is enabled in the settings
        /// </summary>
        /// <param name="format">C# format string to use</param>
        /// <param name="args">format arguments</param>
        public void LogError(string format, params object[] args)
        {
            if (logLevel >= LoggingLevel.Error)
            {
                Write(LoggingLevel.Error, format, args);
            }
        }

        /// <summary>
        /// Write a log message with specified level to the log.
        /// </summary>
        /// <param name="level">logging level to report</param>
        /// <param name="format">C# format string to use</param>
        /// <param name="args">format arguments</param>
        private void Write(LoggingLevel level, string format, params object[] args)
        {
            DateTime now = DateTime.Now;

            try
            {
                using (StreamWriter sw = new StreamWriter(String.Format(logFile, now.ToString("yyyy-MM-dd")), true))
                {
                    sw.Write("{0:s}\t{1}\t{2}\r\n", now, level, String.Format(format, args));
                }
            }
            catch
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(String.Format(backupLogFile, now.ToString("yyyy-MM-dd")), true))
                    {
                        sw.Write("{0:s}\t{1}\t{2}\r\n", now, level, String.Format(format, args));
                    }
                }
                catch
                {
                }
            }
        }
    }
}
