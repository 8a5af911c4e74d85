/*
 * Factory contract that builds an IAssetInfo from an asset name and a stream.
 */
using System.IO;

namespace BRITEVEX.LevelRushRally.API.DynamicAssets
{
    public interface IAssetInfoFactory
    {
        IAssetInfo Create(string name, Stream stream);
    }
}
