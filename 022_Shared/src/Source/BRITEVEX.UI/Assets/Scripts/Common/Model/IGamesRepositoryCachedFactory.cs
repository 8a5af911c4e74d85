using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using SM.Segmentation.API;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Common.Model
{
    public interface IGamesRepositoryCachedFactory
    {
        IGamesRepository Create(Dictionary<string, MachineModel[]> machineModels, IFeatureProvider featureProvider,
            IUserInfoProvider userInfoProvider, LoginMode loginMode);
        /// <summary>
        /// created once by Create
        /// </summary>
        IGamesRepository Instance { get; }
    }
}
