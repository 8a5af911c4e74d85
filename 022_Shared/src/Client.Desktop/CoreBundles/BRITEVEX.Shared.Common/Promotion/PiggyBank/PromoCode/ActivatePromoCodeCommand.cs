/*
 * Activates a promo code through the promo-code service. When activation yields
 * PromoCodeModel.Empty, it shows the error popup controller as a child of the calling controller.
 * The service result is returned either way.
 */
using System.Threading.Tasks;

using Evtero;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;

using BRITEVEX.PromoCodes.API.Model;

namespace BRITEVEX.Shared.PromoCode
{
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;
    public class ActivatePromoCodeCommand
    {
        private readonly IPromoCodeService _promoCodeService;
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public ActivatePromoCodeCommand(
            IPromoCodeService promoCodeService,
            IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory)
        {
            _promoCodeService = promoCodeService;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        /// <summary>
        /// controller is the parent the error popup is attached to.
        /// </summary>
        public async Task<PromoCodeModel> Execute(IControllerBase controller, long promoCodeId)
        {
            var promoCode = await _promoCodeService.ActivatePromoCode(promoCodeId);
            if (promoCode == PromoCodeModel.Empty)
            {
                // Awaited, so Execute does not return until the error popup controller completes.
                await controller.CreateAndAddController<PromoCodeErrorPopupController, Unit>(_controllerFactory ,_overlayFactory);
            }

            return promoCode;
        }
    }
}
