/*
 * Times named flows. StartFunnel returns a handle that records its start time, and Complete on
 * that handle folds the elapsed time into per-key statistics held by the service. Every access to
 * the per-key table goes through one shared lock, and queries return FunnelInfo copies. The most
 * recently completed key is kept for GetLastFunnelKey.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.FunnelService.Model;

namespace BRITEVEX.FunnelService.Implementation
{
    /// <summary>
    /// Mutable per-key record, changed only while the service lock is held.
    /// </summary>
    internal class FunnelData
    {
        public DateTime LastFunnelStart;
        public DateTime LastFunnelEnd;
        public float AvgFunnelDurationSec;
        public uint FunnelCount;
    }

    public class TrackFunnelService : Contracts.ITrackFunnelService
    {
        /// <summary>
        /// Guards the per-key table, writes to _lastFunnelKey and each handle's cached result.
        /// </summary>
        private object _locker = new object();
        private Dictionary<string, FunnelData> _funnels = new Dictionary<string, FunnelData>();

        /// <summary>
        /// A blank key throws ArgumentException from the handle's constructor; nothing is recorded
        /// until Complete is called.
        /// </summary>
        public Contracts.IFunnel StartFunnel(string funnelKey)
        {
            return new Funnel(this, funnelKey);
        }

        public string GetLastFunnelKey()
        {
            return _lastFunnelKey;
        }

        public float GetAvgFunnelDurationSec(string funnelKey)
        {
            var info = GetFunnelInfo(funnelKey);
            // Returns 0 for a blank key or a key that has never completed.
            return info == null ? 0 : info.AvgFunnelDurationSec;
        }

        public FunnelInfo GetFunnelInfo(string funnelKey)
        {
            if (string.IsNullOrWhiteSpace(funnelKey))
                return null;
            lock (_locker)
            {
                // Returns a new snapshot, so later completions do not change a value already
                // handed out.
                if (!_funnels.TryGetValue(funnelKey, out var data))
                    return null;
                return new FunnelInfo(funnelKey, data.LastFunnelStart, data.LastFunnelEnd, data.AvgFunnelDurationSec);
            }
        }

        private class Funnel : Contracts.IFunnel
        {
            private TrackFunnelService _funnelService;
            private string _funnelKey;
            private readonly DateTime _funnelStart;

            private FunnelInfo _completeRes;

            public Funnel(TrackFunnelService funnelService, string funnelKey)
            {
                _funnelService = funnelService;
                _funnelKey = !string.IsNullOrWhiteSpace(funnelKey)
                    ? funnelKey
                    : throw new ArgumentException("funnelKey should be not empty");
                _funnelStart = DateTime.Now;
            }

            public FunnelInfo Complete()
            {
                var funnelEnd = DateTime.Now;
                // Holding the service lock here also makes a repeated Complete return the cached
                // result instead of counting the funnel twice.
                lock (_funnelService._locker)
                {
                    if (_completeRes != null)
                        return _completeRes;
                    _funnelService._lastFunnelKey = _funnelKey;

                    if (!_funnelService._funnels.TryGetValue(_funnelKey, out var data))
                    {
                        data = new FunnelData();
                        _funnelService._funnels[_funnelKey] = data;
                    }

                    data.LastFunnelStart = _funnelStart;
                    data.LastFunnelEnd = funnelEnd;
                    // Running mean: with an average of 2 s over 1 funnel and a new duration of 4
                    // s, (2 × 1 + 4) / 2 gives 3 s.
                    data.AvgFunnelDurationSec =
                        (float) ((data.AvgFunnelDurationSec * data.FunnelCount +
                                  new TimeSpan(funnelEnd.Ticks - _funnelStart.Ticks).TotalSeconds) /
                                 (data.FunnelCount + 1));
                    data.FunnelCount++;

                    _completeRes = new FunnelInfo(_funnelKey, _funnelStart, funnelEnd, data.AvgFunnelDurationSec);
                }

                return _completeRes;
            }
        }

        /// <summary>
        /// Null until the first Complete.
        /// </summary>
        private string _lastFunnelKey;
    }
}
