/*
 * Applies a string-to-string map of asset values to an array of in-app message models and returns
 * the resulting array.
 */
using System.Collections.Generic;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.InApp
{
    public interface IInAppModelAssetConfigurator
    {
        UserMessageModel[] Configure(UserMessageModel[] inappModels, Dictionary<string, string> assetValues);
    }
}
