/*
 * Shows a fire-breath animation on the "feature" scene object and locks the bottom panel when a
 * spin result has a reel whose top three rows are all wild icons. It also clears that animation
 * and unlocks the panel at the matching points of the game state machine. The feature object,
 * state machine and reel engine are cached in OnInitialize and shared by every handler. The
 * MakeRequest Entered hook is attached once in OnInitialize, while the other hooks are attached in
 * OnStart and detached in OnStop.
 */
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game283
{
    class DragonWaysFreespinsFeatureComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private SceneObject _featureObject;
        private GameStateMachine<SpinResponseEx> _stateMachine;
        private ReelsEngine.ReelEngine _reelEngine;

        public DragonWaysFreespinsFeatureComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            // A missing "feature" object is not checked here, so any later
            // PostEventToFeatureObject call depends on this lookup having found it.
            _featureObject = GameEnvironment.RootScene.FindById<SceneObject>("feature");
            _stateMachine = GameEnvironment.GameStateMachine;
            _reelEngine = GameEnvironment.ReelEngine;
            _stateMachine.MakeRequest.Entered += ShowFirebreathAnimation;
        }

        /// <summary>
        /// Runs as soon as a spin request starts, and reads the response already stored on the
        /// MakeRequest state.
        /// </summary>
        private void ShowFirebreathAnimation()
        {
            var windPos = FindWildsStackReel(_stateMachine.MakeRequest.CurrentResponse.ViewReels);

            // The check is >= 1, not >= 0, so the first reel never shows the animation, and
            // FindIndex's -1 for "no match" is excluded as well. For example, if only reel 2 holds
            // three wilds, the posted state is "reel2".
            if (windPos >= 1)
            {
                var state = $"reel{windPos}";

                PostEventToFeatureObject(_featureObject, state);
            }
        }

        /// <summary>
        /// Runs when MakeRequest exits, using the same stacked-wild test as the animation, so the
        /// panel is disabled only on spins that showed it.
        /// </summary>
        private void BlockBottomPanel()
        {
            var slotState = GameEnvironment.SlotState;
            // During autospins the panel is left alone.
            if (slotState.IsAutospins) return;

            var viewReels = _stateMachine.MakeRequest.CurrentResponse.ViewReels;
            var wildReelsPos = FindWildsStackReel(viewReels);
            if (wildReelsPos >= 1)
            {
                _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            }
        }

        private void UnBlockBottomPanel()
        {
            var slotState = GameEnvironment.SlotState;
            // Re-enabling only happens inside free spins and outside autospins.
            if(!slotState.IsAutospins && slotState.IsFreespins)
            {
                _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            }
        }

        protected override void OnStart()
        {
            _reelEngine.ReelAccelerated += HideOnReelAccelerated;
            _stateMachine.EndFreeSpinToIdle.Triggered += HideOnFreespinEnded;

            _stateMachine.MakeRequestToStopFreeSpin.Finished += UnBlockBottomPanel;
            _stateMachine.MakeRequestToStopBeginGift.Finished += UnBlockBottomPanel;

            _stateMachine.MakeRequest.Exited += BlockBottomPanel;
        }

        protected override void OnStop()
        {
            _reelEngine.ReelAccelerated -= HideOnReelAccelerated;
            _stateMachine.EndFreeSpinToIdle.Triggered -= HideOnFreespinEnded;

            _stateMachine.MakeRequestToStopFreeSpin.Finished -= UnBlockBottomPanel;
            _stateMachine.MakeRequestToStopBeginGift.Finished -= UnBlockBottomPanel;

            _stateMachine.MakeRequest.Exited -= BlockBottomPanel;
        }

        /// <summary>
        /// Returns the index of the first reel whose rows 0, 1 and 2 are all in Params.WildIcons,
        /// or -1 if there is none. Each reel list must hold at least three entries, or indexing
        /// r[2] throws.
        /// </summary>
        private int FindWildsStackReel(System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels)
        {
            return viewReels.FindIndex(
                    r =>
                    {
                        return Params.WildIcons.Contains(r[0])
                            && Params.WildIcons.Contains(r[1])
                            && Params.WildIcons.Contains(r[2]);
                    });
        }

        private static void PostEventToFeatureObject(SceneObject featureObject, string state)
        {
            featureObject.StateMachine.PostEvent(new ParamEvent<FastString>(state));
        }

        /// <summary>
        /// Posting "empty" clears the feature state; only an argument of 0 triggers it.
        /// </summary>
        private void HideOnReelAccelerated(int obj)
        {
            if (obj == 0)
            {
                PostEventToFeatureObject(_featureObject, "empty");
            }
        }

        /// <summary>
        /// When free spins return to idle, the feature object is cleared unconditionally.
        /// </summary>
        private void HideOnFreespinEnded(Event obj)
        {
            PostEventToFeatureObject(_featureObject, "empty");
        }
    }
}
