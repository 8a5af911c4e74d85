/*
 * Drives the arena's top bar: coin balance, XP progress and level, the inbox badge and menu, a
 * personal-offer countdown, piggy-bank info pages, promotion tooltips and the loyalty status
 * badge. Almost every visual change is a named event posted to one widget's state machine, and the
 * higher-level methods pick which event to post from _isPiggyBankShowed, _menuToggle and whether a
 * share button is wanted. Open tooltips register with a TouchHookLazy supplied through
 * SetTouchHook, whose Canceled event and the auto-hide GameTimer both end in HideTooltips.
 * InitPromotions must run before RunTimer, and SetTouchHook before the methods that use _touchHook
 * without a null check, such as OpenMenu, ShowXpPopup and ShowPiggyInfo.
 */
using Evtero;
using Evtero.Events;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Panels;
using Evtero.Scene;
using Evtero.Graphics;
using Evtero.Input;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using System;
using BRITEVEX.Shared.Loyalty;
using Evtero.Services;
using System.Globalization;
using BRITEVEX.Shared.Boosters.Views;
using BRITEVEX.Shared.Games.LuckySpin;
using System.Reactive.Linq;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using BRITEVEX.Shared.Resources;
using Evtero.Ext;
using StateMachineEvent = Evtero.Events.ParamEvent<Evtero.FastString>;
namespace BRITEVEX.Arena.Panels.UI
{
    #region TopPanel
    public partial class TopPanel
    {
        /// <summary>
        /// Interval handed to the auto-hide GameTimer that InitPromotions creates; when it elapses,
        /// OnTimerElapsed closes the tooltips.
        /// </summary>
        private const int AutoHideInterval = 20000;
        /// <summary>
        /// Touch filter that ShowBoostersTutorial adds to the black tutorial overlay;
        /// HideBoostersTutorial removes this same instance, so it must not be replaced while the
        /// tutorial is open.
        /// </summary>
        private BRITEVEX.Shared.RectangularTouchFilter _filter;
        /// <summary>
        /// Set by ShowBoostersTutorial and cleared after HideBoostersTutorial through a marshalled
        /// callback.
        /// </summary>
        public bool IsBoostersTutorial;
        /// <summary>
        /// Body text built by SetupPiggyMoreCoins and copied into the piggy-day tooltip by
        /// ShowPiggyDayTooltip; null until SetupPiggyMoreCoins has run.
        /// </summary>
        private string _piggyTooltipBody;
        private GameTimer _timer;
        /// <summary>
        /// True while the SR window's share button is pressed; HideTooltips leaves the SR window
        /// open while it is set.
        /// </summary>
        private bool _sRWindowShareBtnTouched;
        /// <summary>
        /// Same press flag for the XP popup's share button, which keeps the XP popup open during
        /// HideTooltips.
        /// </summary>
        private bool _xpPopupShareBtnTouched;
        /// <summary>
        /// Same press flag for the piggy-day tooltip's share button.
        /// </summary>
        private bool _piggyDayShareBtnTouched;
        /// <summary>
        /// Set when the auto-hide timer fires and cleared by RunTimer; lets a share-button release
        /// that comes after the timer close the tooltips it had held open.
        /// </summary>
        private bool _isTimerElapsed;
        private readonly WebImageSceneObject _webImageSceneObject;
        private readonly ToggleAction _menuToggle;
        /// <summary>
        /// Countdown for the personal offer, advanced by UpdateSelf each frame while the offer is
        /// shown and not yet expired.
        /// </summary>
        private readonly Countdown _poCountdown;
        private TouchHookLazy _touchHook;
        /// <summary>
        /// End time recorded only when the offer's shown state changes; UpdateSelf compares against
        /// it every frame.
        /// </summary>
        private DateTime _poEndTime;
        /// <summary>
        /// Whether the personal offer is currently treated as shown; UpdatePersonalOfferState acts
        /// only when the new state differs from this.
        /// </summary>
        private bool _poShown;
        /// <summary>
        /// When false, the inbox badge is hidden whatever the count, and ShowMenu opens the small
        /// menu instead of the big one.
        /// </summary>
        private bool _inboxEnabled;
        private int _inboxCount;
        /// <summary>
        /// Tracks whether the piggy button is shown; the level-up, boost-me and XP tooltip methods
        /// read it to choose their "Piggy" state variants.
        /// </summary>
        private bool _isPiggyBankShowed;
        public bool LuckySpinOffer;

        public FreeSpinIndicator FreeSpinIndicator { get; private set; }

