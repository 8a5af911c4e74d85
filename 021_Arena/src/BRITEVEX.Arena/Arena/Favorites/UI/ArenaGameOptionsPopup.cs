/*
 * Drives a popup of game options that is loaded from a scene resource. InitializeComponents finds
 * the named nodes in the scene. The constructor then turns button clicks and named animation
 * events from the scene into the public C# events. The Setup and Show methods change the popup by
 * posting named state-machine events to those nodes. Those methods also keep _isAddButton in step
 * with what the add button shows, so that the single add button raises either the add event or the
 * remove event when clicked.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events.Filters;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using System;
using ContainerNode = Evtero.Scene.V3.ContainerNode;
using ControlNode = Evtero.Scene.V3.ControlNode;

namespace BRITEVEX.Arena.Arena.Favorites.UI
{
    [SceneResource("Popups/Favorites/sceneFavoritesPopup@.object", ScreenConstructor.RootNodeAndContentManager, SceneVersion.V3)]
    public class ArenaGameOptionsPopup : PopupV3<Unit>, IFavoritesPopup
    {
        /// <summary>
        /// Selects which event a click on _addBtn raises: true raises AddToFavoritesButtonClicked,
        /// false raises RemoveFromFavoritesButtonClicked.
        /// </summary>
        private bool _isAddButton;

        public ControlNode _favoritesPopupContainer;
        public ContainerNode _favoritesPopup;
        public ButtonNode _closeBtn;
        public ControlNode _deleteInfo;
        public ContainerNode _gameName;
        public ButtonNode _deleteBtn;
        public BitmapTextNode _txtLine2;
        public BitmapTextNode _txtLine1;
        public ButtonNode _addBtn;
        public BitmapTextNode _gameNameTxt;

        public PopupV3<Unit> Popup => this;

        /// <summary>
        /// Each event starts with an empty delegate, so raising it needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event Action AddToFavoritesButtonClicked = delegate { };

        public event Action RemoveFromFavoritesButtonClicked = delegate { };

        public event Action DeleteGameButtonClicked = delegate { };

        public event Action CloseClicked = delegate { };

        public event Action WaitingAnimationStarted = delegate { };

        public event Action WaitingAnimationCompleted = delegate { };

        public event Action ActionAnimationCompleted = delegate { };

        public event Action PopupClosedAnimationCompleted = delegate { };

        /// <summary>
        /// The body relies on the node fields already being set when it runs; if a field were null,
        /// the subscriptions below would throw NullReferenceException.
        /// </summary>
        public ArenaGameOptionsPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Until a Setup or Show call changes it, a click on the add button is treated as an
            // add.
            this._isAddButton = true;
            this._addBtn.Clicked += new System.Action(this.OnFavoritesButtonClicked);
            this._deleteBtn.Clicked += (System.Action)(() => this.DeleteGameButtonClicked());
            this._closeBtn.Clicked += (System.Action)(() => this.CloseClicked());
            // The five filters map animation event names posted by the add button's state machine
            // to C# events. Add/RemoveAnimationCompleted end the waiting phase,
            // Added/RemovedAnimationCompleted end the result animation, and
            // LoadingAnimationStarted begins waiting. A name that is not listed raises nothing.
            this._addBtn.EventFilters.Add((AbstractEventFilter)new EventFilterByEventName("AddAnimationCompleted", (System.Action)(() => this.WaitingAnimationCompleted())));
            this._addBtn.EventFilters.Add((AbstractEventFilter)new EventFilterByEventName("RemoveAnimationCompleted", (System.Action)(() => this.WaitingAnimationCompleted())));
            this._addBtn.EventFilters.Add((AbstractEventFilter)new EventFilterByEventName("AddedAnimationCompleted", (System.Action)(() => this.ActionAnimationCompleted())));
            this._addBtn.EventFilters.Add((AbstractEventFilter)new EventFilterByEventName("RemovedAnimationCompleted", (System.Action)(() => this.ActionAnimationCompleted())));
            this._addBtn.EventFilters.Add((AbstractEventFilter)new EventFilterByEventName("LoadingAnimationStarted", (System.Action)(() => this.WaitingAnimationStarted())));
            // The close notification comes from the container node, not from the add button, so it
            // is filtered on _favoritesPopupContainer.
            this._favoritesPopupContainer.EventFilters.Add((AbstractEventFilter)new EventFilterByEventName("PopupClosed", (System.Action)(() => this.PopupClosedAnimationCompleted())));
        }

        /// <summary>
        /// Shows the add texts, puts the add button in its "up" state, and makes the next click an
        /// add.
        /// </summary>
        public void SetupForNotFavoritesGame()
        {
            this._txtLine1.TextLineRenderer.Text = TextResources.AppResources.Favorites_AddLine1;
            this._txtLine2.TextLineRenderer.Text = TextResources.AppResources.Favorites_AddLine2;
            this.AddBtn_Up();
            this._isAddButton = true;
        }

        /// <summary>
        /// Mirror of SetupForNotFavoritesGame: shows the remove texts, uses the "up1" button state,
        /// and makes the next click a remove.
        /// </summary>
        public void SetupForFavoritesGame()
        {
            this._txtLine1.TextLineRenderer.Text = TextResources.AppResources.Favorites_RemoveLine1;
            this._txtLine2.TextLineRenderer.Text = TextResources.AppResources.Favorites_RemoveLine2;
            this.AddBtn_Up1();
            this._isAddButton = false;
        }

        public void DisableAllButtons()
        {
            // Chained assignment: all three buttons receive the same value, true.
            this._addBtn.Disabled = this._closeBtn.Disabled = this._deleteBtn.Disabled = true;
        }

        public void EnableNotFavoritesButtons()
        {
            // Re-enables only close and delete; the add button stays disabled until something else
            // sets it.
            this._closeBtn.Disabled = this._deleteBtn.Disabled = false;
        }

        public void ShowPressedAddButton()
        {
            this.AddBtn_PressedAdd();
        }

        public void ShowPressedRemoveButton()
        {
            this.AddBtn_PressedRemove();
        }

        public void ShowAddedButton()
        {
            // After the added animation the same button now offers removal, so the flag flips to
            // false.
            this.AddBtn_Added();
            this._isAddButton = false;
        }

        public void ShowRemovedButton()
        {
            this.AddBtn_Removed();
            // After the removed animation the button offers adding again, so the flag flips back
            // to true.
            this._isAddButton = true;
        }

        public void SetGameName(string gameName)
        {
            // Shows the name in upper case using the current culture; a null name throws here.
            this._gameNameTxt.TextLineRenderer.Text = gameName.ToUpper();
        }

        public void ShowDeleteTip()
        {
            this.DeleteInfo_DeleteInfoShow();
        }

        public void StartClosingAnimation()
        {
            this.FavoritesPopupContainer_CloseShow();
        }

        /// <summary>
        /// Single click handler for the add button; the raised event depends on the current value
        /// of _isAddButton.
        /// </summary>
        private void OnFavoritesButtonClicked()
        {
            if (this._isAddButton)
            {
                this.AddToFavoritesButtonClicked();
            }
            else
            {
                this.RemoveFromFavoritesButtonClicked();
            }
        }

        //FavoritesPopupContainer methods
        public void FavoritesPopupContainer_OpenShow()
        {
            // The state-machine event names in these helpers are plain strings, so they must match
            // the names defined in the scene resource exactly; a mismatch raises no compile error.
            this._favoritesPopupContainer.PostStateMachineEvent("OpenShow");
        }
        public void FavoritesPopupContainer_StaticShow()
        {
            this._favoritesPopupContainer.PostStateMachineEvent("StaticShow");
        }
        public void FavoritesPopupContainer_CloseShow()
        {
            this._favoritesPopupContainer.PostStateMachineEvent("CloseShow");
        }
        //DeleteBtn methods
        public void DeleteBtn_Up()
        {
            _deleteBtn.PostStateMachineEvent("up");
        }

        //AddBtn methods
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

        //CloseBtn methods
        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }

        //DeleteInfo methods
        public void DeleteInfo_DeleteInfoHide()
        {
            _deleteInfo.PostStateMachineEvent("DeleteInfoHide");
        }
        public void DeleteInfo_DeleteInfoShow()
        {
            _deleteInfo.PostStateMachineEvent("DeleteInfoShow");
        }

        /// <summary>
        /// The order of the lookups matters: later lookups search inside nodes found earlier, such
        /// as _favoritesPopup inside the container and _gameNameTxt inside _gameName. The base
        /// method runs only after every field is filled.
        /// </summary>
        protected override void InitializeComponents()
        {
            _favoritesPopupContainer = _sceneObject.FindById<ControlNode>("FavoritesPopupContainer");
            _favoritesPopup = _favoritesPopupContainer.FindById<ContainerNode>("FavoritesPopup");
            _closeBtn = _favoritesPopupContainer.FindById<ButtonNode>("CloseBtn");
            _deleteInfo = _favoritesPopupContainer.FindById<ControlNode>("DeleteInfo");
            _gameName = _favoritesPopupContainer.FindById<ContainerNode>("GameName");
            _deleteBtn = _favoritesPopup.FindById<ButtonNode>("DeleteBtn");
            _txtLine2 = _favoritesPopup.FindById<BitmapTextNode>("TxtLine2");
            _txtLine1 = _favoritesPopup.FindById<BitmapTextNode>("TxtLine1");
            _addBtn = _favoritesPopup.FindById<ButtonNode>("AddBtn");
            _gameNameTxt = _gameName.FindById<BitmapTextNode>("GameNameTxt");

            base.InitializeComponents();
        }
    }
}
