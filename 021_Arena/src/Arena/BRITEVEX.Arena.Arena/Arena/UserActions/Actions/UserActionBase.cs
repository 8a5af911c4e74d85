/*
 * Base for in-app message actions. Each subclass decides through CanExecute which message action
 * it accepts and overrides one Execute overload to run it. The base also supplies a shared logger
 * and a helper that maps where the user tapped onto a payment transaction source.
 */
using System;
using JetBrains.Annotations;
using BRITEVEX.Payments.API.Model;
using XLog;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public abstract class UserActionBase : IUserAction
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(UserActionBase));

        public abstract bool CanExecute(UserMessageModel message);

        /// <summary>
        /// The two Execute overloads forward to each other by casting the controller, so a subclass
        /// must override at least one of them; the downcast to ControllerBase succeeds only when
        /// the controller really is one.
        /// </summary>
        public virtual Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource) => Execute((ControllerBase)controller, message, actionSource);

        public virtual Task<ActionResult> Execute(ControllerBase controller, UserMessageModel message, ActionSource actionSource) => Execute((IControllerBase)controller, message, actionSource);

        /// <summary>
        /// Banner sources (call to action, image or message in a banner) map to onBanner, and
        /// message sources map to onInApp. The potential match popup has its own fixed type, and
        /// any other source throws ArgumentOutOfRangeException. For example, ImageInMessage with no
        /// onInApp given yields InAppMessageN1X2.
        /// </summary>
        protected TransactionSourceType GetTransactionSourceType([NotNull] ActionSource source, TransactionSourceType onBanner,
            TransactionSourceType onInApp = TransactionSourceType.InAppMessageN1X2)
        {
            switch (source)
            {
                case ActionSource.CallToActionInPotentialMatchPopup:
                    return TransactionSourceType.PotentialMatchPopup;

                case ActionSource.CallToActionInBanner:
                case ActionSource.ImageInBanner:
                case ActionSource.MessageInBanner:
                    return onBanner;

                case ActionSource.CallToActionInMessage:
                case ActionSource.ImageInMessage:
                    return onInApp;

                default:
                    throw new ArgumentOutOfRangeException(nameof(source));
            }
        }
    }
}
