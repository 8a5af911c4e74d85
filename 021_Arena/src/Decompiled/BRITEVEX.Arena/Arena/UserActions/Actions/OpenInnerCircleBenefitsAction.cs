/*
 * Opens the inner circle benefits screen by sending a command through a generic command proxy,
 * naming the module and command as strings and passing the calling controller. Availability is
 * checked at two points. CanExecute requires an OpenInnerCircle message and inner circle settings
 * that report availability. Execute additionally requires the observable view context to report
 * that it can show.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    #region Usings

    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.View;
    using SYDENOR.Common.View.Communication;

    using BRITEVEX.EventBusExtensions.Commands;
    using BRITEVEX.InApp.API.Model;
    using SM.StaticAssetsLoadingSettings;
    using BRITEVEX.InApp.API.UserMessages;
    using BRITEVEX.Shared.UserMessages;

    #endregion

    public class OpenInnerCircleBenefitsAction : UserActionBase {

        #region Fields

        private readonly GenericCommandProxy _commandProxy;
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;
        private readonly IObservableViewContext _viewContext;

        #endregion

        #region Constructors

        public OpenInnerCircleBenefitsAction(
            GenericCommandProxy commandProxy,
            IInnerCircleAvailableSettings innerCircleAvailableSettings,
            IObservableViewContext viewContext) {
            this._commandProxy = commandProxy;
            this._innerCircleAvailableSettings = innerCircleAvailableSettings;
            this._viewContext = viewContext;
        }

        #endregion

        #region Overrides of ActionBase

        public override bool CanExecute(UserMessageModel message) {
            return MessageAction.OpenInnerCircle == message.Data.Action
                && this._innerCircleAvailableSettings.IsAvailable;
        }

        public override async Task<ActionResult> Execute(
            IControllerBase controller,
            UserMessageModel message,
            ActionSource actionSource) {
            // When the view context cannot show, the request is simply dropped and the default
            // result is still returned.
            if (this._viewContext.CanViewContextShow) {
                // The module and command are addressed by string, so a renamed target is not
                // caught at compile time and the call must be kept in step with it by hand.
                await this._commandProxy.Execute<IControllerBase>("BRITEVEX.PlayerProfile", "OpenInnerCircleBenefits", controller);
            }

            return ActionResult.Default;
        }

        #endregion
    }
}
