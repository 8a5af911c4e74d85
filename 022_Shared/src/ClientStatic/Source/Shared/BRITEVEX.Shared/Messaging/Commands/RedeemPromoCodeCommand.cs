/*
 * Handles a redeem request from the event bus. It gets an ActivatePromoCodeCommand from the
 * command factory and runs it with the controller and promo code id taken from the request. The
 * model that command returns becomes the result.
 */
using System.Threading.Tasks;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.PromoCodes.API.Model;
using BRITEVEX.PromoCodes.API.Model.Param;

namespace BRITEVEX.Shared.PromoCode.Command
{
    public class RedeemPromoCodeCommand : EventBusCommand<RedeemPromoCodeParam>
    {
        private readonly CommandFactory _commandFactory;

        public RedeemPromoCodeCommand(ResponseWithTopic responseWithTopic, global::EventBus.IEventBusService busService,
        CommandFactory commandFactory) : base(responseWithTopic, busService)
        {
            _commandFactory = commandFactory;
        }
        
        protected override async Task ProcessCommand(RedeemPromoCodeParam param)
        {
            // There is no exception handling here, so a failure during activation propagates out
            // of ProcessCommand.
            PromoCodeModel redeemedPromoCode = await _commandFactory.Get<ActivatePromoCodeCommand>()
               .Execute(param.Controller, param.PromoCode.Id);
               
            Result = redeemedPromoCode;
        }
    }
}
