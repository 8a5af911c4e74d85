/*
 * Fills the extra-picks part of the payment page popup, first with an empty model and then with
 * rewards fetched for the page's options. OnInitialize shows the empty state at once. OnStart
 * waits for the dynamic benefit icon, named and identified through dynamic config, to be updated
 * before SetupPaymentPage requests rewards. Both paths ask the command factory for that icon when
 * initializing the tab, and OnDispose releases the dynamic icons.
 */
using System.Linq;
using JetBrains.Annotations;
using PaymentPageTemplate.API.DynamicIconsContract;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.ExtraPicksIndication.Model;
using BRITEVEX.Shared.ExtraPicksIndication.Service;
using BRITEVEX.Shared.Payments.View.V3;

#pragma warning disable 4014

namespace BRITEVEX.Shared.Payments.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    [UsedImplicitly]
    public class PaymentPageExtraPicksController : SYDENOR.Common.Controllers.Infra.UIControllerBase
    {
        private readonly PaymentPage<BonusData> _paymentPage;
        private readonly PaymentPagePopup _paymentPagePopup;
        private readonly IExtraPicksIndicationService _extraPicksIndicationService;
        private readonly ICommandFactory _commandFactory;
        private readonly int _dynamicIconAssetId;
        private readonly string _dynamicIconAssetName;

        public PaymentPageExtraPicksController(PaymentPageExtraPicksControllerParameters parameters, 
        UIFactory uiFactory, 
        IOverlayFactory overlayFactory,
        IExtraPicksIndicationService extraPicksIndicationService,
        DynamicConfig.IDynamicConfig dynamicConfig,
        ICommandFactory commandFactory) : base(uiFactory, overlayFactory)
        {
            _paymentPage = parameters.PaymentPageModel;
            _paymentPagePopup = parameters.PaymentPagePopup;
            _extraPicksIndicationService = extraPicksIndicationService;
            _commandFactory = commandFactory;
            // Both asset values are read once at construction, so later dynamic config changes do
            // not reach this controller.
            _dynamicIconAssetId = GetIconAssetId(dynamicConfig);
            _dynamicIconAssetName = GetIconAssetName(dynamicConfig);
        }

        protected override void OnInitialize()
        {
            var paymentExtraPickInfoModel = PaymentExtraPickModel.Empty;
            InitializeExtraPicks(paymentExtraPickInfoModel);
        }

        protected override async void OnStart()
        {
            // SetupPaymentPage runs only after the icon update completes, so the second
            // InitializeExtraPicks call asks for the icon after that update.
            await _commandFactory.Get<IUpdateDynamicBenefitIconsCommand>().Execute(new []{_dynamicIconAssetName}, DisposeToken, _dynamicIconAssetId);
            SetupPaymentPage();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _commandFactory.Get<IDisposeDynamicBenefitIconsCommand>().Execute();
        }

         public async void SetupPaymentPage()
        {
            var ids = _paymentPage.options.Select(o => o.optionId).ToArray();
            var paymentExtraPickInfoModel = await _extraPicksIndicationService.GetPaymentRewards(PaymentType.Classic, ids);
            // If the controller is no longer alive once the rewards arrive, the popup is left
            // untouched.
            if (!IsControllerAlive)
            {
                return;
            }
            // Rebuilds the model from the fetched rewards with the second argument set to true;
            // the initial model was PaymentExtraPickModel.Empty.
            var paymentExtraPickInfoModelWithPaymentMethod = new PaymentExtraPickModel(paymentExtraPickInfoModel.ExtraPicksRewards, true);
            InitializeExtraPicks(paymentExtraPickInfoModelWithPaymentMethod);
        }

        private void InitializeExtraPicks(PaymentExtraPickModel paymentExtraPickInfoModel)
        {
            var icon = _commandFactory.Get<PaymentPageTemplate.API.DynamicIconsContract.IGetDynamicBenefitIconCommand>().Execute(_dynamicIconAssetName);
            _paymentPagePopup.InitializeExtraPicksOnTab(paymentExtraPickInfoModel, icon);
        }

        /// <summary>
        /// Returns -1 when the config key is absent.
        /// </summary>
        private static int GetIconAssetId(DynamicConfig.IDynamicConfig dynamicConfig)
        {
            if (dynamicConfig.TryGet<int>("blast_game:icon_on_pp_asset_id", out int value))
            {
                return value;
            }

            return -1;
        }
        
        /// <summary>
        /// Falls back to an empty name when the config key is absent.
        /// </summary>
        private static string GetIconAssetName(DynamicConfig.IDynamicConfig dynamicConfig)
        {
            if (dynamicConfig.TryGet<string>("blast_game:icon_on_pp_asset_name", out string value))
            {
                return value;
            }

            return string.Empty;
        }
    }
}
