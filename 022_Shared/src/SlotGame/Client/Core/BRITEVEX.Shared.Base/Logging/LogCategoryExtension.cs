/*
 * Extension overloads let callers pass LogCategory flags to the XLog Logger, which takes the
 * category as a long. Each overload converts the flags to their numeric value and forwards the
 * message and the optional exception.
 */
using System;
using XLog;

namespace BRITEVEX.Shared.Logging
{
    public static class LogCategoryExtension
    {

        /// <summary>
        /// Trace keeps its level and only converts the category.
        /// </summary>
        public static void Trace(this Logger logger, LogCategory category, string message)
        {
            logger.Trace((long) category, message);
        }

        public static void Trace(this Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Trace((long) category, message, ex);
        }

        /// <summary>
        /// Info forwards to the logger's Trace method, not to an Info method, so these messages go
        /// out at the same level as the Trace overloads.
        /// </summary>
        public static void Info(this Logger logger, LogCategory category, string message)
        {
            logger.Trace((long)category, message);
        }

        public static void Info(this Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Trace((long)category, message, ex);
        }

        /// <summary>
        /// Debug likewise forwards to Trace, so the Debug, Info and Trace overloads all share one
        /// level.
        /// </summary>
        public static void Debug(this Logger logger, LogCategory category, string message)
        {
            logger.Trace((long)category, message);
        }

        public static void Debug(this Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Trace((long)category, message, ex);
        }


        /// <summary>
        /// Warn, Error and Fatal forward to the logger method of the same name.
        /// </summary>
        public static void Warn(this Logger logger, LogCategory category, string message)
        {
            logger.Warn((long)category, message);
        }

        public static void Warn(this Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Warn((long)category, message, ex);
        }

        public static void Error(this Logger logger, LogCategory category, string message)
        {
            logger.Error((long)category, message);
        }

        public static void Error(this Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Error((long)category, message, ex);
        }

        public static void Fatal(this Logger logger, LogCategory category, string message)
        {
            logger.Fatal((long)category, message);
        }

        public static void Fatal(this Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Fatal((long)category, message, ex);
        }
    }
}
