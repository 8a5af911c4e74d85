using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Shared
{
    // The lobby server's answer which of the asked game features are on for the user (FeaturesService).
    public interface IFeaturesService
    {
        Task<GameFeature[]> GetFeatures(IEnumerable<GameFeature> features);
    }
}
