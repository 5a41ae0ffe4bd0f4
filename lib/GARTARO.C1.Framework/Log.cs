using System.Diagnostics;

namespace GARTARO.C1.Framework
{
    /// <summary>
    /// The application log. Lines go to the trace listeners of the process (<see cref="Trace"/>).
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// How important a log line is.
        /// </summary>
        public enum TraceLevel
        {
            Diagnostic,
            Info,
            Error
        }

        /// <summary>
        /// The area of the application a log line comes from.
        /// </summary>
        public enum TraceTag
        {
            Default,
            General
        }

        /// <summary>
        /// Writes a line with its level and tag.
        /// </summary>
        public static void LogLine(TraceLevel argLevel, TraceTag argTag, string argMessage)
        {
            Trace.WriteLine($"{argLevel} [{argTag}] {argMessage}");
        }

        /// <summary>
        /// Writes an application-level information line.
        /// </summary>
        public static void LogLineApplication(string argMessage)
        {
            LogLine(TraceLevel.Info, TraceTag.Default, argMessage);
        }

        /// <summary>
        /// Writes an error line and fails a debug assertion: the condition is a programming error.
        /// </summary>
        public static void LogLineAndDebugFail(string argMessage)
        {
            LogLine(TraceLevel.Error, TraceTag.Default, argMessage);
            Debug.Fail(argMessage);
        }
    }
}
