/*
 * Runs a popup with a collect tab and a send tab that shows gifts, friend bonuses and a single
 * LucyGiftModel item. Configure and ApplyTotalRewardsSocialValues set flags that ShowNormalGifts,
 * ShowStandaloneOrNoPermissionGift and CreateGiftScroll read, so those flags only affect layout if
 * set before gifts are shown. The show methods count the items, route each model's events to the
 * popup's public events, and build a scrolling table whose callbacks invalidate it after the owner
 * finishes an item. Two Action fields hold the window-frame state each tab shows; OpenCollectTab
 * and OpenSendTab run them after setting the tab header. Every visual change is a named event
 * posted to the state machine of a scene object found in InitializeComponents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
/// <summary>
/// Every id looked up in InitializeComponents has to exist in this scene resource, and every state
/// name posted by the methods below has to match a state defined there.
/// </summary>
[SceneResource("Popups/GiftsFriends/sceneSendCollectGifts@.object", ScreenConstructor.WithResolver)]
	public class GiftPopup : Popup<Unit>
	{
        private readonly UIFactory _uiFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly TouchHook _touchHook;
        private readonly GameTimer _timer;
        /// <summary>
        /// Each switcher is the window-frame state to show when its tab opens. Both start as the
        /// preloader and are replaced once data arrives, so the two tab handlers never need to know
        /// which mode the popup is in.
        /// </summary>
        private Action _sendTabModeSwitcher;
        private Action _collectTabModeSwitcher;
        /// <summary>
        /// Set from CreateGiftScroll's result, which is null when the placeholder was disposed
        /// during the await, so readers of this field must allow for null.
        /// </summary>
        private TableView _giftScroll;
        /// <summary>
        /// Count shown on the collect-tab badge; zero switches the tab headers to their plain,
        /// badge-free states. SubstractGiftsNumber lowers it as the owner reports collected items.
        /// </summary>
        private int _giftsToCollectCount;
        /// <summary>
        /// When true, opening the collect tab shows the dark background and the collect-all page
        /// states, and CreateGiftScroll uses the collect-all placeholder and scroll bar container.
        /// </summary>
        private bool _isCollectAllEnabled;
        /// <summary>
        /// Passed to CollectAllClicked so the handler can tell a locked tap from a real one; while
        /// true, DisableCollectAll does nothing.
        /// </summary>
        private bool _isCollectAllLocked;

		/// <summary>
		/// Each event starts with an empty delegate, so the Invoke calls in this class need no null
		/// check even when the owner subscribed to nothing.
		/// </summary>
		public event Action InviteFriendsClicked = delegate { };
		public event Action SendFreeSpinsClicked = delegate { };
		public event Action SendFreeCoinsClicked = delegate { };
		public event Action ConnectToFacebookClicked = delegate { };
		public event Action ProvidePermissionsClicked = delegate { };
		/// <summary>
		/// Carries the gift, the button that was pressed, and a callback the owner calls when done;
		/// the callback syncs sibling gifts from the same sender and refreshes the table.
		/// </summary>
		public event Action<GiftListItemModel, GiftButtonRole, Action> GiftProcess = delegate { };
		public event Action<LucyGiftModel, Action> LucyGiftProcess = delegate { };
		public event Action<UserBonusItemModel, Action> UserBonusProcess = delegate { };
		public event Action<bool> CollectAllClicked = delegate { };
		/// <summary>
		/// Set by the owner and read only when LogEventBeforeClose builds the cancel event, so it
		/// must be assigned before close for that event to carry the right type.
		/// </summary>
		public FbDialogTypes EventStreamFbType;
		protected SceneObject _windowFrame;
        protected Button _closeBtn;
        protected SceneObject _page;
        protected SceneObject _backgroundNormal;
        protected SceneObject _backgroundDark;
        protected SceneObject _collectAllNumber;
        protected SceneObject _scrollBarContainer;
        protected TextSceneObject _titleText;
        protected TextSceneObject _statusText;
        protected TextSceneObject _line1Txt;
        protected SceneObject _tooltip;
        protected TextSceneObject _trsText;
        protected SceneObject _status;
        protected SceneObject _scrollBarWithBonus;
        protected Button _collectAllBtn;
        protected Button _sendGiftsBtn;
        protected SceneObject _trsScrollBarContainer;
        protected SceneObject _scrollBarContainerWithBonus;
        protected TextSceneObject _bottomSecondLineTxt;
        protected Button _inviteFriendsBtn;
        protected TextSceneObject _bottomFirstLineTxt;
        protected SceneObject _scrollBarFbWithBonus;
        protected Button _nextBtn;
        protected TextSceneObject _line1txt;
        protected SceneObject _scrollBarContainerFbWithBonus;
        protected TextSceneObject _line2txt;
        protected TextSceneObject _sendCoinsText;
        protected TextSceneObject _t2;
        protected SceneObject _smallPlaceItem;
        protected SceneObject _placeItemFbWithBonus;
        protected SceneObject _placeItem;
        protected SceneObject _trsPlaceItem;
        protected SceneObject _placeItemPermissionWithBonus;
        protected SceneObject _placeItemCollectAll;
        protected TextSceneObject _t1;
        protected TextSceneObject _t3;
        protected Button _connectBtn;
        protected SceneObject _trStatus;
        protected SceneObject _scrollBarContainerCollectAll;
        protected Button _sendSpinsBtn;
        protected Button _okBtn;
        protected SceneObject _preloader;
        protected Button _sendCoinsBtn;
        protected TextSceneObject _collectGiftsText;
        protected TextSceneObject _giftsNumber;
        protected TextSceneObject _sendGiftsText;
        protected NinePatchSceneObject _numberPinkCircle;
        protected Button _collectTabBtn;
        protected Button _sendTabBtn;
        /// <summary>
        /// FindAllById collections, for ids that appear more than once inside the window frame.
        /// </summary>
        protected IReadOnlyCollection<TextSceneObject> _windowFrameTitleTxt;
        protected IReadOnlyCollection<TextSceneObject> _windowFrameSendSpinsText;
        protected TextSceneObject _collectAllNumberGiftsNumber;
        protected NinePatchSceneObject _collectAllNumberNumberPinkCircle;
        protected TextSceneObject _tooltipSecondLineTxt;
        protected TextSceneObject _tooltipFirstLineTxt;
        protected TextSceneObject _collectAllBtnBtnName;
        protected TextSceneObject _sendGiftsBtnBtnName;
        protected TextSceneObject _inviteFriendsBtnBtnName;
        protected TextSceneObject _nextBtnBtnName;
        protected TextSceneObject _connectBtnBtnName;
        protected TextSceneObject _okBtnBtnName;
		// value chosen
		private const float CollectAllTooltipAutoHideInterval = 5000f;
		/// <summary>
		/// The constructor body uses the button fields, which are assigned only in
		/// InitializeComponents, so those fields have to be filled by the time this body runs.
		/// </summary>
		public GiftPopup(SceneObject rootSceneObject, UIFactory uiFactory, RenvatraAnalytics analytics, Navigator navigator, NavigationStack navigationStack) : base(rootSceneObject)
		{
			_uiFactory = uiFactory;
			_analytics = analytics;
			_touchHook = new TouchHook("GiftPopup", navigator, navigationStack, rootSceneObject.Game.Platform.GameThreadEnvironment);
			// The handler reads _timer when it runs rather than when it is subscribed, so
			// assigning _timer on the next statement is enough.
			_touchHook.Canceled += () =>
			{
				_timer.Stop();
				Tooltip_HideElement();
			};
			_timer = new GameTimer(CollectAllTooltipAutoHideInterval, rootSceneObject.Game.FramePulse, GameTimer.TimerMode.OneShot);
			// Stopped at once so the one-shot timer runs only after ShowCollectAllTooltip calls
			// Start.
			_timer.Stop();
			_timer.Elapsed += () =>
			{
				// Dispose disposes the hook, so this check keeps a late tick from cancelling a
				// hook that is already disposed.
				if (!IsDisposed)
					_touchHook.Cancel();
			};
			// Until a show method replaces them, opening either tab posts ShowPreloader.
			_collectTabModeSwitcher = WindowFrame_ShowPreloader;
			_sendTabModeSwitcher = WindowFrame_ShowPreloader;
			HandleCloseButton(_closeBtn);
			HandleCloseButton(_okBtn);
			_collectTabBtn.Clicked += OpenCollectTab;
			_sendTabBtn.Clicked += OpenSendTab;
			// The send-gifts button on the collect page and the send tab button lead to the same
			// handler, so both paths set the header and log the same way.
			_sendGiftsBtn.Clicked += OpenSendTab;
			_sendSpinsBtn.Clicked += SendSpinsBtnOnClicked;
			_sendCoinsBtn.Clicked += SendCoinsBtnOnClicked;
			_inviteFriendsBtn.Clicked += OnInviteFriends;
			_collectAllBtn.Clicked += OnCollectAll;
			_connectBtn.Clicked += OnConnectToFacebook;
			_nextBtn.Clicked += OnProvidePermissions;
		}
		private void SendSpinsBtnOnClicked()
		{
            _analytics.TrackUI("/free-gifts/send-gift/send-spins-button/");
            SendFreeSpinsClicked.Invoke();
        }
		private void SendCoinsBtnOnClicked()
		{
            _analytics.TrackUI("/free-gifts/send-gift/send-coins-button/");
            SendFreeCoinsClicked.Invoke();
        }
		/// <summary>
		/// The header depends on the pending count: with gifts still to collect, the send tab is
		/// drawn with the collect badge and the normal background; at zero it uses the plain
		/// send-tab state.
		/// </summary>
		private void OpenSendTab()
		{
			if (this._giftsToCollectCount != 0)
			{
				this.SetGiftsNumber(this._giftsToCollectCount);
				this.Page_ShowSendGiftsCollectTabNumber();
				this._backgroundDark.Visible = false;
				this._backgroundNormal.Visible = true;
			}
			else
			{
				this.Page_ShowSendGiftsTab();
			}
			this.LogOpenSendTab();
			// Runs after the header is set, so the window-frame state (send list, connect prompt
			// or preloader) is posted last.
			this._sendTabModeSwitcher();
		}
		private void LogOpenSendTab()
		{
			this._analytics.TrackUI("/free-gifts/send-gift/");
			// LogEvent takes a factory rather than an event object, so the event instance is
			// created inside the analytics call.
			this._analytics.LogEvent(new Func<EventBase>(delegate()
			{
				return new GiftsSendTabClickEvent();
			}));
		}
		private void OpenCollectTab()
		{
			// The background is chosen from the collect-all flag alone; for example, with
			// collect-all enabled and 3 pending, the dark background shows, the badge reads 3, and
			// the page gets ShowCollectGiftsTabNumberCollectAll.
			this._backgroundDark.Visible = this._isCollectAllEnabled;
			this._backgroundNormal.Visible = !this._isCollectAllEnabled;
			if (this._giftsToCollectCount != 0)
			{
				this.SetGiftsNumber(this._giftsToCollectCount);
				if (this._isCollectAllEnabled)
				{
					this.Page_ShowCollectGiftsTabNumberCollectAll();
				}
				else
				{
					this.Page_ShowCollectGiftsTabNumber();
				}
			}
			else
			{
				this.ShowCollectGiftTab();
			}
			// The frame state is posted after the page state, so a switcher that changes the frame
			// does not have its state overwritten by the header.
			this._collectTabModeSwitcher();
			this.LogOpenCollectTab();
		}
		private void LogOpenCollectTab()
		{
			this._analytics.TrackUI("/free-gifts/collect-gift/");
			this._analytics.LogEvent(new Func<EventBase>(delegate()
			{
				return new GiftsCollectTabClickEvent();
			}));
		}
		/// <summary>
		/// Locked posts the "up" button state and keeps the lock; unlocked goes through
		/// UnlockCollectAll, which clears the flag and posts "up2".
		/// </summary>
		public void Configure(bool isCollectAllEnabled, bool isCollectAllLocked)
		{
			this._isCollectAllEnabled = isCollectAllEnabled;
			this._isCollectAllLocked = isCollectAllLocked;
			if (isCollectAllLocked)
			{
				this.CollectAllBtn_Up();
			}
			else
			{
				this.UnlockCollectAll();
			}
		}
		public void UnlockCollectAll()
		{
			this._isCollectAllLocked = false;
            this.CollectAllBtn_Up2();
        }
		/// <summary>
		/// Leaves a locked button alone; otherwise it makes the button untouchable, posts "dis" and
		/// hides the count badge beside it.
		/// </summary>
		public void DisableCollectAll()
		{
			if (this._isCollectAllLocked)
			{
				return;
			}
			this._collectAllBtn.IsTouchable = false;
			this.CollectAllBtn_Dis();
			this.CollectAllNumber_HideElement();
		}
		public void SetCollectAllDescription(string title, string body)
		{
			this._bottomFirstLineTxt.Text = title;
			this._bottomSecondLineTxt.Text = body;
		}
		private void OnProvidePermissions()
		{
			this.ProvidePermissionsClicked.Invoke();
		}
		private void OnInviteFriends()
		{
			this.InviteFriendsClicked.Invoke();
		}
		private void OnCollectAll()
		{
			// The lock flag travels with the event so the owner decides what a locked tap does;
			// cancelling the hook afterwards dismisses any open collect-all tooltip.
			this.CollectAllClicked.Invoke(this._isCollectAllLocked);
			this._touchHook.Cancel();
		}
		private void OnConnectToFacebook()
		{
			this.ConnectToFacebookClicked.Invoke();
		}
		public void LogEventBeforeClose()
		{
			// Delegates compare equal when they share target and method, so fresh Action instances
			// can be compared with the stored switcher. The cancel event is logged only when the
			// collect tab is in the single-gift or no-gift permission state.
			if (this._collectTabModeSwitcher == new Action(this.WindowFrame_GiveFriendPermission) || this._collectTabModeSwitcher == new Action(this.WindowFrame_GiveFriendPermissionWithoutGift))
			{
				this._analytics.LogEvent(new Func<EventBase>(delegate()
				{
					return new PreLoginFbDialogActionCancel(this.EventStreamFbType);
				}));
			}
		}
		public async Task ShowStandaloneOrNoPermissionGift(UserBonusItemModel[] userBonuses, LucyGiftModel lucyGift, bool standalone)
		{
            // Counts every bonus passed, collected or not; for example, a lucy gift with 2 bonuses
            // gives 3, and no lucy with a null array gives 0.
            _giftsToCollectCount = (lucyGift != null ? 1 : 0) + (userBonuses != null ? userBonuses.Length : 0);

            if (lucyGift != null) {
                // _giftScroll is read when the callback runs, after the table has been created
                // further down.
                lucyGift.Collected += () => LucyGiftProcess(lucyGift, () => _giftScroll.DataModel.Invalidate());
            }

            // Resumes on the game's context before any scene object is touched.
            await SwitchContext.To(Game);

            if (_giftsToCollectCount > 0) {
                // One item uses the small placeholder and no special scroll bar container, so
                // CreateGiftScroll falls back to its default chain; two or more use the bonus
                // placeholder and container for the standalone or permission layout.
                _giftScroll = await CreateGiftScroll(gifts: null, bonuses: userBonuses, lucy: lucyGift, placeholder: _giftsToCollectCount == 1 ? _smallPlaceItem : standalone ? _placeItemFbWithBonus : _placeItemPermissionWithBonus, newScrollBarContainer: _giftsToCollectCount > 1 ? (standalone ? _scrollBarContainerFbWithBonus : _scrollBarContainerWithBonus) : null);
                if (_giftsToCollectCount == 1) {
                    // CreateGiftScroll has already set a scroll-bar switcher and opened the
                    // collect tab; this assignment replaces that choice, and the OpenCollectTab
                    // call at the end posts the connect or permission state instead.
                    _collectTabModeSwitcher = standalone ? WindowFrame_ShowConnectToFb : (Action)WindowFrame_GiveFriendPermission;
                } else {
                    _collectTabModeSwitcher = standalone ? WindowFrame_ShowConnectToFbWithBonus : (Action)WindowFrame_GiveFriendPermissionWithBonus;
                }
            } else {
                _collectTabModeSwitcher = standalone ? WindowFrame_ShowConnectToFbWithoutGift : (Action)WindowFrame_GiveFriendPermissionWithoutGift;
            }

            if (standalone) {
                _sendTabModeSwitcher = WindowFrame_ShowConnectToFbWithoutGift;
            }
            // The send tab is usable only in the standalone case, where it shows the connect
            // prompt without a gift.
            _sendTabBtn.IsTouchable = standalone;
            OpenCollectTab();
        }

		public async Task ShowNormalGifts(GiftListItemModel[] gifts, UserBonusItemModel[] bonuses, LucyGiftModel lucy)
		{
            // A null array is treated as a failed load and shows the error frame, while an empty
            // array is a valid empty result handled below.
            if (gifts == null)
            {
                await SwitchContext.To(Game);
                this._collectTabModeSwitcher = new Action(this.WindowFrame_ShowError);
                this.OpenCollectTab();
            }
            else
            {
                // With nothing at all to collect the popup opens on the send tab. The early return
                // skips the send-switcher assignment at the end, so the send tab shows whatever
                // send switcher is current at that moment.
                if (gifts.Length == 0 && lucy == null && (bonuses == null || bonuses.Length == 0))
                {
                    await SwitchContext.To(Game);
                    this._collectTabBtn.IsTouchable = true;
                    this._collectTabModeSwitcher = new Action(this.WindowFrame_ShowNoGiftsMode);
                    this.OpenSendTab();
                    return;
                }

                // Unlike the standalone path, only bonuses not yet collected are counted; for
                // example, 4 gifts, a lucy gift and 3 bonuses with 1 collected give 4 + 1 + 2 = 7.
                this._giftsToCollectCount = gifts.Length + ((lucy == null) ? 0 : 1) + ((bonuses == null) ? 0 : bonuses.Count((UserBonusItemModel b) => !b.IsCollected));

                foreach (GiftListItemModel gift in gifts)
                {
                    // The owner gets the callback and calls it when it has finished handling the
                    // pressed button.
                    gift.Process += processButton => GiftProcess(gift, processButton, () =>
                    {
                        // Gifts from one sender share a send state: when gift A's callback runs
                        // and gift B has the same SenderId, B (and A itself) take A's SendState.
                        // With a single gift from that sender nothing is copied.
                        List<GiftListItemModel> sameSenderGifts = gifts.Where(x => x.SenderId == gift.SenderId).ToList();
                        if (sameSenderGifts.Any() && sameSenderGifts.Count > 1)
                        {
                            foreach (GiftListItemModel sameSenderGift in sameSenderGifts)
                            {
                                sameSenderGift.SendState = gift.SendState;
                            }
                        }
                        _giftScroll.DataModel.Invalidate();
                    });
                }

                if (lucy != null)
                {
                    lucy.Collected += () => LucyGiftProcess(lucy, () => _giftScroll.DataModel.Invalidate());
                }

                // Placeholder priority is collect-all, then the TRS layout, then the plain one;
                // _trsEnabled is set only by ApplyTotalRewardsSocialValues, so that call has to
                // come first for the TRS layout to be used.
                this._giftScroll = await this.CreateGiftScroll(gifts, bonuses, lucy, this._isCollectAllEnabled ? this._placeItemCollectAll : (this._trsEnabled ? this._trsPlaceItem : this._placeItem));
            }
            this._sendTabBtn.IsTouchable = true;
            // The send switcher is set only after the table is built, so until then opening the
            // send tab still shows the preloader.
            this._sendTabModeSwitcher = new Action(this.WindowFrame_ShowSendGifts);
        }
		/// <summary>
		/// Builds the table and scroll bar off to the side, then attaches them on the game context.
		/// On success it also sets the collect switcher and opens the collect tab, which callers
		/// may then override.
		/// </summary>
		private async Task<TableView> CreateGiftScroll(GiftListItemModel[] gifts, UserBonusItemModel[] bonuses, LucyGiftModel lucy, SceneObject placeholder, SceneObject newScrollBarContainer = null)
		{
        	    if (bonuses != null)
			    {
				    foreach (UserBonusItemModel bonus in bonuses)
				    {
					    // Bonuses are reset before a new Process handler is attached to each of
					    // them.
					    bonus.ResetProcess();
					    bonus.Process += () => UserBonusProcess(bonus, () => _giftScroll.DataModel.Invalidate());
				    }
			    }

			    var dataViewBinding = new DataViewBindingEx();
			    // Gifts and the lucy gift share the GiftListItem view; bonuses get
			    // UserBonusListItem, and each view type is created through the UI factory.
			    dataViewBinding.Bind<GiftListItemModel, GiftListItem>();
			    dataViewBinding.Bind<LucyGiftModel, GiftListItem>();
			    dataViewBinding.Bind<UserBonusItemModel, UserBonusListItem>();
			    dataViewBinding.RegisterViewFactory<GiftListItem>(_uiFactory.CreateAndInitialize<GiftListItem>);
			    dataViewBinding.RegisterViewFactory<UserBonusListItem>(_uiFactory.CreateAndInitialize<UserBonusListItem>);
			    // The table takes the placeholder's size and is later added as its child, so the
			    // layout's placeholder sets the visible list area.
			    TableView dataView = ModelViewUtils.CreateTable(placeholder.Game, dataViewBinding, placeholder.Model.Size);
			    // An explicit container wins; otherwise the choice follows the same collect-all,
			    // then TRS, then plain order as the placeholder.
			    SceneObject scrollBarContainer = newScrollBarContainer != null ? newScrollBarContainer : _isCollectAllEnabled ? _scrollBarContainerCollectAll : _trsEnabled ? _trsScrollBarContainer : _scrollBarContainer;
			    SliderContainer scrollbar = MvcUtils.CreateSliderForScroll(_uiFactory, dataView, scrollBarContainer.Model.Size);
			    // Final order is lucy, then bonuses, then gifts; for example, gifts [g1, g2],
			    // bonuses [b1] and lucy L give [L, b1, g1, g2].
			    var tableModelCollection = new List<object>(gifts ?? Enumerable.Empty<GiftListItemModel>());
			    if  (bonuses != null)
			    {
				    tableModelCollection.InsertRange(0, bonuses);
			    }
			    if (lucy != null)
			    {
				    tableModelCollection.Insert(0, lucy);
			    }
			    dataView.DataModel = new SimpleListModel<object>(tableModelCollection);
			    dataView.Initialize();
			    scrollBarContainer.Initialize();
			    await SwitchContext.To(placeholder.Game);

			    // The popup can be closed during the await; in that case the table, binding and
			    // scroll bar container are disposed rather than attached, and null is returned.
			    if (placeholder.IsDisposed)
			    {
				    scrollBarContainer.Dispose();
				    dataViewBinding.Dispose();
				    dataView.Dispose();
				    dataView = null;
			    }
			    else
			    {
				    placeholder.AddChild(dataView);
				    scrollBarContainer.AddChild(scrollbar);
				    // Chooses the same layout as the placeholder choice, so the frame state
				    // matches where the table was placed.
				    if (_isCollectAllEnabled)
				    {
					    _collectTabModeSwitcher = WindowFrame_ShowScrollBarCollectAll;
				    }
				    else if (_trsEnabled)
				    {
					    _collectTabModeSwitcher = WindowFrame_ShowTrs;
				    }
				    else
				    {
					    _collectTabModeSwitcher = WindowFrame_ShowScrollBar;
				    }
				    OpenCollectTab();
			    }
			    return dataView;
		}
		/// <summary>
		/// Safe to call before any table exists or after the build was abandoned, because the null
		/// check skips the refresh.
		/// </summary>
		public void Redraw()
		{
			if (this._giftScroll != null)
			{
				this._giftScroll.DataModel.Invalidate();
			}
		}
		public void ShowCollectAllTooltip(string title, string body)
		{
			this._tooltipFirstLineTxt.Text = title;
			this._tooltipSecondLineTxt.Text = body;
			// Registers the hook with no scene objects, so a touch handled by the hook cancels it
			// and the Canceled handler hides the tooltip; if nothing cancels it, the timer does.
			this._touchHook.Add(ExclusivityState.OnlyForScenes, new SceneObject[0]);
			this.Tooltip_ShowElement();
			this._timer.Start();
		}
		/// <summary>
		/// Only the touch hook is released here; everything else is left to the base popup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this._touchHook.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Puts both tabs back to the preloader and reopens the collect tab, keeping the pending
		/// count as it is until new data is shown.
		/// </summary>
		public void Reload()
		{
			this._sendTabBtn.IsTouchable = true;
			this._collectTabModeSwitcher = new Action(this.WindowFrame_ShowPreloader);
			this._sendTabModeSwitcher = new Action(this.WindowFrame_ShowPreloader);
			this.OpenCollectTab();
		}
		public void ShowSend()
		{
			this.OpenSendTab();
		}
		/// <summary>
		/// For example, 5 pending minus 2 leaves a badge of 3; reaching 0 or below drops the
		/// collect tab to its badge-free state.
		/// </summary>
		public void SubstractGiftsNumber(int count)
		{
			this._giftsToCollectCount -= count;
			this.SetGiftsNumber(this._giftsToCollectCount);
		}
		/// <summary>
		/// Values at or below zero never reach the badge; they switch the collect tab to its plain
		/// state instead.
		/// </summary>
		private void SetGiftsNumber(int number)
		{
            if (number <= 0)
            {
                ShowCollectGiftTab();
                return;
            }

            _giftsNumber.Text = number.ToCommaSeparatedString();
            ApplyCircleSize(_giftsNumber, _numberPinkCircle);
        }
		private void ShowCollectGiftTab()
		{
			if (this._isCollectAllEnabled)
			{
				this.Page_ShowCollectGiftsTabCollectAll();
				return;
			}
			this.Page_ShowCollectGiftsTab();
		}
		/// <summary>
		/// Independent of _giftsToCollectCount: the owner supplies the number, and zero or less
		/// hides the badge beside the collect-all button.
		/// </summary>
		public void SetCollectAllNumber(int number)
		{
			if (number > 0)
			{
				this._collectAllNumberGiftsNumber.Text = number.ToCommaSeparatedString();
				this.ApplyCircleSize(this._collectAllNumberGiftsNumber, this._collectAllNumberNumberPinkCircle);
				this.CollectAllNumber_ShowElement();
				return;
			}
			this.CollectAllNumber_HideElement();
		}
		/// <summary>
		/// Only the circle's height is read, so a circle widened by an earlier call is recomputed
		/// from that height rather than grown again.
		/// </summary>
		private void ApplyCircleSize(TextSceneObject textScene, NinePatchSceneObject circle)
		{
			int circleHeight = circle.Model.Size.Height;
			// Length counts every character of the formatted text, so "99" keeps a square circle
			// while "100" widens it.
			if (textScene.Text.Length > 2)
			{
				Vector2D inverseScale = Dimension.CalculateInverseScale(textScene.TextLineRenderer.DimensionSource, textScene.TextLineRenderer.DimensionSourceScale, textScene.Model.Size, textScene.TextLineRenderer.TextBounds);
				// Scaled text width minus the height plus a 25 margin; for example, height 40 and
				// a scaled text width of 90 give 90 - 40 + 25 = 75, a 115-wide circle with origin
				// x 37.5.
				float extraWidth = textScene.TextLineRenderer.TextBounds.Width / inverseScale.X - circleHeight + 25f;
				// The width is truncated to an int while the origin below keeps the fractional
				// half.
				circle.Model.Size = new Evtero.Size(circleHeight + (int)extraWidth, circleHeight);
				circle.Model.Origin = new Vector2D(extraWidth / 2f, 0f);
				return;
			}
			circle.Model.Size = new Evtero.Size(circleHeight, circleHeight);
			circle.Model.Origin = new Vector2D(0f, 0f);
		}
		/// <summary>
		/// Each of these helpers posts one named event to one scene object's state machine; a name
		/// that does not match a state in the scene resource has no effect on the layout shown.
		/// </summary>
		public void WindowFrame_ShowNoGiftsMode()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowNoGiftsMode")));
		}
		public void WindowFrame_ShowScrollBar()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowScrollBar")));
		}
		public void WindowFrame_GiveFriendPermissionWithoutGift()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("GiveFriendPermissionWithoutGift")));
		}
		public void WindowFrame_ShowAddFriends()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowAddFriends")));
		}
		public void WindowFrame_ShowError()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowError")));
		}
		public void WindowFrame_ShowScrollBarCollectAll()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowScrollBarCollectAll")));
		}
		public void WindowFrame_ShowConnectToFbWithoutGift()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowConnectToFbWithoutGift")));
		}
		public void WindowFrame_ShowSendGifts()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSendGifts")));
		}
		public void WindowFrame_GiveFriendPermissionWithBonus()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("GiveFriendPermissionWithBonus")));
		}
		public void WindowFrame_GiveFriendPermission()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("GiveFriendPermission")));
		}
		public void WindowFrame_ShowConnectToFb()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowConnectToFb")));
		}
		public void WindowFrame_ShowLucyAwesome()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowLucyAwesome")));
		}
		public void WindowFrame_ShowConnectToFbWithBonus()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowConnectToFbWithBonus")));
		}
		public void WindowFrame_ShowPreloader()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowPreloader")));
		}
		public void WindowFrame_ShowTrs()
		{
			this._windowFrame.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowTrs")));
		}
		public void CollectAllNumber_ShowElement()
		{
			this._collectAllNumber.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")));
		}
		public void CollectAllNumber_HideElement()
		{
			this._collectAllNumber.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}
		public void Tooltip_ShowElement()
		{
			this._tooltip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")));
		}
		public void Tooltip_HideElement()
		{
			this._tooltip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}
		/// <summary>
		/// These status states and the TrStatus ones below use the same names;
		/// ApplyTotalRewardsSocialValues posts one shared state to both objects.
		/// </summary>
		public void Status_ShowDiamond()
		{
			this._status.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowDiamond")));
		}
		public void Status_ShowGold()
		{
			this._status.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowGold")));
		}
		public void Status_ShowPlatinum()
		{
			this._status.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowPlatinum")));
		}
		public void Status_ShowSilver()
		{
			this._status.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSilver")));
		}
		public void Status_ShowBronze()
		{
			this._status.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowBronze")));
		}
		public void Status_ShowRoyalDiamond()
		{
			this._status.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowRoyalDiamond")));
		}
		/// <summary>
		/// Configure posts "up" for a locked button, UnlockCollectAll posts "up2", and
		/// DisableCollectAll posts "dis".
		/// </summary>
		public void CollectAllBtn_DisWithLock()
		{
			this._collectAllBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("disWithLock")));
		}
		public void CollectAllBtn_Up2()
		{
			this._collectAllBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up2")));
		}
		public void CollectAllBtn_Up()
		{
			this._collectAllBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}
		public void CollectAllBtn_Dis()
		{
			this._collectAllBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}
		public void TrStatus_ShowDiamond()
		{
			this._trStatus.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowDiamond")));
		}
		public void TrStatus_ShowGold()
		{
			this._trStatus.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowGold")));
		}
		public void TrStatus_ShowPlatinum()
		{
			this._trStatus.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowPlatinum")));
		}
		public void TrStatus_ShowSilver()
		{
			this._trStatus.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSilver")));
		}
		public void TrStatus_ShowBronze()
		{
			this._trStatus.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowBronze")));
		}
		public void TrStatus_ShowRoyalDiamond()
		{
			this._trStatus.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowRoyalDiamond")));
		}
		public void Preloader_Hide()
		{
			this._preloader.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("hide")));
		}
		public void Preloader_Show()
		{
			this._preloader.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("show")));
		}
		/// <summary>
		/// Page states draw the tab headers; OpenCollectTab, OpenSendTab and ShowCollectGiftTab
		/// choose among them from the pending count and the collect-all flag.
		/// </summary>
		public void Page_ShowCollectGiftsTab()
		{
			this._page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowCollectGiftsTab")));
		}
		public void Page_ShowCollectGiftsTabNumberCollectAll()
		{
			this._page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowCollectGiftsTabNumberCollectAll")));
		}
		public void Page_ShowSendGiftsTab()
		{
			this._page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSendGiftsTab")));
		}
		public void Page_ShowCollectGiftsTabNumber()
		{
			this._page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowCollectGiftsTabNumber")));
		}
		public void Page_ShowCollectGiftsTabCollectAll()
		{
			this._page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowCollectGiftsTabCollectAll")));
		}
		public void Page_ShowSendGiftsCollectTabNumber()
		{
			this._page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSendGiftsCollectTabNumber")));
		}
		/// <summary>
		/// Lookups are scoped to a parent, so ids that repeat, such as GiftsNumber under Page and
		/// under CollectAllNumber, or BtnName under each button, resolve to the child of the object
		/// searched. Line1Txt and Line1txt are distinct ids that differ only in case.
		/// </summary>
		protected override void InitializeComponents()
		{
			this._windowFrame = this._sceneObject.FindById<SceneObject>(FastString.Make("WindowFrame"));
			this._closeBtn = this._sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			this._page = this._sceneObject.FindById<SceneObject>(FastString.Make("Page"));
			this._backgroundNormal = this._sceneObject.FindById<SceneObject>(FastString.Make("BackgroundNormal"));
			this._backgroundDark = this._sceneObject.FindById<SceneObject>(FastString.Make("BackgroundDark"));
			// _windowFrame must be assigned before this line, since all window-frame children are
			// searched inside it.
			this._collectAllNumber = this._windowFrame.FindById<SceneObject>(FastString.Make("CollectAllNumber"));
			this._scrollBarContainer = this._windowFrame.FindById<SceneObject>(FastString.Make("ScrollBarContainer"));
			this._titleText = this._windowFrame.FindById<TextSceneObject>(FastString.Make("TitleText"));
			this._statusText = this._windowFrame.FindById<TextSceneObject>(FastString.Make("StatusText"));
			this._line1Txt = this._windowFrame.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			this._tooltip = this._windowFrame.FindById<SceneObject>(FastString.Make("Tooltip"));
			this._trsText = this._windowFrame.FindById<TextSceneObject>(FastString.Make("TrsText"));
			this._status = this._windowFrame.FindById<SceneObject>(FastString.Make("Status"));
			this._scrollBarWithBonus = this._windowFrame.FindById<SceneObject>(FastString.Make("ScrollBarWithBonus"));
			this._collectAllBtn = this._windowFrame.FindById<Button>(FastString.Make("CollectAllBtn"));
			this._sendGiftsBtn = this._windowFrame.FindById<Button>(FastString.Make("SendGiftsBtn"));
			this._trsScrollBarContainer = this._windowFrame.FindById<SceneObject>(FastString.Make("TrsScrollBarContainer"));
			this._scrollBarContainerWithBonus = this._windowFrame.FindById<SceneObject>(FastString.Make("ScrollBarContainerWithBonus"));
			this._bottomSecondLineTxt = this._windowFrame.FindById<TextSceneObject>(FastString.Make("BottomSecondLineTxt"));
			this._inviteFriendsBtn = this._windowFrame.FindById<Button>(FastString.Make("InviteFriendsBtn"));
			this._bottomFirstLineTxt = this._windowFrame.FindById<TextSceneObject>(FastString.Make("BottomFirstLineTxt"));
			this._scrollBarFbWithBonus = this._windowFrame.FindById<SceneObject>(FastString.Make("ScrollBarFbWithBonus"));
			this._nextBtn = this._windowFrame.FindById<Button>(FastString.Make("NextBtn"));
			this._line1txt = this._windowFrame.FindById<TextSceneObject>(FastString.Make("Line1txt"));
			this._scrollBarContainerFbWithBonus = this._windowFrame.FindById<SceneObject>(FastString.Make("ScrollBarContainerFbWithBonus"));
			this._line2txt = this._windowFrame.FindById<TextSceneObject>(FastString.Make("Line2txt"));
			this._sendCoinsText = this._windowFrame.FindById<TextSceneObject>(FastString.Make("SendCoinsText"));
			this._t2 = this._windowFrame.FindById<TextSceneObject>(FastString.Make("t2"));
			this._smallPlaceItem = this._windowFrame.FindById<SceneObject>(FastString.Make("SmallPlaceItem"));
			this._placeItemFbWithBonus = this._windowFrame.FindById<SceneObject>(FastString.Make("PlaceItemFbWithBonus"));
			this._placeItem = this._windowFrame.FindById<SceneObject>(FastString.Make("PlaceItem"));
			this._trsPlaceItem = this._windowFrame.FindById<SceneObject>(FastString.Make("TrsPlaceItem"));
			this._placeItemPermissionWithBonus = this._windowFrame.FindById<SceneObject>(FastString.Make("PlaceItemPermissionWithBonus"));
			this._placeItemCollectAll = this._windowFrame.FindById<SceneObject>(FastString.Make("PlaceItemCollectAll"));
			this._t1 = this._windowFrame.FindById<TextSceneObject>(FastString.Make("t1"));
			this._t3 = this._windowFrame.FindById<TextSceneObject>(FastString.Make("t3"));
			this._connectBtn = this._windowFrame.FindById<Button>(FastString.Make("ConnectBtn"));
			this._trStatus = this._windowFrame.FindById<SceneObject>(FastString.Make("TrStatus"));
			this._scrollBarContainerCollectAll = this._windowFrame.FindById<SceneObject>(FastString.Make("ScrollBarContainerCollectAll"));
			this._sendSpinsBtn = this._windowFrame.FindById<Button>(FastString.Make("SendSpinsBtn"));
			this._okBtn = this._windowFrame.FindById<Button>(FastString.Make("OkBtn"));
			this._preloader = this._windowFrame.FindById<SceneObject>(FastString.Make("Preloader"));
			this._sendCoinsBtn = this._windowFrame.FindById<Button>(FastString.Make("SendCoinsBtn"));
			this._collectGiftsText = this._page.FindById<TextSceneObject>(FastString.Make("CollectGiftsText"));
			this._giftsNumber = this._page.FindById<TextSceneObject>(FastString.Make("GiftsNumber"));
			this._sendGiftsText = this._page.FindById<TextSceneObject>(FastString.Make("SendGiftsText"));
			this._numberPinkCircle = this._page.FindById<NinePatchSceneObject>(FastString.Make("NumberPinkCircle"));
			this._collectTabBtn = this._page.FindById<Button>(FastString.Make("CollectTabBtn"));
			this._sendTabBtn = this._page.FindById<Button>(FastString.Make("SendTabBtn"));
			this._windowFrameTitleTxt = this._windowFrame.FindAllById<TextSceneObject>(FastString.Make("TitleTxt"));
			this._windowFrameSendSpinsText = this._windowFrame.FindAllById<TextSceneObject>(FastString.Make("SendSpinsText"));
			this._collectAllNumberGiftsNumber = this._collectAllNumber.FindById<TextSceneObject>(FastString.Make("GiftsNumber"));
			this._collectAllNumberNumberPinkCircle = this._collectAllNumber.FindById<NinePatchSceneObject>(FastString.Make("NumberPinkCircle"));
			this._tooltipSecondLineTxt = this._tooltip.FindById<TextSceneObject>(FastString.Make("TooltipSecondLineTxt"));
			this._tooltipFirstLineTxt = this._tooltip.FindById<TextSceneObject>(FastString.Make("TooltipFirstLineTxt"));
			this._collectAllBtnBtnName = this._collectAllBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			this._sendGiftsBtnBtnName = this._sendGiftsBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			this._inviteFriendsBtnBtnName = this._inviteFriendsBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			this._nextBtnBtnName = this._nextBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			this._connectBtnBtnName = this._connectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			this._okBtnBtnName = this._okBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			// Base initialization runs after every field here is assigned.
			base.InitializeComponents();
		}
		/// <summary>
		/// Only ever set to true, here in ApplyTotalRewardsSocialValues; once set, placeholder and
		/// scroll-bar choices use the TRS layout whenever collect-all is off.
		/// </summary>
		private bool _trsEnabled;
		public void ApplyTotalRewardsSocialValues(LoyaltyStatus status, double multiplier, bool isMainenance)
		{
			this._trsEnabled = true;
			// Maintenance mode forces Bronze whatever status was passed, so Gold under maintenance
			// shows the Bronze state and Bronze text.
			if (isMainenance)
			{
				status = LoyaltyStatus.Bronze;
			}
			FastString state = status.ToState();
			// The same state goes to both status objects, so whichever one the current layout
			// shows stays in step with the other.
			this._status.PostStateMachineEvent(state);
			this._trStatus.PostStateMachineEvent(state);
            // The same sentence fills both the status text and the TRS text fields.
            string statusText = string.Format("With {0} Status, your gifts worth More!", status.ToStatusName());
			this._trsText.Text = statusText;
			this._statusText.Text = statusText;
		}

        /// <summary>
        /// Read-only view of the flag, letting the owner see whether the TRS layout has been
        /// applied.
        /// </summary>
        public bool TrsEnabled {
            get {
                return _trsEnabled;
            }
        }
    }
}
