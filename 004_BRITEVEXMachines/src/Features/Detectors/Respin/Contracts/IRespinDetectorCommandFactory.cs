/*
 * Contract for creating a command that reports whether a given spin response contains a respin.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Contracts
{
    public interface IRespinDetectorCommandFactory
    {
        ICommandWithResult<bool> GetRespinDetectorCommand(SpinResponseEx responseEx);
    }
}
