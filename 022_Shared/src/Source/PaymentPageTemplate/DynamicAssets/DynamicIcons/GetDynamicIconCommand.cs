/*
 * Returns the stored icon stream for a name from the shared repository, or null when none is
 * stored; nothing is fetched here.
 */
using System.IO;
using PaymentPageTemplate.API.DynamicIconsContract;

namespace PaymentPageTemplate.DynamicAssets.DynamicIcons
{
    public class GetDynamicIconCommand : IGetDynamicBenefitIconCommand
    {
        private readonly DynamicAssetsRepository _assetsRepository;

        public GetDynamicIconCommand(DynamicAssetsRepository assetsRepository)
        {
            _assetsRepository = assetsRepository;
        }

        public Stream Execute(string icon)
        {
            return _assetsRepository.GetIcon(icon);
        }
    }
}
