/*
 * Makes the bonus slot-stop action play the firefly animation for the spin response, followed by a
 * bonus-blink reel stop. The firefly navigator comes from the shared
 * GatorTreasureFireflyComponent.
 */
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game284.Animations
{
    class GatorTreasureBonusAnimationComponent : BonusAnimationComponent
    {
        GatorTreasureFireflyComponent _navigator;
        public GatorTreasureBonusAnimationComponent(GatorTreasureFireflyComponent navigator)
        {
            _navigator = navigator;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            // The navigator is read when the action is built, so the firefly component must
            // already be initialized.
            return new SeriesAction(_navigator.Navigator.CreateFireflyAnimation(r),
                new BonusBlinkSlotStopAction(GameEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), 
                    GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), 
                    GameEnvironment.AnticipatorActivator, Params.BonusIcons));
        }
    }
}
