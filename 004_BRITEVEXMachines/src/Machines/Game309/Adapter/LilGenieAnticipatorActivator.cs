/*
 * Adapts an AnticipatorActivator built in the constructor. Start, Stop and AnimationDuration each
 * run their parameters through GetPreparedParameters and then delegate to it, so animation numbers
 * listed as scatter icons reach the wrapped activator rebuilt with 0 as the final value.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
    internal class LilGenieAnticipatorActivator : IReelAnimationActivator
    {
        private readonly List<int> _scatterIcons;
        private readonly IReelAnimationActivator _wrapedActivator;

        public ReelEngine Engine { get; set; }

        public LilGenieAnticipatorActivator(SceneObject anticipatorContainer, int columns, AnimationNameConvention nameConvention, List<int> scatterIcons)
        {
            _scatterIcons = scatterIcons;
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
            // The list is searched on every call. For example, with scatter icons {5, 8},
            // AnimationNumber 8 yields new parameters carrying the same reel number, icon position
            // and icon index with 0 as the final value, while 3 returns the same object unchanged.
            if (_scatterIcons.Contains(parameters.AnimationNumber))
            {
                return new ReelActivatorParameters(parameters.ReelNumber, parameters.IconPosition, parameters.IconIndex, 0);
            }

            return parameters;
        }
    }
}
