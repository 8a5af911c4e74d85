/*
 * Shows the language selector for an OpenLanguageSelector message by sending a named command
 * through the generic command proxy. The only data forwarded is the action source's analytics
 * name. Execute does not read the controller or the message, and it returns the default result
 * once the command completes.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    #region Usings

    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;

    using BRITEVEX.EventBusExtensions.Commands;
    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.InApp.API.UserMessages;
    using BRITEVEX.Shared.UserMessages;

    #endregion

    public class OpenLanguageSelectorAction : UserActionBase {

        #region Fields

        private readonly GenericCommandProxy _commandProxy;

        #endregion

        #region Constructors

        public OpenLanguageSelectorAction(GenericCommandProxy commandProxy) {
            this._commandProxy = commandProxy;
        }
        #endregion

        #region Overrides of ActionBase

        public override bool CanExecute(UserMessageModel message) {
            return MessageAction.OpenLanguageSelector == message.Data.Action;

        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource) {
            await this._commandProxy.Execute("BRITEVEX.MultiLanguage", "ShowLanguageSelector", actionSource.ToAnalyticsName());

            return ActionResult.Default;
        }
        #endregion
    }
}
