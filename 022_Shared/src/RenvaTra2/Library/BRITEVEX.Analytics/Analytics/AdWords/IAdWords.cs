/*
 * Interface for reporting install, sale and custom conversion events, with SDK version.
 */
namespace BRITEVEX.Analytics.AdWords
{
    public interface IAdWords
    {
        string SdkVersion { get; }

        void TrackInstall();
        void TrackSale(string value);
        void Track(string id, string label, string value, bool isRepeatable);
    }
}