        /// <summary>
        /// Size of the avatar image, read from the _userAva model.
        /// </summary>
        public Size AvatarSize
        {
            get
            {
                return _userAva.Model.Size;
            }
        }
        /// <summary>
        /// Setting the Url starts the web image load; WebImageSceneObjectOnLoaded handles the
        /// result.
        /// </summary>
        public void SetAvatarUri(string avatarUri)
        {
            _webImageSceneObject.Url = avatarUri;
        }
    }
    public partial class TopPanel
    {
        // helpers
        private void SetTimerText(string timerText)
        {
            _luckyTimerText.Text = timerText;
            _timerText.Text = timerText;
        }
        /// <summary>
        /// On a successful avatar load, the placeholder _defaultIcon is removed from the avatar
        /// button and disposed; on failure the placeholder stays in place.
        /// </summary>
        private void WebImageSceneObjectOnLoaded(bool success)
        {
            if (success)
            {
                _avatarUserButton.RemoveChild(_defaultIcon, ComponentRemoveMode.Dispose);
            }
        }
        public void LuckyBow(bool isHidden)
        {
            _bow.Hidden = isHidden;
        }
        /// <summary>
        /// Hides the promotion tooltips, menu and piggy info through the same path used by
        /// touch-hook cancellation and the timer.
        /// </summary>
        public void HideAll()
        {
            HideTooltips();
        }
        /// <summary>
        /// Registers the menu with the touch hook so a touch outside it can close it; _touchHook
        /// must already be set.
        /// </summary>
        private void OpenMenu()
        {
            ShowMenu();
            _touchHook.Add(_menu);
        }
        /// <summary>
        /// After posting HideMenu, the inbox badge is refreshed so it switches between its menu and
        /// non-menu variants according to _menuToggle.
        /// </summary>
        private void HideMenu()
        {
            Menu_HideMenu();
            UpdateInboxCount();
        }
        /// <summary>
        /// Fills in the coin amount and the break-button caption (cost formatted into the BreakFor
        /// resource with invariant culture), then shows page 2 of the piggy info and registers the
        /// break button with the touch hook under ExclusivityState.Second.
        /// </summary>
        public void OpenPiggyInfoQuickBuy(double amount, double cost)
        {
            _pigCoin.Text = amount.ToCommaSeparatedString();
            _breakBtnTxt.Text = string.Format(CultureInfo.InvariantCulture, BRITEVEX.Shared.Resources.AppResources.BreakFor, cost);
            PiggyInfo_ShowPage2();
            if (_touchHook != null)
            {
                _touchHook.Add(ExclusivityState.Second, _breakBtn);
            }
        }
        /// <summary>
        /// Cancels the touch hook when one is set, then returns the piggy info widget to its empty
        /// state.
        /// </summary>
        public void HidePiggyBankInfo()
        {
            if (_touchHook != null)
            {
                _touchHook.Cancel();
            }
            PiggyInfo_Empty();
        }
        /// <summary>
        /// Sets the flag before posting the states, so later tooltip calls pick the piggy layout;
        /// the progress bar switches to its with-piggy layout together with the button.
        /// </summary>
        public void ShowPiggyWithProgressContainer()
        {
            _isPiggyBankShowed = true;
            PiggyBtn_Show();
            ProgressContainer_ShowWithPiggy();
        }
        /// <summary>
        /// Reverse of ShowPiggyWithProgressContainer: clears the flag and moves the progress bar
        /// back to the layout without the piggy button.
        /// </summary>
        public void HidePiggyWithProgressContainer()
        {
            _isPiggyBankShowed = false;
            PiggyBtn_Hide();
            ProgressContainer_ShowWithoutPiggy();
        }
        /// <summary>
        /// Below 10,000,000 the balance keeps two decimals with invariant group separators, e.g.
        /// 1234.5 becomes "1,234.50"; at or above it, the value is rounded to a whole number with
        /// midpoints away from zero (12,345,678.5 becomes 12,345,679) and formatted by
        /// ToCommaSeparatedString.
        /// </summary>
        public void SetBalance(double balance)
        {
            if (balance < 1e+007)
                _coins.Text = balance.ToString("#,0.00", CultureInfo.InvariantCulture);
            else
            {
                double roundedBalance = Math.Round(balance, MidpointRounding.AwayFromZero);
                _coins.Text = roundedBalance.ToCommaSeparatedString();
            }
        }
        /// <summary>
        /// With no argument, endTime is DateTime's default, which is never later than now, so the
        /// call means "offer not shown". Only a change of state has effect: going to shown records
        /// the end time and shows the lucky-spin or personal-offer button according to
        /// LuckySpinOffer; going to hidden raises PersonalOfferCompleted. A new end time passed
        /// while the offer is already shown leaves _poEndTime unchanged.
        /// </summary>
        public void UpdatePersonalOfferState(DateTime endTime = new DateTime())
        {
            bool show = endTime > DateTime.Now;

            if (show != _poShown)
            {
                _poShown = show;
                _poEndTime = endTime;
                if (show)
                {
                    if (LuckySpinOffer)
                        ButtonsContainer_LuckySpinOfferButton();
                    else
                        ButtonsContainer_PersonalOfferButton();
                }
                else
                {
                    if (PersonalOfferCompleted != null)
                        PersonalOfferCompleted();
                }
            }
        }
		/// <summary>
		/// Big menu when the inbox is enabled, small otherwise; the badge is then refreshed so it
		/// matches the menu that was opened.
		/// </summary>
		private void ShowMenu ()
		{
			if (_inboxEnabled) 
				Menu_ShowMenuBig ();
			else 
				Menu_ShowMenuSmall ();
			UpdateInboxCount ();
		}
        /// <summary>
        /// While the offer is shown, each frame either advances the countdown or, once the end time
        /// has passed, calls UpdatePersonalOfferState with no argument, which flips _poShown to
        /// false and raises PersonalOfferCompleted a single time.
        /// </summary>
        protected override void UpdateSelf(GameTime time)
        {
            base.UpdateSelf(time);
            if (_poShown)
            {
                if (_poEndTime > DateTime.Now)
                {
                    _poCountdown.Update();
                }
                else
                {
                    UpdatePersonalOfferState();
                }
            }
        }

