/*
 * At initialization, creates a fade-game controller and a pause-game controller and adds them as
 * children. Its own start, stop and dispose do nothing, so all behaviour comes from those two
 * children.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Arena.ThirdParty.Render.Controller
{
    public class RenderingThirdPartyDialogController : ControllerBase
    {
        private readonly IControllerFactory _controllerFactory;

        public RenderingThirdPartyDialogController(IControllerFactory controllerFactory)
        {
            _controllerFactory = controllerFactory;
        }

        protected override void OnInitialize()
        {
            // The children are created in OnInitialize, so they exist before this controller
            // starts.
            AddController(CreateFadeGameController());
            AddController(CreatePauseGameController());
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private FadeGameController CreateFadeGameController()
        {
            return _controllerFactory.CreateEx<FadeGameController>().Build();
        }

        private PauseGameController CreatePauseGameController()
        {
            return _controllerFactory.CreateEx<PauseGameController>().Build();
        }
    }
}
