/*
 * Scene-bound implementation of IFavoritesPopup with one toggle button that either adds the game
 * to favorites or removes it. The _isAddButton flag decides which event a click raises. The setup
 * methods and the added and removed transitions change that flag together with posting the
 * matching button state. Named scene events on the button and on the container are turned into the
 * interface's events. The end of the add or remove waiting animation becomes
 * WaitingAnimationCompleted, the end of the added or removed animation becomes
 * ActionAnimationCompleted, and the container's PopupClosed becomes PopupClosedAnimationCompleted.
 */
using Evtero;
using Evtero.Scene.V3.Widgets;
using Evtero.Scene.V3;
using Evtero.Content;
using Evtero.Ext;
using ContentSystem.Scenes;
using SYDENOR.Common;
using BRITEVEX.TextResources;
using SYDENOR.Common.UI;
using System;

namespace BRITEVEX.Arena.Arena.Favorites.UI
{
	[SceneResource("Popups/Favorites/Pwa/sceneFavoritesPopupPwa@.object", ScreenConstructor.Phones | ScreenConstructor.Tablets | ScreenConstructor.Desktop, SceneVersion.V1)]
	public class PwaFavoritesPopup : PopupV3<Unit>, IFavoritesPopup, IDisposable
	{
		/// <summary>
		/// True means a click raises AddToFavoritesButtonClicked, and false means it raises
		/// RemoveFromFavoritesButtonClicked. It starts true.
		/// </summary>
		private bool _isAddButton;

		public ControlNode _favoritesPopupContainer;
		public ContainerNode _favoritesPopup;
		public ButtonNode _closeBtn;
		public ContainerNode _gameName;
		public BitmapTextNode _txtLine2;
		public BitmapTextNode _txtLine1;
		public ButtonNode _addBtn;
		public BitmapTextNode _gameNameTxt;

		public PopupV3<Unit> Popup
		{
			get { return this; }
		}
		
		/// <summary>
		/// Each event starts with an empty handler that is never removed, so raising it directly
		/// does not throw, even with no subscribers or after every subscriber has detached.
		/// </summary>
		public event Action AddToFavoritesButtonClicked = () => {};
		public event Action RemoveFromFavoritesButtonClicked = () => {};
		public event Action DeleteGameButtonClicked = () => {};
		public event Action CloseClicked = () => {};
		public event Action WaitingAnimationStarted = () => {};
		public event Action WaitingAnimationCompleted = () => {};
		public event Action ActionAnimationCompleted = () => {};
		public event Action PopupClosedAnimationCompleted = () => {};
		
		public PwaFavoritesPopup(ContainerNode rootNode, IHierarchicContentManager contentManager) : base (rootNode, contentManager)
		{
			_isAddButton = true;

			// The button fields are filled by InitializeComponents, which must have run before
			// this point for these subscriptions to work.
			_addBtn.Clicked += OnFavoritesButtonClicked;
			_closeBtn.Clicked += () => CloseClicked();
			// Both waiting animations report the same WaitingAnimationCompleted event. The
			// controller treats that event as a timeout only while a command is still waiting for
			// its reply.
			_addBtn.EventFilters.Add(new EventFilterByEventName("AddAnimationCompleted", () => WaitingAnimationCompleted()));
			_addBtn.EventFilters.Add(new EventFilterByEventName("RemoveAnimationCompleted", () => WaitingAnimationCompleted()));
			_addBtn.EventFilters.Add(new EventFilterByEventName("AddedAnimationCompleted", () => ActionAnimationCompleted()));
			_addBtn.EventFilters.Add(new EventFilterByEventName("RemovedAnimationCompleted", () => ActionAnimationCompleted()));
			_addBtn.EventFilters.Add(new EventFilterByEventName("LoadingAnimationStarted", () => WaitingAnimationStarted()));
			// This filter is on the container, not the button, because CloseShow is posted to the
			// container.
			_favoritesPopupContainer.EventFilters.Add(new EventFilterByEventName("PopupClosed", () => PopupClosedAnimationCompleted()));
		}

		public void SetupForNotFavoritesGame()
		{
			_txtLine1.TextLineRenderer.Text = AppResources.Favorites_AddLine1;
			_txtLine2.TextLineRenderer.Text = AppResources.Favorites_AddLine2;

			// Posts the "up" state for the add variant, while SetupForFavoritesGame posts "up1"
			// for the remove variant.
			AddBtn_Up();
			
			_isAddButton = true;
		}
		
