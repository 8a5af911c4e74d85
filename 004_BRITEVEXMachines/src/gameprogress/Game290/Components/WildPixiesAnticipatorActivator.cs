/*
 * Drives reel anticipation for Wild Pixies by wrapping a standard AnticipatorActivator. The
 * constructor collects one "reel_N" scene object per column and hands each one's "anticipator"
 * child to the default activator. Start first posts a line-state event for the icon position to
 * that reel's own object, then lets the default activator run. Stop, the duration and the Engine
 * property pass straight through, so both layers share one engine.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesAnticipatorActivator : IReelAnimationActivator
    {
        #region private fields
        private readonly WildPixiesAnimationNameConvention _nameConvention;
        private readonly IReelAnimationActivator _defaultActivator;
        /// <summary>
        /// Indexed by reel number: entry i is the "reel_i" node of the container, so Start needs
        /// ReelNumber in 0..columns-1.
        /// </summary>
        private readonly List<SceneObject> _customAnticipators;
        #endregion
        #region constructor
        public WildPixiesAnticipatorActivator( 
            SceneObject anticipatorContainer, 
            int columns, 
            WildPixiesAnimationNameConvention nameConvention)
        {
            _nameConvention = nameConvention;
            _customAnticipators = new List<SceneObject>(columns);
            for (int i = 0; i < columns; i++)
            { _customAnticipators.Add(anticipatorContainer.BFSearch<SceneObject>("reel_" + i)); }
            // Built in the same order as _customAnticipators, so reel i's default anticipator is
            // the "anticipator" child of reel_i.
            var defaultAnticipators = _customAnticipators.Select(x => x.BFSearch<SceneObject>("anticipator")).ToList();
            _defaultActivator = new AnticipatorActivator(anticipatorContainer, defaultAnticipators, nameConvention);
        }
        #endregion
        #region IReelAnimationActivator implementation
        public ReelEngine Engine
        {
            get => _defaultActivator.Engine;
            set => _defaultActivator.Engine = value;
        }

        public void Start(IReelActivatorParameters parameters)
        {
            var customAnticipator = _customAnticipators[parameters.ReelNumber];
            // The name convention maps the icon position to the state name sent as the event's
            // parameter; this is posted before the default Start, so both animations begin in the
            // same call.
            var lastName = new ParamEvent<FastString>(_nameConvention.GetLineStateName(parameters.IconPosition));
            customAnticipator.StateMachine.PostEvent(lastName);
            _defaultActivator.Start(parameters);
        }

        public void Stop(IReelActivatorParameters parameters) => _defaultActivator.Stop(parameters);

        public float AnimationDuration(IReelActivatorParameters parameters) => _defaultActivator.AnimationDuration(parameters);
        #endregion
    }
}
