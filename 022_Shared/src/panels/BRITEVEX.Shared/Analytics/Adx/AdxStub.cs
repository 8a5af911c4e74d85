/*
 * An IAdx implementation that does no work: Initialize only writes a log line, both send methods
 * return an already completed task, and Referral resolves to an empty string.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Shared.Analytics
{
    public class AdxStub : IAdx
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("AdxStub");

        public Task Initialize()
        {
            Log.Info("Initialize");
            return TaskUtils.CompletedTask;
        }

        public Task<string> Referral
        {
            // A new completed task is created on every read of the property.
            get { return Task.FromResult(string.Empty); }
        }
        public Task SendEvent(string eventName, string data = null)
        {
            return TaskUtils.CompletedTask;
        }
        public Task SendSaleEvent(string data, IPayment payment)
        {
            return TaskUtils.CompletedTask;
        }
    }
}
