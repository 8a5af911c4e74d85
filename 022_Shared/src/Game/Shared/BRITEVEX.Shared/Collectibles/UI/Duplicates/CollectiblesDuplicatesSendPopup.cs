/*
 * Popup for choosing duplicate cards to send. A four-column scrolling table lists the duplicates,
 * and a row of five mini-card slots shows the current picks. WithCards builds the list model,
 * wrapping each card in a CardCheckViewModel whose Clicked event is relayed through CardClicked,
 * and then creates the table and slider. Callers use AppendCardToSelection,
 * RemoveCardFromSelection, UpdateSendButtonState and ShowLimitTooltip to keep the view in step
 * with their selection. The send button closes the popup with Unit.Nothing.
 */
using System;
using System.Collections.Generic;

using Core;

using ContentSystem.Scenes;

using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;

using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.View;

using BRITEVEX.CommonViews.Items;
using BRITEVEX.CommonViews.Scroll;

using BRITEVEX.Shared.Collectibles.UI.Card;
using BRITEVEX.Shared.Collectibles.ViewModel;
using BRITEVEX.Shared.Gifts.View.FriendsPicker;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.UI.Duplicates
{
	using TouchHook = BRITEVEX.CommonViews.Items.TouchHook;

	[SceneResource("Popups/CollectiblesCardsSend/sceneSendCards@.object", ScreenConstructor.SharedCM, SceneVersion.Hd)]
	public class CollectiblesDuplicatesSendPopup : PopupV3<Unit>
	{
		#region Runtime dependencies

		public BitmapTextNode _textSend;
		public WidgetNode _placeItemCards;
		public ControlNode _scrollBarContainer;
		public ButtonNode _sendBtn;
		public WidgetNode _tooltip;

		public ControlNode _cardContainer_0;
		public ControlNode _cardContainer_1;
		public ControlNode _cardContainer_2;
		public ControlNode _cardContainer_3;
		public ControlNode _cardContainer_4;
		public ButtonNode _closeBtn;
		public ControlNode _size_object;
		#endregion

		#region Events

		/// <summary>
		/// Starts with an empty handler, so the event can be raised without a null check.
		/// </summary>
		public event Action<CardCheckViewModel> CardClicked = item => { };
		#endregion

		#region CTOR section

		/// <summary>
		/// Uses scene nodes such as _closeBtn, _sendBtn and _size_object, so InitializeComponents
		/// must already have bound them when this body runs.
		/// </summary>
		public CollectiblesDuplicatesSendPopup( ContainerNode rootNode, TouchHook.Factory touchHookFactory, UIFactory uiFactory, IHierarchicContentManager contentManager  )
			: base( rootNode, contentManager )
		{
			_uiFactory = uiFactory;

			// The hook's Canceled event hides the tooltip; the hook itself is added only in
			// ShowLimitTooltip.
			_touchHook = touchHookFactory( "LimitTooltipTouchHook", null );
			_touchHook.Canceled += Tooltip_Hide;

			HandleCloseButton(_closeBtn);

			_sendBtn.Clicked += OnSendButton;
			// The spacer model takes its size from the size_object node in the scene.
			_verticalSeparator = new MarginListItemNode.Size(_size_object.BoundingRect.Size());
			_listCardItems = CreateMiniCardPlaces();
		}

		/// <summary>
		/// Creates one hidden MiniCard per container, giving five fixed selection slots ordered
		/// CardContainer_0 to CardContainer_4; AppendCardToSelection fills them front to back.
		/// </summary>
		private MiniCard[] CreateMiniCardPlaces()
		{
			var holders = new ControlNode[] {
				_cardContainer_0,
				_cardContainer_1,
				_cardContainer_2,
				_cardContainer_3,
				_cardContainer_4 };
			var cards = new MiniCard[holders.Length];
			for (var i = 0; i < holders.Length; i++)
			{
				cards[i] = new MiniCard(Game, _uiFactory) {Hidden = true};
				holders[i].AddChild(cards[i]);
			}
			return cards;
		}

		private void OnSendButton()
		{
			DoClose(Unit.Nothing);
		}

		/// <summary>
		/// Posts the matching visual state and sets Disabled together, so the button's look and its
		/// input state stay in step.
		/// </summary>
		public void UpdateSendButtonState(bool bEnable)
		{
			if(bEnable)
			{
				SendBtn_Up();
				_sendBtn.Disabled = false;
			} else
			{
				SendBtn_Disabled();
				_sendBtn.Disabled = true;
			}
		}

		#endregion

		#region Private Members

		private readonly UIFactory _uiFactory;
		private TableNode _scroll;
		private SliderContainer _sliderContainer;
		private const int ColumnsCount = 4;
		private readonly TouchHook _touchHook;
		private readonly MarginListItemNode.Size _verticalSeparator;
		private readonly MiniCard[] _listCardItems;
		#endregion

		#region Collection scroll
		/// <summary>
		/// Returns the popup so the call can be chained after construction.
		/// </summary>
		public CollectiblesDuplicatesSendPopup WithCards(List<CardModel> duplicates, CardModel preselectedCard)
		{
			InitScroll(CreateScrollDataModel(duplicates, preselectedCard));
			return this;
		}

		/// <summary>
		/// Lays the cards out row by row in the four-column table, with rows starting with a spacer
		/// between card rows. An empty list gives an empty model with no spacer at all.
		/// </summary>
		private WrappedListModel<object> CreateScrollDataModel(List<CardModel> duplicates, CardModel preselectedCard)
		{
			if (duplicates.Count == 0)
			{
				return new WrappedListModel<object>(Core.Utils.Array<object>.Empty, ColumnsCount);
			}

			var currentCard = 0;

			// The (int) cast applies to the bracketed sum before the multiply. Example with 5
			// cards: ceiling(5/4) is 2, plus 1 is 3, times 4 is 12, minus 5%4=1 is 11, plus 1 is
			// 12, so totalLength is 17. The loop then puts a spacer at 0, cards at 4-7, a spacer
			// at 8, the fifth card at 12 and a spacer at 16, and every other slot stays null.
			var bottomEmptyCards = (int) (Math.Ceiling(duplicates.Count/(double) ColumnsCount) + 1.0)*ColumnsCount - duplicates.Count%ColumnsCount + 1;
			var totalLength = duplicates.Count + bottomEmptyCards;

			var currentModels = new object[totalLength];
			currentModels[0] = _verticalSeparator;

			// Steps two rows at a time: the row at rowStart holds cards, and the row after it
			// begins with a spacer.
			for (var rowStart = ColumnsCount; rowStart < totalLength; rowStart += ColumnsCount*2)
			{
				// Stops as soon as every card is placed, so the last card row may be only partly
				// filled.
				for (var offset = 0; offset < ColumnsCount && currentCard < duplicates.Count; ++currentCard, ++offset)
				{
					var card = duplicates[currentCard];
					var cardModel = new CardCheckViewModel(card);
					// cardModel is declared inside the loop, so each handler raises CardClicked
					// with its own card.
					cardModel.Clicked += (() =>
					{
						CardClicked(cardModel);
					});
					// A preselected card, matched by Id, goes into the first free mini slot and is
					// marked selected; if several duplicates share that Id, each of them is.
					if(preselectedCard != null && preselectedCard.Id == card.Id)
					{
						AppendCardToSelection(cardModel);
						cardModel.IsSelected = true;
					}
					currentModels[rowStart + offset] = cardModel;
				}
				// The guard keeps the spacer index inside the array.
				if (rowStart + ColumnsCount < totalLength) currentModels[rowStart + ColumnsCount] = _verticalSeparator;
			}
			return new WrappedListModel<object>(currentModels, ColumnsCount);
		}

		/// <summary>
		/// An existing table is released before a new one replaces it.
		/// </summary>
		private void InitScroll(AbstractModel dataModel)
		{
			if(_scroll != null)
			{
				_scroll.Release();
			}

			// The bindings map each model type to a row view: spacer sizes to MarginListItemNode
			// and card models to wrapped DuplicateCard views, with 3 and 12 of these views created
			// up front.
			var bindings = new DataViewBindingEx();
			bindings.Bind<MarginListItemNode.Size, MarginListItemNode>();
			bindings.Bind<CardCheckViewModel, UIControlListItemWrapper<DuplicateCard, CardCheckViewModel>>();

			bindings.RegisterViewFactory(() => new MarginListItemNode(new ContainerNode(Game), null));
			bindings.RegisterViewFactory(() => new UIControlListItemWrapper<DuplicateCard, CardCheckViewModel>(new DuplicateCard(Game, _uiFactory)));

			bindings.PreCacheItem<MarginListItemNode>(3);
			bindings.PreCacheItem<UIControlListItemWrapper<DuplicateCard, CardCheckViewModel>>(12);

			_scroll = ModelViewUtils.CreateTableNode(_placeItemCards.Game, bindings, _placeItemCards.BoundingRect.Size(), ColumnsCount);

			_sliderContainer = _uiFactory.CreateSliderForScroll<SliderContainer, Slider>(_scroll, _scrollBarContainer.BoundingRect.Size(), ContentManager);
			_placeItemCards.AddChild(_scroll);
			_scrollBarContainer.AddChild(_sliderContainer);

			// The data model is set before Initialize and the view is scrolled to the top; the
			// slider is initialized last, once the table has its content.
			_scroll.Visible = true;
			_scroll.DataModel = dataModel;
			_scroll.Initialize();
			_scroll.ScrollTo(Vector2D.Zero);
			_sliderContainer.Initialize();
		}
		#endregion

		#region Limits
		/// <summary>
		/// Shows the tooltip and adds the touch hook; the hook's Canceled event later hides the
		/// tooltip.
		/// </summary>
		public void ShowLimitTooltip()
		{
			Tooltip_Show();
			_touchHook.Add();
		}
		#endregion

		/// <summary>
		/// Disposes the touch hook only on the disposing path, then lets the base class clean up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_touchHook.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fills the first hidden slot and stops; when all five slots are already visible, the card
		/// is not shown.
		/// </summary>
		public void AppendCardToSelection(CardCheckViewModel cardViewModel)
		{
			foreach(var miniCard in _listCardItems)
			{
				if(miniCard.Hidden)
				{
					miniCard.SetData(cardViewModel, 0);
					miniCard.Hidden = false;
					break;
				}
			}
		}

		/// <summary>
		/// Hides the first visible slot whose card Id matches, then invalidates the list model so
		/// the table refreshes its rows. _scroll must exist, so WithCards has to run first.
		/// </summary>
		public void RemoveCardFromSelection(CardViewModel card)
		{
			foreach(var miniCard in _listCardItems)
			{
				if(miniCard.Hidden == false && miniCard.IsOwnedCard(card.Model.Id))
				{
					miniCard.Hidden = true;
					break;
				}
			}
			_scroll.DataModel.Invalidate();
		}

		public void RefreshScroll()
		{
			_scroll.DataModel.Invalidate();
		}

		#region Components
		public void SendBtn_NoSoundHover()
		{
			_sendBtn.PostStateMachineEvent("noSoundHover");
		}

		public void SendBtn_YesSoundHover()
		{
			_sendBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void SendBtn_Up()
		{
			_sendBtn.PostStateMachineEvent("up");
		}

		public void SendBtn_Disabled()
		{
			_sendBtn.PostStateMachineEvent("disabled");
		}

		public void Tooltip_Hide()
		{
			_tooltip.PostStateMachineEvent("hide");
		}

		public void Tooltip_Show()
		{
			_tooltip.PostStateMachineEvent("show");
		}

		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.PostStateMachineEvent("noSoundHover");
		}

		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		/// <summary>
		/// Binds the public node fields from the scene by id before base initialization; each id
		/// must match a node in the scene resource.
		/// </summary>
		protected override void InitializeComponents()
		{
			_textSend = _sceneObject.FindById<BitmapTextNode>("textSend");
			_placeItemCards = _sceneObject.FindById<WidgetNode>("PlaceItemCards");
			_scrollBarContainer = _sceneObject.FindById<ControlNode>("ScrollBarContainer");
			_sendBtn = _sceneObject.FindById<ButtonNode>("SendBtn");
			_tooltip = _sceneObject.FindById<WidgetNode>("tooltip");
			_cardContainer_0 = _sceneObject.FindById<ControlNode>("CardContainer_0");
			_cardContainer_1 = _sceneObject.FindById<ControlNode>("CardContainer_1");
			_cardContainer_2 = _sceneObject.FindById<ControlNode>("CardContainer_2");
			_cardContainer_3 = _sceneObject.FindById<ControlNode>("CardContainer_3");
			_cardContainer_4 = _sceneObject.FindById<ControlNode>("CardContainer_4");
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_size_object = _sceneObject.FindById<ControlNode>("size_object");

			base.InitializeComponents();
		}
		#endregion
	}
}
