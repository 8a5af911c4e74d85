/*
 * Adds the immediate-stop sound to the base spin state machine. A wait-for-stop action is captured
 * each time a spin request begins. If the player stops the reels early, that action runs first,
 * followed by one reel-stop sound from the free-spin or regular sound model.
 */
using ReelsEngine;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class DataDrivenSpinAnimationComponent : DataDrivenAnimationComponentBase
    {
        #region Constructor

        public DataDrivenSpinAnimationComponent(MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            SlotEngine.ArtEngine.Core.ArtEngineComponent artMainEngine = null) : base(machinesEventAggregator, reelsAnimationBuilderComponent, artMainEngine)
        {
        }

        #endregion

        #region Overrides

        protected override void OnInitialize()
        {
            GameStateMachine<Networking.Model.SpinResponseEx> stateMachine = GameEnvironment.GameStateMachine;

            // Shared by both lambdas below. It holds the value from the latest MakeRequest entry,
            // and each new request replaces it.
            AbstractIntervalAction waitForStopAction = null;

            stateMachine.MakeRequest.EnterAction = new FuncIntervalAction(() => { waitForStopAction = GetWaitForStopAction(); });
            // The lambda reads waitForStopAction when the transition builds its animation, so it
            // gets the action from the latest request.
            stateMachine.ImmediatelyStopToStop.SetLazyAnimation(() => new SeriesAction(waitForStopAction, BuildImmediatelyStopToStopAnimation()));
        }

        #endregion

        #region Overridables

        protected virtual AbstractIntervalAction ImmediatelyStopToStopSound(IReelSoundModel soundModel)
        {
            // Only the stop sound for reel index 0 is played.
            return Sounds.Play(soundModel.GetStopReelSound(0));
        }

        public virtual AbstractIntervalAction BuildImmediatelyStopToStopAnimation()
        {
            // WasFreeSpin on the current response picks the sound model; for example, a free spin
            // uses FreeSpinSoundModel.
            IReelSoundModel reelSound = CurrentResponse.Spin.WasFreeSpin
                ? GameEnvironment.FreeSpinSoundModel
                : GameEnvironment.RegularSpinSoundModel;

            return ImmediatelyStopToStopSound(reelSound);
        }

        #endregion
    }
}
