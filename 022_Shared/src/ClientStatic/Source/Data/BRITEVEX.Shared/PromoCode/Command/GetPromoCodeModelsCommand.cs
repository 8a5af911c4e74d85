/*
 * Handles an event bus request that carries raw promo code items. It wraps them in a
 * PromoCodeResponse, has the promo code service rebuild its state from that response, and returns
 * the service's cost-filtered list as the result. If the refresh or the read throws, the exception
 * is logged and the result stays the empty list set at the start.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus.Extensions.Commands;
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.PromoCodes.API.Model;
using XLog;

namespace BRITEVEX.Shared.PromoCode.Command
{
    public class GetPromoCodeModelsCommand : EventBusCommand<PromoCodeItem[]>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("GetPromoCodeModelsCommand");
        private readonly IPromoCodeService _promoCodeService;

        public GetPromoCodeModelsCommand(ResponseWithTopic responseWithTopic, global::EventBus.IEventBusService busService,
            IPromoCodeService promoCodeService) : base(responseWithTopic, busService)
        {
            _promoCodeService = promoCodeService;
        }

        protected override async Task ProcessCommand(PromoCodeItem[] promoCodes)
        {
            // Set before the try, so a failure inside it still leaves a non-null, empty result.
            Result = new List<PromoCodeModel>();
            try
            {
                PromoCodeResponse response = new PromoCodeResponse
                {
                    promocodesInfo = promoCodes
                };

                // Must finish before the read below, because GetAvailablePromoCodes filters the
                // list that this refresh rebuilds.
                await _promoCodeService.RefreshPromoCodes(response);
                Result = _promoCodeService.GetAvailablePromoCodes();
            }
            catch (Exception exception)
            {
                Log.Error("Exception occured: ", exception);
            }
        }
    }
}
