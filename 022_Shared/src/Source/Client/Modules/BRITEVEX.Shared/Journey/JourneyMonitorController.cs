/*
 * Watches for Journey bonuses and starts a JourneyController for each one seen. On start it
 * subscribes to BonusReady, then checks whether Journey bonuses already exist. Each trigger adds a
 * new child controller, and the subscription is removed on dispose.
 */
using Linq.Extras;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Journey.Controller;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Shared.Journey
{
    public class JourneyMonitorController : ControllerBase
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IUserBonusService _userBonusService;
        private readonly IOverlayFactory _overlayFactory;

        public JourneyMonitorController(IControllerFactory controllerFactory, IUserBonusService userBonusService, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _userBonusService = userBonusService;
            _overlayFactory = overlayFactory;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // The subscription is made before the existing bonuses are checked, so a bonus that
            // becomes ready after this point still triggers a run.
            _userBonusService.BonusReady += BonusReady;

            var bonuses = _userBonusService.GetBonuses(BonusTypeId.JourneyBonus);

            // Bonuses that were already present at start launch a journey immediately, without
            // waiting for an event.
            if (bonuses.IsNullOrEmpty() == false)
            {
                RunJourney();
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Dispose is the only place the handler is removed, so it stays attached across
            // OnStop.
            _userBonusService.BonusReady -= BonusReady;
        }

        private void BonusReady(UserBonus bonus)
        {
            // Bonuses of any other type are ignored.
            if (bonus.BonusType == BonusTypeId.JourneyBonus)
            {
                RunJourney();
            }
        }

        /// <summary>
        /// Each call creates and adds a separate JourneyController under this controller. The
        /// awaited bool result is not used.
        /// </summary>
        async private void RunJourney()
        {
            await this.CreateAndAddController<JourneyController, bool>(_controllerFactory, _overlayFactory);
        }
    }
}
