/*
 * Opens the send-card-gift flow for one album. It builds SendCardGiftController parameters from
 * the context and creates that controller as a child of the context's controller under an overlay.
 * It then waits for the controller to finish and reports whether any ids came back.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Gifts.Controller;
using XLog;

namespace BRITEVEX.Shared.Gifts.Command.ShowCardsSend
{
    class ShowCardsSendGiftCommand : IShowCardsSendGiftCommand
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly SYDENOR.Common.View.IOverlayFactory _overlayFactory;

        public ShowCardsSendGiftCommand(ControllerFactory controllerFactory, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        public async Task<bool> Execute(IShowGiftFriendsContext context)
        {
            // A missing or no-longer-alive view context aborts with false before any controller is
            // created.
            if (context.ViewContext == null || !context.ViewContext.IsAlive)
            {
                Log.Error("ViewContext is null or dead!");
                return false;
            }

            // The context's single album is wrapped in an array, and false switches off the loop
            // process.
            SendCardGiftController.SendCardsParameters sendCardGiftParameters = new SendCardGiftController.SendCardsParameters(new []{context.AlbumId}, context.SelectedCardInfo, false);

            var sendCardGiftOperation = (await context.Controller.CreateAndAddController<SendCardGiftController, string[]>(_controllerFactory, 
                _overlayFactory, cf => cf.CreateEx<SendCardGiftController, SendCardGiftController.SendCardsParameters>(sendCardGiftParameters), viewContext: context.ViewContext));

            // The result is true once at least one id was returned.
            var sent = sendCardGiftOperation.Result.Length > 0;

            return sent;
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("ShowCardsSendGiftCommand");
    }
}
