/*
 * Declares sending of collected crashes, either in bulk or for one given trace, with events before
 * each send, after it and on failure.
 */
using System;
using System.Threading.Tasks;

namespace Core.Crashes
{
    public interface ICrashSender
    {
        event Action<string> CrashSending;

        event Action<string> CrashSent;

        event Action<string, Exception> CrashSendFailed;

        ICrashSender Configure(CrashCollector crashCollector);

        Task<int> Send();

        Task<bool> Send(string stackTrace, string description, string userId = null);
    }
}
