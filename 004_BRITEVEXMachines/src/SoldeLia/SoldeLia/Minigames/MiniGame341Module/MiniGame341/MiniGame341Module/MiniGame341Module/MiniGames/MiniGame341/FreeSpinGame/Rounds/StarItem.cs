/*
 * Pairs a selectable star object with its holder and switches the star to one of two win states:
 * "win_1" for picks and "win_0" for free spins.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame341.FreeSpinGame.Rounds
{
    public class StarItem : SelectionItem
    {
        public SceneObject ItemHolder { get; private set; }

        public StarItem(SceneObject item, SceneObject itemHolder) : base(item)
        {
            ItemHolder = itemHolder;
        }

        public void PlayWinPicksAnimation()
        {
            Item.ToState($"win_{1}");
        }

        public void PlayWinFreeSpinsAnimation()
        {
            Item.ToState($"win_{0}");
        }
    }
}
