/*
 * Tracks one challenge's progress toward a target, with an optional spin limit read from the
 * conditions map. Spins left, failure and percentage are derived on each read from the progress,
 * the events count and the target. Progress changes go through a protected setter that logs the
 * change and raises ProgressUpdated, and UpdateProgress copies the events count and progress from
 * another model. NoData is a shared empty instance that stands for no challenge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.ChallengeRules.API
{
    public class ChallengeRulesModel
    {
        public const string SpinLimit = "spinLimit";
        public const int MaxPercentage = 100;

        public readonly string[] AssetKeys;
        public readonly string UniqueId;

        private double _progress;
        private static readonly Logger Log = LogManager.Default.GetLogger("ChallengeRulesModel");

        public ChallengeRulesModel(string uniqueId, double progress, int eventsCount, double target,
                                   string[] assetKeys, Dictionary<string, double> conditions)
        {
            UniqueId = uniqueId;
            _progress = progress;
            EventsCount = eventsCount;
            Target = target;
            AssetKeys = assetKeys ?? new string[0];
            Conditions = conditions ?? new Dictionary<string, double>();
        }

        /// <summary>
        /// A missing key gives 0, meaning no limit; a stored 12.7 becomes 12 by truncation.
        /// </summary>
        public int SpinsLimit
        {
            get
            {
                if (!Conditions.ContainsKey(SpinLimit))
                {
                    return 0;
                }

                return (int) Conditions[SpinLimit];
            }
        }

        public bool HasLimits => SpinsLimit > 0;

        public int EventsCount { get; private set; }

        /// <summary>
        /// Example: a limit of 10 with 12 events gives 0, not -2.
        /// </summary>
        public int SpinsLeft => Math.Max(SpinsLimit - EventsCount, 0);

        /// <summary>
        /// Values within 0.001 of zero count as no progress, which avoids comparing doubles
        /// exactly.
        /// </summary>
        public bool HasProgress => Math.Abs(_progress) > 0.001;

        public bool HasMaxProgress => Math.Abs(_progress - Target) < 0.001;

        /// <summary>
        /// Only a model with a limit can fail, and it fails once its events reach that limit.
        /// </summary>
        public bool IsFailed => HasLimits && SpinsLeft == 0;

        public virtual bool HasNoData => this == NoData;

        public double Target { get; }

        public event Action ProgressUpdated = () => { };
        public Dictionary<string, double> Conditions { get; }

        public double Progress
        {
            get => _progress;
            protected set
            {
                Log.Info($"Update progress {_progress} to {value} on model {GetType().Name} hash {GetHashCode()}");
                _progress = value;
                ProgressUpdated();
            }
        }

        /// <summary>
        /// Example: progress 7 with target 9 gives floor(77.7) = 77; a zero or negative progress or
        /// target gives 0.
        /// </summary>
        public int Percentage => Progress > 0 && Target > 0 ? (int) Math.Floor(Progress/Target*100) : 0;

        /// <summary>
        /// EventsCount is set first, so ProgressUpdated listeners see both new values.
        /// </summary>
        protected void UpdateProgress(ChallengeRulesModel model)
        {
            EventsCount = model.EventsCount;
            Progress = model.Progress;
        }

        public static readonly ChallengeRulesModel NoData = new ChallengeRulesModel(string.Empty, 0, 0, 0,
            new string[0],
            new Dictionary<string, double>());

        public override string ToString()
        {
            return "ChallengeRulesModel " + UniqueId;
        }
    }
}
