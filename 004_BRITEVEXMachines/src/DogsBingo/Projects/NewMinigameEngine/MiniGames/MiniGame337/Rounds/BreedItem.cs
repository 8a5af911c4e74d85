/*
 * Wraps one breed button, pairing it with a numeric breed type and driving its win, dim and
 * multiplier-text states.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class BreedItem
    {
        public Button BreedButton { get; private set; }
        public int BreedType { get; private set; }

        public BreedItem(Button breedButton, int breedType)
        {
            BreedButton = breedButton;
            BreedType = breedType;
        }

        /// <summary>
        /// Returns the state-change task so callers can await the win animation.
        /// </summary>
        public Task Win()
        {
            return BreedButton.ToStateAsync("win");
        }

        public void Dim()
        {
            BreedButton.ToState("dim");
        }

        public void SetValue(int value)
        {
            // The value is shown with an X in front, so 3 shows as X3.
            BreedButton.ChangeText($"X{value}");
        }
    }
}
