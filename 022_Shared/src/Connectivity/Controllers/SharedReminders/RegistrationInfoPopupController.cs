/*
 * Runs one registration-reminder popup of type TPopup and hands the player's choice to a chain of
 * handlers. Before the controller starts, the caller sets Sharing and Trigger and may call
 * WithReminderCategory. OnStart skips everything when the reminder service reports a duplicate
 * sharing reminder. Otherwise it logs an appear event, builds and shows the popup, and offers a
 * completed result to each handler in turn until one accepts it. If the popup gives no result, it
 * logs a close event instead. Every path ends with Complete(Unit.Nothing).
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Dispatching;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.RegistrationReminders.Handlers;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Analytics;
using SYDENOR.Common.SocialNetwork;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public class RegistrationInfoPopupController<TPopup> :
        UIControllerWithResultBase, ICommandFactoryAware
        where TPopup : Popup<RegistrationInfoPopupResult>
    {
        /// <summary>
        /// Each analytics path has one {0} slot, which TrackCatogorizedMessage fills with the
        /// reminder category.
        /// </summary>
        private const string OnAppearMessage = "/reminder/{0}/";
        private const string OnFbClickedMessage = "/reminder/{0}/fb_connect";
        private const string OnCloseMessage = "/reminder/{0}/close";

        private readonly RenvatraAnalytics _analytics;
        private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;
        private readonly RegistrationReminderService _registrationReminderService;
        private readonly ICommandFactory _commandFactory;
        private readonly IEnumerable<IRegistrationInfoPopupHandler> _popupHandlers;

        /// <summary>
        /// Set by WithReminderCategory, or filled in from Trigger the first time a message is
        /// tracked.
        /// </summary>
        private string _reminderCategory;

        /// <summary>
        /// Passed to the duplicate check in OnStart, so it must be set before the controller
        /// starts.
        /// </summary>
        public BRITEVEX.Shared.Gifts.Model.Sharings.SharingBase Sharing;

        /// <summary>
        /// Used only as a fallback category: its enum name becomes the category when none was
        /// given.
        /// </summary>
        public BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers? Trigger;

        public RegistrationInfoPopupController(
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            RenvatraAnalytics analytics,
            GameSession gameSession,
            ControllerFactory controllerFactory,
            RegistrationReminderService registrationReminderService,
            CommandFactory commandFactory,
            IEnumerable<IRegistrationInfoPopupHandler> popupHandlers
        ) : base(uiFactory, loadingOverlayFactory)
        {
            _analytics = analytics;
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
            _registrationReminderService = registrationReminderService;
            // The concrete CommandFactory is stored as the interface and exposed through the
            // CommandFactory property that ICommandFactoryAware requires.
            _commandFactory = commandFactory;
            _popupHandlers = popupHandlers;
        }

        public RegistrationInfoPopupController<TPopup> WithReminderCategory(string category)
        {
            _reminderCategory = category;
            // Returns the same instance so the call can be chained while the controller is being
            // set up.
            return this;
        }

        public override bool HasFastInitialization { get { return true; } }

        public ICommandFactory CommandFactory { get { return _commandFactory; } }

        protected override void OnInitialize()
        {
        }

        TPopup CreateRegistrationInfoPopup()
        {
            var popup = _uiFactory.CreateAndInitialize<TPopup>();
            // Only popups that are StandalonePopup get the bonus flag, which is true when the
            // session's game features include LucyBonus.
            if (popup is StandalonePopup)
            {
                (popup as StandalonePopup).WithBonus(_gameSession.Features.Contains(Shared.API.Model.Lobby.GameFeature.LucyBonus));
            }

            return popup;
        }

        protected async override void OnStart()
        {
            // A duplicate reminder completes the controller at once, with no popup and no
            // analytics.
            if (_registrationReminderService.WillDuplicateSharingReminder(Sharing))
            {
                Complete(Unit.Nothing);
                return;
            }

            TrackCatogorizedMessage(OnAppearMessage);

            // Creates the popup through CreateRegistrationInfoPopup; if creation does not
            // complete, the controller skips straight to Complete.
            var popupResult = await this.CreateRemote<TPopup, RegistrationInfoPopupController<TPopup>>(CreateRegistrationInfoPopup);

            if (popupResult.IsCompleted)
            {
                var result = await this.ShowPopup<RegistrationInfoPopupResult>(popupResult.Result);

                if (result.IsCompleted)
                {
                    // Handlers run in enumeration order and the first one returning true stops the
                    // loop; if none accepts, the choice is simply dropped.
                    foreach (var handler in _popupHandlers)
                    {
                        if (await handler.TryHandle(result.Result, this))
                            break;
                    }
                }
                else
                {
                    // A close event is logged only when the shown popup ends without a result, not
                    // when its creation fails.
                    TrackCatogorizedMessage(OnCloseMessage);
                }
            }

            Complete(Unit.Nothing);
        }

        void TrackCatogorizedMessage(string format)
        {
            // Example: with no category and Trigger set to a value named X, the category becomes
            // "X" and the appear path is "/reminder/X/". The category is stored in the field, so
            // later messages reuse it even if Trigger changes.
            if (string.IsNullOrEmpty(_reminderCategory) && Trigger.HasValue)
                _reminderCategory = Trigger.Value.ToString();

            // With neither a category nor a Trigger, nothing is tracked.
            if (!string.IsNullOrEmpty(_reminderCategory))
            {
                _analytics.TrackUI(string.Format(format, _reminderCategory));
            }
        }
 
        private async Task<SocialNetworkUserInfo> LoginToFacebook()
        {
            // Adds a social network login controller, giving it the current session's account info
            // and the source "reminder".
            var result = await this.CreateAndAddController<Login.SocialNetworkLoginController, SocialNetworkUserInfo>(
                _controllerFactory,
                _overlayFactory,
                c =>
                {
                    c.StandaloneAccountInfo = new Login.AccountInfo(_gameSession.Session, _gameSession.UserInfo);
                    c.Source = "reminder";
                }
            );

            // An incomplete login gives null rather than throwing, so callers must check for null.
            return result.IsCompleted ? result.Result : null;
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
