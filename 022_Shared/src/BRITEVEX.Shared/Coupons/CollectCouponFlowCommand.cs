/*
 * Runs the coupon collection and then one follow-up step. It collects the coupon through
 * CollectCouponCommand and asks EmailReminderService whether a reminder is due. It then either
 * opens the email reminder popup or fires the CollectCoupon gifts trigger.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.EmailReminder;
using BRITEVEX.Shared.Gifts;

namespace BRITEVEX.Shared
{
    public class CollectCouponFlowCommand : CommandBase
    {
        private readonly EmailReminderService _emailReminderService;
        private readonly CommandFactory _commandFactory;
        private readonly ControllerFactory _controllerContext;
        private readonly IOverlayFactory _overlayFactory;

        public CollectCouponFlowCommand(
            EmailReminderService emailReminderService,
            CommandFactory commandFactory,
            ControllerFactory controllerContext, IOverlayFactory overlayFactory
        )
        {
            _emailReminderService = emailReminderService;
            _commandFactory = commandFactory;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
        }

        /// <summary>
        /// Only the FinishFreeSpins outcome is passed back to the caller. Every other path,
        /// including a stopped controller, returns a fresh result with DidNothing, whatever the
        /// collection produced.
        /// </summary>
        public async Task<CollectCouponCommand.CollectCouponResult> Execute(ControllerBase controller, string couponToken)
        {
            var result = await _commandFactory.Get<CollectCouponCommand>().Execute(controller, couponToken);
            if (result.Result == CollectCouponCommand.Result.FinishFreeSpins)
                return result;

            // This wait happens after collection. The controller can be stopped in the meantime,
            // which is why StopToken is checked only after both awaits.
            var emailReminderIsRequired = await _emailReminderService.ShouldShowAfterCoupon();

            if (
                controller.StopToken.IsCancellationRequested
            )
                return new CollectCouponCommand.CollectCouponResult() {Result = CollectCouponCommand.Result.DidNothing};
            // The reminder takes priority: when it is required, the gifts trigger is skipped even
            // for a successful collect. The trigger runs only when no reminder is needed and the
            // result was Collected, so a result such as DidNothing triggers nothing.
            if (emailReminderIsRequired)
                await controller.CreateAndAddController<EmailReminderPopupController, Unit>(_controllerContext, _overlayFactory);
            else if (result.Result == CollectCouponCommand.Result.Collected)
                await _commandFactory.Get<SendGiftsTriggerCommand>().Execute(controller, SendGiftsTrigger.CollectCoupon);
            
            return new CollectCouponCommand.CollectCouponResult() {Result = CollectCouponCommand.Result.DidNothing};;
        }
    }
}
