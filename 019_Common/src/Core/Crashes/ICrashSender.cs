using System;
using System.Threading.Tasks;

namespace Core.Crashes
{
    /// <summary>Sends the stored crash reports to a crash service.</summary>
    public interface ICrashSender
    {
        event Action<string> CrashSending;

        event Action<string> CrashSent;

        event Action<string, Exception> CrashSendFailed;

        ICrashSender Configure(CrashCollector crashCollector);

        /// <summary>Sends every stored crash; returns how many were sent.</summary>
        Task<int> Send();

        Task<bool> Send(string stackTrace, string description, string userId = null);
    }
}
