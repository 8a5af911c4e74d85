/*
 * Asynchronous contract that takes a sequence of game features and yields an array of them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Shared
{
    public interface IFeaturesService
    {
        Task<GameFeature[]> GetFeatures(IEnumerable<GameFeature> features);
    }
}
