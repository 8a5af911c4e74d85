/*
 * Shows a star rating on a control node by posting one of five named state-machine events.
 */
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Collectibles
{
    public class CollectiblesStarsCustomizer
    {
        #region Константы

        private static readonly string[] StarStates = new[] { "ShowOneSmallStar", "ShowTwoSmallStars", "ShowThreeSmallStars", "ShowFourSmallStars", "ShowFiveSmallStars" };

        #endregion

        /// <summary>
        /// Применить кастомайзер на конкретную ноду с звездным рейтингом.
        /// </summary>
        /// <param name="starNumber"></param>
        /// <param name="starsControl"></param>
        public void Apply(int starNumber, ControlNode starsControl)
        {
            // Values outside 1 to 5 post nothing and leave the node as it was. For example, 3
            // posts ShowThreeSmallStars, found at index 2.
            if (starNumber > 0 && starNumber <= StarStates.Length)
            {
                starsControl.PostStateMachineEvent(StarStates[starNumber - 1]);
            }
        }
    }
}
