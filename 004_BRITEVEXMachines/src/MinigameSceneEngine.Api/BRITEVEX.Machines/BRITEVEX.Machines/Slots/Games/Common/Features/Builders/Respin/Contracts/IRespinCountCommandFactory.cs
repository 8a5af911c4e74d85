/*
 * Returns a command whose integer result is the respin count for the given spin response.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Contracts
{
    public interface IRespinCountCommandFactory
    {
        ICommandWithResult<int> GetRespinCountCommand(SpinResponseEx responseEx);
    }
}
