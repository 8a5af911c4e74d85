/*
 * Exposes the repository's DoDispose through the command interface, disposing and removing every
 * stored asset; icons must be fetched again before they can be read.
 */
using PaymentPageTemplate.API.DynamicIconsContract;

namespace PaymentPageTemplate.DynamicAssets.DynamicIcons
{
    public class DisposeDynamicIconsCommand : IDisposeDynamicBenefitIconsCommand
    {
        private readonly DynamicAssetsRepository _assetsRepository;

        public DisposeDynamicIconsCommand(DynamicAssetsRepository assetsRepository)
        {
            _assetsRepository = assetsRepository;
        }

        public void Execute()
        {
            _assetsRepository.DoDispose();
        }
    }
}
