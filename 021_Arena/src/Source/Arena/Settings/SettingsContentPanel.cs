/*
 * Builds the settings popup from a scene resource and turns clicks on its controls into public
 * events, with no handling logic of its own. InitializeComponents resolves the control tree from
 * the root down. The constructor then wires the click handlers, fills four button labels and
 * attaches a web image to the avatar slot. SetData later pushes the current settings and account
 * into the controls. Visual variants are chosen by posting named events to each scene object's
 * state machine, and checkboxes use an inverted convention in which Down means the setting is off.
 */
namespace BRITEVEX.Arena.Arena.Settings {
    using System;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using SYDENOR.Common.Network;
    using SYDENOR.Common.SocialNetwork;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls;
    using BRITEVEX.Shared.Resources;
    using BRITEVEX.Shared.Settings;
    using Evtero.Events;
    using Evtero.SceneV2.Widgets;

    [SceneResource("Popups/sceneSettingsContent.object", ScreenConstructor.Default)]
    public class SettingsContentPanel : UIControl {

        /// <summary>
        /// Every event starts with an empty delegate, so raising it with no subscribers does not
        /// throw a null reference.
        /// </summary>
        public event Action ConnectToFacebookClicked = delegate {};

        public event Action LogoutClicked = delegate {};

        public event Action RemoveInfoClicked = delegate {};

        public event Action InviteByEmailClicked = delegate {};

        public event Action InviteBySmsClicked = delegate {};

        public event Action InviteByWhatsAppClicked = delegate {};

        /// <summary>
        /// The bool events carry the new enabled value, computed as the negation of the checkbox's
        /// Down flag read when the click handler runs.
        /// </summary>
        public event Action<bool> SoundSettingChanged = delegate {};

        public event Action<bool> NotificationSettingChanged = delegate {};

        public event Action<bool> ScreenLockSettingChanged = delegate {};

        public event Action<bool> DeleteGamesAutomaticallyChanged = delegate {};

        /// <summary>
        /// Raised only by SetData, right after it copies the root scene object's size into Model,
        /// so a host can lay the popup out again at the new size.
        /// </summary>
        public event Action SizeUpdated = delegate {};

        /// <summary>
        /// Created in the constructor and kept as a child of _userAva; SetData sets its Url from
        /// the signed-in user's avatar.
        /// </summary>
        private readonly WebImageSceneObject _webImageSceneObject;
        /// <summary>
        /// Read in SetData together with the segment flag to decide whether the delete-games layout
        /// is shown.
        /// </summary>
        private readonly MachinesCleanerSettings _machinesCleanerSettings;

        /// <summary>
        /// _settingsContent is the container most controls are looked up in, and _modeElement is
        /// the sub-part that switches between the login and logout views.
        /// </summary>
        protected SceneObject _settingsContent;
        protected SceneObject _modeElement;

        protected TextSceneObject _soundsTxt;
        protected TextSceneObject _notificationTxt;
        protected TextSceneObject _inviteTxt;
        protected TextSceneObject _deleteGamesAutomaticallyTxt;
        protected TextSceneObject _removeGamesTxt;
        protected TextSceneObject _screenLockTxt;

        protected Button _removeGamesInfoBtn;
        protected CheckBox _soundsCheckbox;
        protected CheckBox _notificationCheckbox;
        protected CheckBox _deleteGamesAutomaticallyCheckbox;
        protected Button _inviteEmailBtn;
        protected Button _inviteTextBtn;
        protected CheckBox _jackpotCheckbox;
        protected CheckBox _screenLockCheckbox;
        protected Button _inviteWhatsappBtn;

        protected TTFSceneObject _nameTxt;
        protected TextSceneObject _loginSmallTxt;
        protected Button _signOutBtn;
        protected TextSceneObject _loginTxt;
        protected Button _connectBtn;
        protected SceneObject _userAva;
        protected SceneObject _defaultIcon;

