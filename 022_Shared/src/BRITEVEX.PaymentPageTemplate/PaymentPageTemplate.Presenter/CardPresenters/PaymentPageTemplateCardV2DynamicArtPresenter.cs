/*
 * Applies the card's dynamic media art by asking a customization command to fill the card view
 * from the card's asset id, using the card media asset list.
 */
using System.Threading.Tasks;
using PaymentPageTemplate.View;
using PaymentPageTemplate.View.AssetsTypesComposer;
using PaymentPageTemplate.ViewModel;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2DynamicArtPresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter
    {
        private readonly ICommandFactory _commandFactory;

        public PaymentPageTemplateCardV2DynamicArtPresenter(PresenterParameters parameters, ICommandFactory commandFactory) : base(parameters) {
            _commandFactory = commandFactory;
        }

        public async Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            // The command is fetched from the factory on each call. The Optional strategy and the
            // cancellation token are passed through, and the task finishes when the customization
            // does.
            await _commandFactory.Get<IDynamicAssetsCustomizationCommand>().CustomizeAsMedia(
                viewModel.AssetId,
                PaymentPageTemplateAssetsTypesComposer.CardMediaAssetsList,
                View,
                DynamicAssetsCustomizationStrategy.Optional,
                token);
        }
    }
}
