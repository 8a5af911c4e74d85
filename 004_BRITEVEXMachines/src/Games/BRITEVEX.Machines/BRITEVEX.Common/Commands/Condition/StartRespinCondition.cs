/*
 * True only for the response that opens a respin run: this spin was not a respin and the next one
 * will be.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Condition
{
    public class StartRespinCondition : ICondition
    {
        public bool Execute(SpinResponseEx response)
        {
            return !response.Respin.WasRespin && response.Respin.NextSpinWillBeRespin;
        }
    }
}