        /// <summary>
        /// Label objects with id BtnName inside each control; only four of them get text in the
        /// constructor.
        /// </summary>
        protected TextSceneObject _removeGamesInfoBtnBtnName;
        protected TextSceneObject _soundsCheckboxBtnName;
        protected TextSceneObject _notificationCheckboxBtnName;
        protected TextSceneObject _deleteGamesAutomaticallyCheckboxBtnName;
        protected TextSceneObject _inviteEmailBtnBtnName;
        protected TextSceneObject _inviteTextBtnBtnName;
        protected TextSceneObject _jackpotCheckboxBtnName;
        protected TextSceneObject _screenLockCheckboxBtnName;
        protected TextSceneObject _inviteWhatsappBtnBtnName;
        protected TextSceneObject _signOutBtnBtnName;
        protected TextSceneObject _connectBtnBtnName;
        
        /// <summary>
        /// The handlers below dereference fields that only InitializeComponents assigns, so it must
        /// have run by the time base(rootSceneObject) returns.
        /// </summary>
        public SettingsContentPanel(SceneObject rootSceneObject, WebImageLoader webImageLoader, MachinesCleanerSettings machinesCleanerSettings) : base(rootSceneObject) {
            _connectBtn.Clicked += delegate {
                ConnectToFacebookClicked();
            };
            _signOutBtn.Clicked += delegate {
                LogoutClicked();
            };
            // Example: if Down reads true when the handler runs, listeners receive false, meaning
            // sound off.
            _soundsCheckbox.Clicked += delegate {
                SoundSettingChanged(!_soundsCheckbox.Down);
            };
            _notificationCheckbox.Clicked += delegate {
                NotificationSettingChanged(!_notificationCheckbox.Down);
            };
            _inviteEmailBtn.Clicked += delegate {
                InviteByEmailClicked();
            };
            _inviteTextBtn.Clicked += delegate {
                InviteBySmsClicked();
            };
            _inviteWhatsappBtn.Clicked += delegate {
                InviteByWhatsAppClicked();
            };
            _removeGamesInfoBtn.Clicked += delegate {
                RemoveInfoClicked();
            };
            _screenLockCheckbox.Clicked += delegate {
                ScreenLockSettingChanged(!_screenLockCheckbox.Down);
            };

            _deleteGamesAutomaticallyCheckbox.Clicked += delegate
            {
                DeleteGamesAutomaticallyChanged(!_deleteGamesAutomaticallyCheckbox.Down);
            };

            // Only these four labels get resource text here; the remaining BtnName labels keep the
            // text defined in the scene.
            _removeGamesInfoBtnBtnName.Text = AppResources.Popups_sceneSettingsContent_removeGamesInfoBtnBtnName_Info;
            _inviteEmailBtnBtnName.Text = AppResources.Popups_sceneSettingsContent_inviteEmailBtnBtnName_Email;
            _inviteTextBtnBtnName.Text = AppResources.Popups_sceneSettingsContent_inviteTextBtnBtnName_Text;
            _signOutBtnBtnName.Text = AppResources.Popups_sceneSettingsContent_signOutBtnBtnName_SingOut;
            // Uses the base class's Game, and is added under _userAva so the loaded image draws
            // inside the avatar slot.
            _webImageSceneObject = new WebImageSceneObject(Game, webImageLoader, true);
            _machinesCleanerSettings = machinesCleanerSettings;
            _userAva.AddChild(_webImageSceneObject);
        }

