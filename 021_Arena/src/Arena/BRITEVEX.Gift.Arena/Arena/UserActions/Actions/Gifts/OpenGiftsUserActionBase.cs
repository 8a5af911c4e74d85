/*
 * Shared flow for gift actions. When both the PlayerProfile and Inbox features are enabled, the
 * request is rerouted to the player profile inbox over the event bus. Otherwise
 * OpenGiftPageCommand runs on the requested tab, and its outcome becomes an ActionResult, so free
 * spins or gems collected there reach the caller.
 */
using EventBus;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.PlayerProfile.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Gifts
{
    public abstract class OpenGiftsUserActionBase : UserActionBase
    {
        private readonly CommandFactory _commandFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBus;

        protected OpenGiftsUserActionBase(CommandFactory commandFactory, IFeatureProvider featureProvider, IEventBusPublisher eventBus)
        {
            _commandFactory = commandFactory;
            _featureProvider = featureProvider;
            _eventBus = eventBus;
        }

        protected async Task<ActionResult> ExecuteInternal(IControllerBase controller, UserMessageModel message,
            ActionSource source, GiftPopupTabs tab)
        {
            // Both features must be on; with only one of them enabled, the gift page path below
            // runs.
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.PlayerProfile) && _featureProvider.IsFeatureIdEnabled(GameFeatureString.Inbox))
            {
                // Publish is not awaited, and the requested tab is ignored on this path; the inbox
                // page type is fixed.
                _eventBus.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Inbox);
                return ActionResult.Default;
            }

            var result = await _commandFactory.Get<OpenGiftPageCommand>().Execute(controller, tab);
            // Result values other than OpenFreeSpins and CollectGems fall through to Default.
            switch (result.Result)
            {
                case OpenGiftPageCommand.Result.OpenFreeSpins:
                    // Example: if the command reports OpenFreeSpins with FreeSpinsAmount 5, the
                    // caller receives ShowFreeSpins with FreeSpinsAmount 5.
                    return new ActionResult
                    {
                        Type = ActionResultType.ShowFreeSpins,
                        FreeSpinsAmount = result.FreeSpinsAmount
                    };

                case OpenGiftPageCommand.Result.CollectGems:
                    // Gems travel in SecondCurrencyAmount rather than in a gems-specific field.
                    return new ActionResult
                    {
                        Type = ActionResultType.ShowGems,
                        SecondCurrencyAmount = result.GemsAmount
                    };
            }

            return ActionResult.Default;
        }
    }
}
