/*
 * A house item in a pick round that stores its amount and counts any positive amount as a win
 * (zero or less is a loss). It drives its scene object through the states "win", "lose", "dim_win"
 * and "dim_lose". Each Play method returns the state-change task, so callers can await the
 * animation.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame21.Rounds
{
    internal class HouseSelectionItem : SelectionItem
    {
        private long _value;

        public HouseSelectionItem(SceneObject item) : base(item)
        {
            
        }

        public bool IsWin { get; private set; }

        public long Value
        {
            get { return _value; }
        }

        public void SetValue(long value)
        {
            IsWin = value > 0;
            _value = value;
            SetAmount(_value);
        }

        public Task PlayWinAnimationAsync()
        {
            return ChangeStateAsync("win");
        }

        public Task PlayLoseAnimationAsync()
        {
            return ChangeStateAsync("lose");
        }

        public Task PlayDimWinAnimationAsync()
        {
            return ChangeStateAsync("dim_win");
        }

        public Task PlayDimLoseAnimationAsync()
        {
            return ChangeStateAsync("dim_lose");
        }
    }
}
