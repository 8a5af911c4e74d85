/*
 * Opens in-app messages filtered by a name carried in the message's action data when an OpenInApp
 * message is acted on. Execute resolves GetFilteredInAppsCommand from the command factory on each
 * call and runs it against the calling controller with that filter name.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    #region Usings

    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;

    using BRITEVEX.AutofacExtensions.Factories;
    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.InApp.API.UserMessages;
    using BRITEVEX.Shared.InApp.Commands;

    using BRITEVEX.Shared.UserMessages;

    #endregion

    public class OpenInAppUserAction : UserActionBase {

        #region Fields

        private readonly CommandFactory _commandFactory;

        #endregion

        #region Constructors

        public OpenInAppUserAction(CommandFactory commandFactory) {
            this._commandFactory = commandFactory;
        }

        #endregion

        #region Overrides of ActionBase

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source) {
            var filterName = message.ActionData;

            // A null or empty filter name skips the command entirely, so the action completes with
            // the default result and nothing is opened.
            if (!string.IsNullOrEmpty(filterName)) {
                await this._commandFactory.Get<GetFilteredInAppsCommand>().Execute(controller, filterName, true);
            }

            return ActionResult.Default;
        }

        public override bool CanExecute(UserMessageModel message) {
            return MessageAction.OpenInApp == message.Data.Action;
        }
        #endregion
    }
}
