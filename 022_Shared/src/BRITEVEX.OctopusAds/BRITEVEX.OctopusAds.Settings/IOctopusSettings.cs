/*
 * Settings contract for the ads module that exposes a single AppId string.
 */
namespace BRITEVEX.OctopusAds.Settings
{
    public interface IOctopusSettings
    {
        string AppId { get; }
    }
}
