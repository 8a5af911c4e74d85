/*
 * Implements IAdx by forwarding initialization, referral lookup and events to the injected
 * AdxConnect. Sale events do nothing unless a subclass overrides SendSaleEvent.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Payments.Service;
using XLog;

namespace BRITEVEX.Android.Common.Adx
{
    public class AndroidAdx : IAdx
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger("AdX");

        protected readonly AdxConnect AdxConnect;

        public AndroidAdx(AdxConnect adxConnect)
        {
            AdxConnect = adxConnect;
        }

        public Task Initialize()
        {
            return AdxConnect.Connect();
        }

        /// <summary>
        /// Each read of this property calls GetReferral again and returns that call's task.
        /// </summary>
        public Task<string> Referral
        {
            get { return AdxConnect.GetReferral(); }
        }

        public Task SendEvent(string eventName, string data)
        {
            return AdxConnect.SendEvent(eventName, data);
        }

        /// <summary>
        /// Returns an already completed task without sending anything; subclasses can override it
        /// to report sales.
        /// </summary>
        public virtual Task SendSaleEvent(string data, IPayment payment)
        {
            return TaskUtils.CompletedTask;
        }
    }
}
