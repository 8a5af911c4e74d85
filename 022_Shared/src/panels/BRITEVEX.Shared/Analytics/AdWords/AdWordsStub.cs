/*
 * A no-op IAdWords implementation: every tracking call does nothing, and SdkVersion is an empty
 * string.
 */
using Evtero.Ext;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.Analytics.AdWords
{
    public class AdWordsStub : IAdWords
    {
        public string SdkVersion { get { return string.Empty; } }
        public void TrackInstall()
        {
        }

        public void TrackSale(string value)
        {
        }

        public void Track(string id, string label, string value, bool isRepeatable)
        {
        }
    }
}
