/*
 * Adds superstack video preparation to regular-spin stop animations. OnInitialize builds a
 * superstack detector sized by the slot's columns and rows with the configured wild icons.
 * CreateStopAnimation registers a lambda that builds the anticipation stop animation for each
 * response and passes it through SilverLionUtils.AppendDecodeAction.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly SilverLionActionPlanBuilderComponent _apbComponent;
        private readonly MachinesEventAggregator _aggregator;
        private ResponseSuperStackDetector _detector;
        public SilverLionRegularSpinAnimationComponent(SilverLionActionPlanBuilderComponent apbComponent, MachinesEventAggregator aggregator)
        {
            _apbComponent = apbComponent;
            _aggregator = aggregator;
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _detector = new ResponseSuperStackDetector(new Size(Params.SlotColumns, Params.SlotRows), Params.WildIcons);
        }

        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(r =>
            {
                // Uses the regular-spin config and sound model; the result becomes the final step
                // of the wrapped action.
                var result = apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel());
                return SilverLionUtils.AppendDecodeAction(result, r, _detector, _aggregator, _apbComponent.BigVideo);
            });
        }
    }
}
