/*
 * Each call wraps the given spin response in a new FeatureRespinCountCommand, which is returned as
 * the command that yields the respin count for that response.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Implementations
{
    public class FeatureRespinCountCommandFactory : IRespinCountCommandFactory
    {
        public ICommandWithResult<int> GetRespinCountCommand(SpinResponseEx responseEx)
        {
            return new FeatureRespinCountCommand(responseEx);
        }
    }
}