        /// <summary>
        /// Takes each enabled flag and stores its negation in Down. It switches the layout only
        /// when delete-games applies, and sets the visual state and touchability of each invite
        /// button. It then shows either the login view or the logout view with name, icon and
        /// avatar.
        /// </summary>
        public void SetData(bool isSoundEnabled, bool isNotificationEnabled, SocialNetworkUserInfo socialNetworkUser, bool canSendEmail, bool canSendSms, bool canSendWhatsApp, bool isWhatsAppSupported, bool isScreenLock, bool isDeleteGamesAutomaticallyEnabledByGamer, bool isDeleteGamesAutomaticallyEnabledBySegment) {
            // Example: isSoundEnabled true gives Down false, which the click handler reports back
            // as true.
            _soundsCheckbox.Down = !isSoundEnabled;
            _notificationCheckbox.Down = !isNotificationEnabled;
            _screenLockCheckbox.Down = !isScreenLock;
            _deleteGamesAutomaticallyCheckbox.Down = !isDeleteGamesAutomaticallyEnabledByGamer;
            
            // Both the cleaner settings and the segment must allow it. Only in this branch is the
            // size copied and SizeUpdated raised; otherwise the layout keeps whatever state it
            // already has.
            if (_machinesCleanerSettings.IsSettingsEnabled && isDeleteGamesAutomaticallyEnabledBySegment)
            {
                SettingsContent_ShowWithDeleteGames();
                Model.Size = _sceneObject.Model.Size;
                SizeUpdated();
            }

            // The posted state only changes the look of the button. IsTouchable is set separately
            // below, so both must stay in step or a button would look disabled yet still raise its
            // event.
            if (canSendEmail) {
                InviteEmailBtn_Up();
            }
            else {
                InviteEmailBtn_Disabled();
            }
            if (canSendSms) {
                InviteTextBtn_Up();
            }
            else {
                InviteTextBtn_Disabled();
            }
            if (canSendWhatsApp) {
                InviteWhatsappBtn_Up();
            }
            else {
                InviteWhatsappBtn_Disabled();
            }
            _inviteEmailBtn.IsTouchable = canSendEmail;
            _inviteTextBtn.IsTouchable = canSendSms;
            _inviteWhatsappBtn.IsTouchable = canSendWhatsApp;
            // Visibility is independent of whether sending is possible. When WhatsApp is supported
            // but cannot send, the button stays visible but is disabled and untouchable.
            _inviteWhatsappBtn.Visible = isWhatsAppSupported;
            // A null user switches to the login view only; the name text and avatar Url from an
            // earlier call are left as they were.
            if (socialNetworkUser != null) {
                // Any gender other than Female, including an unset value, falls to the default
                // branch and shows the man icon.
                switch (socialNetworkUser.Gender) {
                case Gender.Female:
                    DefaultIcon_ShowWomanIcon();
                    break;
                default:
                    DefaultIcon_ShowManIcon();
                    break;
                }
                ModeElement_ShowLogout();
                // First and last name are joined with one space. A null part formats as empty, so
                // FirstName "Ann" with LastName null gives "Ann ".
                _nameTxt.SetTrimmedText(string.Format("{0} {1}", socialNetworkUser.FirstName, socialNetworkUser.LastName));
                // The avatar is requested at the size of the avatar slot, so the image matches the
                // space it fills.
                _webImageSceneObject.Url = socialNetworkUser.GetAvatarUri(_userAva.Model.Size);
            }
            else {
                ModeElement_ShowLogin();
            }
        }

        /// <summary>
        /// Down false means enabled under the inverted convention, so the notification checkbox is
        /// shown as on.
        /// </summary>
        public void ResetNotifications() {
            _notificationCheckbox.Down = false;
        }

        /// <summary>
        /// Each layout method posts a named event to the state machine; the string must match a
        /// state event defined in the scene resource, or nothing changes.
        /// </summary>
        public void SettingsContent_ShowWithJackpot() {
            _settingsContent.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWithJackpot"));
        }

        public void SettingsContent_ShowWithDeleteGames() {
            _settingsContent.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWithDeleteGames"));
        }

        public void SettingsContent_ShowWithoutJackpot() {
            _settingsContent.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWithoutJackpot"));
        }

        public void SettingsContent_ShowWithDeleteGamesJackpot() {
            _settingsContent.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWithDeleteGames_Jackpot"));
        }

        public void ModeElement_ShowLogin() {
            _modeElement.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowLogin"));
        }

        public void ModeElement_ShowLogout() {
            _modeElement.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowLogout"));
        }

        public void DefaultIcon_ShowWomanIcon() {
            _defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWomanIcon"));
        }

        public void DefaultIcon_ShowManIcon() {
            _defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowManIcon"));
        }

