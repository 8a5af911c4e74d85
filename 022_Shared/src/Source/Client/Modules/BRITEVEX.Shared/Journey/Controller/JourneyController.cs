/*
 * Runs a single Journey bonus flow and completes with true only when every step succeeds. It first
 * waits for the "journey" remote assets. It then takes the first Journey bonus from the user bonus
 * service, shows a JourneyPopup with that bonus's image, collects the bonus and refreshes active
 * boosters. The controller's liveness is rechecked after each await, and any early exit completes
 * with false. _journeyBonusInfo is set in OnStart and read later by Collect, so Collect must only
 * run after the bonus has been found.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.UserBonuses.API.Service;
using BRITEVEX.Shared.Journey.View;
using SYDENOR.Common.Utils;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Shared.Journey.Controller
{
    public class JourneyController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<bool>
    {
        private readonly IUserBonusService _userBonusService;
        private readonly IBoostersService _boostersService;
        private readonly IRemoteAssetsHandler _assetsHandler;

        private readonly IExecutionStrategies _executionStrategies;

        private readonly SYDENOR.Common.View.UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;

        /// <summary>
        /// Holds the first Journey bonus found in OnStart. It is null until then, and Collect
        /// relies on it being non-null.
        /// </summary>
        private UserBonus _journeyBonusInfo;


        public JourneyController(SYDENOR.Common.View.UIFactory uiFactory, 
            IOverlayFactory overlayFactory, 
            IUserBonusService userBonusService, 
            IBoostersService boostersService,
            IExecutionStrategies executionStrategies,
            IRemoteAssetsHandler assetsHandler)
            :base(uiFactory, overlayFactory)
        {
            _executionStrategies = executionStrategies;
            _boostersService = boostersService;
            _userBonusService = userBonusService;
            _assetsHandler = assetsHandler;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // Waits for the "journey" asset bundle under StopToken. A false result skips straight
            // to Complete(false) at the end of the method.
            var success = await _assetsHandler.RequestAndWait("journey", StopToken, ViewContext, _overlayFactory);

            if (IsControllerAlive && success)
            {
                // Only the first Journey bonus is handled; FirstOrDefault yields null when the
                // list is empty, which also ends in Complete(false).
                _journeyBonusInfo = _userBonusService.GetBonusesInfo(BonusTypeId.JourneyBonus).FirstOrDefault();

                if (_journeyBonusInfo != null)
                {
                    var popup = _uiFactory.CreateAndInitialize<JourneyPopup>();
                    if (popup != null)
                    {
                        // The image URL is taken from the bonus's JourneyAdditionalData and is set
                        // before the popup is shown.
                        popup.SetURL(_journeyBonusInfo.GetBonusInfo<Bonuses.API.Models.JourneyBonus.JourneyAdditionalData>().imageUrl);
                        // The popup is disposed as soon as Show returns, whether it closed
                        // normally or was cancelled through StopToken.
                        using (popup)
                        {
                            await ViewContext.Show(popup, StopToken);
                        }

                        // The controller may have been stopped while the popup was open, so the
                        // flow ends here with false instead of collecting.
                        if (!IsControllerAlive)
                        {
                            Complete(false);
                            return;
                        }

                        await Collect();

                        if (!IsControllerAlive)
                        {
                            Complete(false);
                            return;
                        }

                        // Active boosters are reloaded only after a successful collect and a
                        // second liveness check, and only then does the result become true.
                        await _boostersService.GetActiveBoosters(false);
                        Complete(true);
                        return;
                    }
                }
            }
            // Reached when assets failed, the controller died, no Journey bonus exists or the
            // popup could not be created.
            Complete(false);
        }


        /// <summary>
        /// Collects the stored bonus by id, passing BonusTypeId.Unknown and true. The call is
        /// wrapped so that a recoverable exception shows the already-collected popup through the
        /// execution strategy instead of the plain collect.
        /// </summary>
        private Task Collect()
        {
            return Exec.AsyncBlock(async () => await _userBonusService.Collect(_journeyBonusInfo.BonusId, BonusTypeId.Unknown, true))
                .With(func =>
                    _executionStrategies.ExecuteOnRecoverableException(func, ShowAlreadyCollectedPopup))
                    .Build();
        }


        /// <summary>
        /// Builds an AlreadyCollectedPopup with AsStarDiceBonus applied and shows it through the
        /// CreateAndShowPopup extension. Collect uses this as its recovery action.
        /// </summary>
        private Task ShowAlreadyCollectedPopup()
        {
            return this.CreateAndShowPopup(() => UIFactory.CreateAndInitialize<Shared.Gifts.View.AlreadyCollectedPopup>().AsStarDiceBonus());
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
