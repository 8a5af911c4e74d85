/*
 * Holds the current dynamic assets by name and owns them: replacing an entry or clearing the store
 * disposes the old asset. Every read and write takes the same lock, so providers and readers on
 * different threads see whole updates. The extension methods wrap streams as image assets and
 * strings as text assets. They read back the asset's Raw value cast to Stream or string.
 */
using PaymentPageTemplate.API.Model;
using System.Collections.Generic;
using System.IO;
using SYDENOR.Common.Utils;

namespace PaymentPageTemplate.DynamicAssets
{
    public class DynamicAssetsRepository
    {
        private readonly object _locker = new object();
        private readonly Dictionary<string, IPaymentPageDynamicAsset> _dynamicAssets =
            new Dictionary<string, IPaymentPageDynamicAsset>();

        public void UpdateAsset(string iconName, IPaymentPageDynamicAsset asset)
        {
            lock (_locker)
            {
                if (_dynamicAssets.ContainsKey(iconName))
                {
                    // The previous asset is disposed before being overwritten, so a caller still
                    // holding its Raw value may find it unusable afterwards.
                    _dynamicAssets[iconName].Dispose();
                }
                _dynamicAssets[iconName] = asset;
            }
        }

        public T GetAsset<T>(string id) where T : class
        {
            lock (_locker)
            {
                if (_dynamicAssets.TryGetValue(id, out var asset))
                {
                    // The direct cast throws InvalidCastException when Raw is not a T.
                    return (T)asset.Raw;
                }
            }
            // An unknown id returns null, since T is constrained to a class.
            return default(T);
        }

        public void DoDispose()
        {
            lock (_locker)
            {
                // Every asset is disposed and then the map is emptied, so GetAsset returns null
                // for every id until assets are added again.
                _dynamicAssets.Each(i => i.Value.Dispose());
                _dynamicAssets.Clear();
            }
        }
    }

    public static class DynamicAssetsRepositoryExtensions
    {
        public static string GetHeader(this DynamicAssetsRepository repository, string id)
        {
            return repository.GetAsset<string>(id);
        }

        public static Stream GetIcon(this DynamicAssetsRepository repository, string id)
        {
            return repository.GetAsset<Stream>(id);
        }

        public static void UpdateIcon(this DynamicAssetsRepository repository, string id, Stream stream)
        {
            repository.UpdateAsset(id, new StreamPaymentPageDynamicAsset(stream, BRITEVEX.DynamicAssets.DynamicAssetsType.Image));
        }

        public static void UpdateHeader(this DynamicAssetsRepository repository, string id, string content)
        {
            repository.UpdateAsset(id, new StringPaymentPageDynamicAsset(content, BRITEVEX.DynamicAssets.DynamicAssetsType.Text));
        }
    }
}
