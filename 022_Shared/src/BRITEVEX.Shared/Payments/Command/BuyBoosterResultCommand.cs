/*
 * Handles a finished booster purchase. While holding the controller's view context lock, it shows
 * the booster success popup. After releasing the lock, it registers the booster with the boosters
 * service and returns true.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Payments.API.Contracts.View;


namespace BRITEVEX.Shared.Payments.Command
{
    public class BuyBoosterResultCommand
    {
        private readonly IPaymentPopups _paymentPopups;
        private readonly IBoostersService _boostersService;

        public BuyBoosterResultCommand(IPaymentPopups paymentPopups, IBoostersService boostersService)
        {
            _paymentPopups = paymentPopups;
            _boostersService = boostersService;
        }

        public async Task<bool> Execute(ControllerBase controller, BuyBoostersResultBase result)
        {
            using (var lockedContext = await controller.ViewContext.Lock())
            {
                // A nonzero CardTypeId is passed as the last flag to the popup, so CardTypeId 0
                // gives false and any other value gives true.
                await _paymentPopups.ShowSuccessBoostersPopup(controller, result.Type.ToFullName(), result.TimeToFinish, result.Cost, result.SrPoints,
                    result.ClubPoints, lockedContext, result.CardTypeId != 0);
            }
            // This runs only after the popup task completes and the lock is released, so the
            // booster is added after the popup call returns.
            _boostersService.AddBooster(result);

            return true;
        }
    }
}
