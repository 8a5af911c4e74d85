/*
 * Anticipator activator that forwards Start, Stop and AnimationDuration to an AnticipatorActivator
 * it builds over the given container. Before forwarding, it maps any animation number found among
 * the configured anticipation icons to BonusIconIndex 0. Other numbers pass through unchanged, so
 * all anticipation icons in the list share the animation at index 0.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game299
{
    internal class CaliforniaSurfingAnticipatorActivator : IReelAnimationActivator
    {
        /// <summary>
        /// Animation number used for every listed anticipation icon.
        /// </summary>
        private const int BonusIconIndex = 0;

        private readonly IEnumerable<int> _anticipationIcons;

        private readonly IReelAnimationActivator _wrapedActivator;

        public ReelEngine Engine { get; set; }

        public CaliforniaSurfingAnticipatorActivator(SceneObject anticipatorContainer, int columns, AnimationNameConvention nameConvention, IEnumerable<int> anticipationIcons)
        {
            _anticipationIcons = anticipationIcons;
            _wrapedActivator = new AnticipatorActivator(anticipatorContainer, columns, nameConvention);
        }

        public void Start(IReelActivatorParameters parameters)
        {
            _wrapedActivator.Start(GetPreparedParameters(parameters));
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            _wrapedActivator.Stop(GetPreparedParameters(parameters));
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            return _wrapedActivator.AnimationDuration(GetPreparedParameters(parameters));
        }

        private IReelActivatorParameters GetPreparedParameters(IReelActivatorParameters parameters)
        {
            // A new parameter object keeps the reel number, icon position and icon index and
            // changes only the animation number, e.g. animation 3 listed in the icons becomes 0.
            if (_anticipationIcons.Contains(parameters.AnimationNumber))
            {
                return new ReelActivatorParameters(parameters.ReelNumber, parameters.IconPosition, parameters.IconIndex, BonusIconIndex);
            }
            return parameters;
        }
    }
}
