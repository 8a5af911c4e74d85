/*
 * Handles SendGifts messages by opening the gift page on its send tab through
 * OpenGiftsUserActionBase. The same inbox redirect and reward result handling apply as in the
 * collect action.
 */
using EventBus;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Gifts
{
    public class OpenSendGiftsUserAction : OpenGiftsUserActionBase
    {
        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.SendGifts;
        }

        public OpenSendGiftsUserAction(CommandFactory commandFactory, Segmentation.API.IFeatureProvider featureProvider,
            IEventBusPublisher eventBus) : base(commandFactory, featureProvider, eventBus)
        {
        }
        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // SendTab is the only difference from the collect action; message and source are
            // forwarded unchanged.
            return ExecuteInternal(controller, message, source, GiftPopupTabs.SendTab);
        }
    }
}
