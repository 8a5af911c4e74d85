/*
 * Extension overloads let callers log with a typed LogCategory instead of a raw number. Each
 * method casts the category to long and forwards it, with the message and an optional exception,
 * to an XLog.Logger method. The shorter overload of each pair passes null as the exception, so
 * both forms reach the same logger call and differ only in whether an exception is attached. The
 * cast keeps the enum's numeric value, so the logger sees exactly the values defined in
 * LogCategory.
 */
using BRITEVEX.Shared.Common.Logging;

namespace BRITEVEX.Shared.Logging
{
	public static class LogCategoryExtension
	{
		public static void Trace(this XLog.Logger logger, LogCategory category, string message)
		{
			// Null stands for "no exception", so both overloads share one logger entry point.
			logger.Trace((long)category, message, null);
		}
		public static void Trace(this XLog.Logger logger, LogCategory category, string message, System.Exception ex)
		{
			logger.Trace((long)category, message, ex);
		}



		public static void Info(this XLog.Logger logger, LogCategory category, string message)
		{
			logger.Trace((long)category, message, null);
		}
		public static void Info(this XLog.Logger logger, LogCategory category, string message, System.Exception ex)
		{
			logger.Trace((long)category, message, ex);
		}



		public static void Debug(this XLog.Logger logger, LogCategory category, string message)
		{
			logger.Trace((long)category, message, null);
		}
		public static void Debug(this XLog.Logger logger, LogCategory category, string message, System.Exception ex)
		{
			logger.Trace((long)category, message, ex);
		}



		public static void Warn(this XLog.Logger logger, LogCategory category, string message)
		{
			logger.Warn((long)category, message, null);
		}
		public static void Warn(this XLog.Logger logger, LogCategory category, string message, System.Exception ex)
		{
			logger.Warn((long)category, message, ex);
		}



		public static void Error(this XLog.Logger logger, LogCategory category, string message)
		{
			logger.Error((long)category, message, null);
		}
		public static void Error(this XLog.Logger logger, LogCategory category, string message, System.Exception ex)
		{
			logger.Error((long)category, message, ex);
		}



		public static void Fatal(this XLog.Logger logger, LogCategory category, string message)
		{
			logger.Fatal((long)category, message, null);
		}
		public static void Fatal(this XLog.Logger logger, LogCategory category, string message, System.Exception ex)
		{
			logger.Fatal((long)category, message, ex);
		}

	}


}
