/*
 * Turns a spin response into a DTO; covariant TDto allows derived-DTO builders where base ones are
 * expected.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureContainer.Core.Abstracts
{
    public interface IBuilder<out TDto>
        where TDto : class
    {
        TDto Build(SpinResponseEx response);
    }
}
