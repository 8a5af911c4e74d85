namespace BRITEVEX.LevelRushRally.API.DynamicAssets
{
    /// <summary>
    /// Marker interface used to create assets in a data driven way.
    /// Instead of hard-coding asset names and types corresponding for these names internally, interface allows to loop over entire async dynamic assets collection loaded in a data driven way,
    /// find appropriate assets of specific type registered in a data driven way for a dynamic asset and totally eliminate 
    /// possible common errors with hard code like attempting to get wrong asset etc.
    /// </summary>
    public interface IAssetInfo
    {
        string AssetName { get; }

        object RawAsset { get; }
    }
}
