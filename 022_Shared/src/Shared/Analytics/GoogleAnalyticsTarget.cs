/*
 * A log target that forwards each formatted line to the analytics error log, except for one exact
 * known message. Lines written before ProvideGoogleAnalytics is called are held in a list and
 * replayed in arrival order once the analytics object is supplied; later lines go straight
 * through.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Analytics
{
    public class GoogleAnalyticsTarget : Target
    {
        /// <summary>
        /// The match uses exact string equality, so any change in spacing, line breaks or tabs in
        /// the incoming text lets the line through.
        /// </summary>
        private const string ContestEndedError =
            "ERROR|ApiRequestManager|API response from [contests/get_contest_info.do - GetContestsInfoRequest]. FAIL \r\n{\r\n\tData: (ContestInfoResponse)null,\r\n\tIsSuccessful: False,\r\n\tErrorCode: 3 \r\n}";

        private IGoogleAnalytics _analytics;

        private readonly List<string> _errors = new List<string>();

        public GoogleAnalyticsTarget(IFormatter layout) : base(layout)
        {
        }

        public void ProvideGoogleAnalytics(IGoogleAnalytics analytics)
        {
            _analytics = analytics;

            foreach (var error in _errors)
            {
                _analytics.LogError(error);
            }
            // Clearing the list after the replay means a second call to ProvideGoogleAnalytics
            // sends only new lines and does not repeat the buffered ones.
            _errors.Clear();
        }

        public override void Write(string content)
        {
            if (ShouldLog(content))
            {
                if (_analytics != null)
                {
                    _analytics.LogError(content);
                }
                else
                {
                    _errors.Add(content);
                }
            }
        }

        private bool ShouldLog(string content)
        {
            var result = true;

            result &= !ContestEndedError.Equals(content);

            return result;
        }
    }
}
