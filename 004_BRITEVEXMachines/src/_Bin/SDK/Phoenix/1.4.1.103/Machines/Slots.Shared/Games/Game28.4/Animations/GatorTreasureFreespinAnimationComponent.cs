/*
 * Adds firefly behaviour to free spins. The slot stop runs the firefly animation before the
 * bonus-blink stop, and each start-spin animation first clears the firefly state.
 */
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game284.Animations
{
    class GatorTreasureFreespinAnimationComponent : FreespinAnimationComponent
    {
        GatorTreasureFireflyComponent _navigator;
        public GatorTreasureFreespinAnimationComponent(GatorTreasureFireflyComponent navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Unlike the regular and bonus variants, this uses the spin config and sound model it is
        /// given, not the regular ones.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, ISpinConfig spinConfig,
            IReelSoundModel soundModel)
        {
            return new SeriesAction(_navigator.Navigator.CreateFireflyAnimation(response),
                new BonusBlinkSlotStopAction(GameEnvironment.ReelEngine, response.ViewReels, spinConfig,
                    GameEnvironment.GameConfig.AnticipationConfig, soundModel,
                    GameEnvironment.AnticipatorActivator, Params.BonusIcons));
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb,
            ISpinConfig spinConfig)
        {
            // Firefly leftovers from the previous spin are cleaned up before the base start
            // animation is placed in the series.
            return new SeriesAction(_navigator.Navigator.CleanUp(), base.CreateStartSpinAnimation(apb, spinConfig));
        }
    }
}
