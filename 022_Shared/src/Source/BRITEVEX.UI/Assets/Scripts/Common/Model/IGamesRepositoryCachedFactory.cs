/*
 * Factory contract for a games repository, with two Create overloads and an Instance property. The
 * overload that takes the explicitly qualified Contracts.Session LoginMode has a default interface
 * body. That body converts the mode with ToModelLoginMode and forwards to the other overload, so
 * an implementer writes only that one.
 */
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

        IGamesRepository Create(Dictionary<string, MachineModel[]> machineModels, IFeatureProvider featureProvider,
            IUserInfoProvider userInfoProvider, global::BRITEVEX.Contracts.Session.LoginMode loginMode)
        {
            var mode = loginMode.ToModelLoginMode();
            return Create(machineModels, featureProvider, userInfoProvider, mode);
        }
        /// <summary>
        /// created once by Create
        /// </summary>
        IGamesRepository Instance { get; }
    }
}
