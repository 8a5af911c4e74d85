/*
 * Drives an About popup loaded from a scene resource. It looks up its text and button widgets by
 * id, fills the button labels from localized resources, and turns button presses into
 * parameterless events for the owner to subscribe to. Callers set it up fluently with WithData and
 * WithTrs, and both of them write the rewards-terms label, so whichever is called later decides
 * that label's text.
 */
using Evtero;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Widgets.Extensions;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.About
{
    [SceneResource("Popups/sceneAbout@.object", ScreenConstructor.GenerateInitialize)]
    public class AboutPopup : Popup<Unit>
    {
        /// <summary>
        /// The body dereferences widget fields that only InitializeComponents assigns, so those
        /// lookups must already have run when it executes. Each handler reads the event field at
        /// click time, so subscribers added after construction still receive presses.
        /// </summary>
        public AboutPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _customerSupportBtnBtnName.Text = AppResources.Popups_btnName_CustomerSupport;
            _privacyPolicyBtnBtnName.Text = AppResources.Popups_btnName_PrivacyPolicy;
            _termsOfServiceBtnBtnName.Text = AppResources.Popups_btnName_TermsOfService;
            _rewardsTermsBtnBtnName.Text = AppResources.Popups_btnName_RewardsTerms;
            _customerSupportBtn.Clicked += () => SupportClicked();
            _privacyPolicyBtn.Clicked += () => PrivacyPolicyClicked();
            _termsOfServiceBtn.Clicked += () => TermsOfServiceClicked();
            _rewardsTermsBtn.Clicked += () => RewardsTermsClicked();
            // The link reacts to TouchUp rather than Clicked, and the touch arguments are
            // discarded.
            _telraniaLink.TouchUp += (sender, touch, arg3) => UrlClicked();
        }

        protected TextSceneObject _str0Text;

        protected Button _telraniaLink;

        protected TextSceneObject _str2Text;

        protected TextSceneObject _versionText;

        protected Button _customerSupportBtn;

        protected Button _rewardsTermsBtn;

        protected Button _privacyPolicyBtn;

        protected Button _termsOfServiceBtn;

        protected Button _closeBtn;

        protected TextSceneObject _telraniaLinkBtnName;

        protected TextSceneObject _customerSupportBtnBtnName;

        protected TextSceneObject _rewardsTermsBtnBtnName;

        protected TextSceneObject _privacyPolicyBtnBtnName;

        protected TextSceneObject _termsOfServiceBtnBtnName;

        public AboutPopup WithData(string version, string url)
        {
            // The localized format decides where the version appears, and the url argument is
            // shown verbatim as the link's label.
            _versionText.Text = string.Format(AppResources.Popups_line_Version, version);
            _telraniaLinkBtnName.Text = url;
            // This resets the label to the plain rewards-terms text, so calling WithData after
            // WithTrs(true) replaces the alternative label.
            _rewardsTermsBtnBtnName.Text = AppResources.Popups_btnName_RewardsTerms;
            return this;
        }

        protected override void InitializeComponents()
        {
            _str0Text = _sceneObject.FindById<TextSceneObject>("Str0Text");
            _telraniaLink = _sceneObject.FindById<Button>("TelraniaLink");
            _str2Text = _sceneObject.FindById<TextSceneObject>("Str2Text");
            _versionText = _sceneObject.FindById<TextSceneObject>("VersionText");
            _customerSupportBtn = _sceneObject.FindById<Button>("CustomerSupportBtn");
            _rewardsTermsBtn = _sceneObject.FindById<Button>("RewardsTermsBtn");
            _privacyPolicyBtn = _sceneObject.FindById<Button>("PrivacyPolicyBtn");
            _termsOfServiceBtn = _sceneObject.FindById<Button>("TermsOfServiceBtn");
            _closeBtn = _sceneObject.FindById<Button>("CloseBtn");
            // These child lookups search inside the buttons found above, so they must stay after
            // those lookups.
            _telraniaLinkBtnName = _telraniaLink.FindById<TextSceneObject>("BtnName");
            _customerSupportBtnBtnName = _customerSupportBtn.FindById<TextSceneObject>("BtnName");
            _rewardsTermsBtnBtnName = _rewardsTermsBtn.FindById<TextSceneObject>("BtnName");
            _privacyPolicyBtnBtnName = _privacyPolicyBtn.FindById<TextSceneObject>("BtnName");
            _termsOfServiceBtnBtnName = _termsOfServiceBtn.FindById<TextSceneObject>("BtnName");
            
            // The base implementation runs last, after every field here has been assigned.
            base.InitializeComponents();
        }

        public AboutPopup WithTrs(bool isTrsEnabled)
        {
            _rewardsTermsBtnBtnName.Text = isTrsEnabled
                ? AppResources.Popups_btnName_TrSocialRules
                : AppResources.Popups_btnName_RewardsTerms;
            return this;
        }

        /// <summary>
        /// Each event starts with an empty delegate, so the click handlers can invoke it without a
        /// null check even when nothing has subscribed.
        /// </summary>
        public event System.Action SupportClicked = () => { };
        public event System.Action PrivacyPolicyClicked = () => { };
        public event System.Action TermsOfServiceClicked = () => { };
        public event System.Action RewardsTermsClicked = () => { };
        public event System.Action UrlClicked = () => { };
    }
}
