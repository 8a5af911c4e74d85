/*
 * Game23 scatter minigame that always pays free spins (isWinCoins false) and takes the pick values
 * from ScatterFeatures rather than PossibleWins.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game23
{
    class CarnivalFrenzyScatterMinigameComponent : ScatterMinigameComponent
    {
        public CarnivalFrenzyScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, GameSession gameSession, ScatterBottomPanelComponent defaultBottomPanelComponent)
            : base(scatterMinigameRequestor, gameSession, defaultBottomPanelComponent, false) { }

        /// <summary>
        /// Builds one entry per scatter feature from its FreeSpins, e.g. features with 5, 8 and 12
        /// give {5, 8, 12}; the base then adds the picked entry to the free spin count.
        /// </summary>
        protected override void SetScatterWins(SpinMiniGameWinResponse response)
        {
            _scatterWins = new double[response.ScatterFeatures.Length];
            for (int i = 0; i < _scatterWins.Length; i++)
            {
                _scatterWins[i] = response.ScatterFeatures[i].FreeSpins;
            }
        }
    }
}
