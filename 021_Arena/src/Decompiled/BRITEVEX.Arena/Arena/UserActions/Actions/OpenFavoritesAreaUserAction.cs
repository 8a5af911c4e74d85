/*
 * Opens the favorites room for an OpenFavoriteAreaRequest message when the
 * FavoritesAreaOpenButtonInApp segment feature is on. Execute raises a bubbling
 * OpenFavoritesRoomEvent from the calling controller, so whichever ancestor handles the event does
 * the navigation. It awaits nothing and returns an already completed default result.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    #region Usings

    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;
    using Core.Controllers.Infra.Events;

    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.InApp.API.UserMessages;
    using SM.Segmentation.API;
    using BRITEVEX.Shared.Navigation.Events;
    using BRITEVEX.Shared.UserMessages;

    #endregion

    public class OpenFavoritesAreaUserAction : UserActionBase {

        #region Fields

        private readonly IFeatureProvider _featureProvider;

        #endregion

        #region Constructors

        public OpenFavoritesAreaUserAction(IFeatureProvider featureProvider) {
            this._featureProvider = featureProvider;
        }

        #endregion

        #region Overrides of ActionBase

        /// <summary>
        /// Both the action match and the feature check must pass, so with the feature off this
        /// action does not claim the message at all.
        /// </summary>
        public override bool CanExecute(UserMessageModel message) {
            return MessageAction.OpenFavoriteAreaRequest == message.Data.Action
                && this._featureProvider.IsSegmentIdEnabled(GameFeature.FavoritesAreaOpenButtonInApp);
        }

        public override Task<ActionResult> Execute(
            IControllerBase controller,
            UserMessageModel message,
            BRITEVEX.InApp.API.UserMessages.ActionSource source) {
            controller.DispatchBubblingEvent(new OpenFavoritesRoomEvent());

            return Task.FromResult(ActionResult.Default);
        }

        #endregion
    }
}
