/*
 * Declares no members and serves only as a type marker.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto
{
    public interface IFeatureViewDto
    {
    }
}
