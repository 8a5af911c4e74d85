/*
 * Logging sink for service connection messages, taking format arguments or an exception.
 */
using System;

namespace InAppPurchases.Android.Common
{
    public interface IServiceConnectionLogger
    {
        void Info(string message, params object[] ps);
        void Error(string message, Exception ex = null);
        void Error(string message, params object[] ps);
    }
}
