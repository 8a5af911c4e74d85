/*
 * Reports the response's flag saying whether the spin after this one will be a respin.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Condition
{
    public class NextSpinWillBeRespin : ICondition
    {
        public bool Execute(SpinResponseEx response)
        {
            return response.Respin.NextSpinWillBeRespin;
        }
    }
}
