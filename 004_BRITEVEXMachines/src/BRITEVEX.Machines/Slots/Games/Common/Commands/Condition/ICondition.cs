/*
 * Boolean test evaluated against a spin response.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Condition
{
    public interface ICondition
    {
        bool Execute(SpinResponseEx response);
    }
}
