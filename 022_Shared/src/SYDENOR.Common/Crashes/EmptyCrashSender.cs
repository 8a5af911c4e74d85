/*
 * A do-nothing crash sender: Configure hands back the same instance, the batch Send reports zero
 * crashes sent, the single Send reports false, and none of its events is ever raised.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Crashes;
using Core.Diag;

namespace SYDENOR.Common.Crashes
{
    public class EmptyCrashSender : ICrashSender
    {
        /// <summary>
        /// Each event starts with an empty handler, so subscribers can attach without null checks;
        /// nothing in this class raises any of them.
        /// </summary>
        public event Action<string> CrashSending = _ => { };

        public event Action<string> CrashSent = _ => { };
        public event Action<string, Exception> CrashSendFailed = (_, __) => { };

        public ICrashSender Configure(CrashCollector crashCollector)
        {
            return this;
        }

        public Task<int> Send()
        {
            return Task.FromResult(0);
        }

        public Task<bool> Send(string stackTrace, string description, string userId = null)
        {
            return Task.FromResult(false);
        }
    }
}
