/*
 * For an enabled stacked scatter promotion, with both anticipation config and activator present,
 * replaces the stop animation of regular, begin-free, free and bonus spins. The replacement is a
 * scatter-aware stop action built lazily for each response.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StackedScatter
{
    using GameNRE.Model;

    using Games.Common;

    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;

    using Networking.Model;

    using ReelsEngine;
    using BaseGame.Config;

    using Slots.Components.Animations;

    internal class StackedScatterPromoAnimationComponent : AnimationComponentBase
    {
        private readonly StackedScatterPromoRepository _repository;

        public StackedScatterPromoAnimationComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<StackedScatterPromoRepository>();
        }

        protected override void OnStart()
        {
            // If any of these is missing, the stop animations are left as they were.
            if (_repository.PromoEnabled && GameEnvironment.GameConfig.AnticipationConfig != null && GameEnvironment.AnticipatorActivator != null)
            {
                ApplyScatterPromo();
            }
        }

        private void ApplyScatterPromo()
        {
            StateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation(CreateSlotStopAction);
            StateMachine.MakeRequestToStopBeginFreeSpin.SetLazyAnimation(CreateSlotStopAction);
            StateMachine.MakeRequestToStopFreeSpin.SetLazyAnimation(CreateSlotStopAction);
            StateMachine.MakeRequestToStopBonus.SetLazyAnimation(CreateSlotStopAction);
        }

        protected virtual AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, SpinResponseEx previous)
        {
            // && binds before ||. No previous response means regular; a previous response with no
            // free spins and this response beginning them, or a previous response already in free
            // spins, means free. For example, a previous count of 3 selects the free spin config
            // and sounds.
            bool isFreeSpin = previous != null && (previous.FreeSpins.Count == 0 && response.FreeSpins.IsBegin || previous.FreeSpins.Count > 0);
            ISpinConfig spinConfig = isFreeSpin ? GameEnvironment.GameConfig.FreeSpinConfig : GetRegularSpinConfig();
            IReelSoundModel spinSounds = isFreeSpin ? GameEnvironment.FreeSpinSoundModel : GetRegularSoundModel();

            // The first scatter icon and this response's view reels drive the anticipation.
            return new StackedScatterPromoSlotStopAction(
                Params.ScatterIcons[0],
                GameEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                GameEnvironment.GameConfig.AnticipationConfig,
                spinSounds,
                GameEnvironment.AnticipatorActivator);
        }
    }
}
