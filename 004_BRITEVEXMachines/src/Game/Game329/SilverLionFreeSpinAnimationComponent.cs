/*
 * Adds superstack video preparation to free-spin stop animations. OnInitialize builds the
 * superstack detector and registers a gift-spin stop animation, and the free-spin stop override
 * wraps the base animation. Both paths go through SilverLionUtils.AppendDecodeAction with the same
 * detector, aggregator and big video object, so the video decoder is prepared before the base stop
 * animation.
 */
using Evtero;
using Evtero.Actions;
using XLog;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private readonly SilverLionActionPlanBuilderComponent _apbComponent;
        private readonly MachinesEventAggregator _aggregator;
        private ResponseSuperStackDetector _detector;

        public SilverLionFreeSpinAnimationComponent(SilverLionActionPlanBuilderComponent apbComponent, MachinesEventAggregator aggregator)
        {
            _apbComponent = apbComponent;
            _aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Fetched once here and captured by the lambda below, which builds the anticipation
            // animation from each response it receives.
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
            _detector = new ResponseSuperStackDetector(new Size(Params.SlotColumns, Params.SlotRows), Params.WildIcons);
            StateMachine.MakeRequestToStopGift.SetLazyAnimation(r =>
            {
                var result = apb.CheckAnticipationsBehavior(
                    r.ViewReels,
                    GameEnvironment.GameConfig.AnticipationConfig,
                    GameEnvironment.GameConfig.GiftSpinConfig,
                    GameEnvironment.FreeSpinSoundModel);
                return SilverLionUtils.AppendDecodeAction(result, r, _detector, _aggregator, _apbComponent.BigVideo);
            });
        }

        protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            // The base free-spin stop animation becomes the final step, after the video
            // preparation.
            var result = base.MakeRequestToStopFreeSpinsAnimation(apb, current, previous);
            return SilverLionUtils.AppendDecodeAction(result, current, _detector, _aggregator, _apbComponent.BigVideo);
        }

    }
}