		public void SetupForFavoritesGame()
		{
			_txtLine1.TextLineRenderer.Text = AppResources.Favorites_RemoveLine1;
			_txtLine2.TextLineRenderer.Text = AppResources.Favorites_RemoveLine2;

			AddBtn_Up1();
			
			_isAddButton = false;
		}

		/// <summary>
		/// EnableNotFavoritesButtons later re-enables only the close button, so the toggle button
		/// stays disabled until the popup closes.
		/// </summary>
		public void DisableAllButtons()
		{
			_addBtn.Disabled = true;
			_closeBtn.Disabled = true;
		}

		public void EnableNotFavoritesButtons()
		{
			_closeBtn.Disabled = false;
		}

		public void ShowPressedAddButton()
		{
			AddBtn_PressedAdd();
		}
		
		public void ShowPressedRemoveButton()
		{
			AddBtn_PressedRemove();
		}

		/// <summary>
		/// Flips the flag, so a further click on the same button would raise the remove event.
		/// ShowRemovedButton does the reverse.
		/// </summary>
		public void ShowAddedButton()
		{
			AddBtn_Added();
			_isAddButton = false;
		}

		public void ShowRemovedButton()
		{
			AddBtn_Removed();
			_isAddButton = true;
		}

		public void SetGameName(string gameName)
		{
			// The name is shown upper-cased, and a null name would throw here.
			_gameNameTxt.TextLineRenderer.Text = gameName.ToUpper();
		}
		public void ShowDeleteTip()
		{
		}

		public void StartClosingAnimation()
		{
			FavoritesPopupContainer_CloseShow();
		}

		/// <summary>
		/// The click is routed by _isAddButton, so the add event and the remove event both come
		/// from the same button.
		/// </summary>
		private void OnFavoritesButtonClicked()
		{
			if (_isAddButton)
			{
				AddToFavoritesButtonClicked();
			}
			else
			{
				RemoveFromFavoritesButtonClicked();
			}
		}
		
		public void FavoritesPopupContainer_OpenShow()
		{
			_favoritesPopupContainer.PostStateMachineEvent("OpenShow");
		}
		
		public void FavoritesPopupContainer_StaticShow()
		{
			_favoritesPopupContainer.PostStateMachineEvent("StaticShow");
		}
		
		public void FavoritesPopupContainer_CloseShow()
		{
			_favoritesPopupContainer.PostStateMachineEvent("CloseShow");
		}
		
		public void AddBtn_PressedAddHide()
		{
			_addBtn.PostStateMachineEvent("PressedAddHide");
		}
		
		public void AddBtn_PressedAdd()
		{
			_addBtn.PostStateMachineEvent("PressedAdd");
		}
		
		public void AddBtn_Added()
		{
			_addBtn.PostStateMachineEvent("Added");
		}
		
		public void AddBtn_PressedRemoveHide()
		{
			_addBtn.PostStateMachineEvent("PressedRemoveHide");
		}
		
		public void AddBtn_PressedRemove()
		{
			_addBtn.PostStateMachineEvent("PressedRemove");
		}
		
		public void AddBtn_Removed()
		{
			_addBtn.PostStateMachineEvent("Removed");
		}
		
		public void AddBtn_Up()
		{
			_addBtn.PostStateMachineEvent("up");
		}
		
		public void AddBtn_Up1()
		{
			_addBtn.PostStateMachineEvent("up1");
		}
		
		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}
		
		/// <summary>
		/// Nodes are found through their parents. The container is found first. The two text lines
		/// and AddBtn live under FavoritesPopup, and GameNameTxt lives under GameName, so the
		/// parents must be looked up before their children.
		/// </summary>
		protected override void InitializeComponents()
		{
			_favoritesPopupContainer = _sceneObject.FindById<ControlNode>("FavoritesPopupContainer");
			_favoritesPopup = _favoritesPopupContainer.FindById<ContainerNode>("FavoritesPopup");
			_closeBtn = _favoritesPopupContainer.FindById<ButtonNode>("CloseBtn");
			_gameName = _favoritesPopupContainer.FindById<ContainerNode>("GameName");
			_txtLine2 = _favoritesPopup.FindById<BitmapTextNode>("TxtLine2");
			_txtLine1 = _favoritesPopup.FindById<BitmapTextNode>("TxtLine1");
			_addBtn = _favoritesPopup.FindById<ButtonNode>("AddBtn");
			_gameNameTxt = _gameName.FindById<BitmapTextNode>("GameNameTxt");
			base.InitializeComponents();
		}
	}
}
