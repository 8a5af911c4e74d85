/*
 * Runs the top panel: coin and club balances, the XP progress bar, promotion badges, level rush
 * timers, buy and deal buttons, the identity area and a settings drop-down menu. Presenters drive
 * it through the many view interfaces it implements. Every IPromotionsView sub-view returns this
 * same object. Taps are reported back through Action events. Visual changes are made by posting
 * named events to scene-node state machines, often picking the landscape or portrait node from the
 * orientation at call time. Scene nodes are looked up in InitializeComponents before the
 * constructor wires handlers, and SetTouchHook is supplied later so an outside tap can close the
 * menu.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.MainMenu;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.PersonalOffers.API;
using BRITEVEX.Trs.API.Contracts.UI;
using SM.Segmentation.API;
using BRITEVEX.Shared.Notifications.View;
using BRITEVEX.Shared.Promotion.PiggyBank;
using BRITEVEX.Shared.Promotion.View;
using BRITEVEX.Shared.SlotoClub.UI.Interfaces;
using SM.StaticAssetsLoadingSettings;
using SM.Localization.API.PluralText;
using BRITEVEX.TextResources;
using SocialNetwork.Features;
using XLog;

namespace BRITEVEX.Arena.Panels.UI.Facelift
{
	/// <summary>
	/// Binds the panel to its scene asset path for the facelift scene version. The multi-resource
	/// form lists a status bar panel path next to the top panel path for that version.
	/// </summary>
	[SceneResource
		("Panels/Top/screenNode.scenePanel@.object", ScreenConstructor.Base, SceneVersion.FaceliftScenery)]
	[MultiSceneResourceAttribute
		(SceneVersion.FaceliftScenery,
		 "Panels/Top/screenNode.scenePanel@.object",
		 "PRAS/StatusBar/screenNode.scenePanel@.object")]
	public class FaceliftTopPanel : UIControlV3, IStoreBonusContainer, IMainMenuView,
		IMenuIndicator, IPersonalOfferButton, IIdentityView, IPromotionsView,
		IPiggyPromotionView, IXpPromotionView, ISRPromotionView, ILevelPromotionView,
		ISalePromotionView, ILevelRushPromotionView, ILevelRushRallyPromotionView,
		ITopPanelPromotionsSharingView, ISlotoClubBalanceView, ISlotoClubTopPanelBackgroundView, ITotalRewardsView
	{
		#region Fields
		/// <summary>
		/// Creates the menu item views. UpdateMenuItem calls it only while an item's View is still
		/// null, so each MainMenuItem gets at most one view from here.
		/// </summary>
		private readonly UIFactory _uiFactory;
		/// <summary>
		/// Applies either a loyalty status or the literal state name "ShowDefault" to the
		/// _trsStatus node, from the ITotalRewardsView methods.
		/// </summary>
		private readonly IRewardsCustomizer _rewardsCustomizer;
		/// <summary>
		/// The four IPiggyPromotionView methods only forward to this mediator. The panel itself
		/// posts no piggy states.
		/// </summary>
		private readonly PiggyPromoUiMediator _piggyPromoUiMediator;
		/// <summary>
		/// Source of the current GameOrientation for every landscape/portrait choice in this class.
		/// OrientationChanged is subscribed in the constructor and removed in Dispose.
		/// </summary>
		private readonly ScreenManager _screenManager;
		/// <summary>
		/// Touch target built in code rather than found in the scene. It sits in the progress
		/// container over the level number and raises XpBarClicked.
		/// </summary>
		private readonly ButtonNode _xpClickNode;
		private readonly IFeatureProvider _featureProvider;
		/// <summary>
		/// Read on each call through InnerCircleEnabled, so a change in availability takes effect
		/// at the next ShowMultiplyXpVipBadge.
		/// </summary>
		private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;
		/// <summary>
		/// Holds the resolver returned by InitFromArt, not the injected instance. Both the regular
		/// and the rally rush level texts resolve their plural pattern through it.
		/// </summary>
		private readonly IPluralTextResolver _textResolver;
		/// <summary>
		/// Null until SetTouchHook runs. AddTouchHook and CancelTouchHook skip their work while it
		/// is null, and Dispose sets it back to null.
		/// </summary>
		private TouchHook _touchHook;
		/// <summary>
		/// Filled once in InitMainMenu. The array order is the top-to-bottom order in which
		/// UpdateMenu stacks visible items.
		/// </summary>
		private MainMenuItem[] _menuItems;
		/// <summary>
		/// IsOn means the menu is open. The toggle was built with OpenMenu as its on-callback and
		/// HideMenu as its off-callback.
		/// </summary>
		private ToggleAction _menuToggle;
		/// <summary>
		/// Number of visible menu items counted by the last UpdateMenu, which ShowMenu turns into a
		/// container layout. It stays 0 until HidePayTableMenu, EnableInbox, EnableVipBox or a
		/// badge setter has run.
		/// </summary>
		private int _menuElementsCount;
		/// <summary>
		/// True while the deal button and small buy button stand in for the big buy button.
		/// UpdateTimer uses it to switch views only on the first tick after Hide.
		/// </summary>
		private bool _poShown;
		/// <summary>
		/// Loads the avatar from a URL. It is created in InitFacebook and placed inside _userPhoto.
		/// </summary>
		private WebImageNode _webImageNode;
		#endregion

		#region Scene nodes
		/// <summary>
		/// These public node fields are filled by InitializeComponents. A combined name such as
		/// _progressLandscapeProgressHorizontal marks a child id found under the named parent,
		/// because several ids repeat under different parents.
		/// </summary>
		public ContainerNode _freeSpinsPlaceholder;
		public ContainerNode _cashLinkHolder;
		public ContainerNode _slotoClubTooltipHolder;
		public ControlNode _bgContainer;
		public ButtonNode _fbBtn;
		public ControlNode _photoContainer;
		public ButtonNode _oneConnectBtn;
		public ButtonNode _btnRegister;
		public ButtonNode _backBtn;
		public ControlNode _rewardsPromo;
		public ControlNode _trsButtonContainer;
		public ContainerNode _coinsContainer;
		public WidgetNode _coinsTouchObject;
		public ContainerNode _buyDealBtn;
		public ButtonNode _buyBtn;
		public ControlNode _buyShimmer;
		public ControlNode _christmasBackGround;
		public ContainerNode _storeBonus;
		public ControlNode _sale;
		public ControlNode _special;
		public ControlNode _luckySpin;
		public ControlNode _coctailBonus;
		public ControlNode _new;
		public ContainerNode _progressLandscape;
		public ContainerNode _progressLandscapeRally;
		public ControlNode _pRASInnerCircle;
		public ControlNode _levelPromo;
		public ControlNode _boostMe;
		public ControlNode _starProgressContainer;
		public ControlNode _starProgressAnimation;
		public WidgetNode _starTouchObject;
		public ControlNode _levelRush;
		public ControlNode _levelRushRally;
		public ContainerNode _piggyIndicationContainer;
		public ContainerNode _gemsBalanceContainer;
		public ButtonNode _fullscreenOffWebBtn;
		public ButtonNode _fullscreenOnWebBtn;
		public ButtonNode _soundOffWebBtn;
		public ButtonNode _soundOnWebBtn;
		public ControlNode _settingsMenu;
		public ButtonNode _settingsBtn;
		public ControlNode _settingsNotification;
		public ContainerNode _btnDictionary;
		public ControlNode _slotoclubFlowers;
		public ControlNode _slotoClubIndication;
		public ContainerNode _pinCoinsFly;
		public ButtonNode _buyBtnPortrait;
		public ContainerNode _progressPortraitRally;
		public ContainerNode _progressPortrait;
		public ControlNode _levelRushVertical;
		public ControlNode _levelRushVerticalRally;
		public ControlNode _dictionary;
		public ControlNode _defaultAvatar;
		public ContainerNode _userPhoto;
		public ButtonNode _trsBtn;
		public BitmapTextNode _coinsTxt;
		public ControlNode _coinsAnimation;
		public ButtonNode _plusBtn;
		public ButtonNode _dealBtn;
		public ButtonNode _buySmallBtn;
		public BitmapTextNode _levelBoomTxt;
		public BitmapTextNode _levelBlastYoursForDaysBackTxt;
		public BitmapTextNode _levelBlastYoursForDaysMainTxt;
		public BitmapTextNode _levelBlastYoursForDays_day_zero;
		public BitmapTextNode _levelBlastYoursForDays_day_one;
		public BitmapTextNode _levelBlastYoursForDays_day_two;
		public BitmapTextNode _levelBlastYoursForDays_day_few;
		public BitmapTextNode _levelBlastYoursForDays_day_many;
		public BitmapTextNode _levelBlastYoursForDays_day_other;
		public BitmapTextNode _promotionTextBack_even;
		public BitmapTextNode _promotionTextBack_odd;
		public BitmapTextNode _promotionTextBack;
		public BitmapTextNode _promotionTextMain;
		public BitmapTextNode _promotionTextMain_even;
		public BitmapTextNode _promotionTextMain_odd;
		public ControlNode _starProgress;
		public ContainerNode _starProgressInClub;
		public BitmapTextNode _txtLevelsLeft;
		public BitmapTextNode _txtLevelsLeftRally;
		public ControlNode _settingsMenuContainer;
		public BitmapTextNode _numberTxt;
		public BitmapTextNode _btnNameDictionary;
		public ButtonNode _container;
		public BitmapTextNode _txtLevelsLeftVertical;
		public BitmapTextNode _txtLevelsLeftVerticalRally;
		public BitmapTextNode _txtLevels;
		public ProgressBarNode _progressLandscapeProgressHorizontal;
		public ProgressBarNode _progressLandscapeRallyProgressHorizontal;
		public ControlNode _progressLandscapeProgressAnim100Horizontal;
		public ControlNode _progressLandscapeRallyProgressAnim100Horizontal;
		public ControlNode _progressLandscapeTxtContainerHorizontal;
		public ControlNode _progressLandscapeRallyTxtContainerHorizontal;
		public WidgetNode _levelRushtouchLevelRush;
		public WidgetNode _levelRushVerticaltouchLevelRush;
		public BitmapTextNode _levelRushtxtTimer;
		public BitmapTextNode _levelRushVerticaltxtTimer;
		public WidgetNode _levelRushRallytouchLevelRushRally;
		public WidgetNode _levelRushVerticalRallytouchLevelRushRally;
		public BitmapTextNode _levelRushRallytxtTimerRally;
		public BitmapTextNode _levelRushVerticalRallytxtTimerRally;
		/// <summary>
		/// Alias for the landscape rally timer, so LevelRushRallyTimerText pairs it with the
		/// vertical rally timer the same way LevelRushTimerText pairs the regular ones.
		/// </summary>
		private BitmapTextNode _levelRushtxtTimerRally => _levelRushRallytxtTimerRally;
		public ContainerNode _btnDictionarytexts;
		public ControlNode _dictionarytexts;
		public ProgressBarNode _progressPortraitRallyProgressVertical;
		public ProgressBarNode _progressPortraitProgressVertical;
		public ControlNode _progressPortraitRallyProgressAnim100Vertical;
		public ControlNode _progressPortraitProgressAnim100Vertical;
		public ControlNode _progressPortraitRallyTxtContainerVertical;
		public ControlNode _progressPortraitTxtContainerVertical;
		public ControlNode _trsStatus;
		public BitmapTextNode _dealTimerTxt;
		public ControlNode _starProgressInClubStarProgress;
		public ControlNode _starProgressAnim100;
		public WidgetNode _placeItemContainer;
		public BitmapTextNode _btnNameDictionary_Inbox;
		public BitmapTextNode _btnNameDictionary_Fullscreen;
		public BitmapTextNode _btnNameDictionary_Rate_Us;
		public BitmapTextNode _btnNameDictionary_Settings;
		public BitmapTextNode _btnNameDictionary_VIP_Box;
		public BitmapTextNode _btnNameDictionary_About;
		public BitmapTextNode _btnNameDictionary_Pay_Table;
		public BitmapTextNode _btnNameDictionary_Language;
		public BitmapTextNode _btnNameDictionary_Minimize;
		public ProgressBarNode _progressBar;
		public ControlNode _slotoclubIcon;
		public ControlNode _slotoclubProgressTxtContainer;
		public ControlNode _particleHappiness;
		public ControlNode _coinParticles;
		public ControlNode _slotoclubCoinsTooltipSound;
		public BitmapTextNode _plural_day_zero;
		public BitmapTextNode _plural_day_one;
		public BitmapTextNode _plural_day_two;
		public BitmapTextNode _plural_day_few;
		public BitmapTextNode _plural_day_many;
		public BitmapTextNode _plural_day_other;
		public ControlNode _progressLandscapeProgressHorizontalBgProgressHorizontal;
		public ControlNode _progressLandscapeRallyProgressHorizontalBgProgressHorizontal;
		public ParticleNode _progressLandscapeProgressHorizontalProgressParticles;
		public ParticleNode _progressLandscapeRallyProgressHorizontalProgressParticles;
		public ParticleNode _progressPortraitRallyProgressVerticalProgressParticles;
		public ParticleNode _progressPortraitProgressVerticalProgressParticles;
		public ControlNode _progressLandscapeProgressHorizontalGlowEdgeHorizontal;
		public ControlNode _progressLandscapeRallyProgressHorizontalGlowEdgeHorizontal;
		public BitmapTextNode _progressLandscapeTxtContainerHorizontalProgressTxt;
		public BitmapTextNode _progressLandscapeRallyTxtContainerHorizontalProgressTxt;
		public BitmapTextNode _progressPortraitRallyTxtContainerVerticalProgressTxt;
		public BitmapTextNode _progressPortraitTxtContainerVerticalProgressTxt;
		public BitmapTextNode _progressLandscapeTxtContainerHorizontalPercentTxt;
		public BitmapTextNode _progressLandscapeRallyTxtContainerHorizontalPercentTxt;
		public BitmapTextNode _progressPortraitRallyTxtContainerVerticalPercentTxt;
		public BitmapTextNode _progressPortraitTxtContainerVerticalPercentTxt;
		public ControlNode _progressPortraitRallyProgressVerticalBgProgressVertical;
		public ControlNode _progressPortraitProgressVerticalBgProgressVertical;
		public ControlNode _progressPortraitRallyProgressVerticalGlowEdgeVertical;
		public ControlNode _progressPortraitProgressVerticalGlowEdgeVertical;
		public ControlNode _slotoClubProgressBg;
		public ControlNode _highlight;
		public ControlNode _particleInProgress;
		public BitmapTextNode _clubPointsTxt;
		#endregion

		#region Constructors
		/// <summary>
		/// The body reads scene-node fields such as _coinsTouchObject and _levelRushtouchLevelRush
		/// straight away. Those fields must therefore already be set by InitializeComponents when
		/// the body runs.
		/// </summary>
		public FaceliftTopPanel(ContainerNode rootSceneObject,
			UIFactory uiFactory,
			IHierarchicContentManager contentManager,
			IRewardsCustomizer rewardsCustomizer,
			PiggyPromoUiMediator piggyPromoUiMediator,
			WebImageLoader webImageLoader, ScreenManager screenManager, IFeatureProvider featureProvider,
			IInnerCircleAvailableSettings innerCircleAvailableSettings, IPluralTextResolver textResolver)
			: base(rootSceneObject, contentManager)
		{
			_uiFactory = uiFactory;
			_rewardsCustomizer = rewardsCustomizer;
			_piggyPromoUiMediator = piggyPromoUiMediator;
			_screenManager = screenManager;
			// Subscribed before the rest of the setup so the XP touch rectangle follows rotations.
			// Dispose removes this handler.
			_screenManager.OrientationChanged += OnOrientationChanged;
			_featureProvider = featureProvider;
			_innerCircleAvailableSettings = innerCircleAvailableSettings;
			// The coin tap rectangle starts at 0,0 and is sized from the balance text as it
			// measures at construction time.
			_coinsTouchObject.TouchableArea =
				new Rectangle(0, 0, _coinsTxt.TextRenderer.Size.Width, _coinsTxt.TextRenderer.Size.Height);
			// The FilterEvent type argument narrows coin taps to UpEvent. The XP and booster
			// targets use TouchEvent instead.
			_coinsTouchObject.TouchEvent += (w, e) => e.FilterEvent<UpEvent>(CoinsBalanceClick);

			// The landscape and portrait copies of each rush indicator share one handler. All four
			// subscriptions are undone in Dispose.
			_levelRushtouchLevelRush.TouchEvent += HandleLevelRushClicked;
			_levelRushVerticaltouchLevelRush.TouchEvent += HandleLevelRushClicked;
			_levelRushRallytouchLevelRushRally.TouchEvent += HandleLevelRushRallyClicked;
			_levelRushVerticalRallytouchLevelRushRally.TouchEvent += HandleLevelRushRallyClicked;
			// DrawOrder 999 places the node after lower-ordered siblings. Its rectangle is
			// measured from ProgressTxt of the orientation active at construction.
			_xpClickNode = new ButtonNode(Game) {
				TouchableArea = new Rectangle(0, 0, ProgressTxt.TextRenderer.Size.Width,
					ProgressTxt.TextRenderer.Size.Height),
				Id = "Progress XP Button",
				DrawOrder = 999,
				Active = true,
				Disabled = false,
				Visible = true
			};
			// Raises XpBarClicked for touches that pass the TouchEvent filter.
			_xpClickNode.TouchEvent += (w, e) => e.FilterEvent<TouchEvent>(XpBarClicked);
			// Added to the container of the orientation active now. OnOrientationChanged only
			// re-measures the rectangle and does not move the node to the other container.
			ProgressContainer.AddChild(_xpClickNode);
			// The pattern's {0} lines up with the zero, one, two, few, many and other suffixes of
			// the plural_day_ text node ids found in InitializeComponents.
			_textResolver = textResolver.InitFromArt(this, "plural_day_{0}");

			// The Init calls attach handlers and set starting states. InitMainMenu reads menu
			// labels from the btnDictionary text nodes and creates _menuToggle, which HideAll,
			// IsMenuVisible and OnSettingsButtonClicked depend on.
			InitBuyButtons();
			InitBackButton();
			InitForTrs();
			InitFacebook(webImageLoader);
			InitMainMenu(this);
			InitPersonalOffer();
			InitBoosters();
			HideWebIndications();
			InitSlotoClub();
			// The regular landscape bar starts shown and the rally bar hidden, until
			// SetRallyProgressActivity swaps them.
			_progressLandscape.Visible = true;
			_progressLandscapeRally.Visible = false;
		}

		/// <summary>
		/// Re-measures the XP touch rectangle from the level text of the new orientation, so the
		/// hit area matches the text now shown.
		/// </summary>
		private void OnOrientationChanged(GameOrientation obj)
		{
			_xpClickNode.TouchableArea = new Rectangle(0, 0, ProgressTxt.TextRenderer.Size.Width,
				ProgressTxt.TextRenderer.Size.Height);
		}
		#endregion

		#region IPromotionsView

		/// <summary>
		/// CoinsContainer returns _pinCoinsFly rather than _coinsContainer. These three containers
		/// are handed out so other components can add their own nodes.
		/// </summary>
		public ContainerNode IndicationContainer
		{
			get { return _piggyIndicationContainer; }
		}

		public ContainerNode CoinsContainer
		{
			get { return _pinCoinsFly; }
		}

		public ContainerNode SecondCurrencyContainer
		{
			get { return _gemsBalanceContainer; }
		}

		/// <summary>
		/// The indicator becomes a child of the free spins placeholder, and this class keeps no
		/// reference to it.
		/// </summary>
		public void AddFreeSpinIndicator(AbstractNode freeSpinIndicator)
		{
			_freeSpinsPlaceholder.AddChild(freeSpinIndicator);
		}

		#endregion

		#region TopPanelButtonBehaviour

		/// <summary>
		/// Wires the externally owned touch hook. From then on, a cancelled hook closes the menu
		/// through HideAll.
		/// </summary>
		internal void SetTouchHook(TouchHook touchHook)
		{
			_touchHook = touchHook;
			// Taps on the settings button are kept out of the hook, so OnSettingsButtonClicked
			// alone decides between opening and closing.
			_touchHook.AddIgnoredObjects(_settingsBtn);
			_touchHook.Canceled += HideAll;
		}

		/// <summary>
		/// Registers nodes whose touches belong to the open menu. OpenMenu passes the item
		/// container once the show animation has finished. Without a hook this does nothing.
		/// </summary>
		private void AddTouchHook(params AbstractNode[] sceneObjects)
		{
			if (_touchHook != null)
				_touchHook.AddCumulative(sceneObjects);
		}

		/// <summary>
		/// Used as every menu item's click callback and before opening the menu. With no hook set
		/// it does nothing.
		/// </summary>
		private void CancelTouchHook()
		{
			_touchHook?.Cancel();
		}

		/// <summary>
		/// Runs when the hook is cancelled. Checking IsOn first means a cancel that arrives while
		/// the menu is closed never toggles it open.
		/// </summary>
		private void HideAll()
		{
			if (_menuToggle.IsOn)
			{
				_menuToggle.ToggleOff();
			}
		}
		#endregion

		#region ISlotoClubBalanceView

		/// <summary>
		/// Balances below 10,000,000 are floored and shown with AppResources.CoinsBalanceFormat in
		/// the invariant culture. Larger ones are rounded and passed to ToCommaSeparatedString.
		/// </summary>
		public void SetBalance(double balance)
		{
			if (balance < 10000000)
			{
				// Flooring drops the fraction, so 1,234.99 is formatted from 1234 and never
				// rounded up to 1235.
				_coinsTxt.TextLineRenderer.Text = Math.Floor(balance)
				                                      .ToString(AppResources.CoinsBalanceFormat,
					                                      CultureInfo.InvariantCulture);
				return;
			}

			// Midpoints round away from zero, so 12,345,678.5 becomes 12,345,679 before it is
			// formatted.
			var bePretty = Math.Round(balance, MidpointRounding.AwayFromZero);
			_coinsTxt.TextLineRenderer.Text = bePretty.ToCommaSeparatedString();
		}

		/// <summary>
		/// Starts the glow edge and the fade from level number to percent text on the current
		/// orientation's regular bar only. StopUpdatingAnimation posts the reverse states.
		/// </summary>
		public void ShowUpdatingAnimation()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				ProgressLandscapeProgressHorizontalGlowEdgeHorizontal_GlowEdgeShow();
				ProgressLandscapeTxtContainerHorizontal_FadeToPercent();
			}
			else
			{
				ProgressPortraitProgressVerticalGlowEdgeVertical_GlowEdgeShow();
				ProgressPortraitTxtContainerVertical_FadeToPercent();
			}
		}

		/// <summary>
		/// Writes the same progress fraction to both orientations' regular bars, so a later
		/// rotation shows current values. The level goes to the two regular bars plus the landscape
		/// rally bar, and the percent text goes to the two regular bars.
		/// </summary>
		public void UpdateProgressInfo(float progress, int level)
		{
			// Compared with the bar of the current orientation. A drop such as 0.9 to 0.1 resets
			// that bar's particles, while a rise leaves them running.
			if (progress < Progress.Numeric.Value)
			{
				ProgressParticles.Reset();
			}

			// Both bars are written after the comparison above, which needs the old value.
			_progressLandscapeProgressHorizontal.Numeric.Value = progress;
			_progressPortraitProgressVertical.Numeric.Value = progress;
			_progressLandscapeRallyTxtContainerHorizontalProgressTxt.TextLineRenderer.Text = level.ToString();
			_progressLandscapeTxtContainerHorizontalProgressTxt.TextLineRenderer.Text = level.ToString();
			_progressPortraitTxtContainerVerticalProgressTxt.TextLineRenderer.Text = level.ToString();
			// progress is a fraction, so 0.456 gives Math.Floor(45.6) = 45, which is placed into
			// Panels_PercentsMore.
			_progressLandscapeTxtContainerHorizontalPercentTxt.TextLineRenderer.Text =
				string.Format(AppResources.Panels_PercentsMore, Math.Floor(progress * 100f));
			_progressPortraitTxtContainerVerticalPercentTxt.TextLineRenderer.Text =
				string.Format(AppResources.Panels_PercentsMore, Math.Floor(progress * 100f));
		}

		/// <summary>
		/// Hides the glow and fades back to the level number on the orientation current at this
		/// call.
		/// </summary>
		public void StopUpdatingAnimation()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				ProgressLandscapeProgressHorizontalGlowEdgeHorizontal_GlowEdgeHide();
				ProgressLandscapeTxtContainerHorizontal_FadeToLevel();
			}
			else
			{
				ProgressPortraitProgressVerticalGlowEdgeVertical_GlowEdgeHide();
				ProgressPortraitTxtContainerVertical_FadeToLevel();
			}
		}

		/// <summary>
		/// Waits for the Anim100Show event task on the current orientation's Anim100 node to
		/// complete, then posts the matching hide event.
		/// </summary>
		public async Task ShowLevelUpAnimation()
		{
			await ProgressAnim100.PostStateMachineEventAsync("Anim100Show");
			// ProgressAnim100Hide reads the orientation again, after the await.
			ProgressAnim100Hide();
		}
		#endregion

		#region ITotalRewardsView

		/// <summary>
		/// The store bonus indicator is added under _storeBonus. SetStoreBonus separately decides
		/// whether lower-priority buy-button badges may show.
		/// </summary>
		public void SetStoreBonusIndication(AbstractNode storeBonusIndicator)
		{
			_storeBonus.AddChild(storeBonusIndicator);
		}

		#endregion
		/// <summary>
		/// Exposes the level promo node, which also holds the level boom, level blast and promotion
		/// text nodes found in InitializeComponents.
		/// </summary>
		public ControlNode LevelPromo
		{
			get { return _levelPromo; }
		}

		/// <summary>
		/// Releases the touch hook and removes the handlers attached to the screen manager, the
		/// settings button and the four rush touch widgets, then runs the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_touchHook != null)
				{
					// HideAll is detached before Cancel, so a Canceled raised by this Cancel does
					// not reach the menu of a panel that is being disposed.
					_touchHook.Canceled -= HideAll;
					_touchHook.Cancel();
					_touchHook.Dispose();
					_touchHook = null;
				}

				_settingsBtn.Clicked -= OnSettingsButtonClicked;
				_screenManager.OrientationChanged -= OnOrientationChanged;
				_levelRushtouchLevelRush.TouchEvent -= HandleLevelRushClicked;
				_levelRushVerticaltouchLevelRush.TouchEvent -= HandleLevelRushClicked;
				_levelRushRallytouchLevelRushRally.TouchEvent -= HandleLevelRushRallyClicked;
				_levelRushVerticalRallytouchLevelRushRally.TouchEvent -= HandleLevelRushRallyClicked;
			}

			base.Dispose(disposing);
		}
		/// <summary>
		/// Picks the landscape or portrait Anim100 node by the orientation at the moment of the
		/// call.
		/// </summary>
		private void ProgressAnim100Hide()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				ProgressLandscapeProgressAnim100Horizontal_Anim100Hide();
			}
			else
			{
				ProgressPortraitProgressAnim100Vertical_Anim100Hide();
			}
		}

		/// <summary>
		/// The menu items are assigned only in InitMainMenu. Callers change IsVisible or
		/// BadgeNumber, and UpdateMenu must then run for the change to show.
		/// </summary>
		public MainMenuItem InboxMenu { get; private set; }
		public MainMenuItem FullscreenMenu { get; private set; }
		public MainMenuItem RateUsMenu { get; private set; }
		public MainMenuItem SettingsMenu { get; private set; }
		public MainMenuItem VipBoxMenu { get; private set; }
		public MainMenuItem AboutMenu { get; private set; }
		public MainMenuItem PayTableMenu { get; private set; }
		public MainMenuItem LanguageMenu { get; private set; }
		/// <summary>
		/// Both strings are read once during construction from the dictionary text nodes. Later
		/// changes to those nodes are not reflected here.
		/// </summary>
		public string MinimizeScreenMenuTxt { get; private set; }
		public string FullscreenMenuTxt { get; private set; }

		#region Events
		/// <summary>
		/// Every event starts with an empty handler, so the panel raises them directly without null
		/// checks.
		/// </summary>
		public event Action BackClicked = () => { };
		public event Action LevelBoomBoostMeClicked = () => { };
		public event Action CoinsBalanceClick = () => { };
		public event Action CheatTopPanelClick = () => { };
		public event Action ConfigInfinityCheatTopPanelClick = () => { };
		public event Action XpBarClicked = () => { };

		/// <summary>
		/// Guards menu layout and the notification badge. UpdateMenu, UpdateMenuIndicator and
		/// HideMenuIndicator each take it, and the badge setters call UpdateMenuIndicator before
		/// UpdateMenu, so the lock is released between the two.
		/// </summary>
		private readonly object _menuLock = new object();
		public event Action MenuStateChanged = () => { };
		/// <summary>
		/// Replaced on each OpenMenu and cancelled by HideMenu. The initial instance matters only
		/// if HideMenu runs before the first open.
		/// </summary>
		private CancellationTokenSource _menuOpenCancellationTokenSource = new CancellationTokenSource();
		public event Action BuyPersonalOfferClick = () => { };
		public event Action PersonalOfferCompleted = () => { };
		public event Action ConnectClicked = () => { };

		#region IPromotionsView

		public event Action OnSrWindowShareBtnClicked = () => { };
		public event Action OnXpPopupShareBtnClicked = () => { };
		public event Action RushIndicationClicked = () => { };
		public event Action RushRallyIndicationClicked = () => { };
		public event Action BuyCoinsClick = () => { };
		public event Action SlotoClubProgressClicked = () => { };
		#endregion

		#region ITotalRewardsView

		public event Action StatusClicked = () => { };

		#endregion
		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs as the toggle's open callback. It plays the show animation and enables item clicks
		/// only if HideMenu has not run in the meantime.
		/// </summary>
		private async void OpenMenu()
		{
			// A fresh source per open means a HideMenu cancel from an earlier open cannot block
			// this one.
			_menuOpenCancellationTokenSource = new CancellationTokenSource();
			await ShowMenu();
			// If the menu was hidden during the show animation, items stay disabled and the
			// container is not handed to the touch hook.
			if (!_menuOpenCancellationTokenSource.IsCancellationRequested)
			{
				EnableMenuClicks();
				AddTouchHook(_placeItemContainer);
			}
		}

		/// <summary>
		/// Closes without waiting. It cancels a pending OpenMenu and disables clicks before playing
		/// the out and close states, then raises MenuStateChanged at once.
		/// </summary>
		private void HideMenu()
		{
			_menuOpenCancellationTokenSource.Cancel();
			DisableMenuClicks();
			SettingsMenu_Out();
			SettingsBtn_Close();
			// On hide the event fires immediately, whereas on show ShowMenu raises it only after
			// the Show event task completes.
			MenuStateChanged();
		}

		/// <summary>
		/// Chooses the container layout for the current item count, switches the settings button to
		/// its open state, and waits for the menu Show event before raising MenuStateChanged.
		/// </summary>
		private async Task ShowMenu()
		{
			// The count is cast straight to MainMenuType. The layout chosen therefore depends on
			// that enum's underlying numbers matching item counts from two to eight.
			var menuCount = (MainMenuType)_menuElementsCount;
			switch (menuCount)
			{
				case MainMenuType.TwoElements:
					SettingsMenuContainer_ShowMenuWithTwoElements();
					break;
				case MainMenuType.ThreeElements:
					SettingsMenuContainer_ShowMenuWithThreeElements();
					break;
				case MainMenuType.FourElements:
					SettingsMenuContainer_ShowMenuWithFourElements();
					break;
				case MainMenuType.FiveElements:
					SettingsMenuContainer_ShowMenuWithFiveElements();
					break;
				case MainMenuType.SixElements:
					SettingsMenuContainer_ShowMenuWithSixElements();
					break;
				case MainMenuType.SevenElements:
					SettingsMenuContainer_ShowMenuWithSevenElements();
					break;
				case MainMenuType.EightElements:
					SettingsMenuContainer_ShowMenuWithEightElements();
					break;
				// An unmatched count is logged, and the menu still opens without a container
				// layout event.
				default:
					Log.Error($"Unsupported menu length => {menuCount}", null);
					break;
			}

			SettingsBtn_Open();

			// Awaiting this task is what holds back EnableMenuClicks in OpenMenu until it
			// completes.
			await _settingsMenu.PostStateMachineEventAsync("Show");
			MenuStateChanged();
		}

		/// <summary>
		/// Hides the pay table item and re-lays out the menu, so the remaining visible items close
		/// the gap.
		/// </summary>
		public void HidePayTableMenu()
		{
			PayTableMenu.IsVisible = false;
			UpdateMenu();
		}

		/// <summary>
		/// Re-counts and re-positions all eight items under _menuLock. The final _menuElementsCount
		/// is what the next ShowMenu uses.
		/// </summary>
		private void UpdateMenu()
		{
			lock (_menuLock)
			{
				// Reset before the loop because UpdateMenuItem uses the running count as the next
				// free slot index.
				_menuElementsCount = 0;
				foreach (var menuItem in _menuItems)
				{
					UpdateMenuItem(menuItem);
				}
			}
		}

		/// <summary>
		/// Lays out one item: it creates the view on first use, hides the view when the item is not
		/// visible, and otherwise gives it the next free vertical slot and refreshes its badge.
		/// </summary>
		private void UpdateMenuItem(MainMenuItem menuItem)
		{
			if (menuItem.View == null)
			{
				menuItem.View = _uiFactory.CreateAndInitialize<FaceliftMainMenuView>();
				_placeItemContainer.AddChild(menuItem.View);
				// New views start with clicks disabled. EnableMenuClicks turns them on only after
				// the menu finishes opening.
				menuItem.DisableClick();
			}

			menuItem.View.Hidden = !menuItem.IsVisible;
			if (menuItem.IsVisible)
			{
				// Visible items stack downward by their own height. With an item height of 40, the
				// first visible item sits at y 0, the second at 40 and the third at 80. Hidden
				// items take no slot.
				menuItem.View.TransformModel.Position = new Vector2D(0, _menuElementsCount++*menuItem.View.BoundingRect.Size().Height);
				menuItem.View.HandleBadge();
			}
		}

		/// <summary>
		/// Creates the toggle, hooks the settings button, and builds the eight menu items with
		/// their scene labels. Each item's callback cancels the touch hook.
		/// </summary>
		private void InitMainMenu(FaceliftTopPanel faceliftTopPanel)
		{
			_menuToggle = new ToggleAction(OpenMenu, HideMenu);
			_settingsBtn.Clicked += OnSettingsButtonClicked;
			InboxMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryInboxText, MenuItemType.Inbox, CancelTouchHook);
			FullscreenMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryFullscreenText, MenuItemType.Fullscreen,
				CancelTouchHook);
			RateUsMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryRateUsText, MenuItemType.RateUs,
				CancelTouchHook);
			SettingsMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionarySettingsText, MenuItemType.Settings,
				CancelTouchHook);
			VipBoxMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryVIPBoxText, MenuItemType.VipBox,
				CancelTouchHook);
			AboutMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryAboutText, MenuItemType.About,
				CancelTouchHook);
			PayTableMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryPayTableText, MenuItemType.PayTable,
				CancelTouchHook);
			LanguageMenu = new MainMenuItem(faceliftTopPanel.BtnNameDictionaryLanguageText, MenuItemType.Language,
				CancelTouchHook);
			MinimizeScreenMenuTxt = faceliftTopPanel.BtnNameDictionaryMinimizeText;
			FullscreenMenuTxt = faceliftTopPanel.BtnNameDictionaryFullscreenText;
			// Pay table comes first and About last. UpdateMenu stacks the visible items in this
			// order.
			_menuItems = new[]
			             {PayTableMenu, InboxMenu, FullscreenMenu, RateUsMenu, SettingsMenu, VipBoxMenu, LanguageMenu, AboutMenu};
		}

		/// <summary>
		/// Toggles the menu. When opening, any hook still active is cancelled first, and because
		/// the menu is off at that point, HideAll leaves it alone.
		/// </summary>
		private void OnSettingsButtonClicked()
		{
			if (!_menuToggle.IsOn)
			{
				CancelTouchHook();
			}

			_menuToggle.Toggle();
		}

		/// <summary>
		/// Covers all eight items, visible or not. DisableMenuClicks below does the same in
		/// reverse.
		/// </summary>
		private void EnableMenuClicks()
		{
			foreach (var menuItem in _menuItems)
			{
				menuItem.EnableClick();
			}
		}

		private void DisableMenuClicks()
		{
			foreach (var menuItem in _menuItems)
			{
				menuItem.DisableClick();
			}
		}

		/// <summary>
		/// Changes the inbox item's visibility and re-lays out the menu. The badge sum in
		/// UpdateMenuIndicator counts only visible items and is recomputed when a badge number
		/// changes or ShowInboxIndicator is called.
		/// </summary>
		public void EnableInbox(bool enable)
		{
			InboxMenu.IsVisible = enable;
			UpdateMenu();
		}

		public void EnableVipBox(bool enable)
		{
			VipBoxMenu.IsVisible = enable;
			UpdateMenu();
		}

		/// <summary>
		/// Setting a badge first updates the settings-button notification, then re-lays out the
		/// menu so the item views refresh their badges through HandleBadge.
		/// </summary>
		public int InboxIndicatorNumber
		{
			get { return InboxMenu.BadgeNumber; }

			set
			{
				InboxMenu.BadgeNumber = value;
				UpdateMenuIndicator();
				UpdateMenu();
			}
		}

		public int VipBoxIndicatorNumber
		{
			get { return VipBoxMenu.BadgeNumber; }

			set
			{
				VipBoxMenu.BadgeNumber = value;
				UpdateMenuIndicator();
				UpdateMenu();
			}
		}

		/// <summary>
		/// Reflects the toggle state, not the progress of the show or hide animation.
		/// </summary>
		public bool IsMenuVisible
		{
			get { return _menuToggle.IsOn; }
		}

		/// <summary>
		/// Hides the badge without changing any badge numbers, so the next UpdateMenuIndicator can
		/// show it again.
		/// </summary>
		public void HideMenuIndicator()
		{
			lock (_menuLock)
			{
				SettingsNotification_NotificationHide();
			}
		}

		public void ShowInboxIndicator()
		{
			UpdateMenuIndicator();
		}

		/// <summary>
		/// Turns the combined badge count into one of three badge sizes according to its digit
		/// count.
		/// </summary>
		private void UpdateMenuIndicator()
		{
			lock (_menuLock)
			{
				// Only visible items count: Inbox 5 and VipBox 7 give 12, but with VipBox hidden
				// the sum is 5.
				var result = new[] {InboxMenu, VipBoxMenu}.Where(m => m.IsVisible).Sum(m => m.BadgeNumber);
				_numberTxt.TextLineRenderer.Number = result;
				// Zero maps to an empty string, so length 0 hides the badge. 5 has one digit
				// (small), 12 has two (big) and 150 has three (huge). The cases compare against
				// DigitsAmount values cast to int.
				switch ((result == 0 ? string.Empty : result.ToString()).Length)
				{
					case (int)DigitsAmount.ZeroDigit:
						SettingsNotification_NotificationHide();
						break;
					case (int)DigitsAmount.OneDigit:
						SettingsNotification_ShowSmall();
						break;
					case (int)DigitsAmount.TwoDigits:
						SettingsNotification_ShowBig();
						break;
					case (int)DigitsAmount.ThreeDigits:
						SettingsNotification_ShowHuge();
						break;
					// Four or more digits, such as 1000, leave the notification in its previous
					// state, although NumberTxt already holds the new number.
					default:
						return;
				}
			}
		}
		#endregion

		/// <summary>
		/// Tapping the deal button raises BuyPersonalOfferClick.
		/// </summary>
		private void InitPersonalOffer()
		{
			_dealBtn.Clicked += () => BuyPersonalOfferClick();
		}

		/// <summary>
		/// Restores the big buy button, hides the deal and small buy buttons, and raises
		/// PersonalOfferCompleted. The next UpdateTimer will show the offer again.
		/// </summary>
		public void Hide()
		{
			BuyBtn_Up();
			BuySmallBtn_Hide();
			DealBtn_Hide();
			PersonalOfferCompleted();
			_poShown = false;
		}

		/// <summary>
		/// Each timer tick makes sure the offer view is showing, then writes the remaining time.
		/// </summary>
		public void UpdateTimer(TimeSpan timeSpan)
		{
			if (!_poShown)
			{
				Show();
			}

			// A custom TimeSpan format with escaped colons: 1 h 2 min 3 s gives 01:02:03.
			_dealTimerTxt.TextLineRenderer.Text = string.Format("{0:hh\\:mm\\:ss}", timeSpan);
		}

		/// <summary>
		/// Swaps the big buy button for the deal button and small buy button, and marks the offer
		/// as shown.
		/// </summary>
		private void Show()
		{
			BuyBtn_Hide();
			DealBtn_Up();
			BuySmallBtn_Up();
			_poShown = true;
		}

		/// <summary>
		/// Both the social button and the register button raise the same ConnectClicked event.
		/// </summary>
		private void InitFacebook(WebImageLoader webImageLoader)
		{
			_fbBtn.Clicked += () => ConnectClicked();
			_btnRegister.Clicked += () => ConnectClicked();
			// DrawOrder int.MaxValue orders the loaded photo after every other drawn node in its
			// ordering.
			_webImageNode = new WebImageNode(Game, webImageLoader, true) {DrawOrder = int.MaxValue};
			_userPhoto.AddChild(_webImageNode);
		}

		/// <summary>
		/// Reports the bounding size of the photo holder node.
		/// </summary>
		public Size AvatarSize { get { return _userPhoto.BoundingRect.Size(); } }

		/// <summary>
		/// Resets the identity area, posts a default avatar state chosen by gender, shows the photo
		/// container, and then starts loading avatarUri.
		/// </summary>
		public void ShowUserAvatar(string avatarUri, Gender gender)
		{
			HideIdentityView();
			ShowDefaultFbAvatar(gender);
			PhotoContainer_ShowUserPhoto();
			_webImageNode.Url = avatarUri;
		}

		/// <summary>
		/// Unlike the gender overload, this does not hide the other identity buttons. It brings up
		/// the social button and the photo together.
		/// </summary>
		public void ShowUserAvatar(string avatarUri)
		{
			FbBtn_Up();
			PhotoContainer_ShowUserPhoto();
			_webImageNode.Url = avatarUri;
		}

		public void ShowFacebookButton()
		{
			HideIdentityView();
			FbBtn_Up();
		}

		public void ShowOneConnectButton()
		{
			HideIdentityView();
			OneConnectBtn_Up();
		}

		public void ShowStandaloneButton()
		{
			HideIdentityView();
			BtnRegister_Up();
		}

		/// <summary>
		/// Clears the photo and all three sign-in buttons, so each Show method starts from a blank
		/// identity area.
		/// </summary>
		private void HideIdentityView()
		{
			PhotoContainer_HideUserPhoto();
			FbBtn_Hide();
			OneConnectBtn_Hide();
			BtnRegister_Hide();
		}

		/// <summary>
		/// Any gender other than Female, including values outside the enum's names, gets the man
		/// icon.
		/// </summary>
		private void ShowDefaultFbAvatar(Gender gender)
		{
			if (gender == Gender.Female)
			{
				DefaultAvatar_ShowWomanIcon();
			}
			else
			{
				DefaultAvatar_ShowManIcon();
			}
		}
		#region ILevelRushPromotionView

		/// <summary>
		/// The rush text members resolve the node of the orientation current at each call. A text
		/// written before a rotation stays on the other orientation's node.
		/// </summary>
		private BitmapTextNode LevelRushLevelText
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape ? _txtLevelsLeft : _txtLevelsLeftVertical;
			}
		}

		private BitmapTextNode LevelRushRallyLevelText
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _txtLevelsLeftRally
					: _txtLevelsLeftVerticalRally;
			}
		}

		private BitmapTextNode LevelRushTimerText
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _levelRushtxtTimer
					: _levelRushVerticaltxtTimer;
			}
		}

		#endregion
		#region ITopPanelPromotionsSharingView

		private bool InnerCircleEnabled
		{
			get { return _innerCircleAvailableSettings.IsAvailable; }
		}

		/// <summary>
		/// Landscape uses the alias _levelRushtxtTimerRally for the rally timer found under
		/// levelRushRally.
		/// </summary>
		private BitmapTextNode LevelRushRallyTimerText
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _levelRushtxtTimerRally
					: _levelRushVerticalRallytxtTimerRally;
			}
		}

		/// <summary>
		/// Plays the given level promo state and switches the current orientation's XP bar
		/// background to its promo color.
		/// </summary>
		private void ShowLevelUpBadge(Action badgeState)
		{
			badgeState.Invoke();
			SetXpProgressColor(XpProgressColor.Promo);
		}

		/// <summary>
		/// Status boost and double SP badges share the _rewardsPromo node, and HideSRBadge posts
		/// Hide to that node.
		/// </summary>
		public void ShowStatusBoostBadge()
		{
			RewardsPromo_StatusBoostShow();
		}

		public void ShowDoubleSPBadge()
		{
			RewardsPromo_DoubleSpShow();
		}

		public void HideSRBadge()
		{
			RewardsPromo_Hide();
		}
		#endregion

		#region IPiggyPromotionView

		/// <summary>
		/// Piggy badges are owned by the mediator, and these methods pass the calls through
		/// unchanged.
		/// </summary>
		public void ShowPiggyDayBadge()
		{
			_piggyPromoUiMediator.ShowPiggyDayBadge();
		}

		public void HidePiggyBadge()
		{
			_piggyPromoUiMediator.HidePiggyBadge();
		}

		public void UpdatePiggyBadgeMoreCoinsPercentage(double percent)
		{
			_piggyPromoUiMediator.UpdatePiggyBadgeMoreCoinsPercentage(percent);
		}

		public void ShowPiggyHappyHourBadge()
		{
			_piggyPromoUiMediator.ShowPiggyHappyHourBadge();
		}
		#endregion

		#region IXpPromotionView

		/// <summary>
		/// Shows the double boom promo with the promo XP color and writes the same text to the main
		/// and back text nodes.
		/// </summary>
		public void ShowDoubleBoomBadge(string promotionText)
		{
			ShowLevelUpBadge(LevelPromo_DoubleBoomShow);
			_promotionTextMain.TextLineRenderer.Text = _promotionTextBack.TextLineRenderer.Text = promotionText;
		}

		/// <summary>
		/// Unlike the overload taking an Action, this posts LevelBlastShow without changing the XP
		/// bar color.
		/// </summary>
		public void ShowLevelUpBadge()
		{
			LevelPromo_LevelBlastShow();
		}
		#endregion
		#region Backbutton behaviour

		public void ShowBackButton()
		{
			BackBtn_Up();
		}

		public void HideBackButton()
		{
			BackBtn_Hide();
		}

		/// <summary>
		/// The back button starts hidden until ShowBackButton brings it up.
		/// </summary>
		private void InitBackButton()
		{
			BackBtn_Hide();
			_backBtn.Clicked += () => BackClicked();
		}
		#endregion

		#region ILevelPromotionView

		/// <summary>
		/// Level boom uses its own XP bar color rather than the promo color applied by
		/// ShowLevelUpBadge(Action).
		/// </summary>
		public void ShowLevelBoomBadge()
		{
			LevelPromo_LevelBoomShow();
			SetXpProgressColor(XpProgressColor.LevelBoom);
		}

		/// <summary>
		/// Both text nodes of the level blast caption receive the same text.
		/// </summary>
		public void UpdateLevelBoomBadge(string text)
		{
			_levelBlastYoursForDaysMainTxt.TextLineRenderer.Text = _levelBlastYoursForDaysBackTxt.TextLineRenderer.Text = text;
		}

		public void ShowLevelBoomBoostMeBadge()
		{
			BoostMe_BoostMeShow();
		}

		/// <summary>
		/// Switching the star to booster also enables its touch object, so LevelBoomBoostMeClicked
		/// can fire. HideLevelBoomBoostMeStar disables it again.
		/// </summary>
		public void ShowLevelBoomBoostMeStar()
		{
			StarProgress_Booster();
			_starTouchObject.Disabled = false;
		}

		public void HideLevelBoomBoostMeBadge()
		{
			BoostMe_BoostMeHide();
		}

		public void HideLevelBoomBoostMeStar()
		{
			StarProgress_Regular();
			_starTouchObject.Disabled = true;
		}

		/// <summary>
		/// Touches on the star raise LevelBoomBoostMeClicked when they pass the TouchEvent filter.
		/// Whether touches arrive at all depends on _starTouchObject.Disabled.
		/// </summary>
		private void InitBoosters()
		{
			_starTouchObject.TouchEvent += (w, e) => e.FilterEvent<TouchEvent>(LevelBoomBoostMeClicked);
		}

		/// <summary>
		/// Returns the visual text of the even variant node, read fresh on each call. The odd
		/// variant below works the same way.
		/// </summary>
		public string PromotionTextBackEven
		{
			get { return _promotionTextBack_even.GetVisualText(); }
		}

		public string PromotionTextBackOdd
		{
			get { return _promotionTextBack_odd.GetVisualText(); }
		}
		#endregion

		#region Progress

		/// <summary>
		/// The Progress members resolve the node for the orientation current at each call, so their
		/// results should not be kept across rotations.
		/// </summary>
		private BitmapTextNode ProgressTxt
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _progressLandscapeTxtContainerHorizontalProgressTxt
					: _progressPortraitTxtContainerVerticalProgressTxt;
			}
		}

		/// <summary>
		/// Used once, in the constructor, to host _xpClickNode.
		/// </summary>
		private ContainerNode ProgressContainer
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _progressLandscape
					: _progressPortrait;
			}
		}

		/// <summary>
		/// UpdateProgressInfo compares the new progress with this bar's value before it overwrites
		/// both orientations.
		/// </summary>
		private ProgressBarNode Progress
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _progressLandscapeProgressHorizontal
					: _progressPortraitProgressVertical;
			}
		}

		/// <summary>
		/// Reset by UpdateProgressInfo when progress goes down.
		/// </summary>
		private ParticleNode ProgressParticles
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _progressLandscapeProgressHorizontalProgressParticles
					: _progressPortraitProgressVerticalProgressParticles;
			}
		}

		/// <summary>
		/// ShowLevelUpAnimation awaits its Anim100Show event.
		/// </summary>
		private ControlNode ProgressAnim100
		{
			get
			{
				return _screenManager.Orientation == GameOrientation.Landscape
					? _progressLandscapeProgressAnim100Horizontal
					: _progressPortraitProgressAnim100Vertical;
			}
		}
		#endregion

		#region ISalePromotionView

		/// <summary>
		/// Each sale-related setter stores its flag and recomputes the buy-button badge from all
		/// six flags, so the order of calls does not matter.
		/// </summary>
		public void ChangeSale(bool isSale)
		{
			_isSale = isSale;
			UpdateBuyButton();
		}

		public void ChangeSpecial(bool isSpecial)
		{
			_isSpecial = isSpecial;
			UpdateBuyButton();
		}

		public void SetDrinkOnUs(bool isDrinkOnUs)
		{
			_isDrinkOnUs = isDrinkOnUs;
			UpdateBuyButton();
		}

		public void SetMgap(bool isMgap)
		{
			_isMgap = isMgap;
			UpdateBuyButton();
		}

		public void SetNewBadge(bool isNewIndication)
		{
			_isNewIndication = isNewIndication;
			UpdateBuyButton();
		}

		public void SetStoreBonus(bool isStoreBonus)
		{
			_isStoreBonus = isStoreBonus;
			UpdateBuyButton();
		}

		/// <summary>
		/// Priorities:
		///
		/// 0) Special window
		/// 1) Sale badge
		/// 2) DrinkOnUs badge
		/// 3) Mgap badge
		/// 4) NewBonus
		/// </summary>
		private void UpdateBuyButton()
		{
			// Clearing every badge first means at most one badge is visible after the update.
			HideAllIndications();
			if (_isSpecial)
			{
				Special_SpecialShow();
			}
			else if (_isSale)
			{
				Sale_SaleShow();
			}
			else if(!_isStoreBonus)
			{
				if (_isDrinkOnUs)
				{
					CoctailBonus_CoctailBonusShow();
				}
				else if (_isMgap)
				{
					LuckySpin_LuckySpinShow();
				}
				else if (_isNewIndication)
				{
					New_NewShow();
				}
			}
		}

		/// <summary>
		/// Hides the five buy-button badges. The store bonus indicator itself is not part of this
		/// set.
		/// </summary>
		private void HideAllIndications()
		{
			CoctailBonus_CoctailBonusHide();
			LuckySpin_LuckySpinHide();
			Special_SpecialHide();
			Sale_SaleHide();
			New_NewHide();
		}

		/// <summary>
		/// All six flags are false on construction, so no badge shows until a setter turns one on.
		/// </summary>
		private bool _isSale, _isSpecial, _isMgap, _isDrinkOnUs, _isStoreBonus, _isNewIndication;

		/// <summary>
		/// Shows the XP day promo state with the promo XP color.
		/// </summary>
		public void ShowMultiplyXpBadge(double multiplier)
		{
			ShowLevelUpBadge(LevelPromo_XpDayShow);
		}

		public void ShowSlotoClubMultiplyXpBadge()
		{
			ShowLevelUpBadge(LevelPromo_SlotoclubShow); 
		}

		/// <summary>
		/// When inner circle is available, the inner circle badge replaces the VIP XP promo. Either
		/// way the XP bar turns promo colored.
		/// </summary>
		public void ShowMultiplyXpVipBadge(int additionalPercents)
		{
			if (InnerCircleEnabled)
			{
				ShowLevelUpBadge(PRASInnerCircle_PRASInnerCircleShow);
				return;
			}
			ShowLevelUpBadge(LevelPromo_VipXpShow);
		}

		/// <summary>
		/// Only the background of the current orientation's regular bar changes. Values outside the
		/// three cases do nothing.
		/// </summary>
		public void SetXpProgressColor(XpProgressColor color)
		{
			switch (color)
			{
				case XpProgressColor.Regular:
					BgProgressRegular();
					break;
				case XpProgressColor.Promo:
					BgProgressPromo();
					break;
				case XpProgressColor.LevelBoom:
					BgProgressLevelBoom();
					break;
			}
		}

		/// <summary>
		/// Hides both the inner circle badge and the level promo node, since ShowMultiplyXpVipBadge
		/// may have used either.
		/// </summary>
		public void HideLevelPromoBadge()
		{
			PRASInnerCircle_PRASInnerCircleHide();
			LevelPromo_PromoHide();
		}

		/// <summary>
		/// Hides only the special badge without re-running UpdateBuyButton, so the stored
		/// _isSpecial flag is unchanged.
		/// </summary>
		public void SetSpecialBtnDefault()
		{
			Special_SpecialHide();
		}

		public void SetSaleBtnDefault()
		{
			Sale_SaleHide();
		}

		/// <summary>
		/// isShowAnimation picks between the animated and the static rush state on the current
		/// orientation's node. The other orientation's node keeps its state.
		/// </summary>
		public void ShowLevelRushIndication(bool isShowAnimation)
		{
			if (isShowAnimation)
			{
				if (_screenManager.Orientation == GameOrientation.Landscape)
				{
					LevelRush_ShowLevelRush();
				}
				else
				{
					LevelRushVertical_ShowLevelRush();
				}
			}
			else
			{
				if (_screenManager.Orientation == GameOrientation.Landscape)
				{
					LevelRush_StaticLevelRush();
				}
				else
				{
					LevelRushVertical_StaticLevelRush();
				}
			}
		}

		/// <summary>
		/// Only TouchEvent-typed touches raise RushIndicationClicked, and Accept is called on those
		/// same events.
		/// </summary>
		private void HandleLevelRushClicked(WidgetNode widgetNode, AbstractTouchEvent touchEvent)
		{
			if (touchEvent is TouchEvent)
			{
				RushIndicationClicked();
				touchEvent.Accept();
			}
		}

		private void HandleLevelRushRallyClicked(WidgetNode widgetNode, AbstractTouchEvent touchEvent)
		{
			if (touchEvent is TouchEvent)
			{
				RushRallyIndicationClicked();
				touchEvent.Accept();
			}
		}

		/// <summary>
		/// Returns only the current orientation's rush node to its default state.
		/// </summary>
		public void HideLevelRushIndication()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				LevelRush_Default();
			}
			else
			{
				LevelRushVertical_Default();
			}
		}

		/// <summary>
		/// The resolver returns a plural pattern for the count, and the count is formatted into it.
		/// For 3, it takes the pattern chosen for 3 and fills {0} with "3".
		/// </summary>
		public void UpdateLevelsToFinish(int levelsToFinish)
		{
			LevelRushLevelText.TextRenderer.Text =
				string.Format(_textResolver.Resolve(levelsToFinish), levelsToFinish.ToString());
		}

		/// <summary>
		/// timeLeft is shown exactly as given, so formatting is up to the caller.
		/// </summary>
		public void UpdateTimeLeft(string timeLeft)
		{
			LevelRushTimerText.TextRenderer.Text = timeLeft;
		}

		/// <summary>
		/// The three BgProgress helpers send a color state to the landscape or portrait regular bar
		/// according to the current orientation.
		/// </summary>
		private void BgProgressRegular()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				ProgressLandscapeProgressHorizontalBgProgressHorizontal_RegularProgress();
			}
			else
			{
				ProgressPortraitProgressVerticalBgProgressVertical_RegularProgress();
			}
		}

		private void BgProgressPromo()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				ProgressLandscapeProgressHorizontalBgProgressHorizontal_PromoProgress();
			}
			else
			{
				ProgressPortraitProgressVerticalBgProgressVertical_PromoProgress();
			}
		}

		private void BgProgressLevelBoom()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				ProgressLandscapeProgressHorizontalBgProgressHorizontal_LevelBoomProgress();
			}
			else
			{
				ProgressPortraitProgressVerticalBgProgressVertical_LevelBoomProgress();
			}
		}
		#endregion
		#region IPromotionsView
		/// <summary>
		/// Every IPromotionsView sub-view is this panel, so presenters holding different interfaces
		/// all drive one object.
		/// </summary>
		IPiggyPromotionView IPromotionsView.PiggyPromotionView
		{
			get { return this; }
		}

		IXpPromotionView IPromotionsView.XpPromotionView
		{
			get { return this; }
		}

		ISRPromotionView IPromotionsView.SRPromotionView
		{
			get { return this; }
		}

		ILevelPromotionView IPromotionsView.LevelPromotionView
		{
			get { return this; }
		}

		ISalePromotionView IPromotionsView.SalePromotionView
		{
			get { return this; }
		}

		ILevelRushPromotionView IPromotionsView.LevelRushPromotionView
		{
			get { return this; }
		}

		ILevelRushRallyPromotionView IPromotionsView.LevelRushRallyPromotionView
		{
			get { return this; }
		}

		#endregion

		#region ILevelRushRallyPromotionView

		/// <summary>
		/// Works like ShowLevelRushIndication, but on the rally nodes.
		/// </summary>
		public void ShowLevelRushRallyIndication(bool isShowAnimation)
		{
			if (isShowAnimation)
			{
				if (_screenManager.Orientation == GameOrientation.Landscape)
				{
					LevelRushRally_ShowLevelRush();
				}
				else
				{
					LevelRushVerticalRally_ShowLevelRush();
				}
			}
			else
			{
				if (_screenManager.Orientation == GameOrientation.Landscape)
				{
					LevelRushRally_StaticLevelRush();
				}
				else
				{
					LevelRushVerticalRally_StaticLevelRush();
				}
			}
		}

		public void HideLevelRushRallyIndication()
		{
			if (_screenManager.Orientation == GameOrientation.Landscape)
			{
				LevelRushRally_Default();
			}
			else
			{
				LevelRushVerticalRally_Default();
			}
		}

		/// <summary>
		/// Uses the same plural resolver as the regular rush text, on the current orientation's
		/// rally node.
		/// </summary>
		public void UpdateLevelsToFinishRally(int levelsToFinish)
		{
			LevelRushRallyLevelText.TextRenderer.Text =
				string.Format(_textResolver.Resolve(levelsToFinish), levelsToFinish.ToString());
		}

		/// <summary>
		/// Writes to the landscape rally bar, passing the literals 0 and 1 around progress as its
		/// range.
		/// </summary>
		public void SetLevelRashRallyProgress(float progress)
		{
			_progressLandscapeRallyProgressHorizontal.Numeric.SetValues(0, progress, 1);
		}

		public void SetLevelRushRallyTimer(string timerStr)
		{
			LevelRushRallyTimerText.TextRenderer.Text = timerStr;
		}

		/// <summary>
		/// Exactly one of the two landscape containers is visible after the call. The portrait
		/// containers are left as they are.
		/// </summary>
		public void SetRallyProgressActivity(bool enabled)
		{
			_progressLandscape.Visible = !enabled;
			_progressLandscapeRally.Visible = enabled;
		}

		#endregion

		#region Coins touch

		/// <summary>
		/// All three buy buttons raise BuyCoinsClick.
		/// </summary>
		private void InitBuyButtons()
		{
			_buyBtn.Clicked += () => BuyCoinsClick();
			_buyBtnPortrait.Clicked += () => BuyCoinsClick();
			_buySmallBtn.Clicked += () => BuyCoinsClick();
		}
		#endregion

		#region BgContainer
		/// <summary>
		/// From here on, each small method posts one named event to one node's state machine. The
		/// string must match an event defined in the scene asset, including its case.
		/// </summary>
		public void BgContainer_Regular()
		{
			_bgContainer.PostStateMachineEvent("Regular");

		}

		public void BgContainer_Slotoclub()
		{
			_bgContainer.PostStateMachineEvent("Slotoclub");

		}
		#endregion
		#region FbBtn
		/// <summary>
		/// Button wrappers use lower-case event names such as up, hide and dis, while most control
		/// wrappers use capitalised ones.
		/// </summary>
		public void FbBtn_NoSoundHover()
		{
			_fbBtn.PostStateMachineEvent("noSoundHover");

		}

		public void FbBtn_YesSoundHover()
		{
			_fbBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void FbBtn_Hide()
		{
			_fbBtn.PostStateMachineEvent("hide");

		}

		public void FbBtn_Up()
		{
			_fbBtn.PostStateMachineEvent("up");

		}

		public void FbBtn_Dis()
		{
			_fbBtn.PostStateMachineEvent("dis");

		}
		#endregion
		#region PhotoContainer
		/// <summary>
		/// ShowUserAvatar and HideIdentityView post these two photo states.
		/// </summary>
		public void PhotoContainer_HideUserPhoto()
		{
			_photoContainer.PostStateMachineEvent("HideUserPhoto");

		}

		public void PhotoContainer_ShowUserPhoto()
		{
			_photoContainer.PostStateMachineEvent("ShowUserPhoto");

		}
		#endregion
		#region DefaultAvatar
		public void DefaultAvatar_ShowManIcon()
		{
			_defaultAvatar.PostStateMachineEvent("ShowManIcon");

		}

		public void DefaultAvatar_ShowWomanIcon()
		{
			_defaultAvatar.PostStateMachineEvent("ShowWomanIcon");

		}
		#endregion
		#region OneConnectBtn
		public void OneConnectBtn_NoSoundHover()
		{
			_oneConnectBtn.PostStateMachineEvent("noSoundHover");

		}

		public void OneConnectBtn_YesSoundHover()
		{
			_oneConnectBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void OneConnectBtn_Hide()
		{
			_oneConnectBtn.PostStateMachineEvent("hide");

		}

		public void OneConnectBtn_Up()
		{
			_oneConnectBtn.PostStateMachineEvent("up");

		}

		public void OneConnectBtn_Dis()
		{
			_oneConnectBtn.PostStateMachineEvent("dis");

		}
		#endregion
		#region BtnRegister
		public void BtnRegister_NoSoundHover()
		{
			_btnRegister.PostStateMachineEvent("noSoundHover");

		}

		public void BtnRegister_YesSoundHover()
		{
			_btnRegister.PostStateMachineEvent("yesSoundHover");

		}

		public void BtnRegister_Hide()
		{
			_btnRegister.PostStateMachineEvent("hide");

		}

		public void BtnRegister_Up()
		{
			_btnRegister.PostStateMachineEvent("up");

		}

		public void BtnRegister_Dis()
		{
			_btnRegister.PostStateMachineEvent("dis");

		}
		#endregion
		#region BackBtn
		public void BackBtn_NoSoundHover()
		{
			_backBtn.PostStateMachineEvent("noSoundHover");

		}

		public void BackBtn_YesSoundHover()
		{
			_backBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void BackBtn_Hide()
		{
			_backBtn.PostStateMachineEvent("hide");

		}

		public void BackBtn_Up()
		{
			_backBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region RewardsPromo
		/// <summary>
		/// Hide, DoubleSpShow and StatusBoostShow all go to the single _rewardsPromo node.
		/// </summary>
		public void RewardsPromo_Hide()
		{
			_rewardsPromo.PostStateMachineEvent("Hide");

		}

		public void RewardsPromo_DoubleSpShow()
		{
			_rewardsPromo.PostStateMachineEvent("DoubleSpShow");

		}

		public void RewardsPromo_StatusBoostShow()
		{
			_rewardsPromo.PostStateMachineEvent("StatusBoostShow");

		}
		#endregion
		#region TrsButtonContainer
		/// <summary>
		/// The container holds _trsBtn, which in turn holds _trsStatus, so hiding the container
		/// takes the status with it.
		/// </summary>
		public void TrsButtonContainer_Show()
		{
			_trsButtonContainer.PostStateMachineEvent("Show");

		}

		public void TrsButtonContainer_Hide()
		{
			_trsButtonContainer.PostStateMachineEvent("Hide");

		}

		public void TrsBtn_Up()
		{
			_trsBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region TrsStatus
		/// <summary>
		/// Each method posts one fixed tier state. ApplyTotalRewardsSocialView goes through the
		/// rewards customizer instead.
		/// </summary>
		public void TrsStatus_ShowDefault()
		{
			_trsStatus.PostStateMachineEvent("ShowDefault");

		}

		public void TrsStatus_ShowBronze()
		{
			_trsStatus.PostStateMachineEvent("ShowBronze");

		}

		public void TrsStatus_ShowSilver()
		{
			_trsStatus.PostStateMachineEvent("ShowSilver");

		}

		public void TrsStatus_ShowGold()
		{
			_trsStatus.PostStateMachineEvent("ShowGold");

		}

		public void TrsStatus_ShowPlatinum()
		{
			_trsStatus.PostStateMachineEvent("ShowPlatinum");

		}

		public void TrsStatus_ShowDiamond()
		{
			_trsStatus.PostStateMachineEvent("ShowDiamond");

		}

		public void TrsStatus_ShowRoyalDiamond()
		{
			_trsStatus.PostStateMachineEvent("ShowRoyalDiamond");

		}

		public void TrsStatus_ShowBlackDiamond()
		{
			_trsStatus.PostStateMachineEvent("ShowBlackDiamond");

		}
		#endregion
		#region CoinsAnimation
		/// <summary>
		/// States for the animation node inside the coins container.
		/// </summary>
		public void CoinsAnimation_CoinsAnimationHide()
		{
			_coinsAnimation.PostStateMachineEvent("CoinsAnimationHide");

		}

		public void CoinsAnimation_CoinsAnimationShow()
		{
			_coinsAnimation.PostStateMachineEvent("CoinsAnimationShow");

		}
		#endregion
		#region PlusBtn
		public void PlusBtn_Hide()
		{
			_plusBtn.PostStateMachineEvent("hide");

		}

		public void PlusBtn_Up()
		{
			_plusBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region DealBtn
		public void DealBtn_NoSoundHover()
		{
			_dealBtn.PostStateMachineEvent("noSoundHover");

		}

		public void DealBtn_YesSoundHover()
		{
			_dealBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void DealBtn_Hide()
		{
			_dealBtn.PostStateMachineEvent("hide");

		}

		public void DealBtn_Up()
		{
			_dealBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region BuySmallBtn
		public void BuySmallBtn_NoSoundHover()
		{
			_buySmallBtn.PostStateMachineEvent("noSoundHover");

		}

		public void BuySmallBtn_YesSoundHover()
		{
			_buySmallBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void BuySmallBtn_Hide()
		{
			_buySmallBtn.PostStateMachineEvent("hide");

		}

		public void BuySmallBtn_Up()
		{
			_buySmallBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region BuyBtn
		public void BuyBtn_NoSoundHover()
		{
			_buyBtn.PostStateMachineEvent("noSoundHover");

		}

		public void BuyBtn_YesSoundHover()
		{
			_buyBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void BuyBtn_Up()
		{
			_buyBtn.PostStateMachineEvent("up");

		}

		public void BuyBtn_Hide()
		{
			_buyBtn.PostStateMachineEvent("hide");

		}
		#endregion
		#region BuyShimmer
		/// <summary>
		/// Shimmer states for the buy button area, posted only through these wrappers.
		/// </summary>
		public void BuyShimmer_BuyShimmerHide()
		{
			_buyShimmer.PostStateMachineEvent("BuyShimmerHide");

		}

		public void BuyShimmer_BuyShimmerShow()
		{
			_buyShimmer.PostStateMachineEvent("BuyShimmerShow");

		}
		#endregion
		#region ChristmasBackGround
		/// <summary>
		/// Seasonal background states, with lower-case names like the button wrappers.
		/// </summary>
		public void ChristmasBackGround_Hide()
		{
			_christmasBackGround.PostStateMachineEvent("hide");

		}

		public void ChristmasBackGround_ShowChristmasBg()
		{
			_christmasBackGround.PostStateMachineEvent("showChristmasBg");

		}
		#endregion
		#region Sale
		/// <summary>
		/// The Sale, Special, LuckySpin, CoctailBonus and New wrappers are posted by
		/// UpdateBuyButton and HideAllIndications.
		/// </summary>
		public void Sale_SaleHide()
		{
			_sale.PostStateMachineEvent("SaleHide");

		}

		public void Sale_SaleShow()
		{
			_sale.PostStateMachineEvent("SaleShow");

		}
		#endregion
		#region Special
		public void Special_SpecialHide()
		{
			_special.PostStateMachineEvent("SpecialHide");

		}

		public void Special_SpecialShow()
		{
			_special.PostStateMachineEvent("SpecialShow");

		}
		#endregion
		#region LuckySpin
		public void LuckySpin_LuckySpinHide()
		{
			_luckySpin.PostStateMachineEvent("LuckySpinHide");

		}

		public void LuckySpin_LuckySpinShow()
		{
			_luckySpin.PostStateMachineEvent("LuckySpinShow");

		}
		#endregion
		#region CoctailBonus
		public void CoctailBonus_CoctailBonusHide()
		{
			_coctailBonus.PostStateMachineEvent("CoctailBonusHide");

		}

		public void CoctailBonus_CoctailBonusShow()
		{
			_coctailBonus.PostStateMachineEvent("CoctailBonusShow");

		}
		#endregion
		#region New
		public void New_NewHide()
		{
			_new.PostStateMachineEvent("NewHide");

		}

		public void New_NewShow()
		{
			_new.PostStateMachineEvent("NewShow");

		}
		#endregion
		#region ProgressLandscapeProgressHorizontalBgProgressHorizontal
		/// <summary>
		/// Called by BgProgressRegular, BgProgressPromo and BgProgressLevelBoom in landscape.
		/// </summary>
		public void ProgressLandscapeProgressHorizontalBgProgressHorizontal_RegularProgress()
		{
			_progressLandscapeProgressHorizontalBgProgressHorizontal.PostStateMachineEvent("RegularProgress");

		}

		public void ProgressLandscapeProgressHorizontalBgProgressHorizontal_PromoProgress()
		{
			_progressLandscapeProgressHorizontalBgProgressHorizontal.PostStateMachineEvent("PromoProgress");

		}

		public void ProgressLandscapeProgressHorizontalBgProgressHorizontal_LevelBoomProgress()
		{
			_progressLandscapeProgressHorizontalBgProgressHorizontal.PostStateMachineEvent("LevelBoomProgress");

		}
		#endregion
		#region ProgressLandscapeProgressHorizontalGlowEdgeHorizontal
		public void ProgressLandscapeProgressHorizontalGlowEdgeHorizontal_GlowEdgeHide()
		{
			_progressLandscapeProgressHorizontalGlowEdgeHorizontal.PostStateMachineEvent("GlowEdgeHide");

		}

		public void ProgressLandscapeProgressHorizontalGlowEdgeHorizontal_GlowEdgeShow()
		{
			_progressLandscapeProgressHorizontalGlowEdgeHorizontal.PostStateMachineEvent("GlowEdgeShow");

		}
		#endregion
		#region ProgressLandscapeProgressAnim100Horizontal
		public void ProgressLandscapeProgressAnim100Horizontal_Anim100Hide()
		{
			_progressLandscapeProgressAnim100Horizontal.PostStateMachineEvent("Anim100Hide");

		}

		public void ProgressLandscapeProgressAnim100Horizontal_Anim100Show()
		{
			_progressLandscapeProgressAnim100Horizontal.PostStateMachineEvent("Anim100Show");

		}
		#endregion
		#region ProgressLandscapeTxtContainerHorizontal
		/// <summary>
		/// level, FadeToPercent, FadeToLevel and levelAnim switch the landscape bar text between
		/// the level number and the percent.
		/// </summary>
		public void ProgressLandscapeTxtContainerHorizontal_Level()
		{
			_progressLandscapeTxtContainerHorizontal.PostStateMachineEvent("level");

		}

		public void ProgressLandscapeTxtContainerHorizontal_FadeToPercent()
		{
			_progressLandscapeTxtContainerHorizontal.PostStateMachineEvent("FadeToPercent");

		}

		public void ProgressLandscapeTxtContainerHorizontal_FadeToLevel()
		{
			_progressLandscapeTxtContainerHorizontal.PostStateMachineEvent("FadeToLevel");

		}

		public void ProgressLandscapeTxtContainerHorizontal_LevelAnim()
		{
			_progressLandscapeTxtContainerHorizontal.PostStateMachineEvent("levelAnim");

		}
		#endregion
		#region ProgressLandscapeRallyProgressHorizontalBgProgressHorizontal
		/// <summary>
		/// Rally bar counterparts of the regular landscape wrappers, posted to nodes under
		/// ProgressLandscapeRally.
		/// </summary>
		public void ProgressLandscapeRallyProgressHorizontalBgProgressHorizontal_RegularProgress()
		{
			_progressLandscapeRallyProgressHorizontalBgProgressHorizontal.PostStateMachineEvent("RegularProgress");
		}

		public void ProgressLandscapeRallyProgressHorizontalBgProgressHorizontal_PromoProgress()
		{
			_progressLandscapeRallyProgressHorizontalBgProgressHorizontal.PostStateMachineEvent("PromoProgress");
		}

		public void ProgressLandscapeRallyProgressHorizontalBgProgressHorizontal_LevelBoomProgress()
		{
			_progressLandscapeRallyProgressHorizontalBgProgressHorizontal.PostStateMachineEvent("LevelBoomProgress");
		}
		#endregion
		#region ProgressLandscapeRallyProgressHorizontalGlowEdgeHorizontal
		public void ProgressLandscapeRallyProgressHorizontalGlowEdgeHorizontal_GlowEdgeHide()
		{
			_progressLandscapeRallyProgressHorizontalGlowEdgeHorizontal.PostStateMachineEvent("GlowEdgeHide");
		}

		public void ProgressLandscapeRallyProgressHorizontalGlowEdgeHorizontal_GlowEdgeShow()
		{
			_progressLandscapeRallyProgressHorizontalGlowEdgeHorizontal.PostStateMachineEvent("GlowEdgeShow");
		}
		#endregion
		#region ProgressLandscapeRallyProgressAnim100Horizontal
		public void ProgressLandscapeRallyProgressAnim100Horizontal_Anim100Hide()
		{
			_progressLandscapeRallyProgressAnim100Horizontal.PostStateMachineEvent("Anim100Hide");
		}

		public void ProgressLandscapeRallyProgressAnim100Horizontal_Anim100Show()
		{
			_progressLandscapeRallyProgressAnim100Horizontal.PostStateMachineEvent("Anim100Show");
		}
		#endregion
		#region ProgressLandscapeRallyTxtContainerHorizontal
		public void ProgressLandscapeRallyTxtContainerHorizontal_Level()
		{
			_progressLandscapeRallyTxtContainerHorizontal.PostStateMachineEvent("level");
		}

		public void ProgressLandscapeRallyTxtContainerHorizontal_FadeToPercent()
		{
			_progressLandscapeRallyTxtContainerHorizontal.PostStateMachineEvent("FadeToPercent");
		}

		public void ProgressLandscapeRallyTxtContainerHorizontal_FadeToLevel()
		{
			_progressLandscapeRallyTxtContainerHorizontal.PostStateMachineEvent("FadeToLevel");
		}

		public void ProgressLandscapeRallyTxtContainerHorizontal_LevelAnim()
		{
			_progressLandscapeRallyTxtContainerHorizontal.PostStateMachineEvent("levelAnim");
		}
		#endregion
		#region PRASInnerCircle
		/// <summary>
		/// ShowMultiplyXpVipBadge shows this badge when inner circle is available, and
		/// HideLevelPromoBadge hides it.
		/// </summary>
		public void PRASInnerCircle_PRASInnerCircleHide()
		{
			_pRASInnerCircle.PostStateMachineEvent("PRASInnerCircleHide");

		}

		public void PRASInnerCircle_PRASInnerCircleShow()
		{
			_pRASInnerCircle.PostStateMachineEvent("PRASInnerCircleShow");

		}
		#endregion
		#region LevelPromo
		/// <summary>
		/// LevelPromo states for the promo badges. PromoHide is posted by HideLevelPromoBadge.
		/// </summary>
		public void LevelPromo_PromoHide()
		{
			_levelPromo.PostStateMachineEvent("PromoHide");

		}

		public void LevelPromo_LevelBoomShow()
		{
			_levelPromo.PostStateMachineEvent("LevelBoomShow");

		}

		public void LevelPromo_XpDayShow()
		{
			_levelPromo.PostStateMachineEvent("XpDayShow");

		}

		public void LevelPromo_LevelBlastShow()
		{
			_levelPromo.PostStateMachineEvent("LevelBlastShow");

		}

		public void LevelPromo_DoubleBoomShow()
		{
			_levelPromo.PostStateMachineEvent("DoubleBoomShow");

		}

		public void LevelPromo_VipXpShow()
		{
			_levelPromo.PostStateMachineEvent("VipXpShow");

		}

		public void LevelPromo_SlotoclubShow()
		{
			_levelPromo.PostStateMachineEvent("SlotoclubShow");

		}
		#endregion
		#region BoostMe
		/// <summary>
		/// BoostMe badge states used by the level boom boost methods.
		/// </summary>
		public void BoostMe_BoostMeHide()
		{
			_boostMe.PostStateMachineEvent("BoostMeHide");

		}

		public void BoostMe_BoostMeShow()
		{
			_boostMe.PostStateMachineEvent("BoostMeShow");

		}
		#endregion
		#region StarProgressContainer
		/// <summary>
		/// default and InSlotoClub are posted by the SlotoClub double XP indication methods.
		/// </summary>
		public void StarProgressContainer_Default()
		{
			_starProgressContainer.PostStateMachineEvent("default");

		}

		public void StarProgressContainer_InSlotoClub()
		{
			_starProgressContainer.PostStateMachineEvent("InSlotoClub");

		}

		public void StarProgressContainer_Anim100()
		{
			_starProgressContainer.PostStateMachineEvent("anim100");

		}
		#endregion
		#region StarProgress
		/// <summary>
		/// The regular and booster star states are paired with disabling or enabling the star touch
		/// object in the BoostMe star methods.
		/// </summary>
		public void StarProgress_Regular()
		{
			_starProgress.PostStateMachineEvent("regular");

		}

		public void StarProgress_Booster()
		{
			_starProgress.PostStateMachineEvent("booster");

		}
		#endregion
		#region StarProgressInClubStarProgress
		public void StarProgressInClubStarProgress_Regular()
		{
			_starProgressInClubStarProgress.PostStateMachineEvent("regular");

		}

		public void StarProgressInClubStarProgress_Booster()
		{
			_starProgressInClubStarProgress.PostStateMachineEvent("booster");

		}
		#endregion
		#region StarProgressAnim100
		public void StarProgressAnim100_Regular()
		{
			_starProgressAnim100.PostStateMachineEvent("regular");

		}

		public void StarProgressAnim100_Booster()
		{
			_starProgressAnim100.PostStateMachineEvent("booster");

		}
		#endregion
		#region StarProgressAnimation
		public void StarProgressAnimation_StarProgressAnimationHide()
		{
			_starProgressAnimation.PostStateMachineEvent("StarProgressAnimationHide");

		}

		public void StarProgressAnimation_StarProgressAnimationShow()
		{
			_starProgressAnimation.PostStateMachineEvent("StarProgressAnimationShow");

		}
		#endregion
		#region LevelRush
		/// <summary>
		/// Posted by the level rush methods when the orientation is landscape.
		/// </summary>
		public void LevelRush_Default()
		{
			_levelRush.PostStateMachineEvent("default");

		}

		public void LevelRush_ShowLevelRush()
		{
			_levelRush.PostStateMachineEvent("showLevelRush");

		}

		public void LevelRush_StaticLevelRush()
		{
			_levelRush.PostStateMachineEvent("staticLevelRush");

		}
		#endregion
		#region LevelRushRally
		/// <summary>
		/// Posted by the rally methods when the orientation is landscape.
		/// </summary>
		public void LevelRushRally_Default()
		{
			_levelRushRally.PostStateMachineEvent("default");
		}

		public void LevelRushRally_ShowLevelRush()
		{
			_levelRushRally.PostStateMachineEvent("showLevelRush");
		}

		public void LevelRushRally_StaticLevelRush()
		{
			_levelRushRally.PostStateMachineEvent("staticLevelRush");
		}
		#endregion
		#region FullscreenOffWebBtn
		/// <summary>
		/// The four web buttons are hidden at construction by HideWebIndications. Their Up methods
		/// are the only way back in this class.
		/// </summary>
		public void FullscreenOffWebBtn_NoSoundHover()
		{
			_fullscreenOffWebBtn.PostStateMachineEvent("noSoundHover");

		}

		public void FullscreenOffWebBtn_YesSoundHover()
		{
			_fullscreenOffWebBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void FullscreenOffWebBtn_Hide()
		{
			_fullscreenOffWebBtn.PostStateMachineEvent("hide");

		}

		public void FullscreenOffWebBtn_Up()
		{
			_fullscreenOffWebBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region FullscreenOnWebBtn
		public void FullscreenOnWebBtn_NoSoundHover()
		{
			_fullscreenOnWebBtn.PostStateMachineEvent("noSoundHover");

		}

		public void FullscreenOnWebBtn_YesSoundHover()
		{
			_fullscreenOnWebBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void FullscreenOnWebBtn_Hide()
		{
			_fullscreenOnWebBtn.PostStateMachineEvent("hide");

		}

		public void FullscreenOnWebBtn_Up()
		{
			_fullscreenOnWebBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region SoundOffWebBtn
		public void SoundOffWebBtn_NoSoundHover()
		{
			_soundOffWebBtn.PostStateMachineEvent("noSoundHover");

		}

		public void SoundOffWebBtn_YesSoundHover()
		{
			_soundOffWebBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void SoundOffWebBtn_Hide()
		{
			_soundOffWebBtn.PostStateMachineEvent("hide");

		}

		public void SoundOffWebBtn_Up()
		{
			_soundOffWebBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region SoundOnWebBtn
		public void SoundOnWebBtn_NoSoundHover()
		{
			_soundOnWebBtn.PostStateMachineEvent("noSoundHover");

		}

		public void SoundOnWebBtn_YesSoundHover()
		{
			_soundOnWebBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void SoundOnWebBtn_Hide()
		{
			_soundOnWebBtn.PostStateMachineEvent("hide");

		}

		public void SoundOnWebBtn_Up()
		{
			_soundOnWebBtn.PostStateMachineEvent("up");

		}
		#endregion
		#region SettingsMenu
		/// <summary>
		/// HideMenu posts Out, not hide. ShowMenu awaits Show through PostStateMachineEventAsync
		/// rather than calling SettingsMenu_Show.
		/// </summary>
		public void SettingsMenu_Hide()
		{
			_settingsMenu.PostStateMachineEvent("hide");

		}

		public void SettingsMenu_Show()
		{
			_settingsMenu.PostStateMachineEvent("Show");

		}

		public void SettingsMenu_Out()
		{
			_settingsMenu.PostStateMachineEvent("Out");

		}
		#endregion
		#region SettingsMenuContainer
		/// <summary>
		/// ShowMenu picks one of these seven layouts from the visible item count.
		/// </summary>
		public void SettingsMenuContainer_ShowMenuWithTwoElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithTwoElements");

		}

		public void SettingsMenuContainer_ShowMenuWithThreeElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithThreeElements");

		}

		public void SettingsMenuContainer_ShowMenuWithFourElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithFourElements");

		}

		public void SettingsMenuContainer_ShowMenuWithFiveElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithFiveElements");

		}

		public void SettingsMenuContainer_ShowMenuWithSixElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithSixElements");

		}

		public void SettingsMenuContainer_ShowMenuWithSevenElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithSevenElements");

		}

		public void SettingsMenuContainer_ShowMenuWithEightElements()
		{
			_settingsMenuContainer.PostStateMachineEvent("ShowMenuWithEightElements");

		}
		#endregion
		#region SettingsBtn
		public void SettingsBtn_NoSoundHover()
		{
			_settingsBtn.PostStateMachineEvent("noSoundHover");

		}

		public void SettingsBtn_YesSoundHover()
		{
			_settingsBtn.PostStateMachineEvent("yesSoundHover");

		}

		public void SettingsBtn_Up()
		{
			_settingsBtn.PostStateMachineEvent("up");

		}

		/// <summary>
		/// open and close are the settings button states paired with ShowMenu and HideMenu.
		/// </summary>
		public void SettingsBtn_Open()
		{
			_settingsBtn.PostStateMachineEvent("open");

		}

		public void SettingsBtn_Up2()
		{
			_settingsBtn.PostStateMachineEvent("up2");

		}

		public void SettingsBtn_Close()
		{
			_settingsBtn.PostStateMachineEvent("close");

		}
		#endregion
		#region SettingsNotification
		/// <summary>
		/// UpdateMenuIndicator picks among these four states by digit count.
		/// </summary>
		public void SettingsNotification_NotificationHide()
		{
			_settingsNotification.PostStateMachineEvent("NotificationHide");

		}

		public void SettingsNotification_ShowSmall()
		{
			_settingsNotification.PostStateMachineEvent("ShowSmall");

		}

		public void SettingsNotification_ShowBig()
		{
			_settingsNotification.PostStateMachineEvent("ShowBig");

		}

		public void SettingsNotification_ShowHuge()
		{
			_settingsNotification.PostStateMachineEvent("ShowHuge");

		}
		#endregion
		#region SlotoclubFlowers
		/// <summary>
		/// The SlotoClub background methods below post these three flower states.
		/// </summary>
		public void SlotoclubFlowers_Default()
		{
			_slotoclubFlowers.PostStateMachineEvent("default");

		}

		public void SlotoclubFlowers_ShowWithAnimation()
		{
			_slotoclubFlowers.PostStateMachineEvent("ShowWithAnimation");

		}

		public void SlotoclubFlowers_ShowStatic()
		{
			_slotoclubFlowers.PostStateMachineEvent("ShowStatic");

		}
		#endregion
		#region SlotoClubIndication
		/// <summary>
		/// ShowSlotoClubBalance and HideSlotoClubBalance post these states.
		/// </summary>
		public void SlotoClubIndication_Default()
		{
			_slotoClubIndication.PostStateMachineEvent("default");

		}

		public void SlotoClubIndication_ShowProgressBar()
		{
			_slotoClubIndication.PostStateMachineEvent("ShowProgressBar");

		}
		#endregion
		#region Container
		/// <summary>
		/// _container is the club progress button found under SlotoClubIndication.
		/// </summary>
		public void Container_Up()
		{
			_container.PostStateMachineEvent("up");

		}
		#endregion
		#region SlotoClubProgressBg
		/// <summary>
		/// Red is used for regular and in-club mode, yellow for bonus mode, and yellow-to-red for
		/// the move from bonus into club, as the SlotoClub methods below choose.
		/// </summary>
		public void SlotoClubProgressBg_ShowRed()
		{
			_slotoClubProgressBg.PostStateMachineEvent("ShowRed");

		}

		public void SlotoClubProgressBg_ShowYellow()
		{
			_slotoClubProgressBg.PostStateMachineEvent("ShowYellow");

		}

		public void SlotoClubProgressBg_ShowYellowToRed()
		{
			_slotoClubProgressBg.PostStateMachineEvent("ShowYellowToRed");

		}
		#endregion
		#region Highlight
		/// <summary>
		/// Highlight and particle states on the club progress bar, posted together by
		/// UpdateSlotoClubBalanceParticles.
		/// </summary>
		public void Highlight_Default()
		{
			_highlight.PostStateMachineEvent("default");

		}

		public void Highlight_ShowHighlight()
		{
			_highlight.PostStateMachineEvent("ShowHighlight");

		}
		#endregion
		#region ParticleInProgress
		public void ParticleInProgress_Default()
		{
			_particleInProgress.PostStateMachineEvent("default");

		}

		public void ParticleInProgress_InProgress()
		{
			_particleInProgress.PostStateMachineEvent("InProgress");

		}
		#endregion
		#region SlotoclubIcon
		public void SlotoclubIcon_Default()
		{
			_slotoclubIcon.PostStateMachineEvent("default");

		}

		public void SlotoclubIcon_ShowInClub()
		{
			_slotoclubIcon.PostStateMachineEvent("ShowInClub");

		}
		#endregion
		#region SlotoclubProgressTxtContainer
		/// <summary>
		/// ShowTextAnim posts jump. Nothing in this class posts static.
		/// </summary>
		public void SlotoclubProgressTxtContainer_Static()
		{
			_slotoclubProgressTxtContainer.PostStateMachineEvent("static");
		}

		public void SlotoclubProgressTxtContainer_Jump()
		{
			_slotoclubProgressTxtContainer.PostStateMachineEvent("jump");
		}
		#endregion
		#region ParticleHappiness
		/// <summary>
		/// ShowHappinessParticless and ShowCoinsAnimation post the ShowParticles states of these
		/// two nodes.
		/// </summary>
		public void ParticleHappiness_Default()
		{
			_particleHappiness.PostStateMachineEvent("default");

		}

		public void ParticleHappiness_ShowParticles()
		{
			_particleHappiness.PostStateMachineEvent("ShowParticles");

		}
		#endregion
		#region CoinParticles
		public void CoinParticles_Default()
		{
			_coinParticles.PostStateMachineEvent("default");

		}

		public void CoinParticles_ShowParticles()
		{
			_coinParticles.PostStateMachineEvent("ShowParticles");

		}
		#endregion
		#region SlotoclubCoinsTooltipSound
		/// <summary>
		/// Sound states for the club coins tooltip node.
		/// </summary>
		public void SlotoclubCoinsTooltipSound_Stop()
		{
			_slotoclubCoinsTooltipSound.PostStateMachineEvent("stop");

		}

		public void SlotoclubCoinsTooltipSound_Play()
		{
			_slotoclubCoinsTooltipSound.PostStateMachineEvent("play");

		}
		#endregion
		#region BuyBtnPortrait
		/// <summary>
		/// The portrait buy button raises BuyCoinsClick like the other two buy buttons.
		/// </summary>
		public void BuyBtnPortrait_Up()
		{
			_buyBtnPortrait.PostStateMachineEvent("up");

		}

		public void BuyBtnPortrait_Hide()
		{
			_buyBtnPortrait.PostStateMachineEvent("hide");

		}
		#endregion
		#region ProgressPortraitRallyProgressVerticalBgProgressVertical
		/// <summary>
		/// Portrait rally counterparts, posted to nodes under ProgressPortraitRally.
		/// </summary>
		public void ProgressPortraitRallyProgressVerticalBgProgressVertical_RegularProgress()
		{
			_progressPortraitRallyProgressVerticalBgProgressVertical.PostStateMachineEvent("RegularProgress");
		}

		public void ProgressPortraitRallyProgressVerticalBgProgressVertical_PromoProgress()
		{
			_progressPortraitRallyProgressVerticalBgProgressVertical.PostStateMachineEvent("PromoProgress");
		}

		public void ProgressPortraitRallyProgressVerticalBgProgressVertical_LevelBoomProgress()
		{
			_progressPortraitRallyProgressVerticalBgProgressVertical.PostStateMachineEvent("LevelBoomProgress");
		}
		#endregion
		#region ProgressPortraitRallyProgressVerticalGlowEdgeVertical
		public void ProgressPortraitRallyProgressVerticalGlowEdgeVertical_GlowEdgeHide()
		{
			_progressPortraitRallyProgressVerticalGlowEdgeVertical.PostStateMachineEvent("GlowEdgeHide");
		}

		public void ProgressPortraitRallyProgressVerticalGlowEdgeVertical_GlowEdgeShow()
		{
			_progressPortraitRallyProgressVerticalGlowEdgeVertical.PostStateMachineEvent("GlowEdgeShow");
		}
		#endregion
		#region ProgressPortraitRallyProgressAnim100Vertical
		public void ProgressPortraitRallyProgressAnim100Vertical_Anim100Hide()
		{
			_progressPortraitRallyProgressAnim100Vertical.PostStateMachineEvent("Anim100Hide");
		}

		public void ProgressPortraitRallyProgressAnim100Vertical_Anim100Show()
		{
			_progressPortraitRallyProgressAnim100Vertical.PostStateMachineEvent("Anim100Show");
		}
		#endregion
		#region ProgressPortraitRallyTxtContainerVertical
		public void ProgressPortraitRallyTxtContainerVertical_Level()
		{
			_progressPortraitRallyTxtContainerVertical.PostStateMachineEvent("level");
		}

		public void ProgressPortraitRallyTxtContainerVertical_FadeToPercent()
		{
			_progressPortraitRallyTxtContainerVertical.PostStateMachineEvent("FadeToPercent");
		}

		public void ProgressPortraitRallyTxtContainerVertical_FadeToLevel()
		{
			_progressPortraitRallyTxtContainerVertical.PostStateMachineEvent("FadeToLevel");
		}

		public void ProgressPortraitRallyTxtContainerVertical_LevelAnim()
		{
			_progressPortraitRallyTxtContainerVertical.PostStateMachineEvent("levelAnim");
		}
		#endregion
		#region ProgressPortraitProgressVerticalBgProgressVertical
		/// <summary>
		/// Called by the BgProgress helpers in portrait.
		/// </summary>
		public void ProgressPortraitProgressVerticalBgProgressVertical_RegularProgress()
		{
			_progressPortraitProgressVerticalBgProgressVertical.PostStateMachineEvent("RegularProgress");

		}

		public void ProgressPortraitProgressVerticalBgProgressVertical_PromoProgress()
		{
			_progressPortraitProgressVerticalBgProgressVertical.PostStateMachineEvent("PromoProgress");

		}

		public void ProgressPortraitProgressVerticalBgProgressVertical_LevelBoomProgress()
		{
			_progressPortraitProgressVerticalBgProgressVertical.PostStateMachineEvent("LevelBoomProgress");

		}
		#endregion
		#region ProgressPortraitProgressVerticalGlowEdgeVertical
		public void ProgressPortraitProgressVerticalGlowEdgeVertical_GlowEdgeHide()
		{
			_progressPortraitProgressVerticalGlowEdgeVertical.PostStateMachineEvent("GlowEdgeHide");

		}

		public void ProgressPortraitProgressVerticalGlowEdgeVertical_GlowEdgeShow()
		{
			_progressPortraitProgressVerticalGlowEdgeVertical.PostStateMachineEvent("GlowEdgeShow");

		}
		#endregion
		#region ProgressPortraitProgressAnim100Vertical
		public void ProgressPortraitProgressAnim100Vertical_Anim100Hide()
		{
			_progressPortraitProgressAnim100Vertical.PostStateMachineEvent("Anim100Hide");

		}

		public void ProgressPortraitProgressAnim100Vertical_Anim100Show()
		{
			_progressPortraitProgressAnim100Vertical.PostStateMachineEvent("Anim100Show");

		}
		#endregion
		#region ProgressPortraitTxtContainerVertical
		/// <summary>
		/// Portrait counterparts of the landscape text container states, used by the updating
		/// animation methods.
		/// </summary>
		public void ProgressPortraitTxtContainerVertical_Level()
		{
			_progressPortraitTxtContainerVertical.PostStateMachineEvent("level");

		}

		public void ProgressPortraitTxtContainerVertical_FadeToPercent()
		{
			_progressPortraitTxtContainerVertical.PostStateMachineEvent("FadeToPercent");

		}

		public void ProgressPortraitTxtContainerVertical_FadeToLevel()
		{
			_progressPortraitTxtContainerVertical.PostStateMachineEvent("FadeToLevel");

		}

		public void ProgressPortraitTxtContainerVertical_LevelAnim()
		{
			_progressPortraitTxtContainerVertical.PostStateMachineEvent("levelAnim");

		}
		#endregion
		#region LevelRushVertical
		/// <summary>
		/// Posted by the level rush methods when the orientation is portrait.
		/// </summary>
		public void LevelRushVertical_Default()
		{
			_levelRushVertical.PostStateMachineEvent("default");

		}

		public void LevelRushVertical_ShowLevelRush()
		{
			_levelRushVertical.PostStateMachineEvent("showLevelRush");

		}

		public void LevelRushVertical_StaticLevelRush()
		{
			_levelRushVertical.PostStateMachineEvent("staticLevelRush");

		}
		#endregion
		#region LevelRushVerticalRally
		/// <summary>
		/// Posted by the rally methods when the orientation is portrait.
		/// </summary>
		public void LevelRushVerticalRally_Default()
		{
			_levelRushVerticalRally.PostStateMachineEvent("default");
		}

		public void LevelRushVerticalRally_ShowLevelRush()
		{
			_levelRushVerticalRally.PostStateMachineEvent("showLevelRush");
		}

		public void LevelRushVerticalRally_StaticLevelRush()
		{
			_levelRushVerticalRally.PostStateMachineEvent("staticLevelRush");
		}
		#endregion
		#region Components
		/// <summary>
		/// Resolves every scene-node field by id. Each parent is resolved before the lookups made
		/// on it, and base.InitializeComponents runs last.
		/// </summary>
		protected override void InitializeComponents()
		{
			_freeSpinsPlaceholder = _sceneObject.FindById<ContainerNode>("FreeSpinsPlaceholder");
			_cashLinkHolder = _sceneObject.FindById<ContainerNode>("CashLinkHolder");
			_slotoClubTooltipHolder = _sceneObject.FindById<ContainerNode>("SlotoClubTooltipHolder");
			_bgContainer = _sceneObject.FindById<ControlNode>("BgContainer");
			_fbBtn = _sceneObject.FindById<ButtonNode>("FbBtn");
			_photoContainer = _sceneObject.FindById<ControlNode>("PhotoContainer");
			_oneConnectBtn = _sceneObject.FindById<ButtonNode>("OneConnectBtn");
			_btnRegister = _sceneObject.FindById<ButtonNode>("btnRegister");
			_backBtn = _sceneObject.FindById<ButtonNode>("BackBtn");
			_rewardsPromo = _sceneObject.FindById<ControlNode>("RewardsPromo");
			_trsButtonContainer = _sceneObject.FindById<ControlNode>("TrsButtonContainer");
			_coinsContainer = _sceneObject.FindById<ContainerNode>("CoinsContainer");
			_coinsTouchObject = _sceneObject.FindById<WidgetNode>("CoinsTouchObject");
			_buyDealBtn = _sceneObject.FindById<ContainerNode>("BuyDealBtn");
			_buyBtn = _sceneObject.FindById<ButtonNode>("BuyBtn");
			_buyShimmer = _sceneObject.FindById<ControlNode>("BuyShimmer");
			_christmasBackGround = _sceneObject.FindById<ControlNode>("ChristmasBackGround");
			_storeBonus = _sceneObject.FindById<ContainerNode>("StoreBonus");
			_sale = _sceneObject.FindById<ControlNode>("Sale");
			_special = _sceneObject.FindById<ControlNode>("Special");
			_luckySpin = _sceneObject.FindById<ControlNode>("LuckySpin");
			_coctailBonus = _sceneObject.FindById<ControlNode>("CoctailBonus");
			_new = _sceneObject.FindById<ControlNode>("New");
			_progressLandscape = _sceneObject.FindById<ContainerNode>("ProgressLandscape");
			_progressLandscapeRally = _sceneObject.FindById<ContainerNode>("ProgressLandscapeRally");
			_pRASInnerCircle = _sceneObject.FindById<ControlNode>("PRASInnerCircle");
			_levelPromo = _sceneObject.FindById<ControlNode>("LevelPromo");
			_boostMe = _sceneObject.FindById<ControlNode>("BoostMe");
			_starProgressContainer = _sceneObject.FindById<ControlNode>("StarProgressContainer");
			_starProgressAnimation = _sceneObject.FindById<ControlNode>("StarProgressAnimation");
			_starTouchObject = _sceneObject.FindById<WidgetNode>("StarTouchObject");
			_levelRush = _sceneObject.FindById<ControlNode>("levelRush");
			_levelRushRally = _sceneObject.FindById<ControlNode>("levelRushRally");
			_piggyIndicationContainer = _sceneObject.FindById<ContainerNode>("PiggyIndicationContainer");
			_gemsBalanceContainer = _sceneObject.FindById<ContainerNode>("GemsBalanceContainer");
			_fullscreenOffWebBtn = _sceneObject.FindById<ButtonNode>("FullscreenOffWebBtn");
			_fullscreenOnWebBtn = _sceneObject.FindById<ButtonNode>("FullscreenOnWebBtn");
			_soundOffWebBtn = _sceneObject.FindById<ButtonNode>("SoundOffWebBtn");
			_soundOnWebBtn = _sceneObject.FindById<ButtonNode>("SoundOnWebBtn");
			_settingsMenu = _sceneObject.FindById<ControlNode>("SettingsMenu");
			_settingsBtn = _sceneObject.FindById<ButtonNode>("SettingsBtn");
			_settingsNotification = _sceneObject.FindById<ControlNode>("SettingsNotification");
			_btnDictionary = _sceneObject.FindById<ContainerNode>("btnDictionary");
			_slotoclubFlowers = _sceneObject.FindById<ControlNode>("SlotoclubFlowers");
			_slotoClubIndication = _sceneObject.FindById<ControlNode>("SlotoClubIndication");
			_pinCoinsFly = _sceneObject.FindById<ContainerNode>("PinCoinsFly");
			_buyBtnPortrait = _sceneObject.FindById<ButtonNode>("BuyBtnPortrait");
			_progressPortraitRally = _sceneObject.FindById<ContainerNode>("ProgressPortraitRally");
			_progressPortrait = _sceneObject.FindById<ContainerNode>("ProgressPortrait");
			_levelRushVertical = _sceneObject.FindById<ControlNode>("levelRushVertical");
			_levelRushVerticalRally = _sceneObject.FindById<ControlNode>("levelRushVerticalRally");
			_dictionary = _sceneObject.FindById<ControlNode>("dictionary");
			// Lookups made on a parent node search under that parent, which is how repeated ids
			// reach the intended node.
			_defaultAvatar = _photoContainer.FindById<ControlNode>("DefaultAvatar");
			_userPhoto = _photoContainer.FindById<ContainerNode>("UserPhoto");
			_trsBtn = _trsButtonContainer.FindById<ButtonNode>("TrsBtn");
			_coinsTxt = _coinsContainer.FindById<BitmapTextNode>("CoinsTxt");
			_coinsAnimation = _coinsContainer.FindById<ControlNode>("CoinsAnimation");
			_plusBtn = _coinsContainer.FindById<ButtonNode>("PlusBtn");
			_dealBtn = _buyDealBtn.FindById<ButtonNode>("DealBtn");
			_buySmallBtn = _buyDealBtn.FindById<ButtonNode>("BuySmallBtn");
			_levelBoomTxt = _levelPromo.FindById<BitmapTextNode>("LevelBoomTxt");
			_levelBlastYoursForDaysBackTxt = _levelPromo.FindById<BitmapTextNode>("LevelBlastYoursForDaysBackTxt");
			_levelBlastYoursForDaysMainTxt = _levelPromo.FindById<BitmapTextNode>("LevelBlastYoursForDaysMainTxt");
			_levelBlastYoursForDays_day_zero = _levelPromo.FindById<BitmapTextNode>("levelBlastYoursForDays_day_zero");
			_levelBlastYoursForDays_day_one = _levelPromo.FindById<BitmapTextNode>("levelBlastYoursForDays_day_one");
			_levelBlastYoursForDays_day_two = _levelPromo.FindById<BitmapTextNode>("levelBlastYoursForDays_day_two");
			_levelBlastYoursForDays_day_few = _levelPromo.FindById<BitmapTextNode>("levelBlastYoursForDays_day_few");
			_levelBlastYoursForDays_day_many = _levelPromo.FindById<BitmapTextNode>("levelBlastYoursForDays_day_many");
			_levelBlastYoursForDays_day_other = _levelPromo.FindById<BitmapTextNode>("levelBlastYoursForDays_day_other");
			_promotionTextBack_even = _levelPromo.FindById<BitmapTextNode>("promotionTextBack_even");
			_promotionTextBack_odd = _levelPromo.FindById<BitmapTextNode>("promotionTextBack_odd");
			_promotionTextBack = _levelPromo.FindById<BitmapTextNode>("PromotionTextBack");
			_promotionTextMain = _levelPromo.FindById<BitmapTextNode>("PromotionTextMain");
			_promotionTextMain_even = _levelPromo.FindById<BitmapTextNode>("promotionTextMain_even");
			_promotionTextMain_odd = _levelPromo.FindById<BitmapTextNode>("promotionTextMain_odd");
			_starProgress = _starProgressContainer.FindById<ControlNode>("StarProgress");
			_starProgressInClub = _starProgressContainer.FindById<ContainerNode>("StarProgressInClub");
			_txtLevelsLeft = _levelRush.FindById<BitmapTextNode>("txtLevelsLeft");
			_txtLevelsLeftRally = _levelRushRally.FindById<BitmapTextNode>("txtLevelsLeftRally");
			_settingsMenuContainer = _settingsMenu.FindById<ControlNode>("SettingsMenuContainer");
			_numberTxt = _settingsNotification.FindById<BitmapTextNode>("NumberTxt");
			_btnNameDictionary = _btnDictionary.FindById<BitmapTextNode>("BtnNameDictionary");
			_container = _slotoClubIndication.FindById<ButtonNode>("Container");
			_txtLevelsLeftVertical = _levelRushVertical.FindById<BitmapTextNode>("txtLevelsLeftVertical");
			_txtLevelsLeftVerticalRally = _levelRushVerticalRally.FindById<BitmapTextNode>("txtLevelsLeftVerticalRally");
			_txtLevels = _dictionary.FindById<BitmapTextNode>("txtLevels");
			// ProgressHorizontal exists under both ProgressLandscape and ProgressLandscapeRally,
			// and the parent decides which bar each field gets.
			_progressLandscapeProgressHorizontal = _progressLandscape.FindById<ProgressBarNode>("ProgressHorizontal");
			_progressLandscapeRallyProgressHorizontal = _progressLandscapeRally.FindById<ProgressBarNode>("ProgressHorizontal");
			_progressLandscapeProgressAnim100Horizontal = _progressLandscape.FindById<ControlNode>("ProgressAnim100Horizontal");
			_progressLandscapeRallyProgressAnim100Horizontal =
				_progressLandscapeRally.FindById<ControlNode>("ProgressAnim100Horizontal");
			_progressLandscapeTxtContainerHorizontal = _progressLandscape.FindById<ControlNode>("TxtContainerHorizontal");
			_progressLandscapeRallyTxtContainerHorizontal =
				_progressLandscapeRally.FindById<ControlNode>("TxtContainerHorizontal");
			_levelRushtouchLevelRush = _levelRush.FindById<WidgetNode>("touchLevelRush");
			_levelRushVerticaltouchLevelRush = _levelRushVertical.FindById<WidgetNode>("touchLevelRush");
			_levelRushtxtTimer = _levelRush.FindById<BitmapTextNode>("txtTimer");
			_levelRushVerticaltxtTimer = _levelRushVertical.FindById<BitmapTextNode>("txtTimer");
			_levelRushRallytouchLevelRushRally = _levelRushRally.FindById<WidgetNode>("touchLevelRushRally");
			_levelRushVerticalRallytouchLevelRushRally = _levelRushVerticalRally.FindById<WidgetNode>("touchLevelRushRally");
			_levelRushRallytxtTimerRally = _levelRushRally.FindById<BitmapTextNode>("txtTimerRally");
			_levelRushVerticalRallytxtTimerRally = _levelRushVerticalRally.FindById<BitmapTextNode>("txtTimerRally");
			_btnDictionarytexts = _btnDictionary.FindById<ContainerNode>("texts");
			_dictionarytexts = _dictionary.FindById<ControlNode>("texts");
			_progressPortraitRallyProgressVertical = _progressPortraitRally.FindById<ProgressBarNode>("ProgressVertical");
			_progressPortraitProgressVertical = _progressPortrait.FindById<ProgressBarNode>("ProgressVertical");
			_progressPortraitRallyProgressAnim100Vertical =
				_progressPortraitRally.FindById<ControlNode>("ProgressAnim100Vertical");
			_progressPortraitProgressAnim100Vertical = _progressPortrait.FindById<ControlNode>("ProgressAnim100Vertical");
			_progressPortraitRallyTxtContainerVertical =
				_progressPortraitRally.FindById<ControlNode>("TxtContainerVertical");
			_progressPortraitTxtContainerVertical = _progressPortrait.FindById<ControlNode>("TxtContainerVertical");
			_trsStatus = _trsBtn.FindById<ControlNode>("TrsStatus");
			_dealTimerTxt = _dealBtn.FindById<BitmapTextNode>("DealTimerTxt");
			// StarProgress is found twice: under StarProgressContainer for _starProgress, and
			// under StarProgressInClub here.
			_starProgressInClubStarProgress = _starProgressInClub.FindById<ControlNode>("StarProgress");
			_starProgressAnim100 = _starProgressInClub.FindById<ControlNode>("StarProgressAnim100");
			// The menu item views created in UpdateMenuItem are added to this widget, and OpenMenu
			// hands it to the touch hook.
			_placeItemContainer = _settingsMenuContainer.FindById<WidgetNode>("PlaceItemContainer");
			_btnNameDictionary_Inbox = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Inbox");
			_btnNameDictionary_Fullscreen = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Fullscreen");
			_btnNameDictionary_Rate_Us = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Rate_Us");
			_btnNameDictionary_Settings = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Settings");
			_btnNameDictionary_VIP_Box = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_VIP_Box");
			_btnNameDictionary_About = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_About");
			_btnNameDictionary_Pay_Table = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Pay_Table");
			_btnNameDictionary_Language = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Language");
			_btnNameDictionary_Minimize = _btnDictionarytexts.FindById<BitmapTextNode>("btnNameDictionary_Minimize");
			_progressBar = _container.FindById<ProgressBarNode>("ProgressBar");
			_slotoclubIcon = _container.FindById<ControlNode>("SlotoclubIcon");
			_slotoclubProgressTxtContainer = _container.FindById<ControlNode>("SlotoclubProgressTxtContainer");
			_particleHappiness = _container.FindById<ControlNode>("ParticleHappiness");
			_coinParticles = _container.FindById<ControlNode>("CoinParticles");
			_slotoclubCoinsTooltipSound = _container.FindById<ControlNode>("SlotoclubCoinsTooltipSound");
			_plural_day_zero = _dictionarytexts.FindById<BitmapTextNode>("plural_day_zero");
			_plural_day_one = _dictionarytexts.FindById<BitmapTextNode>("plural_day_one");
			_plural_day_two = _dictionarytexts.FindById<BitmapTextNode>("plural_day_two");
			_plural_day_few = _dictionarytexts.FindById<BitmapTextNode>("plural_day_few");
			_plural_day_many = _dictionarytexts.FindById<BitmapTextNode>("plural_day_many");
			_plural_day_other = _dictionarytexts.FindById<BitmapTextNode>("plural_day_other");
			_progressLandscapeProgressHorizontalBgProgressHorizontal =
				_progressLandscapeProgressHorizontal.FindById<ControlNode>("BgProgressHorizontal");
			_progressLandscapeRallyProgressHorizontalBgProgressHorizontal =
				_progressLandscapeRallyProgressHorizontal.FindById<ControlNode>("BgProgressHorizontal");
			_progressLandscapeProgressHorizontalProgressParticles =
				_progressLandscapeProgressHorizontal.FindById<ParticleNode>("ProgressParticles");
			_progressLandscapeRallyProgressHorizontalProgressParticles =
				_progressLandscapeRallyProgressHorizontal.FindById<ParticleNode>("ProgressParticles");
			_progressPortraitRallyProgressVerticalProgressParticles =
				_progressPortraitRallyProgressVertical.FindById<ParticleNode>("ProgressParticles");
			_progressPortraitProgressVerticalProgressParticles =
				_progressPortraitProgressVertical.FindById<ParticleNode>("ProgressParticles");
			_progressLandscapeProgressHorizontalGlowEdgeHorizontal =
				_progressLandscapeProgressHorizontal.FindById<ControlNode>("GlowEdgeHorizontal");
			_progressLandscapeRallyProgressHorizontalGlowEdgeHorizontal =
				_progressLandscapeRallyProgressHorizontal.FindById<ControlNode>("GlowEdgeHorizontal");
			_progressLandscapeTxtContainerHorizontalProgressTxt =
				_progressLandscapeTxtContainerHorizontal.FindById<BitmapTextNode>("ProgressTxt");
			_progressLandscapeRallyTxtContainerHorizontalProgressTxt =
				_progressLandscapeRallyTxtContainerHorizontal.FindById<BitmapTextNode>("ProgressTxt");
			_progressPortraitRallyTxtContainerVerticalProgressTxt =
				_progressPortraitRallyTxtContainerVertical.FindById<BitmapTextNode>("ProgressTxt");
			_progressPortraitTxtContainerVerticalProgressTxt =
				_progressPortraitTxtContainerVertical.FindById<BitmapTextNode>("ProgressTxt");
			_progressLandscapeTxtContainerHorizontalPercentTxt =
				_progressLandscapeTxtContainerHorizontal.FindById<BitmapTextNode>("PercentTxt");
			_progressLandscapeRallyTxtContainerHorizontalPercentTxt =
				_progressLandscapeRallyTxtContainerHorizontal.FindById<BitmapTextNode>("PercentTxt");
			_progressPortraitRallyTxtContainerVerticalPercentTxt =
				_progressPortraitRallyTxtContainerVertical.FindById<BitmapTextNode>("PercentTxt");
			_progressPortraitTxtContainerVerticalPercentTxt =
				_progressPortraitTxtContainerVertical.FindById<BitmapTextNode>("PercentTxt");
			_progressPortraitRallyProgressVerticalBgProgressVertical =
				_progressPortraitRallyProgressVertical.FindById<ControlNode>("BgProgressVertical");
			_progressPortraitProgressVerticalBgProgressVertical =
				_progressPortraitProgressVertical.FindById<ControlNode>("BgProgressVertical");
			_progressPortraitRallyProgressVerticalGlowEdgeVertical =
				_progressPortraitRallyProgressVertical.FindById<ControlNode>("GlowEdgeVertical");
			_progressPortraitProgressVerticalGlowEdgeVertical =
				_progressPortraitProgressVertical.FindById<ControlNode>("GlowEdgeVertical");
			_slotoClubProgressBg = _progressBar.FindById<ControlNode>("SlotoClubProgressBg");
			_highlight = _progressBar.FindById<ControlNode>("Highlight");
			_particleInProgress = _progressBar.FindById<ControlNode>("ParticleInProgress");
			_clubPointsTxt = _slotoclubProgressTxtContainer.FindById<BitmapTextNode>("ClubPointsTxt");
			// Called after all fields are set.
			base.InitializeComponents();
		}
		#endregion

		#region SlotoClub
		/// <summary>
		/// Tapping the club progress button raises SlotoClubProgressClicked.
		/// </summary>
		private void InitSlotoClub()
		{
			_container.Clicked += () => SlotoClubProgressClicked();
		}

		/// <summary>
		/// The format groups thousands and keeps no fractional digits in the invariant culture, so
		/// 12345.6 shows as 12,346.
		/// </summary>
		public void SetSlotoClubBalance(double slotoClubBalanceValue)
		{
			_clubPointsTxt.TextLineRenderer.Text = slotoClubBalanceValue.ToString("#,0.", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value is cast to float and written to the club progress bar as it is.
		/// </summary>
		public void UpdateSlotoClubBalance(double progressValue)
		{
			_progressBar.Numeric.Value = (float)progressValue;
		}

		/// <summary>
		/// Plays the in-progress particles and the highlight on the club bar together.
		/// </summary>
		public void UpdateSlotoClubBalanceParticles()
		{
			ParticleInProgress_InProgress();
			Highlight_ShowHighlight();
		}

		public void ShowRegularModeProgress()
		{
			SlotoClubProgressBg_ShowRed();
		}

		/// <summary>
		/// true plays the yellow-to-red transition, and false shows the plain red state also used
		/// by ShowRegularModeProgress.
		/// </summary>
		public void ShowInClubModeProgress(bool fromBonusToInClub)
		{
			if (fromBonusToInClub)
			{
				ShowFromBonusToInClubModeProgress();
			}
			else
			{
				ShowRegularModeProgress();
			}
		}

		private void ShowFromBonusToInClubModeProgress()
		{
			SlotoClubProgressBg_ShowYellowToRed();
		}

		public void ShowBonusModeProgress()
		{
			SlotoClubProgressBg_ShowYellow();
		}

		public void ShowInClubIcon()
		{
			SlotoclubIcon_ShowInClub();
		}

		public void ShowNotInClubIcon()
		{
			SlotoclubIcon_Default();
		}

		public void ShowTextAnim()
		{
			SlotoclubProgressTxtContainer_Jump();
		}

		public void ShowCoinsAnimation()
		{
			CoinParticles_ShowParticles();
		}

		public void ShowHappinessParticless()
		{
			ParticleHappiness_ShowParticles();
		}

		public void ShowSlotoClubBalance()
		{
			SlotoClubIndication_ShowProgressBar();
		}

		public void HideSlotoClubBalance()
		{
			SlotoClubIndication_Default();
		}

		public void ShowSlotoClubDoubleXpIndication()
		{
			StarProgressContainer_InSlotoClub();
		}

		public void HideSlotoClubDoubleXpIndication()
		{
			StarProgressContainer_Default();
		}

		public void ShowSlotoClubEnteringAnimation()
		{
			SlotoclubFlowers_ShowWithAnimation();
		}

		public void ShowSlotoClubBackground()
		{
			BgContainer_Slotoclub();
		}

		/// <summary>
		/// Resetting the background also resets the flowers, which ShowSlotoClubEnteringAnimation
		/// and ShowSlotoClubStaticAnimation turn on.
		/// </summary>
		public void ShowRegularBackground()
		{
			BgContainer_Regular();
			SlotoclubFlowers_Default();
		}

		public void ShowSlotoClubStaticAnimation()
		{
			SlotoclubFlowers_ShowStatic();
		}

		#endregion

		#region BtnDictionary

		/// <summary>
		/// Menu labels are read from the text nodes under btnDictionary. GetVisualText runs on each
		/// access, and InitMainMenu copies the results into the menu items once.
		/// </summary>
		public string BtnNameDictionaryInboxText
		{
			get { return _btnNameDictionary_Inbox.GetVisualText(); }
		}

		public string BtnNameDictionaryFullscreenText
		{
			get { return _btnNameDictionary_Fullscreen.GetVisualText(); }
		}

		public string BtnNameDictionaryRateUsText
		{
			get { return _btnNameDictionary_Rate_Us.GetVisualText(); }
		}

		public string BtnNameDictionarySettingsText
		{
			get { return _btnNameDictionary_Settings.GetVisualText(); }
		}

		public string BtnNameDictionaryVIPBoxText
		{
			get { return _btnNameDictionary_VIP_Box.GetVisualText(); }
		}

		public string BtnNameDictionaryAboutText
		{
			get { return _btnNameDictionary_About.GetVisualText(); }
		}

		public string BtnNameDictionaryPayTableText
		{
			get { return _btnNameDictionary_Pay_Table.GetVisualText(); }
		}

		public string BtnNameDictionaryLanguageText
		{
			get { return _btnNameDictionary_Language.GetVisualText(); }
		}

		public string BtnNameDictionaryMinimizeText
		{
			get { return _btnNameDictionary_Minimize.GetVisualText(); }
		}
		#endregion
		#region Dictionary

		/// <summary>
		/// Plural day forms are read from dictionary/texts. Their ids follow the plural_day_{0}
		/// pattern given to the resolver.
		/// </summary>
		public string PluralDayZeroText
		{
			get { return _plural_day_zero.GetVisualText(); }
		}

		public string PluralDayOneText
		{
			get { return _plural_day_one.GetVisualText(); }
		}

		public string PluralDayTwoText
		{
			get { return _plural_day_two.GetVisualText(); }
		}

		public string PluralDayFewText
		{
			get { return _plural_day_few.GetVisualText(); }
		}

		public string PluralDayManyText
		{
			get { return _plural_day_many.GetVisualText(); }
		}

		public string PluralDayOtherText
		{
			get { return _plural_day_other.GetVisualText(); }
		}
		#endregion

		#region Market API
		/// <summary>
		/// The rewards status button raises StatusClicked.
		/// </summary>
		private void InitForTrs()
		{
			_trsBtn.Clicked += () => StatusClicked();
		}
		#endregion

		#region ITotalRewardsView
		/// <summary>
		/// Maintenance forces the default status look whatever status is passed. Otherwise the
		/// customizer applies the status to _trsStatus.
		/// </summary>
		public void ApplyTotalRewardsSocialView(BRITEVEX.Trs.API.Model.Loyalty.LoyaltyStatus status, bool isMaintenance)
		{
			if (isMaintenance)
			{
				_rewardsCustomizer.Customize(_trsStatus, "ShowDefault");
				return;
			}
			_rewardsCustomizer.Customize(_trsStatus, status);
		}

		/// <summary>
		/// Gives the same default look as the maintenance case.
		/// </summary>
		public void ApplyTotalRewardsSocailInactiveView()
		{
			_rewardsCustomizer.Customize(_trsStatus, "ShowDefault");
		}
		#endregion

		/// <summary>
		/// Hides the whole rewards button container, not just the status inside it.
		/// </summary>
		public void HideTopPanelRewardsIndication()
		{
			TrsButtonContainer_Hide();
		}

		/// <summary>
		/// All four web fullscreen and sound buttons start hidden.
		/// </summary>
		private void HideWebIndications()
		{
			FullscreenOffWebBtn_Hide();
			FullscreenOnWebBtn_Hide();
			SoundOffWebBtn_Hide();
			SoundOnWebBtn_Hide();
		}

		/// <summary>
		/// Static logger that ShowMenu uses for unsupported menu lengths.
		/// </summary>
		private static readonly Logger Log = LogManager.Default.GetLogger("FaceliftTopPanel");
	}
}
