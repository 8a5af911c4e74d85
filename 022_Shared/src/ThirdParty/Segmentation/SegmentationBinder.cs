/*
 * Loads a map from asset id to SegmentationProfile out of "assets-segmented.json" in file storage.
 * When the storage returns a null stream, the map is left empty. Initialize must complete before
 * GetProfile is called, because the map is only created there.
 */
using SM.Segmentation.API;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Storage;
using Newtonsoft.Json;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    internal class SegmentationBinder
    {
        private readonly IFileStorage _fileStorage;
        private Dictionary<string, SegmentationProfile> _profiles;

        public SegmentationBinder(IFileStorage fileStorage)
        {
            _fileStorage = fileStorage;
        }

        public async Task Initialize()
        {
            using (var stream = _fileStorage.OpenStream("assets-segmented.json"))
            {
                if (stream == null)
                {
                    _profiles = new Dictionary<string, SegmentationProfile>();
                    return;
                }

                using (var reader = new System.IO.StreamReader(stream))
                {
                    var content = await reader.ReadToEndAsync().ConfigureAwait(false);
                    _profiles = JsonConvert.DeserializeObject<Dictionary<string, SegmentationProfile>>(content);
                }
            }
        }

        /// <summary>
        /// Ids not in the map get SegmentationProfile.Empty instead of null.
        /// </summary>
        public SegmentationProfile GetProfile(string assetId)
        {
            return _profiles.TryGetValue(assetId, out var profile) ? profile : SegmentationProfile.Empty;
        }
    }
}
