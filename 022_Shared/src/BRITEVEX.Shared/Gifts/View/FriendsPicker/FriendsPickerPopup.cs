/*
 * Shows a popup for picking friends from a two-column scrolling list, with a name search, a
 * select-all checkbox capped at 50 selections and a send button that raises ProcessButtonClicked.
 * SetPopupData must be called first: it loads the friends, builds a prefix tree over their
 * lowercased names and starts building the table asynchronously. Search edits rebuild the shown
 * rows from that tree and clear every selection. After each send, the caller passes the processed
 * ids to UpdateProgress, which drops those friends, reapplies the filter and switches to the big
 * bottom panel with a progress bar. Selection state lives on the friend models themselves, while
 * _dataModel holds only the rows currently shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Ext.Scene.Animation;

using Navigator = BRITEVEX.Shared.Navigator;
using IContentManager = Evtero.Content.IContentManager;

using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ModelView;

using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.Gifts.View.FriendsPicker
{
	[SceneResource("Popups/sceneFriendPickerPopup@.object")]
	public class FriendsPickerPopup: Popup<Unit>
	{
		/// <summary>
		/// Cap on checked friends. SelectAllowedMaximum stops filling at this count, and OnChecked
		/// refuses one more check once it is reached.
		/// </summary>
		const int ALLOWED_MAXIMUM = 50;
		/// <summary>
		/// Placed in the search box at construction, so IsTextFilterExists and OnSearchTextInput
		/// treat this exact text as no filter.
		/// </summary>
		const string SEARCH_WATERMARK = "Search friends";

		/// <summary>
		/// Shared result for searches that the tree finds no match for.
		/// </summary>
		static readonly FriendsPickerListModel[] EmptyFriends = new FriendsPickerListModel[] {};

		readonly UIFactory _uiFactory;
		/// <summary>
		/// Rows currently shown: margin sizes, friends and separators. It is replaced whenever the
		/// filtered set changes.
		/// </summary>
		WrappedListModel<object> _dataModel;
		/// <summary>
		/// Starts as an empty delegate so it can be invoked with no subscribers.
		/// </summary>
		public event Action ProcessButtonClicked = delegate {};
		readonly WatermarkBehavior _watermarkBehavior;

		/// <summary>
		/// Set once in SetPopupData and not reduced by UpdateProgress, so it stays the denominator
		/// of the progress bar.
		/// </summary>
		int _allFriendsCount;
		TableView _scroll;
		/// <summary>
		/// Unprocessed friends. UpdateProgress removes processed ids from it.
		/// </summary>
		FriendsPickerListModel[] _allFriends;
		/// <summary>
		/// Set by the first UpdateProgress and never cleared. It switches UpdateProcessButtonState
		/// from the small button to the big one.
		/// </summary>
		bool _progressVisible;
		/// <summary>
		/// Keys are each friend's lowercased full name plus every suffix that follows a space.
		/// </summary>
		PrefixTree<FriendsPickerListModel> _tree;
		TouchHook _touchHook;
		/// <summary>
		/// Friend whose over-limit tooltip is open, or null when none is open.
		/// </summary>
		FriendsPickerListModel _overlimitedFriend;

		#region FindById
		protected Button _closeBtn;
		protected SceneObject _bottomPanel;
		protected SceneObject _page;
		protected TextSceneObject _sentLabelTxt;
		protected Button _sendBtn;
		protected SceneObject _progressPlaceholder;
		protected NinePatchSceneObject _greenLine;
		protected Button _sendSmallBtn;
		protected TextSceneObject _titleTxt;
		protected TTFTextEdit _searchTxt;
		protected TextSceneObject _searchLabelTxt;
		protected TextSceneObject _selectAllLabelTxt;
		protected SceneObject _topBottomMarginObject;
		protected SceneObject _scrollBarContainer;
		protected SceneObject _placeItem;
		protected Button _searchDeleteBtn;
		protected CheckBox _selectAllCheckbox;
		protected TextSceneObject _sendBtnBtnName;
		protected TextSceneObject _sendSmallBtnBtnName;

		#endregion
		/// <summary>
		/// The body uses the FindById fields, so InitializeComponents must have assigned them
		/// before it runs.
		/// </summary>
		public FriendsPickerPopup(SceneObject rootSceneObject,
									UIFactory	uiFactory,
									NavigationStack navigationStack,
									Navigator navigator) : base(rootSceneObject)
		{
			_closeBtn.Clicked += ClosePopup;
			_watermarkBehavior = new WatermarkBehavior(_searchTxt, SEARCH_WATERMARK);
			_uiFactory = uiFactory;
			_selectAllCheckbox.Clicked += OnSelectAllClicked;
			_searchTxt.TextChanging += OnSearchTextInput;
			_searchTxt.Text = SEARCH_WATERMARK;
			_searchDeleteBtn.Clicked += OnClearTextboxClicked;
			_sendSmallBtn.Clicked += OnProcessButtonClicked;
			_sendBtn.Clicked += OnProcessButtonClicked;
			_touchHook = new TouchHook(
				"FriendsPickerPopup", navigator, navigationStack, rootSceneObject.Game.Platform.GameThreadEnvironment);
		}

		/// <summary>
		/// Raises the event first, then fixes the scroll. If rows were removed and the offset now
		/// lies past the content, it clamps to the last page and never goes below 0. For example,
		/// content 800, view 600 and offset 900 scroll to 200. When select-all is on and the list
		/// is not at the top, it animates back to 0.
		/// </summary>
		void OnProcessButtonClicked()
		{
			ProcessButtonClicked();
			if (_scroll.ContentOffset.Y > _scroll.ContentSize.Height)
			{
				var y = _scroll.ContentSize.Height - _scroll.Model.Size.Height;
				_scroll.ScrollTo(new Vector2D(_scroll.ContentOffset.X, y < 0 ? 0 : y), false);
			}
			if (_selectAllCheckbox.Down && Math.Abs(_scroll.ContentOffset.Y) > 1e-05f)
			{
				_scroll.ScrollTo(new Vector2D(_scroll.ContentOffset.X, 0f), true);
			}
		}

		/// <summary>
		/// Each For...Trigger method switches the page to its "triggers" state, sets the title and
		/// returns this for chaining.
		/// </summary>
		public FriendsPickerPopup ForInvliteFriendsTrigger()
		{
			Page_Triggers();
			_titleTxt.Text = AppResources.Popups_title_InviteYourFriendsToPlayWithYou;

			return this;
		}

		public FriendsPickerPopup ForSendGiftsTrigger()
		{
			Page_Triggers();
			_titleTxt.Text = AppResources.Popups_title_HelpYourFirendsOutWithAGiftEMark;

			return this;
		}

		public FriendsPickerPopup ForSendGiftsBackTrigger()
		{
			Page_Triggers();
			_titleTxt.Text = "SEND GIFTS BACK TO YOUR FRIENDS!";

			return this;
		}

		/// <summary>
		/// Counts shown rows only and is re-evaluated on every enumeration.
		/// </summary>
		public IEnumerable<FriendsPickerListModel> SelectedFriends
		{
			get
			{
				return _dataModel.OfType<FriendsPickerListModel>().Where(f => f.IsChecked);
			}
		}

		/// <summary>
		/// True only when the box holds non-empty text other than the watermark.
		/// </summary>
		bool IsTextFilterExists
		{
			get
			{
				return !string.IsNullOrEmpty(_searchTxt.Text) && _searchTxt.Text != SEARCH_WATERMARK;
			}
		}

		/// <summary>
		/// Down already holds the new state here. With no friend rows shown, the click is undone.
		/// </summary>
		void OnSelectAllClicked()
		{
			if (!_dataModel.OfType<FriendsPickerListModel>().Any())
			{
				// There is no one friend to process
				_selectAllCheckbox.Down = false;
			}
			else
			if (_selectAllCheckbox.Down != true)
			{
				UnSelectAll();
			}
			else
			{
				SelectAllowedMaximum();
			}
			UpdateProcessButtonState();
		}

		/// <summary>
		/// Does nothing while the box is empty or shows only the watermark.
		/// </summary>
		void OnClearTextboxClicked()
		{
			if (IsTextFilterExists)
			{
				_searchTxt.Text = string.Empty;
			}
		}

		/// <summary>
		/// Skips changes away from the watermark and from blank text back to the watermark, so
		/// showing or hiding the watermark neither filters the list nor clears the selection.
		/// </summary>
		void OnSearchTextInput(string oldText, string newText)
		{
			if (oldText == SEARCH_WATERMARK
				|| (string.IsNullOrWhiteSpace(oldText) && newText == SEARCH_WATERMARK))
			{
				return;
			}
			ApplyFilter();
		}

		/// <summary>
		/// Any filter change unchecks every friend, including hidden ones. Passing false keeps the
		/// checkbox state so UpdateProgress can re-select. With a filter active,
		/// UpdateSelectAllButtonState then turns the checkbox off whenever rows are shown, because
		/// nothing is checked.
		/// </summary>
		void ApplyFilter(bool resetSelectAll = true)
		{
			if (!IsTextFilterExists)
			{
				SetFriendsList(_allFriends);
				UnSelectAll(resetSelectAll);
			}
			else
			{
				var filteredFriends = GetFilteredFriends();
				UnSelectAll(resetSelectAll);
				SetFriendsList(filteredFriends);
				UpdateSelectAllButtonState();
			}

			UpdateProcessButtonState();
		}

		/// <summary>
		/// Distinct is needed because a friend can match through several keys. For example, "lee
		/// lee" is stored under both "lee lee" and "lee", and both match the search "lee". A null
		/// result from Find maps to EmptyFriends.
		/// </summary>
		FriendsPickerListModel[] GetFilteredFriends()
		{
			var find = _tree.Find(_searchTxt.Text.ToLowerInvariant());
			return find != null ? find.Distinct().ToArray() : EmptyFriends;
		}

		/// <summary>
		/// Called from each friend's OnUserChecked. At the cap, the friend stays unchecked and gets
		/// the over-limit tooltip instead.
		/// </summary>
		void OnChecked(FriendsPickerListModel friend, bool isChecked)
		{
			if (isChecked)
			{
				if (SelectedFriends.Count() >= ALLOWED_MAXIMUM)
				{
					MarkAsOverLimit(friend);
				}
				else
				{
					friend.IsChecked = true;
				}
			}
			else
			{
				friend.IsChecked = false;
			}
			UpdateSelectAllButtonState();
			UpdateProcessButtonState();

			_dataModel.Invalidate(friend);
		}

		/// <summary>
		/// Clears the flag on every shown friend so only one tooltip is marked. It then registers
		/// the tooltip with the touch hook, whose Canceled event closes it.
		/// </summary>
		void MarkAsOverLimit(FriendsPickerListModel friend)
		{
			foreach(var f in _dataModel.OfType<FriendsPickerListModel>())
			{
				f.IsOverLimit = false;
			}
			friend.IsOverLimit = true;
			_dataModel.Invalidate(0);
			_touchHook.Add(ExclusivityState.Tooltip, friend.TooltipUi);
			_touchHook.Canceled += CloseOverlimitTooltip;
			_overlimitedFriend = friend;
		}

		/// <summary>
		/// The null check makes a repeated cancel harmless. The handler unsubscribes itself before
		/// removing the hook.
		/// </summary>
		void CloseOverlimitTooltip()
		{
			if (_overlimitedFriend != null)
			{
				_overlimitedFriend.IsOverLimit = false;
				_dataModel.Invalidate(_overlimitedFriend);
				_overlimitedFriend = null;
				_touchHook.Canceled -= CloseOverlimitTooltip;
				_touchHook.Remove();
			}
		}

		/// <summary>
		/// Also hides the soft keyboard and removes the touch hook.
		/// </summary>
		void ClosePopup()
		{
			DoClose(Unit.Nothing);
			_searchTxt.Game.Platform.InputManager.HideSoftInput();
			_touchHook.Remove();
		}

		/// <summary>
		/// processedFriends is enumerated several times: once for Count and once per friend in
		/// Contains. With 10 processed of 40, progress is 0.25 and the green line gets a quarter of
		/// the placeholder width.
		/// </summary>
		public void UpdateProgress(IEnumerable<string> processedFriends)
		{
			_progressVisible = true;
			var count = processedFriends.Count();
			var progress =  (float) count / _allFriendsCount;
			_allFriends = _allFriends.Where(f => !processedFriends.Contains(f.Id)).ToArray();
			_tree = BuildTree(_allFriends);
			// false keeps the select-all state, so the block below can re-check up to the cap
			// among the remaining friends.
			ApplyFilter(false);
			if (_dataModel.Any())
			{
				if (_selectAllCheckbox.Down == true)
				{
					SelectAllowedMaximum();
				}
			}
			else
			{
				_selectAllCheckbox.Down = false;
			}
			_sentLabelTxt.Text = string.Format(AppResources.SentFriends, count, _allFriendsCount);
			_greenLine.Model.Size = new Size((int) (progress * _progressPlaceholder.Model.Size.Width),
											_greenLine.Model.Size.Height);
			_scroll.Model.Size = _placeItem.Model.Size;
			BottomPanel_ShowBigPanel();
			UpdateProcessButtonState();
		}

		/// <summary>
		/// "mary ann smith" is inserted under "mary ann smith", "ann smith" and "smith", so a
		/// search matches from the start of any word.
		/// </summary>
		static PrefixTree<FriendsPickerListModel> BuildTree(IEnumerable<FriendsPickerListModel> data)
		{
			var tree = new PrefixTree<FriendsPickerListModel>();
			foreach (var friend in data)
			{
				string fullName = (friend.FirstName + " " + friend.LastName).ToLowerInvariant();
				tree.Insert(fullName, friend);
				int prefixEnd = -1;
				// Parts of the whole name will also be used to search for
				while ((prefixEnd = fullName.IndexOf(' ', prefixEnd + 1)) > -1)
				{
					string part = fullName.Substring(prefixEnd + 1);
					tree.Insert(part, friend);
				}
			}
			return tree;
		}

		/// <summary>
		/// async void, so the method returns before the table exists and the caller cannot await
		/// it. Resetting IsChecked first keeps earlier picks on these models from carrying over.
		/// </summary>
		public async void SetPopupData(FriendsPickerListModel[] friends, string btnTitle, bool selectAll)
		{
			foreach(var friend in friends)
			{
				friend.IsChecked = false;
			}
			_allFriendsCount = friends.Length;
			_sendBtnBtnName.Text = btnTitle;
			_sendSmallBtnBtnName.Text = btnTitle;
			_allFriends = friends;
			_tree = BuildTree(friends);
			// The table does not exist yet, so the model is built directly rather than through
			// SetFriendsList, which writes to _scroll.
			_dataModel = new WrappedListModel<object>(CreateDataModel(friends), (int) MenuAxis.VERTICAL);
			_selectAllCheckbox.Down = selectAll;
			if (selectAll)
			{
				SelectAllowedMaximum();
			}
			foreach(var friend in friends)
			{
				friend.OnUserChecked += (f) => OnChecked(friend, f);
			}
			UpdateProcessButtonState();
			await CreateScroll(_dataModel);
		}

		/// <summary>
		/// Keeps the existing checks and fills unchecked rows in list order. With 3 checked and 100
		/// shown, the first 47 unchecked rows become checked.
		/// </summary>
		void SelectAllowedMaximum()
		{
			int selected = _dataModel.OfType<FriendsPickerListModel>().Count(f => f.IsChecked);
			foreach(var friend in _dataModel.OfType<FriendsPickerListModel>().Where(f => !f.IsChecked))
			{
				if (selected >= ALLOWED_MAXIMUM)
				{
					break;
				}
				friend.IsChecked = true;
				selected++;
			}
			_dataModel.Invalidate();
		}

		/// <summary>
		/// Clears every unprocessed friend, not just the rows shown, then redraws.
		/// </summary>
		void UnSelectAll(bool resetSelectAll = true)
		{
			if (resetSelectAll)
			{
				_selectAllCheckbox.Down = false;
			}
			foreach(var friend in _allFriends)
			{
				friend.IsChecked = false;
			}
			_dataModel.Invalidate();
		}

		/// <summary>
		/// The model is only replaced, and the table rebound, when the row sequence differs.
		/// </summary>
		void SetFriendsList(FriendsPickerListModel[] friends)
		{
			var model = CreateDataModel(friends);
			if (!model.SequenceEqual(_dataModel))
			{
				_dataModel = new WrappedListModel<object>(model, (int) MenuAxis.VERTICAL);
				_scroll.DataModel = _dataModel;
			}
		}

		/// <summary>
		/// Before progress only the small button is visible, and after it only the big one. Either
		/// is touchable only while a shown row is checked.
		/// </summary>
		void UpdateProcessButtonState()
		{
			var anySelected = _dataModel.OfType<FriendsPickerListModel>().Any(f => f.IsChecked);
			if (_progressVisible)
			{
				_sendSmallBtn.Visible = false;
				_sendBtn.IsTouchable = anySelected;
				if (anySelected)
				{
					SendBtn_Up();
				}
				else
				{
					SendBtn_Disabled();
				}
			}
			else
			{
				_sendBtn.Visible = false;
				_sendSmallBtn.IsTouchable = anySelected;
				if (anySelected)
				{
					SendSmallBtn_Up();
				}
				else
				{
					SendSmallBtn_Disabled();
				}
			}
		}

		/// <summary>
		/// "All" means the lesser of 50 and the shown count. For example, 80 shown with 50 checked
		/// turns the checkbox on.
		/// </summary>
		void UpdateSelectAllButtonState()
		{
			var itemsCount = _dataModel.OfType<FriendsPickerListModel>().Count();
			var allSelected = itemsCount != 0 &&
							SelectedFriends.Count() == Math.Min(ALLOWED_MAXIMUM, itemsCount);
			_selectAllCheckbox.Down = allSelected;
		}

		/// <summary>
		/// After switching to the game context, if the placeholder was disposed in the meantime,
		/// everything built here is disposed and null is returned. Otherwise the table is stored in
		/// _scroll and attached.
		/// </summary>
		async Task<TableView> CreateScroll(Evtero.MVC.AbstractModel dataModel)
		{
			var dataViewBinding = new DataViewBindingEx();

			dataViewBinding.Bind<FriendsPickerListModel, FriendsPickerListItem>();
			dataViewBinding.Bind<FriendsPickerSeparatorData, FriendsPickerSeparator>();
			dataViewBinding.Bind<MarginListItem.Size, MarginListItem>();

			dataViewBinding.RegisterViewFactory(_uiFactory.CreateAndInitialize<FriendsPickerListItem>);
			dataViewBinding.RegisterViewFactory(_uiFactory.CreateAndInitialize<FriendsPickerSeparator>);
			dataViewBinding.RegisterViewFactory(() => new MarginListItem(
														new SceneObject(this.Game, null)));

			var itemView = ModelViewUtils.CreateTable(_placeItem.Game,
														dataViewBinding,
														_placeItem.Model.Size,
														(int) MenuAxis.VERTICAL);
			var sliderForScroll = MvcUtils.CreateSliderForScroll(_uiFactory,
																	itemView,
																	_scrollBarContainer.Model.Size);
			itemView.DataModel = dataModel;

			itemView.Initialize();
			sliderForScroll.Initialize();

			await SwitchContext.To(_placeItem.Game);
			if (_placeItem.IsDisposed)
			{
				sliderForScroll.Dispose();
				dataViewBinding.Dispose();
				itemView.Dispose();
				itemView = null;
			}
			else
			{
				_scroll = itemView;
				_placeItem.AddChild(itemView);
				_scrollBarContainer.AddChild(sliderForScroll);
			}
			return itemView;
		}

		/// <summary>
		/// Each row has two slots: a pair of friends, then a separator row whose second slot stays
		/// null. For 3 friends, the array of length 8 holds f0, f1, sep, null, f2, null, sep, null.
		/// Two margin items are added before and after it.
		/// </summary>
		object[] CreateDataModel(FriendsPickerListModel[] friends)
		{
			var dataModel = new object[(friends.Length + friends.Length % 2) * 2];
			for(int i = 0; i < friends.Length; i+=2)
			{
				var index = i * 2;
				dataModel[index] = friends[i];
				if (i + 1 < friends.Length)
				{
					dataModel[index + 1] = friends[i + 1];
				}
				dataModel[index + 2] = FriendsPickerSeparatorData.Instance;
			}
			var result = new List<object>();
			result.Add(new MarginListItem.Size(_topBottomMarginObject.Model.Size));
			result.Add(new MarginListItem.Size(_topBottomMarginObject.Model.Size));
			result.AddRange(dataModel);
			result.Add(new MarginListItem.Size(_topBottomMarginObject.Model.Size));
			result.Add(new MarginListItem.Size(_topBottomMarginObject.Model.Size));
			return result.ToArray();
		}

		/// <summary>
		/// The touch hook is disposed in every case; the watermark behavior only when disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_touchHook.Dispose();
			base.Dispose(disposing);
			if (disposing)
			{
				_watermarkBehavior.Dispose();
			}
		}


		/// <summary>
		/// These helpers post named events to the scene objects' state machines.
		/// </summary>
		public void BottomPanel_ShowBigPanel()
		{
			_bottomPanel.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "ShowBigPanel"));
		}

		public void BottomPanel_ShowSmallPanel()
		{
			_bottomPanel.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "ShowSmallPanel"));
		}

		public void SendBtn_Disabled()
		{
			_sendBtn.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "disabled"));
		}

		public void SendBtn_Up()
		{
			_sendBtn.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "up"));
		}

		public void SendSmallBtn_Disabled()
		{
			_sendSmallBtn.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "disabled"));
		}

		public void SendSmallBtn_Up()
		{
			_sendSmallBtn.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "up"));
		}

		public void Page_Default()
		{
			_page.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "default"));
		}

		public void Page_Triggers()
		{
			_page.StateMachine.PostEvent(
				new ParamEvent<FastString>((FastString) "triggers"));
		}

		/// <summary>
		/// Children are looked up under their parents, so parents are assigned first. The base
		/// method is called last.
		/// </summary>
		protected override void InitializeComponents()
		{
			_closeBtn = this._sceneObject.FindById<Button>(
				(FastString) "CloseBtn");
			_bottomPanel = this._sceneObject.FindById<SceneObject>(
				(FastString) "BottomPanel");
			_page = this._sceneObject.FindById<SceneObject>(
				(FastString) "Page");
			_sentLabelTxt = this._bottomPanel.FindById<TextSceneObject>(
				(FastString) "SentLabelTxt");
			_sendBtn = this._bottomPanel.FindById<Button>(
				(FastString) "SendBtn");
			_progressPlaceholder = this._bottomPanel.FindById<SceneObject>(
				(FastString) "ProgressPlaceholder");
			_greenLine = this._bottomPanel.FindById<NinePatchSceneObject>(
				(FastString) "GreenLine");
			_sendSmallBtn = this._bottomPanel.FindById<Button>(
				(FastString) "SendSmallBtn");
			_titleTxt = this._page.FindById<TextSceneObject>(
				(FastString) "TitleTxt");
			_searchTxt = this._page.FindById<TTFTextEdit>(
				(FastString) "SearchTxt");
			_searchLabelTxt = this._page.FindById<TextSceneObject>(
				(FastString) "SearchLabelTxt");
			_selectAllLabelTxt = this._page.FindById<TextSceneObject>(
				(FastString) "SelectAllLabelTxt");
			_topBottomMarginObject = this._page.FindById<SceneObject>(
				(FastString) "TopBottomMarginObject");
			_scrollBarContainer = this._page.FindById<SceneObject>(
				(FastString) "ScrollBarContainer");
			_placeItem = this._page.FindById<SceneObject>(
				(FastString) "PlaceItem");
			_searchDeleteBtn = this._page.FindById<Button>(
				(FastString) "SearchDeleteBtn");
			_selectAllCheckbox = this._page.FindById<CheckBox>(
				(FastString) "SelectAllCheckbox");
			_sendBtnBtnName = this._sendBtn.FindById<TextSceneObject>(
				(FastString) "BtnName");
			_sendSmallBtnBtnName = this._sendSmallBtn.FindById<TextSceneObject>(
				(FastString) "BtnName");
			base.InitializeComponents();
		}
	}
}
