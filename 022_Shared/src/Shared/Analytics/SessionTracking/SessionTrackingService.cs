/*
 * Collects campaign tracking values from incoming data, keeps them in settings properties and
 * copies them into authentication requests. HandleData reads the raw keys, overrides some of them
 * for numeric push message types, and passes the result to SetParamsInternal, which ignores a set
 * where every value is empty. A user-login notification clears all eight values, and Dispose ends
 * both subscriptions.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Notifications;
using XLog;

namespace BRITEVEX.Shared.Analytics.SessionTracking
{
    public class SessionTrackingService : IDisposable
    {
        private readonly IDisposable _onUserLoggedInSubscription;
        private readonly IDisposable _onDataReceived;
        private readonly SessionTrackingParameters _sessionTrackingParameters;

        public SessionTrackingService(SessionTrackingParameters sessionTrackingParameters, SessionEventAggregator sessionEventAggregator, RootEventAggregator rootEventAggregator)
        {
            // The field is assigned before subscribing, so a handler that runs during Subscribe
            // already finds the parameters set.
            _sessionTrackingParameters = sessionTrackingParameters;
            _onDataReceived = rootEventAggregator.DataReceivedReplay.Subscribe(HandleData);
            _onUserLoggedInSubscription = sessionEventAggregator.UserLoggedInReplay.Subscribe(OnUserLoggedIn);
        }

        /// <summary>
        /// Copies the values currently stored, which are null once a login has cleared them.
        /// </summary>
        public void FillAuthenticationRequest(AuthRequestBase request)
        {
            request.ch = _sessionTrackingParameters.Ch.Value;
            request.src = _sessionTrackingParameters.Src.Value;
            request.cmp = _sessionTrackingParameters.Cmp.Value;
            request.afp = _sessionTrackingParameters.Afp.Value;
            request.crt = _sessionTrackingParameters.Crt.Value;
            request.p1 = _sessionTrackingParameters.P1.Value;
            request.p2 = _sessionTrackingParameters.P2.Value;
            request.p3 = _sessionTrackingParameters.P3.Value;
        }

        public void Dispose()
        {
            _onDataReceived.Dispose();
            _onUserLoggedInSubscription.Dispose();
        }

        /// <summary>
        /// Each value starts as whatever the data holds under its short key; a numeric
        /// "messagetype" then overrides the channel, afp, src and cmp values for known push types.
        /// </summary>
        private void HandleData(Dictionary<string,string> dict)
        {
            var chKey = dict.GetWithDefault(Keys.ChKey);
            var srcKey = dict.GetWithDefault(Keys.SrcKey);
            var cmpKey = dict.GetWithDefault(Keys.CmpKey);
            var afpKey = dict.GetWithDefault(Keys.AfpKey);
            var crtKey = dict.GetWithDefault(Keys.CrtKey);
            var p1Key = dict.GetWithDefault(Keys.P1Key);
            var p2Key = dict.GetWithDefault(Keys.P2Key);
            var p3Key = dict.GetWithDefault(Keys.P3Key);
            var messageTypeStr = dict.GetWithDefault("messagetype");
            int messageTypeInt;

            // A missing or non-numeric messagetype skips all the overrides, so the dictionary
            // values pass through unchanged.
            if (messageTypeStr != null && int.TryParse(messageTypeStr, out messageTypeInt))
            {
                Log.Info(LogCategory.Application, string.Format("Message Type = {0}", messageTypeInt));
                chKey = "push_mobile";
                afpKey = "3256";

                // Example: a messagetype that parses to BoosterTakeAdvantage yields ch
                // "push_mobile", src "internal_booster", cmp "purchase_booster" and afp "3256",
                // with crt and p1 to p3 still taken from the data.
                switch ((LocalMessageTypes)messageTypeInt)
                {
                    case LocalMessageTypes.CollectSpecialBonusNow:
                        srcKey = "internal_hourly";
                        cmpKey = "bonus_collectors";
                        break;
                    case LocalMessageTypes.PlayLottoBonus:
                    case LocalMessageTypes.LastChancePlayLottoBonus:
                        srcKey = "internal_lotto";
                        cmpKey = "bonus_collectors";
                        break;
                    case LocalMessageTypes.BoosterTakeAdvantage:
                        srcKey = "internal_booster";
                        cmpKey = "purchase_booster";
                        break;
                    // An unrecognised number clears ch and afp again but keeps src and cmp as they
                    // came from the dictionary.
                    default:
                        chKey = null;
                        afpKey = null;
                        break;
                }
            }

            SetParamsInternal(new SessionTrackingInfo(chKey, srcKey, cmpKey, afpKey, crtKey, p1Key, p2Key, p3Key));
        }

        /// <summary>
        /// The session argument is unused; every login simply clears the stored values.
        /// </summary>
        private void OnUserLoggedIn(GameSession gameSession)
        {
            RemoveParams();
        }

        /// <summary>
        /// Goes through the same filter as incoming data, so passing an info whose values are all
        /// empty changes nothing.
        /// </summary>
        public void SetParams(SessionTrackingInfo info)
        {
            SetParamsInternal(info);
        }

        private void RemoveParams()
        {
            SetParamsInternal(SessionTrackingInfo.Empty, true);
        }

        private void SetParamsInternal(SessionTrackingInfo info, bool isRemove = false)
        {
            // Only the first four values are logged.
            Log.Info(LogCategory.Application | LogCategory.Init, string.Format("Set params {0}, {1}, {2}, {3}, ...", info.Ch, info.Src, info.Cmp, info.Afp));

            // Without the isRemove flag, a set where every value is null or empty is ignored, so
            // data that carries no tracking keys keeps the earlier values instead of wiping them.
            if (string.IsNullOrEmpty(info.Ch)
                && string.IsNullOrEmpty(info.Src)
                && string.IsNullOrEmpty(info.Cmp)
                && string.IsNullOrEmpty(info.Afp)
                && string.IsNullOrEmpty(info.Crt)
                && string.IsNullOrEmpty(info.P1)
                && string.IsNullOrEmpty(info.P2)
                && string.IsNullOrEmpty(info.P3)
                && !isRemove)
            {
                return;
            }

            // Values are written exactly as given, so a partly filled info also overwrites the
            // missing fields with null or empty.
            _sessionTrackingParameters.Ch.Value = info.Ch;
            _sessionTrackingParameters.Src.Value = info.Src;
            _sessionTrackingParameters.Cmp.Value = info.Cmp;
            _sessionTrackingParameters.Afp.Value = info.Afp;
            _sessionTrackingParameters.Crt.Value = info.Crt;
            _sessionTrackingParameters.P1.Value = info.P1;
            _sessionTrackingParameters.P2.Value = info.P2;
            _sessionTrackingParameters.P3.Value = info.P3;
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("SessionTrackingService");
    }
}
