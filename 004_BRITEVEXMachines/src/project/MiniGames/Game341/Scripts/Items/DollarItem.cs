/*
 * Wraps one dollar scene object and switches it among the "win", "lose" and "default" states.
 * DollarItemsHandler sets GroupNumber to tie the dollar to one winnings group.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.MinigameEngine;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class DollarItem
    {
        private readonly SceneObject _dollar;

        public byte GroupNumber;

        public DollarItem(SceneObject item)
        {
            _dollar = item;
        }

        public Task Win()
        {
            return _dollar.ToStateAsync("win");
        }

        public Task Lose()
        {
            return _dollar.ToStateAsync("lose");
        }

        public void Default()
        {
            _dollar.ToState("default");
        }
    }
}