        /// <summary>
        /// Invite buttons are driven through the two state names "disabled" and "up", which SetData
        /// chooses from the matching can-send flag.
        /// </summary>
        public void InviteEmailBtn_Disabled() {
            _inviteEmailBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"disabled"));
        }

        public void InviteEmailBtn_Up() {
            _inviteEmailBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        public void InviteTextBtn_Disabled() {
            _inviteTextBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"disabled"));
        }

        public void InviteTextBtn_Up() {
            _inviteTextBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        public void InviteWhatsappBtn_Disabled() {
            _inviteWhatsappBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"disabled"));
        }

        public void InviteWhatsappBtn_Up() {
            _inviteWhatsappBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        /// <summary>
        /// The lookup order matters: _settingsContent is found from the root first, then
        /// _modeElement inside it. The account controls come from _modeElement, and each label from
        /// its own control, so every parent is assigned before it is searched.
        /// </summary>
        protected override void InitializeComponents() {
            _settingsContent = _sceneObject.FindById<SceneObject>(FastString.Make("SettingsContent"));
            _modeElement = _settingsContent.FindById<SceneObject>(FastString.Make("ModeElement"));
            _soundsTxt = _settingsContent.FindById<TextSceneObject>(FastString.Make("SoundsTxt"));
            _notificationTxt = _settingsContent.FindById<TextSceneObject>(FastString.Make("NotificationTxt"));
            _inviteTxt = _settingsContent.FindById<TextSceneObject>(FastString.Make("InviteTxt"));
            _deleteGamesAutomaticallyTxt = _settingsContent.FindById<TextSceneObject>(FastString.Make("DeleteGamesAutomaticallyTxt"));
            _removeGamesTxt = _settingsContent.FindById<TextSceneObject>(FastString.Make("RemoveGamesTxt"));
            _screenLockTxt = _settingsContent.FindById<TextSceneObject>(FastString.Make("ScreenLockTxt"));
            _removeGamesInfoBtn = _settingsContent.FindById<Button>(FastString.Make("RemoveGamesInfoBtn"));
            _soundsCheckbox = _settingsContent.FindById<CheckBox>(FastString.Make("SoundsCheckbox"));
            _notificationCheckbox = _settingsContent.FindById<CheckBox>(FastString.Make("NotificationCheckbox"));
            _deleteGamesAutomaticallyCheckbox = _settingsContent.FindById<CheckBox>(FastString.Make("DeleteGamesAutomaticallyCheckbox"));
            _inviteEmailBtn = _settingsContent.FindById<Button>(FastString.Make("InviteEmailBtn"));
            _inviteTextBtn = _settingsContent.FindById<Button>(FastString.Make("InviteTextBtn"));
            _jackpotCheckbox = _settingsContent.FindById<CheckBox>(FastString.Make("JackpotCheckbox"));
            _screenLockCheckbox = _settingsContent.FindById<CheckBox>(FastString.Make("ScreenLockCheckbox"));
            _inviteWhatsappBtn = _settingsContent.FindById<Button>(FastString.Make("InviteWhatsappBtn"));
            // The name, login, sign-out, connect and avatar objects live under _modeElement, so
            // the login/logout state of that element decides which of them are shown.
            _nameTxt = _modeElement.FindById<TTFSceneObject>(FastString.Make("NameTxt"));
            _loginSmallTxt = _modeElement.FindById<TextSceneObject>(FastString.Make("LoginSmallTxt"));
            _signOutBtn = _modeElement.FindById<Button>(FastString.Make("SignOutBtn"));
            _loginTxt = _modeElement.FindById<TextSceneObject>(FastString.Make("LoginTxt"));
            _connectBtn = _modeElement.FindById<Button>(FastString.Make("ConnectBtn"));
            _userAva = _modeElement.FindById<SceneObject>(FastString.Make("UserAva"));
            _defaultIcon = _modeElement.FindById<SceneObject>(FastString.Make("DefaultIcon"));
            // Every label has the same id BtnName, so each search is scoped to its own button or
            // checkbox to find the right one.
            _removeGamesInfoBtnBtnName = _removeGamesInfoBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _soundsCheckboxBtnName = _soundsCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _notificationCheckboxBtnName = _notificationCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _deleteGamesAutomaticallyCheckboxBtnName = _deleteGamesAutomaticallyCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _inviteEmailBtnBtnName = _inviteEmailBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _inviteTextBtnBtnName = _inviteTextBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _jackpotCheckboxBtnName = _jackpotCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _screenLockCheckboxBtnName = _screenLockCheckbox.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _inviteWhatsappBtnBtnName = _inviteWhatsappBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _signOutBtnBtnName = _signOutBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _connectBtnBtnName = _connectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            // Called after all fields are assigned, so the base initialization runs with the full
            // control tree resolved.
            base.InitializeComponents();
        }
    }
}
