/*
 * Outcome of a message action with its type and amounts; Default has type None and zero amounts.
 */
using App.UserMessages.Shared;

namespace BRITEVEX.Shared.UserMessages
{
    public class ActionResult
    {
        public static readonly ActionResult Default = new ActionResult { Type = ActionResultType.None };
        public ActionResultType Type;
        public int FreeSpinsAmount;
        public double SecondCurrencyAmount;
    }
}
