/*
 * Holds the fields that both bonus result types share: the server start response, the extra bonus
 * parameters and a resource manager.
 */
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public abstract class BonusPreloaderResultBase
    {
        public CommonResponse StartResponse;
        public AdditionalBonusGameParams AdditionalParams;
        public IResourceManager ResourceManager;
    }
}
