/*
 * Wraps another reel animation activator so that starting and stopping it also switches a scene
 * object's state machine. After the inner call, Start posts show and Stop posts default.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneAnticipatorActivator : IReelAnimationActivator
    {
        private readonly IReelAnimationActivator _activator;
        private readonly SceneObject _animation;

        public NeptunesFortuneAnticipatorActivator(IReelAnimationActivator activator, SceneObject animation)
        {
            _activator = activator;
            _animation = animation;
        }

        /// <summary>
        /// No engine is held here; reads and writes go straight to the wrapped activator.
        /// </summary>
        public ReelEngine Engine
        {
            get { return _activator.Engine; }
            set { _activator.Engine = value; }
        }

        public void Start(IReelActivatorParameters parameters)
        {
            _activator.Start(parameters);
            _animation.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("show")));
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            _activator.Stop(parameters);
            _animation.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("default")));
        }

        /// <summary>
        /// Duration comes from the wrapped activator only; the extra animation does not lengthen
        /// it.
        /// </summary>
        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            return _activator.AnimationDuration(parameters);
        }
    }  
}
