/*
 * Runs a personal offer purchase by opening a BuyPersonalOfferController as a child of the given
 * parent controller. It hands the child the offer view model and the transaction source, then
 * awaits the PaymentFlowStatus the child produces. That status is returned only when the parent is
 * still alive and the child's result completed.
 */
using System.Threading.Tasks;
using Core.Controllers.Infra;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API.Commands;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Controller;

namespace BRITEVEX.Shared.PersonalOffers.Commands
{
    public class BuyPersonalOfferCommand : IBuyPersonalOfferCommand
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        
        public BuyPersonalOfferCommand(IControllerFactory controllerFactory, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        public async Task<PaymentFlowStatus> Execute(IControllerBase controllerParent, PersonalOfferViewModel offerViewModel, TransactionSourceType transactionSourceType)
        {
            var result = await controllerParent.CreateAndAddController<BuyPersonalOfferController, PaymentFlowStatus>(_controllerFactory, _overlayFactory, controller => controller.WithData(offerViewModel, transactionSourceType));
            
            // The parent may have stopped during the await, so a stopped parent or an incomplete
            // result both report Failed instead of reading Result.
            if (!IsControllerAlive(controllerParent) || !result.IsCompleted)
            {
                return PaymentFlowStatus.Failed;
            }
            
            return result.Result;
        }

        /// <summary>
        /// Alive means Running or Starting with no cancellation requested on StopToken, and every
        /// other state counts as not alive.
        /// </summary>
        private bool IsControllerAlive(IControllerBase controller)
        {
            if (controller.State == ControllerState.Running || controller.State == ControllerState.Starting)
            {
                return !controller.StopToken.IsCancellationRequested;
            }

            return false;
        }
    }
}
