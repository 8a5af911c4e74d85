/*
 * Declares the event-bus command proxy for gift-coupon shares and the parameter object it carries.
 * The proxy only forwards its dependencies to the generic base, which binds ShareGiftCouponParams
 * to a ShareResult.
 */
using System.Collections.Generic;
using System.Threading;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using SYDENOR.Common.UI;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Sharing.API.Command
{
    public class ShareGiftCouponCommandProxy : EventBusCommandsProxy<ShareResult, ShareGiftCouponParams>
    {
        public ShareGiftCouponCommandProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
        {
        }
    }

    /// <summary>
    /// Read-only bundle of what a gift-coupon share needs: the sharing payload, the view context to
    /// show UI in, a cancellation token, and the registration reminder trigger. The trigger is
    /// ShareGift unless the caller names another.
    /// </summary>
    public class ShareGiftCouponParams
    {
        public ShareGiftCouponParams(ISharingWithGiftCoupon sharing, IViewContext viewContext, 
            CancellationToken cancellationToken, RegistrationReminderTriggers reminderTriggers = RegistrationReminderTriggers.ShareGift)
        {
            Sharing = sharing;
            ViewContext = viewContext;
            CancellationToken = cancellationToken;
            ReminderTriggers = reminderTriggers;
        }
        
        public readonly CancellationToken CancellationToken;
        public readonly ISharingWithGiftCoupon Sharing;
        public readonly IViewContext ViewContext;
        public readonly RegistrationReminderTriggers ReminderTriggers;
    }
}
