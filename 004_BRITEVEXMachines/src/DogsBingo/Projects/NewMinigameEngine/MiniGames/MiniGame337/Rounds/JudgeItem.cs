/*
 * A selectable judge item whose animation states depend on two flags set by SetParameters: whether
 * its value is a win and whether it was the player's pick.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class JudgeItem : SelectionItem
    {
        private bool _isWin;
        private bool _isSelected;

        public JudgeItem(SceneObject item) : base(item)
        {
        }

        public void SetParameters(int value, bool selected)
        {
            // Only positive values count as wins; zero or negative values leave the item's text
            // unchanged.
            _isWin = value > 0;
            _isSelected = selected;

            if (_isWin)
                TextHelpers.ChangeText(Item, value);
        }

        public Task Up()
        {
            // Unpicked items play the dim_ variants, e.g. a picked loss plays lose_up and an
            // unpicked win plays dim_win_up.
            return _isSelected
                ? Item.ToStateAsync(_isWin ? "win_up" : "lose_up")
                : Item.ToStateAsync(_isWin ? "dim_win_up" : "dim_lose_up");
        }

        public Task Down()
        {
            return _isSelected
                ? Item.ToStateAsync(_isWin ? "win_down" : "lose_down")
                : Item.ToStateAsync(_isWin ? "dim_win_down" : "dim_lose_down");
        }

        public void Static()
        {
            if (_isSelected)
                Item.ToState(_isWin ? "static_win" : "static_lose");
            else
                Item.ToState(_isWin ? "static_dim_win" : "static_dim_lose");
        }

        public void Default()
        {
            Item.ToState("up");
        }
    }
}
