/*
 * Holds a settable assets-loaded flag and a read-only availability flag.
 */
namespace SM.StaticAssetsLoadingSettings
{
    public interface IInnerCircleAvailableSettings
    {
        bool AssetsLoaded { get; set; }

        bool IsAvailable { get; }
    }
}
