/*
 * Drives wild reel animations through state machine events on a shared renderer object and on
 * per-reel objects. Start maps the animation number to a state for the renderer and one for the
 * reel. Numbers 0 to 2 give the expand state on the renderer and top, center or bottom on the
 * reel, and CycleId gives the loop state on both. Stop sends both back to default. When
 * IsNodeActivator is set, each call goes to the node variant instead.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    internal partial class RenderTargetWildActivator : IReelAnimationActivator
    {
        /// <summary>
        /// Animation number reserved for the looping state, chosen so it cannot clash with the
        /// position numbers 0 to 2.
        /// </summary>
        public const int CycleId = int.MaxValue;
        private const string Default = "default";
        private const string ExpandAnim = "render_wild";
        private const string FullAnim = "loop";
        private const string TopState = "wild_top";
        private const string CenterState = "wild_centr";
        private const string BottomState = "wild_bottom";
        private const string LoopState = "loop";
        private readonly SceneObject _renderer;
        private readonly SceneObject[] _reels;

        public RenderTargetWildActivator(SceneObject renderer, SceneObject[] reels)
        {
            _renderer = renderer;
            _reels = reels;
        }

        public ReelEngine Engine { get; set; }

        public virtual void Start(IReelActivatorParameters parameters)
        {
            if (IsNodeActivator) { StartNodes(parameters); return; }
            // Reel numbers past the end of the array, or a missing renderer or reel object, make
            // the call do nothing.
            if (parameters.ReelNumber >= _reels.Length) return;
            if (_renderer == null || _reels[parameters.ReelNumber] == null) return;

            _renderer.PostStateMachineEvent(GetRendererState(parameters.AnimationNumber));
            // For animation number 1, the renderer gets "render_wild" and the reel gets
            // "wild_centr".
            _reels[parameters.ReelNumber].PostStateMachineEvent(GetReelState(parameters.AnimationNumber));
        }

        public virtual void Stop(IReelActivatorParameters parameters)
        {
            if (IsNodeActivator) { StopNodes(parameters); return; }
            if (parameters.ReelNumber >= _reels.Length) return;
            if (_renderer == null || _reels[parameters.ReelNumber] == null) return;

            _renderer.PostStateMachineEvent(Default);
            _reels[parameters.ReelNumber].PostStateMachineEvent(Default);
        }

        public virtual float AnimationDuration(IReelActivatorParameters parameters)
        {
            if (IsNodeActivator) return NodesAnimationDuration(parameters);
            if (parameters.ReelNumber >= _reels.Length) return 0;
            if (_renderer == null || _reels[parameters.ReelNumber] == null) return 0;

            // Duration comes only from the renderer state's enter action. It is 0 when that state
            // or its action is missing, and the reel state is not consulted.
            var state = GetRendererState(parameters.AnimationNumber);

            var is_state = _renderer.StateMachine.FindStateById(state);

            return is_state != null && is_state.EnterAction != null ? is_state.EnterAction.Duration : 0f;
        }

        private string GetReelState(int id)
        {
            switch (id)
            {
                case 0:
                    return TopState;
                case 1:
                    return CenterState;
                case 2:
                    return BottomState;
                case CycleId:
                    return LoopState;
                // Any number other than 0, 1, 2 or CycleId falls back to the default state.
                default:
                    return Default;
            }
        }

        private string GetRendererState(int id)
        {
            switch (id)
            {
                case 0:
                case 1:
                case 2:
                    return ExpandAnim;
                case CycleId:
                    return LoopState;
                default:
                    return Default;
            }
        }
    }
}
