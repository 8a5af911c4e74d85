/*
 * Declares the join-state values for a clan and a provider that asynchronously maps each SKU id to
 * an image URL string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.Model;

namespace BRITEVEX.Clans.API.Model
{
    public enum JoinClanState
    {
        Unknown = 0,
        Available = 1,
        Requested = 2,
        Joined = 3
    }

    public interface IClanSkuImagesUrlProvider
    {
        Task<Dictionary<SkuId, string>> ProvideUrls();
    }
}
