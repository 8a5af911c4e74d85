/*
 * Factory behind RespinFeatureDetector's respin checks: each call wraps the given spin response in
 * a new FeatureRespinDetectorCommand. Nothing is cached, so every call creates a new command.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations
{
    public class FeatureRespinDetectorCommandFactory : IRespinDetectorCommandFactory
    {
        public ICommandWithResult<bool> GetRespinDetectorCommand(SpinResponseEx responseEx)
        {
            // One command per response, so the current and previous responses each get their own
            // independent check.
            return new FeatureRespinDetectorCommand(responseEx);
        }
    }
}
