/*
 * Wraps one selectable scene object and exposes its win and dim animations as awaitable changes to
 * the "win" and "dim_win" states, which AuctionRound awaits singly or together.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame17.Rounds
{
    public class ExhibitItem: SelectionItem
    {
        public ExhibitItem(SceneObject item) : base(item)
        {
        }

        public Task PlayWinAnimation()
        {
            return Item.ToStateAsync("win");
        }

        public Task PlayDimAnimation()
        {
            return Item.ToStateAsync("dim_win");
        }
    }
}
