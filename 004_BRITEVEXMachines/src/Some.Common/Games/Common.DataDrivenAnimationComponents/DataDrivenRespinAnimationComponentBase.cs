/*
 * Hooks respin animations into an ExtendedRespinGameStateMachine using the transition builders
 * inherited from DataDrivenRespinAnimationComponentBaseOld. OnInitialize replaces the base setup
 * instead of calling it: it registers ten lazy transition animations and sets enter actions for
 * three respin states. CreateAnimation builds those enter actions, playing an art-engine animation
 * for a trigger id when an engine exists and then resuming the state machine.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class DataDrivenRespinAnimationComponentBase : 
        DataDrivenRespinAnimationComponentBaseOld
    {
        public DataDrivenRespinAnimationComponentBase(
            MachinesEventAggregator machinesEventAggregator,
            BRITEVEX.Machines.Slots.Games.Common.ReelActions.ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            Machines.SlotEngine.ArtEngine.Core.ArtEngineComponent artEngineComponent = null) 
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, artEngineComponent)
        {
        }

        #region Overrides

        protected override void OnInitialize()
        {
            // The cast throws InvalidCastException if the environment holds any other state
            // machine type.
            var stateMachine =
                          (Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.
                              ExtendedRespinGameStateMachine<Networking.Model.SpinResponseEx>) GameEnvironment.GameStateMachine;

            // The builders take the current and previous responses, so the transition calls them
            // later rather than here. The gift-spin recovery transition set by the base class is
            // not registered in this override.
            stateMachine.MakeRequestToStopBeginRespins.SetLazyAnimation(BuildMakeRequestToStopBeginRespinsAnimation);
            stateMachine.StopToBeginRespins.SetLazyAnimation(BuildStopToBeginRespinsAnimation);
            stateMachine.MakeRequestToStopRespins.SetLazyAnimation(BuildMakeRequestToStopRespinsAnimation);
            stateMachine.StopToRespins.SetLazyAnimation(BuildStopToRespinsAnimation);
            stateMachine.RespinsToMakeRequest.SetLazyAnimation(BuildRespinsToMakeRequestAnimation);
            stateMachine.MakeRequestToEndRespins.SetLazyAnimation(BuildMakeRequestToEndRespinsAnimation);
            stateMachine.StopToEndRespins.SetLazyAnimation(BuildStopToEndRespinsAnimation);
            stateMachine.InitToRespinsRecovery.SetLazyAnimation(BuildInitToRespinsRecoveryAnimation);
            stateMachine.FreeSpinRecoveryToRespinsRecovery.SetLazyAnimation(BuildFreeSpinRecoveryToRespinsRecoveryAnimation);
            stateMachine.EndFreeSpinToRespinRecovery.SetLazyAnimation(BuildEndFreeSpinToRespinRecoveryAnimation);

            // Copies the action reference as it stands now, so a later change to
            // RegularSpinToIdle.Action does not reach EndRespinsToIdle.
            stateMachine.EndRespinsToIdle.Action = stateMachine.RegularSpinToIdle.Action;
            stateMachine.BeginRespins.EnterAction = CreateAnimation("StateMachine.BeginRespins.EnterAction", stateMachine);
            stateMachine.EndOfRespins.EnterAction = CreateAnimation("StateMachine.EndOfRespins.EnterAction", stateMachine);
            stateMachine.RespinsRecovery.EnterAction = CreateAnimation("StateMachine.RespinsRecovery.EnterAction", stateMachine);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns an action that ends with machine.Resume. When ArtMainEngine is set, the art
        /// animation for triggerId runs first, and the lambda defers BuildAnimation until the
        /// action runs, so nothing is built during OnInitialize. Without an art engine, only the
        /// resume runs.
        /// </summary>
        private Evtero.Actions.AbstractIntervalAction CreateAnimation(
            string triggerId,
            BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.
                ExtendedRespinGameStateMachine<Networking.Model.SpinResponseEx> machine)
        {
            var funcIntervalAction = new Evtero.Actions.Interval.FuncIntervalAction(() => { machine.Resume(); });
            if (ArtMainEngine != null)
            {
                return new BRITEVEX.AnimationActions.QuickSeriesAction(
                    new BRITEVEX.AnimationActions.GCFriendlyLazyAction(() => ArtMainEngine.BuildAnimation(triggerId)),
                    funcIntervalAction);
            }
            return funcIntervalAction;
        }

        #endregion
    }
}
