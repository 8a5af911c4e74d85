/*
 * Shows recent funnel timings as a stack of debug lines, with the newest on the first line. The
 * factory chains the lines so that only the first one polls the funnel service. When the last
 * funnel key changes, each line hands its old info to the next line, which shifts the history down
 * by one. Every line then redraws its own text from the info it holds.
 */
using System;
using Evtero;
using SYDENOR.Common.DebugInfo;
using BRITEVEX.FunnelService.Contracts;
using BRITEVEX.FunnelService.Model;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
    public class FunnelDebugLine : DebugLine
    {
        private readonly ITrackFunnelService _trackFunnelService;
        private readonly FunnelDebugLine _nextLine;
        private FunnelInfo _info;
        private readonly int _number;

        private FunnelDebugLine(int priority, ITrackFunnelService trackFunnelService, FunnelDebugLine nextLine, int number)
            : base(priority, 10)
        {
            _trackFunnelService = trackFunnelService;
            _nextLine = nextLine;
            _number = number;
        }

        public static FunnelDebugLine[] CreateFunnelDebugLinesFactory(int[] priorities, ITrackFunnelService trackFunnelService)
        {
            if (priorities == null || priorities.Length == 0)
            {
                throw new ArgumentException("priorities should be not empty");
            }

            if (trackFunnelService == null)
            {
                throw new ArgumentNullException(nameof(trackFunnelService));
            }

            var result = new FunnelDebugLine[priorities.Length];

            for (var i = result.Length - 1; i >= 0; --i)
            {
                result[i] = new FunnelDebugLine(priorities[i], i == 0 ? trackFunnelService : null, i + 1 < result.Length ? result[i + 1] : null, i + 1);
            }

            return result;
        }

        protected override void UpdateDebugLine(float gameTime)
        {
            if (_trackFunnelService != null)
            {
                var lastFunnelInfo = _trackFunnelService.GetFunnelInfo(_trackFunnelService.GetLastFunnelKey());
                UpdateInfo(lastFunnelInfo, lastFunnelInfo?.FunnelKey);
            }

            UpdateLineByInfo();
        }

        private void UpdateInfo(FunnelInfo info, string topFunnelKey)
        {
            if (_nextLine != null)
            {
                if (_info == null || _info.FunnelKey != topFunnelKey)
                {
                    _nextLine.UpdateInfo(_info, topFunnelKey);
                }
            }

            _info = info;
        }

        private void UpdateLineByInfo()
        {
            // lastDeltaSec is end minus start in seconds, so a 2.5 s funnel shows 2.50; a line
            // with no info shows - in every field.
            var message = _info != null ? $"Funnel{_number}: {_info.FunnelKey}, " +
                $"lastDeltaSec: {new TimeSpan(_info.LastFunnelEnd.Ticks - _info.LastFunnelStart.Ticks).TotalSeconds:N2}, "+
                $"avgSec: {_info.AvgFunnelDurationSec:N2}"
                : $"Funnel{_number}: -, "+
                "lastDeltaSec: -, avgSec: -";

            Update(message, DebugColors.InfoColor);
        }
    }
}
