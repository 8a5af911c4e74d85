/*
 * Puts the game's secret-icon animation and popup checks ahead of the scatter and free-spin
 * animations. Both overrides build one ordered action: secret icon animation, mega-win check and
 * five-in-row check, then the game-specific part. The five-in-row action reads the response that
 * its component's HandleEvent stored, not the response passed here.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private readonly MagicTrixieSecretIconComponent _secretIconComponent;
        private readonly MagicTrixieFreeSpinMiniGameComponent _freeSpinMiniGameComponent;
        private readonly MagicTrixieFiveInRowPopupComponent _fiveInRowPopupComponent;
        private readonly MagicTrixieMegaWinPopupComponent _megaWinPopupComponent;

        public MagicTrixieFreeSpinAnimationComponent(MagicTrixieSecretIconComponent secretIconComponent, MagicTrixieFreeSpinMiniGameComponent freeSpinMiniGameComponent, MagicTrixieFiveInRowPopupComponent fiveInRowPopupComponent, MagicTrixieMegaWinPopupComponent megaWinPopupComponent)
        {
            _secretIconComponent = secretIconComponent;
            _freeSpinMiniGameComponent = freeSpinMiniGameComponent;
            _fiveInRowPopupComponent = fiveInRowPopupComponent;
            _megaWinPopupComponent = megaWinPopupComponent;
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Built first but played last, after the free-spin win action, inside a SeriesAction.
            var animSc = base.CreateScatterAnimation(apb, response);
         
            return new SeriesAction(
                _secretIconComponent.Animation(response),
                _megaWinPopupComponent.CheckMegaWinAction(),
                _fiveInRowPopupComponent.CheckFiveInRowAction(),
                _freeSpinMiniGameComponent.GetFreeSpinWinAction(),
                animSc
            );
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Replaces the base free-spin animation entirely with a line animation built from the
            // free-spin config and the free-spin sound model.
            var animation = apb.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);
            
            return new SequenceAction(
                _secretIconComponent.Animation(response),
                _megaWinPopupComponent.CheckMegaWinAction(),
                _fiveInRowPopupComponent.CheckFiveInRowAction(),
                animation
            );
        }
    }
}
