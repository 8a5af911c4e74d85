/*
 * Triggers when the current view reels show any symbol whose index is in the configured set, using
 * ReelsProbe over the visible reels.
 */
using System;
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Icons
{
    public class ReelsIconIndexFeatureDetector : FeatureDetectorBase
    {
        private readonly int[] _iconIndexes;

        public ReelsIconIndexFeatureDetector(params int[] iconIndexes)
        {
            // The detector needs at least one icon index; null or empty input throws at
            // construction.
            if (iconIndexes == null || iconIndexes.Length == 0)
                throw new ArgumentException($"Parameter '{nameof(iconIndexes)}' can't be null or empty.");

            _iconIndexes = iconIndexes;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return CustomDetectCore(featureContext);
        }

        /// <summary>
        /// Protected so a subclass can reuse the plain check while overriding CustomDetect with
        /// extra conditions.
        /// </summary>
        protected bool CustomDetectCore(IResponseFeatureContext featureContext)
        {
            return ReelsProbe.DoReelsContainSymbolWithIndex(featureContext.GetCurrentViewReels(), _iconIndexes);
        }
    }
}
