/*
 * Wraps a selectable box scene object together with a set of instrument objects and drives their
 * animation states. SetValue records whether the box is a win and shows its number, and Dim later
 * picks its dimmed state from that flag, so SetValue has to run before Dim.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
    public class BoxItem: SelectionItem
    {
        private readonly SceneObject[] _instruments;

        public BoxItem(SceneObject box, SceneObject[] instruments) : base(box)
        {
            _instruments = instruments;
        }

        public bool IsWin { get; private set; }

        public Task Win()
        {
            return Item.ToStateAsync("win");
        }

        public Task Lose()
        {
            return Item.ToStateAsync("lose");
        }

        public Task Dim()
        {
            return Item.ToStateAsync(IsWin ? "dim_win" : "dim_lose");
        }

        public void ResetBox()
        {
            Item.IsTouchable = true;
            Item.ToState("up");
        }

        public void SetValue(int value)
        {
            // Only values above zero count as a win; for example, 0 leaves IsWin false, so Dim
            // plays dim_lose.
            IsWin = value > 0;
            Item.ChangeText(value);
        }

        public void SetInstrument(int musicianNumb)
        {
            foreach (var instrument in _instruments)
            {
                // Every instrument gets the same state; for example, musicianNumb 2 sends each one
                // to instrum_2.
                instrument.ToState($"instrum_{musicianNumb}");
            }
        }
    }
}
