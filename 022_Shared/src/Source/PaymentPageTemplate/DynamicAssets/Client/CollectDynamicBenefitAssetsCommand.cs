/*
 * Runs every registered asset provider concurrently and waits for all of them. It then copies each
 * returned name and asset pair into the shared repository. If any provider faults, the await
 * rethrows and nothing is written. If cancellation was requested by the time all finish, the
 * results are discarded.
 */
using PaymentPageTemplate.API.DynamicIconsContract;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PaymentPageTemplate.DynamicAssets
{
    public class CollectDynamicBenefitAssetsCommand : ICollectDynamicBenefitAssetsCommand
    {
        private readonly IEnumerable<IPaymentPageDynamicAssetsProvider> _dynamicAssetsProvider;
        private readonly DynamicAssetsRepository _repository;

        public CollectDynamicBenefitAssetsCommand(IEnumerable<IPaymentPageDynamicAssetsProvider> dynamicAssetsProvider, DynamicAssetsRepository repository)
        {
            _dynamicAssetsProvider = dynamicAssetsProvider;
            _repository = repository;
        }

        public async Task Execute(CancellationToken token)
        {
            Dictionary<string, API.Model.IPaymentPageDynamicAsset>[] icons = await Task.WhenAll(_dynamicAssetsProvider.Select(p => p.ProvideAssets(token)));
            if (token.IsCancellationRequested)
            {
                return;
            }
            // Dictionaries are applied in provider order. When two providers return the same name,
            // the later one wins, and the repository disposes the asset it replaces.
            foreach (var dic in icons)
            {
                foreach (var icon in dic)
                {
                    _repository.UpdateAsset(icon.Key, icon.Value);
                }
            }
        }
    }
}
