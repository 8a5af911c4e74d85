/*
 * Forwards app lifecycle and gameplay notifications to an IAdx tracker as named events. Root
 * handles root-level launch, resume and deeplink-launch notifications. Session handles level,
 * registration, sharing, unlock, purchase and loyalty-status notifications, and on construction it
 * reports retention milestones tracked in app settings. Both classes attach their handlers with
 * WeakSubscribe in their constructors. Sends go through async void helpers, so handlers return
 * before the tracker call finishes.
 */
namespace BRITEVEX.Arena.Load
{
    using System;
    using System.Linq;

    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Analytics;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Payments.Model;
    using BRITEVEX.Shared.Utils;

    /// <summary>
    /// Acts only as a container for the nested classes; being abstract with a protected
    /// constructor, it cannot be instantiated directly.
    /// </summary>
    public abstract class AdxService
    {
        #region Constructors and Destructors

        protected AdxService()
        {
        }

        #endregion

        public class Root
        {
            #region Constructors and Destructors

            public Root(IAdx adx, RootEventAggregator rootEventAggregator)
            {
                this._adx = adx;

                // Resume and a normal launch both send the same launch event, so the tracker
                // cannot tell them apart.
                rootEventAggregator.AppResumedReplay.WeakSubscribe(this, (o, e) => o.OnLaunch());
                rootEventAggregator.LaunchedReplay.WeakSubscribe(this, (o, e) => o.OnLaunch());
                rootEventAggregator.LaunchedFromDeeplinkReplay.WeakSubscribe(this, (o, e) => o.OnLaunchFromDeeplink());
            }
            #endregion

            #region Methods

            private void OnLaunch()
            {
                this.SendEvent("launch");
            }

            private void OnLaunchFromDeeplink()
            {
                this.SendEvent("launchFromDeeplink");
            }

            /// <summary>
            /// Because this method is async void, the handler returns before the send completes and
            /// no task is handed back to observe a failure.
            /// </summary>
            private async void SendEvent(string eventName, string data = null)
            {
                await this._adx.SendEvent(eventName, data);
            }
            #endregion

            #region Fields

            private readonly IAdx _adx;

            #endregion
        }

        public class Session
        {
            #region Constructors and Destructors

            public Session(SessionEventAggregator sessionEventAggregator, IAdx adx, BRITEVEX.Shared.Settings.AppSettings appSettings)
            {
                this._adx = adx;
                this._appSettings = appSettings;

                sessionEventAggregator.LevelUp.WeakSubscribe(this, (o, e) => o.OnLevelUp(e));
                sessionEventAggregator.UserRegisteredReplay.WeakSubscribe(this, (o, e) => o.OnUserRegistered(e));
                sessionEventAggregator.FacebookSharing.WeakSubscribe(this, (o, e) => o.OnShare());
                sessionEventAggregator.NewGameUnlocked.WeakSubscribe(this, (o, e) => o.OnGameUnlocked());
                sessionEventAggregator.Purchased.WeakSubscribe(this, (o, e) => o.OnPurchased(e));
                sessionEventAggregator.PurchaseRecovered.WeakSubscribe(this, (o, e) => o.OnPurchaseRecovered(e));
                // Only the second tuple item is passed on, and it becomes the tier_up label
                // through ToString.
                sessionEventAggregator.StatusChanged.WeakSubscribe(this, (o, e) => o.OnTierUp(e.Item2));

                // Retention is checked once per Session construction, after every handler has been
                // attached.
                this.ProcessRetention();
            }

            #endregion

            #region Methods

            private void OnGameUnlocked()
            {
                this.SendEvent("game_unlocked");
            }

            private void OnTierUp(Shared.Loyalty.LoyaltyStatus status)
            {
                this.SendEvent("tier_up", status.ToString());
            }

            private void ProcessRetention()
            {
                // The milestones are in ascending order; both the early return and the loop depend
                // on the last entry being the largest.
                var retentionDays = new [] { 2, 3, 7, 30 };

                // Once day 30 has been recorded, no milestone is left to send, so the date
                // arithmetic is skipped.
                if (this._appSettings.LastRecordedRetentionDay.Value >= retentionDays.Last())
                {
                    return;
                }

                var firstRunDate = this._appSettings.FirstRunDate;

                // The cast truncates the elapsed days: 2.9 days counts as 2, which is below the
                // day-2 milestone check only if under 2.
                var daysPass = (int)(DateTime.Now - firstRunDate).TotalDays;

                foreach (var retentionDay in retentionDays)
                {
                    // Example: stored value 2 and 8 days elapsed sends retention_day_3 and
                    // retention_day_7, leaves 7 stored, and waits for day 30. After 40 days with
                    // nothing stored, all four are sent in one pass.
                    if (daysPass >= retentionDay && this._appSettings.LastRecordedRetentionDay.Value < retentionDay)
                    {
                        this.SendEvent("retention_day_" + retentionDay);

                        // The value is written as soon as the send is started, so a later run does
                        // not repeat this milestone whatever the send's outcome.
                        this._appSettings.LastRecordedRetentionDay.Value = retentionDay;
                    }
                }
            }

            private void OnShare()
            {
                this.SendEvent("fb_share");
            }

            private void OnUserRegistered(Shared.Common.Model.LoginMode loginMode)
            {
                // A Facebook registration sends fb_connect followed by registered; every other
                // login mode sends only registered.
                if (loginMode == Shared.Common.Model.LoginMode.Facebook)
                {
                    this.SendEvent("fb_connect");
                }

                this.SendEvent("registered");
            }

            private void OnLevelUp(long level)
            {
                // Only levels 2 and 5 are reported; every other level is ignored.
                switch (level)
                {
                    case 2:
                        this.SendEvent("lvl_2");
                        break;
                    case 5:
                        this.SendEvent("lvl_5");
                        break;
                }
            }

            private async void OnPurchased(
                Tuple<Shared.Payments.Service.IPayment, TransactionStatusResponse> e)
            {
                // The cost is formatted with two decimals and the invariant culture, so 4.5
                // becomes 4.50 with a dot whatever the device locale.
                await this._adx.SendSaleEvent(
                                              e.Item2.cost.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), e.Item1);
            }

            private async void OnPurchaseRecovered(
                Tuple<Shared.Payments.Service.IPayment, TransactionStatusResponse> e)
            {
                // A recovered purchase is reported exactly like a new one, so both produce the
                // same sale event.
                await this._adx.SendSaleEvent(
                                              e.Item2.cost.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), e.Item1);
            }

            private async void SendEvent(string eventName, string data = null)
            {
                await this._adx.SendEvent(eventName, data);
            }
            #endregion

            #region Fields

            private readonly IAdx _adx;

            private readonly Shared.Settings.AppSettings _appSettings;

            #endregion
        }
    }
}
