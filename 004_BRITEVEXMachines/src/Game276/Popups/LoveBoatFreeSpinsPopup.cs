/*
 * A start-free-spins popup that also fills a "multiplier" text object. WithMultiplier writes "X"
 * plus the value (3 gives "X3") and returns the popup so calls can be chained.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    public class LoveBoatFreeSpinsPopup : StartFreeSpinPopup
    {
        private const string MultiplierText = "multiplier";

        private readonly TextSceneObject _multiplierText;

        public LoveBoatFreeSpinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _multiplierText = _sceneObject.FindById<TextSceneObject>(MultiplierText);
        }

        public LoveBoatFreeSpinsPopup WithMultiplier(int multiplier)
        {
            _multiplierText.Text = "X" + multiplier;

            return this;
        }
    }
}
