/*
 * Slot machine root controller: on start it adds one ShinyWandReceivedActivationController through
 * the base's AddController, so received wands are announced on the machine screen too.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.ShinyWand.Controller.Receive;

namespace BRITEVEX.ShinyWand.Controller.Main
{
    public class ShinyWandMachineMainController : ShinyWandMainControllerBase
    {
        public ShinyWandMachineMainController(IControllerFactory controllerFactory)
            : base(controllerFactory)
        {
        }

        protected override void OnStart()
        {
            AddController<ShinyWandReceivedActivationController>();
        }
    }
}
