/*
 * Lobby root controller: on start it adds one ShinyWandReceivedActivationController, built by the
 * base's AddController and given this controller's view context.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.ShinyWand.Controller.Receive;

namespace BRITEVEX.ShinyWand.Controller.Main
{
    public class ShinyWandLobbyMainController : ShinyWandMainControllerBase
    {
        public ShinyWandLobbyMainController(IControllerFactory controllerFactory)
            : base(controllerFactory)
        {
        }

        protected override void OnStart()
        {
            AddController<ShinyWandReceivedActivationController>();
        }
    }
}