        /// <summary>
        /// Detaches the HideTooltips handler that SetTouchHook attached, so the hook no longer
        /// calls into this panel after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _touchHook != null)
            {
                _touchHook.Canceled -= HideTooltips;
            }
            base.Dispose(disposing);
        }
    }
    //States
    public partial class TopPanel
    {
        /// <summary>
        /// Sets Visible directly instead of posting a state-machine event, so it works
        /// independently of the ConnectionIcon_* states.
        /// </summary>
        public void ToggleConnectionIcon(bool visible)
        {
            _connectionIcon.Visible = visible;
        }
        /// <summary>
        /// Stores the flag and refreshes the badge at once; ShowMenu reads the same flag the next
        /// time the menu opens.
        /// </summary>
        public void ToggleInbox(bool enabled)
        {
            _inboxEnabled = enabled;
            UpdateInboxCount();
        }
        /// <summary>
        /// Stores the count and refreshes the badge; zero or negative hides it.
        /// </summary>
        public void UpdateInbox(int count)
        {
            _inboxCount = count;
            UpdateInboxCount();
        }
        /// <summary>
        /// Both progress bars get the same value so the piggy and non-piggy layouts agree whichever
        /// is visible.
        /// </summary>
        public void UpdateProgressInfo(float progress, int level)
        {
            _progressBar.Numeric.Value = progress;
            _progressBarPiggy.Numeric.Value = progress;
            _skill.Text = level.ToString();
        }
        /// <summary>
        /// Badge choice: count of 0 or less, or inbox disabled, hides it; 1 to 10 uses the small
        /// badge; above 10 the big one, each in a menu variant when _menuToggle is on. For example,
        /// 12 messages with the menu open posts ShowBigMenu. The number text is written in every
        /// case, including when the badge is hidden.
        /// </summary>
        private void UpdateInboxCount()
        {
            if (_inboxCount <= 0 || !_inboxEnabled)
            {
                MenuNotification_HideElement();
            }
            else if (_inboxCount <= 10)
            {
                if (_menuToggle.IsOn)
                    MenuNotification_ShowSmallMenu();
                else
                    MenuNotification_ShowSmall();
            }
            else if (_menuToggle.IsOn)
            {
                MenuNotification_ShowBigMenu();
            }
            else
            {
                MenuNotification_ShowBig();
            }
            _numberTxt.Text = _inboxCount.ToString();
        }

        /// <summary>
        /// Each method from here posts one named event to one widget's state machine; the string is
        /// the event name that widget's state machine handles, so a renamed state there needs the
        /// matching string changed here.
        /// </summary>
        public void TutorialTopButtonContainer_ShowElement()
        {
            _tutorialTopButtonContainer.StateMachine.PostEvent(new StateMachineEvent("ShowElement"));
        }
        public void TutorialTopButtonContainer_HideElement()
        {
            _tutorialTopButtonContainer.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        /// <summary>
        /// Black overlay used by the boosters tutorial; ShowBoostersTutorial and
        /// HideBoostersTutorial post these two events.
        /// </summary>
        public void BlackAreaForTutorial_ShowElement()
        {
            _blackAreaForTutorial.StateMachine.PostEvent(new StateMachineEvent("ShowElement"));
        }
        public void BlackAreaForTutorial_HideElement()
        {
            _blackAreaForTutorial.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        public void SaleBt_Default()
        {
            _saleBt.StateMachine.PostEvent(new StateMachineEvent("default"));
        }
        public void SaleBt_Down()
        {
            _saleBt.StateMachine.PostEvent(new StateMachineEvent("down"));
        }
        public void SaleBt_Up()
        {
            _saleBt.StateMachine.PostEvent(new StateMachineEvent("up"));
        }
        /// <summary>
        /// Buttons-container states; UpdatePersonalOfferState posts PersonalOfferButton or
        /// LuckySpinOfferButton when an offer becomes shown.
        /// </summary>
        public void ButtonsContainer_BuyCoinsButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new StateMachineEvent("BuyCoinsButton"));
        }
        public void ButtonsContainer_PersonalOfferButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new StateMachineEvent("PersonalOfferButton"));
        }
        public void ButtonsContainer_BuyCoinsButtonAnimated()
        {
            _buttonsContainer.StateMachine.PostEvent(new StateMachineEvent("BuyCoinsButtonAnimated"));
        }
        public void ButtonsContainer_SaleButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new StateMachineEvent("SaleButton"));
        }
        public void ButtonsContainer_LuckySpinOfferButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new StateMachineEvent("LuckySpinOfferButton"));
        }
        /// <summary>
        /// Boost-me button states, chosen by ShowLevelBlastBoostMe according to whether the piggy
        /// button is shown.
        /// </summary>
        public void BoostMeBtn_ShowWithoutPiggy()
        {
            _boostMeBtn.StateMachine.PostEvent(new StateMachineEvent("ShowWithoutPiggy"));
        }
        public void BoostMeBtn_HideElement()
        {
            _boostMeBtn.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        public void BoostMeBtn_ShowWithPiggy()
        {
            _boostMeBtn.StateMachine.PostEvent(new StateMachineEvent("ShowWithPiggy"));
        }
        /// <summary>
        /// Level-up badge states come in pairs, one plain and one with a "Piggy" suffix for the
        /// layout next to the piggy button; LevelUp_Default is what HideLevelBlastIndication and
        /// HideXpIndication post.
        /// </summary>
        public void LevelUp_ShowOddNumberTagPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_OddNumberTagPiggy"));
        }
        public void LevelUp_ShowEvenNumberTagPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_EvenNumberTagPiggy"));
        }
        public void LevelUp_ShowOddNumberTag()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_OddNumberTag"));
        }
        public void LevelUp_ShowDoubleXpTagPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_DoubleXpTagPiggy"));
        }
        public void LevelUp_ShowXpDayTag()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_XpDayTag"));
        }
        public void LevelUp_Show10thLevelBlastTimerPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_10thLevelBlastTimerPiggy"));
        }
        public void LevelUp_Default()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("default"));
        }
        public void LevelUp_Show10thLevelBlastDaysPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_10thLevelBlastDaysPiggy"));
        }
        public void LevelUp_Show10thLevelBlastDays()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_10thLevelBlastDays"));
        }
        public void LevelUp_Show10thLevelBlastTimer()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_10thLevelBlastTimer"));
        }
        public void LevelUp_ShowEvenNumberTag()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_EvenNumberTag"));
        }
        public void LevelUp_ShowLevelUpPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_level_up_piggy"));
        }
        public void LevelUp_ShowLevelUp()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_level_up"));
        }
        public void LevelUp_ShowLevelUp3Piggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_level_up_3_piggy"));
        }
        public void LevelUp_ShowDoubleXpTag()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_DoubleXpTag"));
        }
        public void LevelUp_ShowLevelUp3()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_level_up_3"));
        }
        public void LevelUp_ShowDoubleBoomTag()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_DoubleBoomTag"));
        }
        public void LevelUp_ShowXpDayTagPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_XpDayTagPiggy"));
        }
        public void LevelUp_ShowDoubleBoomTagPiggy()
        {
            _levelUp.StateMachine.PostEvent(new StateMachineEvent("show_DoubleBoomTagPiggy"));
        }
        /// <summary>
        /// Piggy-day tooltip states; HideTooltips posts HideElement unless its share button is
        /// held, and the "_share" variants are the ones ShowPiggyDayTooltip uses with a share
        /// button.
        /// </summary>
        public void PiggyDayTooltip_HideElement()
        {
            _piggyDayTooltip.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        public void PiggyDayTooltip_ShowMaxedOut()
        {
            _piggyDayTooltip.StateMachine.PostEvent(new StateMachineEvent("ShowMaxedOut"));
        }
        public void PiggyDayTooltip_ShowPiggyDayTooltip()
        {
            _piggyDayTooltip.StateMachine.PostEvent(new StateMachineEvent("ShowPiggyDayTooltip"));
        }
        public void PiggyDayTooltip_ShowElement()
        {
            _piggyDayTooltip.StateMachine.PostEvent(new StateMachineEvent("ShowElement"));
        }
        public void PiggyDayTooltip_ShowPiggyDayTooltipShare()
        {
            _piggyDayTooltip.StateMachine.PostEvent(new StateMachineEvent("ShowPiggyDayTooltip_share"));
        }
        public void PiggyDayTooltip_ShowElementShare()
        {
            _piggyDayTooltip.StateMachine.PostEvent(new StateMachineEvent("ShowElement_share"));
        }
        public void DoubleSP_Default()
        {
            _doubleSP.StateMachine.PostEvent(new StateMachineEvent("default"));
        }
        public void DoubleSP_StatusBoost()
        {
            _doubleSP.StateMachine.PostEvent(new StateMachineEvent("StatusBoost"));
        }
        public void DoubleSP_DoubleSP()
        {
            _doubleSP.StateMachine.PostEvent(new StateMachineEvent("DoubleSP"));
        }
        /// <summary>
        /// SR window states; ShowSRWindowToolTip picks between a state and its "_share" variant,
        /// and HideTooltips posts "default" to close it.
        /// </summary>
        public void SRWindow_Default()
        {
            _sRWindow.StateMachine.PostEvent(new StateMachineEvent("default"));
        }
        public void SRWindow_DoubleSPShare()
        {
            _sRWindow.StateMachine.PostEvent(new StateMachineEvent("DoubleSP_share"));
        }
        public void SRWindow_Boost()
        {
            _sRWindow.StateMachine.PostEvent(new StateMachineEvent("Boost"));
        }
        public void SRWindow_BoostShare()
        {
            _sRWindow.StateMachine.PostEvent(new StateMachineEvent("Boost_share"));
        }
        public void SRWindow_DoubleSP()
        {
            _sRWindow.StateMachine.PostEvent(new StateMachineEvent("DoubleSP "));
        }
        /// <summary>
        /// Piggy button show and hide, posted by ShowPiggyWithProgressContainer and
        /// HidePiggyWithProgressContainer.
        /// </summary>
        public void PiggyBtn_Hide()
        {
            _piggyBtn.StateMachine.PostEvent(new StateMachineEvent("hide"));
        }
        public void PiggyBtn_Show()
        {
            _piggyBtn.StateMachine.PostEvent(new StateMachineEvent("show"));
        }
        public void PiggyAnim_HideParticleZZZ()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("HideParticleZZZ"));
        }
        public void PiggyAnim_ShowPaticle()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("ShowPaticle"));
        }
        public void PiggyAnim_HidePaticle()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("HidePaticle"));
        }
        public void PiggyAnim_ShowParticleZZZ()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("ShowParticleZZZ"));
        }
        public void PiggyAnim_Up2()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("up2"));
        }
        public void PiggyAnim_Up()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("up"));
        }
        public void PiggyAnim_Up3()
        {
            _piggyAnim.StateMachine.PostEvent(new StateMachineEvent("up3"));
        }
        /// <summary>
        /// Piggy info pages: page 1 from ShowPiggyInfo, page 2 from OpenPiggyInfoQuickBuy, and
        /// "empty" from HidePiggyBankInfo and HideTooltips.
        /// </summary>
        public void PiggyInfo_ShowPage2()
        {
            _piggyInfo.StateMachine.PostEvent(new StateMachineEvent("ShowPage2"));
        }
        public void PiggyInfo_ShowPage1()
        {
            _piggyInfo.StateMachine.PostEvent(new StateMachineEvent("ShowPage1"));
        }
        public void PiggyInfo_Empty()
        {
            _piggyInfo.StateMachine.PostEvent(new StateMachineEvent("empty"));
        }
        /// <summary>
        /// Inbox badge states, chosen only by UpdateInboxCount.
        /// </summary>
        public void MenuNotification_ShowBig()
        {
            _menuNotification.StateMachine.PostEvent(new StateMachineEvent("ShowBig"));
        }
        public void MenuNotification_ShowSmall()
        {
            _menuNotification.StateMachine.PostEvent(new StateMachineEvent("ShowSmall"));
        }
        public void MenuNotification_HideElement()
        {
            _menuNotification.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        public void MenuNotification_ShowBigMenu()
        {
            _menuNotification.StateMachine.PostEvent(new StateMachineEvent("ShowBigMenu"));
        }
        public void MenuNotification_ShowSmallMenu()
        {
            _menuNotification.StateMachine.PostEvent(new StateMachineEvent("ShowSmallMenu"));
        }
        /// <summary>
        /// Menu states, posted by ShowMenu and HideMenu.
        /// </summary>
        public void Menu_ShowMenuSmall()
        {
            _menu.StateMachine.PostEvent(new StateMachineEvent("ShowMenuSmall"));
        }
        public void Menu_ShowMenuBig()
        {
            _menu.StateMachine.PostEvent(new StateMachineEvent("ShowMenuBig"));
        }
        public void Menu_HideMenu()
        {
            _menu.StateMachine.PostEvent(new StateMachineEvent("HideMenu"));
        }
        /// <summary>
        /// XP popup states; ShowOpenXp chooses among the plain, "Piggy" and "_share" variants, and
        /// HideTooltips posts HideXpPopup unless the XP share button is held.
        /// </summary>
        public void XpPopup_ShowDoubleXP()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleXP "));
        }
        public void XpPopup_ShowOrangeTooltipOddNumbers()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipOddNumbers"));
        }
        public void XpPopup_ShowDoubleXPPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleXPPiggy"));
        }
        public void XpPopup_ShowDoubleBoomEvenNumbers()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleBoomEvenNumbers"));
        }
        public void XpPopup_ShowDoubleBoomOddNumbers()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleBoomOddNumbers"));
        }
        public void XpPopup_ShowLevelUpPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowLevelUpPiggy"));
        }
        public void XpPopup_Show10thLevelUpShare()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("Show_10th_levelUp_share"));
        }
        public void XpPopup_ShowBoostMeTooltipPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowBoostMeTooltipPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipXDays()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipXDays"));
        }
        public void XpPopup_ShowOrangeTooltipOddNumbersPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipOddNumbersPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipDoubleXpPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipDoubleXpPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipSimultaneously()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipSimultaneously"));
        }
        public void XpPopup_HideXpPopup()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("HideXpPopup"));
        }
        public void XpPopup_Show10thLevelUpPiggyShare()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("Show_10th_levelUpPiggy_share"));
        }
        public void XpPopup_ShowOrangeTooltipXDaysPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipXDaysPiggy"));
        }
        public void XpPopup_ShowLevelUp()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowLevelUp"));
        }
        public void XpPopup_ShowBoostMeTooltip()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowBoostMeTooltip"));
        }
        public void XpPopup_ShowOrangeTooltipSimultaneouslyPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipSimultaneouslyPiggy"));
        }
        public void XpPopup_ShowDoubleBoomOddNumbersPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleBoomOddNumbersPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipRegular()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipRegular"));
        }
        public void XpPopup_ShowDoubleXPShare()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleXP_share"));
        }
        public void XpPopup_ShowOrangeTooltipRegularPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipRegularPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipEvenNumbers()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipEvenNumbers"));
        }
        public void XpPopup_ShowDoubleBoomEvenNumbersPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleBoomEvenNumbersPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipEvenNumbersPiggy()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipEvenNumbersPiggy"));
        }
        public void XpPopup_ShowOrangeTooltipDoubleXp()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowOrangeTooltipDoubleXp"));
        }
        public void XpPopup_ShowXpPopup()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowXpPopup"));
        }
        public void XpPopup_ShowDoubleXPPiggyShare()
        {
            _xpPopup.StateMachine.PostEvent(new StateMachineEvent("ShowDoubleXPPiggy_share"));
        }
        public void PiggyDayBadge_ShowDynamicTag()
        {
            _piggyDayBadge.StateMachine.PostEvent(new StateMachineEvent("show_DynamicTag"));
        }
        public void PiggyDayBadge_ShowElement()
        {
            _piggyDayBadge.StateMachine.PostEvent(new StateMachineEvent("ShowElement"));
        }
        public void PiggyDayBadge_HideElement()
        {
            _piggyDayBadge.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        /// <summary>
        /// Coins icon states; ApplyTotalRewardsSocialView always posts ShowSocialStatusButton.
        /// </summary>
        public void CoinsIcon_ShowGrayStatusButton()
        {
            _coinsIcon.StateMachine.PostEvent(new StateMachineEvent("ShowGrayStatusButton"));
        }
        public void CoinsIcon_ShowSocialStatusButton()
        {
            _coinsIcon.StateMachine.PostEvent(new StateMachineEvent("ShowSocialStatusButton"));
        }
        public void TrsNotification_ShowBig()
        {
            _trsNotification.StateMachine.PostEvent(new StateMachineEvent("ShowBig"));
        }
        public void TrsNotification_ShowSmall()
        {
            _trsNotification.StateMachine.PostEvent(new StateMachineEvent("ShowSmall"));
        }
        public void TrsNotification_HideElement()
        {
            _trsNotification.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
        /// <summary>
        /// Loyalty status badge states; ApplyTotalRewardsSocialView posts ShowUnderMaintenance
        /// directly and maps other statuses through TotalRewardsSocialStatusExtension.ToState.
        /// </summary>
        public void Status_ShowDiamond()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowDiamond"));
        }
        public void Status_ShowGold()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowGold"));
        }
        public void Status_ShowPlatinum()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowPlatinum"));
        }
        public void Status_ShowSilver()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowSilver"));
        }
        public void Status_ShowUnderMaintenance()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowUnderMaintenance"));
        }
        public void Status_ShowBronze()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowBronze"));
        }
        public void Status_ShowRoyalDiamond()
        {
            _status.StateMachine.PostEvent(new StateMachineEvent("ShowRoyalDiamond"));
        }
        public void ProgressContainer_Blue()
        {
            _progressContainer.StateMachine.PostEvent(new StateMachineEvent("Blue"));
        }
        public void ProgressContainer_Red()
        {
            _progressContainer.StateMachine.PostEvent(new StateMachineEvent("Red"));
        }
        /// <summary>
        /// Layout states for the progress bar, posted by ShowPiggyWithProgressContainer and
        /// HidePiggyWithProgressContainer.
        /// </summary>
        public void ProgressContainer_ShowWithoutPiggy()
        {
            _progressContainer.StateMachine.PostEvent(new StateMachineEvent("ShowWithoutPiggy"));
        }
        public void ProgressContainer_ShowWithPiggy()
        {
            _progressContainer.StateMachine.PostEvent(new StateMachineEvent("ShowWithPiggy"));
        }
        public void ProgressContainer_ShowPaticle()
        {
            _progressContainer.StateMachine.PostEvent(new StateMachineEvent("ShowPaticle"));
        }
        public void ProgressContainer_HidePaticle()
        {
            _progressContainer.StateMachine.PostEvent(new StateMachineEvent("HidePaticle"));
        }
        public void ProgressLine_ShowPaticle()
        {
            _progressLine.StateMachine.PostEvent(new StateMachineEvent("ShowPaticle"));
        }
        public void ProgressLine_HidePaticle()
        {
            _progressLine.StateMachine.PostEvent(new StateMachineEvent("HidePaticle"));
        }
        public void ProgressLinePiggy_ShowPaticle()
        {
            _progressLinePiggy.StateMachine.PostEvent(new StateMachineEvent("ShowPaticle"));
        }
        public void ProgressLinePiggy_HidePaticle()
        {
            _progressLinePiggy.StateMachine.PostEvent(new StateMachineEvent("HidePaticle"));
        }
        public void UserButton_ShowBackButton()
        {
            _userButton.StateMachine.PostEvent(new StateMachineEvent("ShowBackButton"));
        }
        public void UserButton_ShowLobbyButton()
        {
            _userButton.StateMachine.PostEvent(new StateMachineEvent("ShowLobbyButton"));
        }
        public void UserButton_ShowUserPicture()
        {
            _userButton.StateMachine.PostEvent(new StateMachineEvent("ShowUserPicture"));
        }
        public void UserButton_ShowFacebookNormal()
        {
            _userButton.StateMachine.PostEvent(new StateMachineEvent("ShowFacebookNormal"));
        }
        public void AvatarUserButton_ShowUserPicture()
        {
            _avatarUserButton.StateMachine.PostEvent(new StateMachineEvent("ShowUserPicture"));
        }
        public void AvatarUserButton_HideUserPicture()
        {
            _avatarUserButton.StateMachine.PostEvent(new StateMachineEvent("HideUserPicture"));
        }
        /// <summary>
        /// Placeholder avatar icon; it is disposed once a web avatar loads, so posting to it after
        /// that acts on a disposed object.
        /// </summary>
        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.StateMachine.PostEvent(new StateMachineEvent("ShowWomanIcon"));
        }
        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.StateMachine.PostEvent(new StateMachineEvent("ShowManIcon"));
        }
        public void ConnectionIcon_ShowWiFiConnected()
        {
            _connectionIcon.StateMachine.PostEvent(new StateMachineEvent("ShowWiFiConnected"));
        }
        public void ConnectionIcon_Show3gNotConnected()
        {
            _connectionIcon.StateMachine.PostEvent(new StateMachineEvent("Show3gNotConnected"));
        }
        public void ConnectionIcon_ShowWiFiNotConnected()
        {
            _connectionIcon.StateMachine.PostEvent(new StateMachineEvent("ShowWiFiNotConnected"));
        }
        public void ConnectionIcon_Show3gConnected()
        {
            _connectionIcon.StateMachine.PostEvent(new StateMachineEvent("Show3gConnected"));
        }
        public void ConnectionIcon_ShowEmpty()
        {
            _connectionIcon.StateMachine.PostEvent(new StateMachineEvent("ShowEmpty"));
        }
        public void FreeSpins_Default()
        {
            _freeSpins.StateMachine.PostEvent(new StateMachineEvent("default"));
        }
        public void FreeSpins_ShowElement()
        {
            _freeSpins.StateMachine.PostEvent(new StateMachineEvent("ShowElement"));
        }
        public void FreeSpins_HideElement()
        {
            _freeSpins.StateMachine.PostEvent(new StateMachineEvent("HideElement"));
        }
    }
    //Events
    public partial class TopPanel
    {
        /// <summary>
        /// Initialised with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event Action LevelBlastBoostMeClicked = () => { };
        /// <summary>
        /// Dims the panel with the black overlay, adds a filter that ignores touches outside the
        /// tutorial top button, makes the overlay itself untouchable, detaches the tutorial top
        /// button from its parent and places the arrow in the arrow container.
        /// </summary>
        public void ShowBoostersTutorial(BoostersTutorialArrow arrow)
        {
            IsBoostersTutorial = true;
            BlackAreaForTutorial_ShowElement();
            TutorialTopButtonContainer_ShowElement();
            _filter = new BRITEVEX.Shared.RectangularTouchFilter(BRITEVEX.Shared.RectangularTouchFilter.Mode.IgnoreTouchesOutside, _tutorialTopButton);
            _blackAreaForTutorial.EventFilters.Add(_filter);
            _blackAreaForTutorial.IsTouchable = false;
            _tutorialTopButton.SceneParent.RemoveChild(_tutorialTopButton);
            _tutorialArrowContainer.AddChild(arrow);
        }

        /// <summary>
        /// Posts the hide states, removes the filter added by ShowBoostersTutorial and the arrow.
        /// IsBoostersTutorial is cleared through ContextMarshaller.MarshalAsync on the game context
        /// instead of inline, so it does not turn false within this call.
        /// </summary>
        public void HideBoostersTutorial(BoostersTutorialArrow arrow)
        {
            BlackAreaForTutorial_HideElement();
            TutorialTopButtonContainer_HideElement();
            _blackAreaForTutorial.EventFilters.Remove(_filter);
            _tutorialArrowContainer.RemoveChild(arrow);
            ContextMarshaller.MarshalAsync(_tutorialArrowContainer.Game, () => IsBoostersTutorial = false);
        }
        /// <summary>
        /// Shows the days variant of the 10th-level blast badge, in its piggy layout when the piggy
        /// button is shown.
        /// </summary>
        public void ShowLevelBlastIndication()
        {
            if (_isPiggyBankShowed)
            {
                LevelUp_Show10thLevelBlastDaysPiggy();
            }
            else
            {
                LevelUp_Show10thLevelBlastDays();
            }
        }
        /// <summary>
        /// Writes the same text to the main and back labels so the two layers stay identical.
        /// </summary>
        public void UpdateLevelBlastIndication(string text)
        {
            _levelBlastYoursForDaysTxt.Text = text;
            _levelBlastYoursForDaysTxtBack.Text = text;
        }
        public void HideLevelBlastIndication()
        {
            LevelUp_Default();
        }
        /// <summary>
        /// Chooses the piggy or plain orange tooltip, then sets its single content line.
        /// </summary>
        public void ShowXpPopupOrangeTooltipSimultaneously(string text)
        {
            ShowOpenXp(XpPopup_ShowOrangeTooltipSimultaneouslyPiggy, XpPopup_ShowOrangeTooltipSimultaneously);
            _orangeContentTxt1.Text = text;
        }
        public void ShowXpPopupOrangeTooltipXDays(string text1, string text2)
        {
            ShowOpenXp(XpPopup_ShowOrangeTooltipXDaysPiggy, XpPopup_ShowOrangeTooltipXDays);
            _orangeContentTxt1.Text = text1;
            _orangeContentTxt2.Text = text2;
        }
        /// <summary>
        /// Uses the odd-numbers orange tooltip states for the double-boom promotion and fills both
        /// content lines.
        /// </summary>
        public void ShowXpPopupOrangeTooltipDoubleBoom(string text1, string text2)
        {
            
            ShowOpenXp(XpPopup_ShowOrangeTooltipOddNumbersPiggy, XpPopup_ShowOrangeTooltipOddNumbers);
            _orangeContentTxt1.Text = text1;
            _orangeContentTxt2.Text = text2;
        }
        public void ShowXpPopupOrangeTooltipMultiplyXp(string text1, string text2)
        {
            ShowOpenXp(XpPopup_ShowOrangeTooltipDoubleXpPiggy, XpPopup_ShowOrangeTooltipDoubleXp);
            _orangeContentTxt1.Text = text1;
            _orangeContentTxt2.Text = text2;
        }
        public void ShowLevelBlastBoostMe()
        {
            if (_isPiggyBankShowed)
            {
                BoostMeBtn_ShowWithPiggy();
            }
            else
            {
                BoostMeBtn_ShowWithoutPiggy();
            }
        }
        public void HideLevelBlastBoostMe()
        {
            BoostMeBtn_HideElement();
        }

        /// <summary>
        /// Plain or piggy boost-me tooltip with one content line; this path never shows a share
        /// button.
        /// </summary>
        public void ShowBoostMeLevelBlastTooltip(string text)
        {
            ShowOpenXp(XpPopup_ShowBoostMeTooltipPiggy, XpPopup_ShowBoostMeTooltip);         
            _orangeContentTxt1.Text = text;
        }
        /// <summary>
        /// Clears the piggy-day badge and returns the level-up badge to its default state.
        /// </summary>
        public void HideXpIndication()
        {
            PiggyDayBadge_HideElement();
            LevelUp_Default();
        }
        /// <summary>
        /// Share-button clicks clear their pressed flag before raising the share event and
        /// cancelling the hook, so a later HideTooltips is not held back by a stale flag. A touch
        /// on any tooltip window or on the menu cancels the hook. Creates the auto-hide timer, so
        /// RunTimer needs this to have run first.
        /// </summary>
        private void InitPromotions()
        {
            _sRWindowShareBtn.Clicked += () => { _sRWindowShareBtnTouched = false; OnSRWindowShareBtnClicked(); if (_touchHook != null)  _touchHook.Cancel(); };
            _xpPopupShareBtn.Clicked += () => { _xpPopupShareBtnTouched = false; OnXPPopupShareBtnClicked(); if (_touchHook != null)   _touchHook.Cancel(); };
            _piggyDayTooltipShareBtn.Clicked += () => { _piggyDayShareBtnTouched = false; OnPiggyDayTooltipShareBtnClicked(); if (_touchHook != null) _touchHook.Cancel(); };
            _sRWindowShareBtn.TouchEvent += (o, t) => ShareBtnTouchEvent(t, ref _sRWindowShareBtnTouched);
            _xpPopupShareBtn.TouchEvent += (o, t) => ShareBtnTouchEvent(t, ref _xpPopupShareBtnTouched);
            _piggyDayTooltipShareBtn.TouchEvent += (o, t) => ShareBtnTouchEvent(t, ref _piggyDayShareBtnTouched);
            _sRWindow.Touch += (o, t) =>
            {
                if (_touchHook != null)
                {
                    _touchHook.Cancel();
                }
            };
            _xpPopup.Touch += (o, t) =>
            {
                if (_touchHook != null)
                {
                    _touchHook.Cancel();
                }
            };
            _piggyDayTooltip.Touch += (o, t) =>
            {
                if (_touchHook != null)
                {
                    _touchHook.Cancel();
                }
            };
            _menu.Touch += (o, t) =>
            {
                if (_touchHook != null)
                {
                    _touchHook.Cancel();
                }
            };
            _timer = new GameTimer(AutoHideInterval, GameTimer.TimerMode.Normal);
            _timer.Elapsed += OnTimerElapsed;
        }
        /// <summary>
        /// Long touches are accepted and otherwise ignored. A TouchEvent marks the button as
        /// pressed, which keeps its tooltip open during HideTooltips. An UpEvent clears the mark
        /// and, if the auto-hide timer fired while the button was held, hides the tooltips now.
        /// </summary>
        private void ShareBtnTouchEvent(AbstractTouchEvent t, ref bool isBtnTouched)
        {
            if (t is LongTouchEvent)//tap event ignoring
            {
                t.Accept();
                return;
            }
            if (t is TouchEvent)
            {
                isBtnTouched = true;
                return;
            }
            if (t is UpEvent)
            {
                isBtnTouched = false;
                if (_isTimerElapsed)
                {
                    HideTooltips();
                }
            }
        }
        /// <summary>
        /// Level-up XP tooltip, with the 10th-level share variant when asked; null title or body
        /// text becomes an empty string.
        /// </summary>
        public void ShowOpenXpTooltipInLevelUpPiggyState(bool isShareBtnShow, string tooltipTitle, string tooltipBody)
        {
            
            ShowOpenXp(XpPopup_ShowLevelUpPiggy, XpPopup_ShowLevelUp, XpPopup_Show10thLevelUpShare, isShareBtnShow);
            _xpPopupLine1Txt.Text = tooltipTitle ?? string.Empty;
            _xpPopupLine2Txt.Text = tooltipBody ?? string.Empty;
        }
        /// <summary>
        /// Uses the same level-up popup states as ShowOpenXpTooltipInLevelUpPiggyState, without a
        /// share option.
        /// </summary>
        public void ShowOpenXpTooltipInDoubleBoomState(string tooltipTitle, string tooltipBody)
        {
            ShowOpenXp(XpPopup_ShowLevelUpPiggy, XpPopup_ShowLevelUp);
            _xpPopupLine1Txt.Text = tooltipTitle ?? string.Empty;
            _xpPopupLine2Txt.Text = tooltipBody ?? string.Empty;
        }
        public void ShowOpenXpTooltipInDoubleBoomOddNumbersState()
        {
            ShowOpenXp(XpPopup_ShowDoubleBoomOddNumbersPiggy, XpPopup_ShowDoubleBoomOddNumbers);
        }
        public void ShowOpenXpTooltipInDoubleBoomEventNumbersState()
        {
            ShowOpenXp(XpPopup_ShowDoubleBoomEvenNumbersPiggy, XpPopup_ShowDoubleBoomEvenNumbers );
        }
        /// <summary>
        /// Worked case: isShareBtnShow true with the piggy hidden posts ShowDoubleXP_share and
        /// registers _xpPopupShareBtn with the touch hook; isShareBtnShow false with the piggy
        /// shown posts ShowDoubleXPPiggy and calls _touchHook.Add().
        /// </summary>
        public void ShowOpenXpTooltipInDoubleXpState(bool isShareBtnShow, string tooltipTitle, string tooltipBody)
        {
            ShowOpenXp(XpPopup_ShowDoubleXPPiggy, XpPopup_ShowDoubleXP, XpPopup_ShowDoubleXPShare, isShareBtnShow);
            _xpPopupLine1Txt.Text = tooltipTitle ?? string.Empty;
            _xpPopupLine2Txt.Text = tooltipBody ?? string.Empty;
        }
        /// <summary>
        /// Registers with the touch hook before showing the popup; _touchHook must already be set.
        /// </summary>
        public void ShowXpPopup()
        {
            _touchHook.Add();
            XpPopup_ShowXpPopup();
        }
        public void ShowSRWindowInDoubleSPState(bool isShareBtnShow)
        {
            ShowSRWindowToolTip(SRWindow_DoubleSP, SRWindow_DoubleSPShare, isShareBtnShow);
        }
        public void ShowSRWindowInBoostState(bool isShareBtnShow)
        {
            ShowSRWindowToolTip(SRWindow_Boost, SRWindow_BoostShare, isShareBtnShow);
        }
        /// <summary>
        /// Piggy shown: share variant when requested and supplied, with the share button registered
        /// on the hook, otherwise the piggy variant with a plain hook registration. Piggy hidden:
        /// share variant with its button registration when requested, otherwise the plain state
        /// with no hook registration at all. The share variant is the same state in both layouts.
        /// </summary>
        private void ShowOpenXp(Action showInPiggyState, Action show, Action showWithShareButton = null, bool isShareBtnShow = false)
        {
            if (_isPiggyBankShowed)
            {
                if (isShareBtnShow && showWithShareButton != null)
                {
                    showWithShareButton();
                    if (_touchHook != null)
                    {
                        _touchHook.Add(_xpPopupShareBtn);
                    }
                }
                else
                {
                    showInPiggyState();
                    if (_touchHook != null)
                    {
                        _touchHook.Add();
                    }
                }
            }
            else if (isShareBtnShow && showWithShareButton != null)
            {
                showWithShareButton();
                if (_touchHook != null)
                {
                    _touchHook.Add(_xpPopupShareBtn);
                }
            }
            else
            {
                show();
            }
        }
        /// <summary>
        /// Unlike ShowOpenXp, this needs _touchHook to be set and always registers with it, with
        /// the SR share button when the share variant is used.
        /// </summary>
        public void ShowSRWindowToolTip(Action show, Action showWithShareButton, bool isShareBtnShow)
        {
            if (isShareBtnShow)
            {
                showWithShareButton();
                _touchHook.Add(_sRWindowShareBtn);
            }
            else
            {
                show();
                _touchHook.Add();
            }
        }
        /// <summary>
        /// Shows the first info page and registers it with the touch hook; _touchHook must already
        /// be set.
        /// </summary>
        public void ShowPiggyInfo()
        {
            PiggyInfo_ShowPage1();
            _touchHook.Add();
        }
        /// <summary>
        /// Sets the piggy-day badge's main and back texts and stores the tooltip body. For percent
        /// 25 both strings receive whatever ToCommaSeparatedString returns for 25, e.g. "{0}% MORE"
        /// becomes "25% MORE" if it returns "25".
        /// </summary>
        public void SetupPiggyMoreCoins(double percent)
        {
            _dynamicTextMain.Text = _dynamicTextBack.Text = "PIGGY DAY";
            const string StrData = "{0}% MORE";
            var str = string.Format(StrData, percent.ToCommaSeparatedString());
            _dynamicTextMain2.Text = _dynamicTextBack2.Text = str;
            const string StrBodyData = "GET {0}% MORE COINS!";
            _piggyTooltipBody = string.Format(StrBodyData, percent.ToCommaSeparatedString());
        }
        /// <summary>
        /// Same promotion text on main and back labels.
        /// </summary>
        public void SetupDoubleBoomPromo(string promotionText)
        {
            _promotionTextMain.Text = _promotionTextBack.Text = promotionText;
        }
        public void SetupMultiplyXpPromo(string promotionText)
        {
            _levelUpFasterTextMain.Text = _levelUpFasterTextBack.Text = promotionText;
        }
        /// <summary>
        /// Shows the tooltip with or without its share button, registering the matching object with
        /// the touch hook, then fills its body from _piggyTooltipBody.
        /// </summary>
        public void ShowPiggyDayTooltip(bool isShareBtnShow)
        {
            if (isShareBtnShow)
            {
                PiggyDayTooltip_ShowPiggyDayTooltipShare();
                _touchHook.Add(_piggyDayTooltipShareBtn);
            }
            else
            {
                PiggyDayTooltip_ShowPiggyDayTooltip();
                _touchHook.Add();
            }
            _maxedOutLine1Txt.Text = _piggyTooltipBody;
        }
        public void ShowPiggySeedTooltip()
        {
            PiggyDayTooltip_ShowElement();
            _touchHook.Add();
        }
        /// <summary>
        /// Shows the maxed-out state with a fixed two-line message separated by a CRLF.
        /// </summary>
        public void ShowPiggyMaxedOutTooltip()
        {
            PiggyDayTooltip_ShowMaxedOut();
            _maxedOutLine3Txt.Text = "BREAK IT NOW TO START\r\nSAVING COINS AGAIN";
            _touchHook.Add();
        }
        /// <summary>
        /// Must be called before any method that uses _touchHook without a null check. _rightBtn is
        /// added to the hook's ignored objects, and the hook's Canceled event is wired to
        /// HideTooltips; Dispose removes that handler.
        /// </summary>
        internal void SetTouchHook(TouchHookLazy touchHook)
        {
            _touchHook = touchHook;
            _touchHook.AddIgnoredObjects(_rightBtn);
            _touchHook.Canceled += HideTooltips;
        }
        /// <summary>
        /// Clears the elapsed flag, then resets and starts the timer so each call begins a full
        /// interval; OnTimerElapsed stops it, so it fires once per RunTimer.
        /// </summary>
        public void RunTimer()
        {
            _isTimerElapsed = false;
            _timer.Reset();
            _timer.Start();
        }
        /// <summary>
        /// XP values are rounded to whole numbers before formatting, e.g. current 1234.6 and next
        /// 5000 give "1235 / 5000" passed through ToCommaSeparatedString; the next-level label is
        /// formatted with level + 1, so level 7 yields the text for 8.
        /// </summary>
        public void InvalidateOpenXpTooltip(double current, double nextLevel,int level)
        {
            var currentText = ((long)Math.Round(current)).ToCommaSeparatedString();
            var nextLevelText = ((long)Math.Round(nextLevel)).ToCommaSeparatedString();
            var nextLevelString = string.Format(BRITEVEX.Shared.Resources.AppResources.Panels_Top_scene_t0_NextLevel, level+1);
            
            _xpTxt.Text = _xpPopupLine3Txt.Text = String.Format("{0} / {1}", currentText, nextLevelText);
            _t0.Text = BRITEVEX.Shared.Resources.AppResources.Panels_Top_scene_xpTxt_XpPoint;
            _t1.Text = _line5Txt.Text = _line5TxtOrange.Text = nextLevelString;
        }
        /// <summary>
        /// Restarts the three tooltip state machines from their initial states.
        /// </summary>
        public void ResetTooltips()
        {
            _sRWindow.RestartStateMachine();
            _xpPopup.RestartStateMachine();
            _piggyDayTooltip.RestartStateMachine();
        }
        /// <summary>
        /// Removes the hook registration, turns the menu toggle off, empties piggy info and raises
        /// PiggyBankQuickBuyPanelCanceled, then hides each tooltip whose share button is not held.
        /// For example, with only the XP share button held, the SR window and piggy-day tooltip
        /// close and the XP popup stays open.
        /// </summary>
        private void HideTooltips()
        {
            if (_touchHook != null)
            {
                _touchHook.Remove();
            }
            if (_menuToggle.IsOn)
            {
                _menuToggle.ToggleOff();
            }
            PiggyInfo_Empty();           
            if (PiggyBankQuickBuyPanelCanceled != null)
            {
                PiggyBankQuickBuyPanelCanceled();
            }
            if (!_sRWindowShareBtnTouched)
            {
                SRWindow_Default();
            }
            if (!_xpPopupShareBtnTouched)
            {
                XpPopup_HideXpPopup();
            }
            if (!_piggyDayShareBtnTouched)
            {
                PiggyDayTooltip_HideElement();
            }
        }
        /// <summary>
        /// Marks the timer as elapsed before hiding, so a share button released later still closes
        /// its tooltip, then stops the timer.
        /// </summary>
        private void OnTimerElapsed()
        {
            _isTimerElapsed = true;
            HideTooltips();
            _timer.Stop();
        }
        /// <summary>
        /// Every event starts with an empty handler, so raising any of them with no subscribers
        /// does not throw.
        /// </summary>
        public event Action InboxClicked = () => { };
        public event Action FriendsClicked = () => { };
        public event Action RateUsClicked = () => { };
        public event Action SettingsClicked = () => { };
        public event Action AboutClicked = () => { };
        public event Action BackClicked = () => { };
        public event Action ConnectToFacebokClicked = () => { };
        public event Action CoinsClick = () => { };
        public event Action BuyCoinsClick = () => { };
        public event Action PiggyBankClick = () => { };
        public event Action PiggyBankQuickBuyClick = () => { };
        public event Action PiggyBankQuickBuyPanelCanceled = () => { };
        public event Action BuyPersonalOfferClick = () => { };
        public event Action PersonalOfferCompleted = () => { };
        public event Action OnSRWindowShareBtnClicked = () => { };
        public event Action OnXPPopupShareBtnClicked = () => { };
        public event Action OnShowOpenXpBtnClicked = () => { };
        public event Action OnPiggyDayTooltipShareBtnClicked = () => { };
        public event Action StatusClicked = () => { };
        /// <summary>
        /// Forwards clicks on the social button to StatusClicked.
        /// </summary>
        private void InitForTrs()
        {
            _socialButton.Clicked += () => StatusClicked();
        }
        /// <summary>
        /// In maintenance mode the status argument is ignored and the badge shows the maintenance
        /// state; otherwise the status is mapped to a state name by ToState and posted to the
        /// badge.
        /// </summary>
        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, bool isMaintenance)
        {
            if (isMaintenance)
            {
                CoinsIcon_ShowSocialStatusButton();
                Status_ShowUnderMaintenance();
                return;
            }


            CoinsIcon_ShowSocialStatusButton();
            _status.PostStateMachineEvent(TotalRewardsSocialStatusExtension.ToState(status));
        }
    }
    #endregion
}
