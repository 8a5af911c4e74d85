/*
 * Builds a progressive bar DTO from configured feature triggers and a spin response, and exposes
 * whether a progressive config is present.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MapProgressive
{
    public interface IProgressiveBarFeatureDataBuilder
    {
        ProgressiveConfigStatus ProgressiveConfigStatus { get; }

        ProgressiveBarFeatureDto BuildDto(NreFeaturesTrigger[] configTriggers, SpinResponseEx spinResponseEx);
    }
}
