/*
 * Builds a DTO from a spin response; TDto is covariant, so derived-DTO builders fit base-DTO
 * slots.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts
{
    public interface IBuilder<out TDto>
        where TDto : class
    {
        TDto Build(SpinResponseEx response);
    }
}
