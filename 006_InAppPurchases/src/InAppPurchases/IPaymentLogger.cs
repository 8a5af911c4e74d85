/*
 * Logs payment messages at four levels, each taking an optional exception; Debug and Error also
 * have overloads that take a params object array.
 */
using System;

namespace InAppPurchases
{
    public interface IPaymentLogger
    {
        void Debug(string message, Exception ex = null);
        void Debug(string message, params object[] ps);

        void Info(string message, Exception ex = null);

        void Warn(string message, Exception ex = null);

        void Error(string message, Exception ex = null);
        void Error(string message, params object[] ps);
    }
}
