/*
 * Shared AppsFlyer logic for platform subclasses, which implement Initialize and the id properties
 * and push conversion data into OnAppsflyerConversionDataSuccessInternal. That method always
 * stores the data and raises OnDataConversionSuccess. It then raises OnReferralConversionSuccess
 * only on a first launch that carries a non-empty referrer customer id, storing that id and
 * setting IsFirstTimeLaunched before raising it. The class also builds anonymous invite links from
 * the stored OneLink id and domain, and reports the AppsFlyer id, or a failure to collect it,
 * through event streaming.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using EventStreaming;
using EventStreaming.Evts;
using SYDENOR.Common.Logging;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using XLog;

namespace BRITEVEX.Analytics.AppsFlyer
{
    public abstract class AppsFlyerBase : IAppsFlyer
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(AppsFlyerBase));
        protected string _appsFlyerId;
        protected string _oneLinkId;
        protected string _oneLinkDomain;
        protected Task _initializeTask;
        private readonly IEventStreaming _eventStreaming;

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscribers does not
        /// throw.
        /// </summary>
        public event Action<IAppsFlyer> OnReferralConversionSuccess = a => { };
        public event Action<IAppsFlyer> OnDataConversionSuccess = a => { };

        public abstract string AppsFlyerId { get; }

        public abstract string AppsFlyerSdk { get; }

        public AppsFlyerBase(IEventStreaming eventStreaming)
        {
            _eventStreaming = eventStreaming;
        }

        /// <summary>
        /// Set only by the referral path and never reset, so it stays true once a referral has
        /// fired.
        /// </summary>
        public bool IsFirstTimeLaunched { get; private set; }
        public string ReferrerCustomerId { get; private set; }
        public IDictionary<string, string> ConversionData { get; private set; }

        public void SetOneLinkId(string oneLinkId, string oneLinkDomain)
        {
            _oneLinkId = oneLinkId;
            _oneLinkDomain = oneLinkDomain;
        }

        /// <summary>
        /// Генерация ссылки для инвайта анонимного юзера. Используется в случае, когда Appsflyer не позволяет сделать OneLink, потому что не знает
        /// device Id. Предполагается, что по этой ссылке скачивают новую апку, и открывают алерт с личным реферальным кодом и накидывается
        /// бонус
        /// Подробнее: https://support.appsflyer.com/hc/en-us/articles/207032066
        /// </summary>
        public Task<string> GenerateAnonymUserInviteLink(IDictionary<string, string> customData)
        {
            // Without both OneLink values there is no base to build a link from, so an empty
            // string is returned instead.
            if (string.IsNullOrEmpty(_oneLinkDomain) || string.IsNullOrEmpty(_oneLinkId))
            {
                return Task.FromResult(string.Empty);
            }

            var referralLink = $"https://{_oneLinkDomain}/{_oneLinkId}";

            var toStr = new StringBuilder();
            // The query starts with "?". While the builder holds only that one character, no "&"
            // is added, so pairs {a:1, b:2} give "?a=1&b=2" and an empty dictionary leaves just
            // "?".
            toStr.Append("?");
            foreach (var pair in customData)
            {
                var nvp = pair.Key + "=" + pair.Value;
                if (toStr.Length != 1)
                {
                    toStr.Append("&");
                }

                toStr.Append(nvp);
            }

            referralLink += toStr.ToString();
            return Task.FromResult(referralLink);
        }

        public virtual Task<string> GenerateUserInviteLink(IDictionary<string, string> customData)
        {
            return Task.FromResult(string.Empty);
        }

        private void FireReferralConversionSuccess(string referrerUserId, IDictionary<string, string> customData)
        {
            Log.Info(LogCategory.ThirdParty, "Referral bonus for install raised for userId " + referrerUserId);
            // State is set before the event is raised, so handlers can read the referrer id and
            // the data.
            IsFirstTimeLaunched = true;
            ConversionData = customData;
            ReferrerCustomerId = referrerUserId;
            OnReferralConversionSuccess(this);
        }

        private void FireDataConversionSuccess(IDictionary<string, string> customData)
        {
            Log.Info(LogCategory.ThirdParty, "Data conversion success fired");
            ConversionData = customData;
            OnDataConversionSuccess(this);
        }

        protected void OnAppsflyerConversionDataSuccessInternal(IDictionary<string, string> data)
        {
            // Data conversion fires before the first-launch check, so subscribers receive it on
            // every launch, not only the first.
            FireDataConversionSuccess(data);

            if (!CheckFirstLaunch(data))
            {
                Log.Info("Is first launch: false");
                return;
            }

            Log.Info("Is first launch:true");

            if (!data.ContainsKey("af_referrer_customer_id"))
            {
                Log.Info("Missing af_referrer_customer_id field");
                return;
            }

            Log.Info("af_referrer_customer_id field is:" +
                     data["af_referrer_customer_id"]);

            // A referrer id that is present but empty ends the method here, with no referral
            // event.
            var referrerUserId = data["af_referrer_customer_id"];
            if (!string.IsNullOrEmpty(referrerUserId))
            {
                FireReferralConversionSuccess(referrerUserId, data);
            }
        }

        /// <summary>
        /// Accepts either a number or a boolean. Int parsing is tried first, so "1" is true while
        /// "0" or "2" are false. Otherwise "true" or "False" parse as booleans, and anything else,
        /// or a missing key, logs an error and counts as not the first launch.
        /// </summary>
        private static bool CheckFirstLaunch(IDictionary<string, string> data)
        {
            if (!data.ContainsKey("is_first_launch"))
            {
                Log.Error("Missing is_first_launch field");
                return false;
            }

            if (int.TryParse(data["is_first_launch"], out var isFirstLaunch))
            {
                return isFirstLaunch == 1;
            }

            if (bool.TryParse(data["is_first_launch"], out var boolIsFirstLaunch))
            {
                return boolIsFirstLaunch;
            }

            Log.Error("Failed to parse is_first_launch: " + data["is_first_launch"]);
            return false;
        }

        protected void SendAppsflyerId(string appsflyerId)
        {
            Log.Info(LogCategory.ThirdParty, "AppsFlyerId - " + appsflyerId);
            _eventStreaming.SendEvent(ES.AppsflyerIdCollectedEvent(appsflyerId), false);
        }

        /// <summary>
        /// Logs the full exception and streams its ToString text, so the stack trace reaches the
        /// event stream as well as the log.
        /// </summary>
        protected void SendIdCollectingError(Exception e)
        {
            Log.Error(LogCategory.ThirdParty, "GetAppsFlyerUID failed", e);
            _eventStreaming.SendEvent(ES.AppsflyerIdCollectingErrorEvent(e.ToString()), false);
        }

        public abstract Task Initialize();
    }
}
