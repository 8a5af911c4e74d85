/*
 * Rechecks a bonus response status against the error code in the response body. Only a Success
 * whose code the server error registry marks as maintenance becomes Error, with an error log and
 * an analytics event naming the caller. The Factory delegate lets each service supply its own
 * logger.
 */
using System.Runtime.CompilerServices;
using BRITEVEX.Analytics;
using BRITEVEX.UserBonuses.API;
using XLog;
using static BRITEVEX.Analytics.EventStreaming.Events.ES;

namespace BRITEVEX.Shared.UserBonuses
{
    public class UserBonusResponseValidator
    {
        private readonly Logger _logger;
        private readonly RenvatraAnalytics _renvatraAnalytics;

        public UserBonusResponseValidator(Logger logger, RenvatraAnalytics renvatraAnalytics)
        {
            _logger = logger;
            _renvatraAnalytics = renvatraAnalytics;
        }

        /// <summary>
        /// callerName defaults to the calling member through CallerMemberName; the shown callers
        /// pass nameof explicitly. Any status other than Success is returned unchanged.
        /// </summary>
        public BonusResponseStatus GetStatus(BonusResponseStatus status, int resultErrorCode, [CallerMemberName] string callerName = "")
        {
            if (status == BonusResponseStatus.Success && ServerErrorRegistry.IsBonusServiceUnderMaintenance(resultErrorCode))
            {
                SendLogs(resultErrorCode, callerName);
                return BonusResponseStatus.Error;
            }

            return status;
        }

        private void SendLogs(int resultErrorCode, string callerName)
        {
            string log = $"{callerName} failed with error code in body {resultErrorCode}. Bonus service unreachable";
            _logger.Error(log);
            _renvatraAnalytics.LogEvent(BonusServiceRequestErrorEvent(log));
        }

        public delegate UserBonusResponseValidator Factory(Logger logger);
    }
}
