/*
 * Adapts the ingredients round to toppings by supplying its own state names. Losing items and
 * their flight use fixed states, and the dimmed state depends on the win type.
 */
using Evtero;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
    internal class ToppingRound : IngredientsRound
    {
        internal ToppingRound(string path, Sounds sounds) : base(path, sounds)
        { }

        protected override string LoseItemStateName
        {
            get { return "win_big"; }
        }
        protected override string LoseFlyStateName
        {
            get { return "pizza"; }
        }

        protected override FastString ToItemDimmedStateName(WinType winType)
        {
            // A cash win dims with "dim". Every other win type uses "dim_big".
            return winType == WinType.Cash ? "dim" : "dim_big";
        }
    }
}
