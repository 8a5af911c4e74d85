/*
 * Replaces the base game's stop-to-bonus animation with a two-step sequence built from the spin
 * response. First the emerald panel plays its add-emeralds action, and then the regular bonus
 * win-line animation plays. The panel component is injected through the constructor and only used
 * inside this animation.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game289 {
    class EnchantedOzBonusAnimationComponent : BonusAnimationComponent {
        private readonly EnchantedOzEmeraldPanelComponent _panelComponent;

        public EnchantedOzBonusAnimationComponent(EnchantedOzEmeraldPanelComponent panelComponent) {
            _panelComponent = panelComponent;
        }

        protected override void OnInitialize() {
            base.OnInitialize();

            var stateMachine = GameEnvironment.GameStateMachine;
            var actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<ReelsEngine.BaseGame.BaseActionPlanBuilder>();
            // The lambda is passed to SetLazyAnimation and receives the spin response.
            // SequenceAction keeps the order, so emeralds land on the panel before the bonus lines
            // animate. The line animation reuses the regular spin config, the game's anticipation
            // config and the regular sound model.
            stateMachine.StopToBonus.SetLazyAnimation((SpinResponseEx r) => {
                return new SequenceAction(
                    _panelComponent.BuildAddEmeraldsAction(r),
                    actionPlanBuilder.BuildBonusLineAnimation(r.WinLines, r.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel())
                    );
            });
        }
    }
}
