/*
 * Opens the SlotoClub arena by having the calling controller create and add a
 * SlotoClubArenaController through the injected controller and overlay factories, passing in the
 * page to show.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.SlotoClub.ClubArena;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;
    public class OpenSlotoClubArenaCommand
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public OpenSlotoClubArenaCommand(IControllerFactory controllerFactory, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        public Task Execute(IControllerBase controller, SlotoClubArenaPage page)
        {
            // The callback receives the created arena controller and sets its CurrentPage to the
            // requested page.
            return controller.CreateAndAddController<SlotoClubArenaController, SlotoClubArenaResult>(_controllerFactory, _overlayFactory, arenaController => {arenaController.CurrentPage = page;});
        }
    }
}
