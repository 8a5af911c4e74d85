using System;
using XLog.Formatting.Xml;

namespace BRITEVEX.Shared.Logging
{

    /// <summary>
    ///  Расширение для логгера, добавляющее в качестве категори енумератор
    /// </summary>
    public static class LogCategoryExtension
    {
        #region XLog

        /// <summary>
        /// Логирование с уровнем trace
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        public static void Trace(this XLog.Logger logger, LogCategory category, string message)
        {
            logger.Trace((long)category, message, null);
        }

        /// <summary>
        /// Логирование с уровнем trace
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        /// <param name="ex">Exception. Если в параметре указов null, то исключение игнорируется</param>
        public static void Trace(this XLog.Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Trace((long)category, message, ex);
        }

        /// <summary>
        /// Логирование с уровнем info
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        public static void Info(this XLog.Logger logger, LogCategory category, string message)
        {
            logger.Info((long)category, message, null);
        }

        /// <summary>
        /// Логирование с уровнем info
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        /// <param name="ex">Exception. Если в параметре указов null, то исключение игнорируется</param>
        public static void Info(this XLog.Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Info((long)category, message, ex);
        }

        /// <summary>
        /// Логирование с уровнем debug
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщене</param>
        public static void Debug(this XLog.Logger logger, LogCategory category, string message)
        {
            logger.Debug((long)category, message, null);
        }

        /// <summary>
        /// Логирование с уровнем debug
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщене</param>
        /// <param name="ex">Exception. Если в параметре указов null, то исключение игнорируется</param>
        public static void Debug(this XLog.Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Debug((long)category, message, ex);
        }

        /// <summary>
        /// Логирование с уровнем warning
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        public static void Warn(this XLog.Logger logger, LogCategory category, string message)
        {
            logger.Warn((long)category, message, null);
        }

        /// <summary>
        /// Логирование с уровнем warning
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        /// <param name="ex">Exception. Если в параметре указов null, то исключение игнорируется</param>
        public static void Warn(this XLog.Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Warn((long)category, message, ex);
        }

        /// <summary>
        /// Логирование с уровнем Error
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        public static void Error(this XLog.Logger logger, LogCategory category, string message)
        {
            logger.Error((long)category, message, null);
        }

        /// <summary>
        /// Логирование с уровнем Error
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        /// <param name="ex">Exception. Если в параметре указов null, то исключение игнорируется</param>
        public static void Error(this XLog.Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Error((long)category, message, ex);
        }

        /// <summary>
        /// Логирование с уровнем Fatal
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        public static void Fatal(this XLog.Logger logger, LogCategory category, string message)
        {
            logger.Fatal((long)category, message, null);
        }

        /// <summary>
        /// Логирование с уровнем Fatal
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="category">Категория</param>
        /// <param name="message">Лог сообщение</param>
        /// <param name="ex">Exception. Если в параметре указов null, то исключение игнорируется</param>
        public static void Fatal(this XLog.Logger logger, LogCategory category, string message, Exception ex)
        {
            logger.Fatal((long)category, message, ex);
        }

        #endregion
    }
}
