/*
 * Lets a view expose string-keyed handlers, one dictionary receiving a Stream for graphic assets
 * and one receiving a string for text assets.
 */
using System.Collections.Generic;
using System.IO;

namespace BRITEVEX.DynamicAssets.API
{
    public interface ICustomizableViewItem
    {
        Dictionary<string, System.Action<Stream>> CustomGraphicAssetsHandlers { get; }
        Dictionary<string, System.Action<string>> CustomTextsAssetsHandlers { get; }
    }
}
