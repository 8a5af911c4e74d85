/*
 * Opens the raffles screen as a child controller and waits for it to finish. When the screen ends
 * with ToPaymentPage, the payment page opens before the screen is detached from the parent.
 */
namespace BRITEVEX.Shared.Raffles.Command
{
    using System;
    using System.Threading.Tasks;
    using AutofacExtensions.Factories;
    using BRITEVEX.AutofacExtensions.Controllers;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.UI;
    using Controller;
    using BRITEVEX.Payments.API.Contracts.Command;
    using BRITEVEX.Payments.API.Model;
    using UI;

    public class OpenRafflesScreenCommand
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly ICommandFactory _commandFactory;

        public OpenRafflesScreenCommand(IControllerFactory controllerFactory, ICommandFactory commandFactory)
        {
            _controllerFactory = controllerFactory;
            _commandFactory = commandFactory;
        }

        public async Task Execute(ControllerBase controller, RafflesScreenStateMachine.Trigger startTrigger)
        {
            // Uses the parent controller's own view context; the three-argument overload lets a
            // caller pass a context it already holds, such as a locked one.
            await Execute(controller, startTrigger, controller.ViewContext);
        }

        public async Task Execute(ControllerBase controller, RafflesScreenStateMachine.Trigger startTrigger, IViewContext viewContext)
        {
            var screenController = _controllerFactory.CreateEx<RafflesScreenController>().WithContext(viewContext).Set(c =>
            {
                c.StartTrigger = startTrigger;
            }).Build();

            // The overlay is disposed as soon as AddController returns, so it covers only
            // attaching the screen, not the whole time the screen stays open.
            using (screenController.OverlayFactory.Show(viewContext))
            {
                controller.AddController(screenController);
            }

            var result = await screenController.Result;
            if (result == RafflesScreenResult.ToPaymentPage)
            {
                // The payment page gets the screen controller as its owner and runs before
                // RemoveController, so the screen is still attached while payment is shown.
                await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(screenController, TransactionSourceType.RaffelsPopUp);
            }

            controller.RemoveController(screenController);
        }
    }
}
