/*
 * Runs the options popup for a single game and completes with an ArenaGameOptionResult. WithGame
 * must be called before the controller starts, because setup reads the game's favorite flag and
 * name. On start it loads the popup assets, builds the popup through the factory, wires its events
 * and shows it. If loading fails or the controller has died, it completes as Closed at once.
 * Button handlers run the add, remove or delete commands, and each success records a result in
 * _popupResult. The controller completes only when the popup reports that its closing animation
 * has finished, and it reports whichever result was recorded last.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.Favorites.Commands;
using BRITEVEX.Arena.Arena.Arena.DeleteGame;
using BRITEVEX.TextResources;
using System;
using System.Threading.Tasks;
using DynamicConfig;
using BRITEVEX.Arena.Arena.Favorites.UI;
using BRITEVEX.Arena.Arena.Favorites.UI.Factory;
using BRITEVEX.Games.API.Model;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.Favorites.Controllers
{
    public class ArenaGameOptionsController : UIControllerWithResultBase<ArenaGameOptionResult>
    {
        private readonly IDynamicConfig _dynamicConfig;
        private readonly ICommandFactory _commandFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IFavoritesPopupFactory _favoritesPopupFactory;
        
        private GameModel _game;
        private IFavoritesPopup _popup;
        
        /// <summary>
        /// Starts as Closed, so closing the popup without a successful action reports Closed. Each
        /// successful command overwrites it before the closing animation runs.
        /// </summary>
        private ArenaGameOptionResult _popupResult;

        public ArenaGameOptionsController(
            IDynamicConfig dynamicConfig,
            ICommandFactory commandFactory,
            IGamerSettings gamerSettings,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IRemoteAssetsHandler assetsHandler,
            IFavoritesPopupFactory favoritesPopupFactory) : base(uiFactory, overlayFactory)
        {
            _dynamicConfig = dynamicConfig;
            _commandFactory = commandFactory;
            _gamerSettings = gamerSettings;
            _assetsHandler = assetsHandler;
            _favoritesPopupFactory = favoritesPopupFactory;

            _popupResult = ArenaGameOptionResult.Closed;
        }

        public ArenaGameOptionsController WithGame(GameModel game)
        {
            _game = game;
            return this;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }
        
        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // If this await ends after the controller stopped, IsControllerAlive is false and the
            // controller completes as Closed instead of building a popup.
            var isAssetsLoaded = await _assetsHandler.RequestAndWait(_favoritesPopupFactory.AssetsTag, StopToken);

            if (isAssetsLoaded && IsControllerAlive)
            {
                await SetupPopup(_favoritesPopupFactory.CreatePopup());
            }
            else
            {
                Complete(ArenaGameOptionResult.Closed);
            }
        }

        protected override void OnStop()
        {
            RemoveListeners();
        }

        protected override void OnDispose()
        {
            // _popup stays null if the assets never loaded or the controller died before setup.
            _popup.DisposeIfNotNull();
        }

        private async Task SetupPopup(IFavoritesPopup popup)
        {
            _popup = popup;

            // The favorite flag picks the initial popup variant, which decides whether the single
            // toggle button adds or removes the game.
            if (_game.IsFavorite)
            {
                _popup.SetupForFavoritesGame();
            }
            else
            {
                _popup.SetupForNotFavoritesGame();
            }
			
            int deleteTipShowLimit;
            if (!_dynamicConfig.TryGet("game_options_popup:delete_tip_show_limit", out deleteTipShowLimit))
            {
                Log.Debug(LogCategory.Feature, "game_options_popup:delete_tip_show_limit is not set in dynamic config");
            }

            // The tip shows while the delete counter is below the config limit. With a limit of 3,
            // counters 0 to 2 show it, and from 3 on it stays hidden. DeleteGameResources
            // increments this counter.
            if (_gamerSettings.GameResourcesDeleteCounter < deleteTipShowLimit)
            {
                _popup.ShowDeleteTip();
            }

            _popup.SetGameName(_game.Name);

            // Listeners are attached before showing, so events raised while the popup opens
            // already reach the controller.
            AddListeners();

            await ViewContext.Show(_popup.Popup, StopToken, SYDENOR.Common.UI.ViewContext.ShowingBehaviors<AbstractNode>.InvisibleShowingBehavior());
        }

        /// <summary>
        /// On success the popup switches to its added state, and the ActionAnimationCompleted event
        /// then starts closing. On failure the popup closes immediately with the result still
        /// unchanged.
        /// </summary>
        private async void AddGameToFavorites()
        {
            _popup.ShowPressedAddButton();

            var isOperationSucceed = await ExecuteFavoriteCommand<AddGameToFavoriteCommand>();

            // The controller may have stopped during the command, so the popup is not touched
            // afterwards.
            if (!IsControllerAlive)
            {
                return;
            }

            if (isOperationSucceed)
            {
                _popup.ShowAddedButton();

                _popupResult = ArenaGameOptionResult.GameAddedToFavorites;
            }
            else
            {
                ClosePopup();
            }
        }

        /// <summary>
        /// Mirrors AddGameToFavorites: success records GameRemovedFromFavorites and lets the
        /// removed animation trigger the close, while failure closes at once.
        /// </summary>
        private async void RemoveGameFromFavorites()
        {
            _popup.ShowPressedRemoveButton();

            var isOperationSucceed = await ExecuteFavoriteCommand<RemoveGameFromFavoriteCommand>();

            if (!IsControllerAlive)
            {
                return;
            }

            if (isOperationSucceed)
            {
                _popup.ShowRemovedButton();

                _popupResult = ArenaGameOptionResult.GameRemovedFromFavorites;
            }
            else
            {
                ClosePopup();
            }
        }

        /// <summary>
        /// Disables both buttons while the command runs. While the command runs,
        /// WaitingAnimationStarted re-enables only the close button. The child view context is
        /// disposed as soon as the command's task finishes. The method returns false if the command
        /// failed or the controller died meanwhile.
        /// </summary>
        private async Task<bool> ExecuteFavoriteCommand<T>() where T : FavoriteCommandBase
        {
            _popup.DisableAllButtons();

            bool isCommandExecutedSuccesfully;

            using (var viewContext = ViewContext.CreateChild(StopToken))
            {
                isCommandExecutedSuccesfully = await _commandFactory.Get<T>().Execute(_game, this, viewContext);
            }

            if (!IsControllerAlive)
            {
                return false;
            }

            // Once a reply arrives, the waiting handlers are detached, so a later end of the
            // waiting animation no longer opens the support popup. If the animation ends first,
            // OnWaitingTimeout runs instead.
            RemoveWaitingListeners();

            if (!isCommandExecutedSuccesfully)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only success has an effect: it raises the counter that limits the delete tip, records
        /// GameResourcesDeleted and starts closing. On failure the popup stays open.
        /// </summary>
        private async void DeleteGameResources()
        {
            if (await _commandFactory.Get<DeleteGameResourcesCommand>().Execute(_game, this, ViewContext.CreateChild(StopToken)))
            {
                _gamerSettings.GameResourcesDeleteCounter.Value++;
				
                _popupResult = ArenaGameOptionResult.GameResourcesDeleted;

                ClosePopup();
            }
        }

        private void EnableNotFavoritesButtons()
        {
            _popup.EnableNotFavoritesButtons();
        }

        private void ClosePopup()
        {
            _popup.StartClosingAnimation();
        }

        private void CompleteController()
        {
            Complete(_popupResult);
        }

        private void RemoveWaitingListeners()
        {
            _popup.WaitingAnimationStarted -= EnableNotFavoritesButtons;
            _popup.WaitingAnimationCompleted -= OnWaitingTimeout;
        }

        /// <summary>
        /// Runs when the waiting animation ends before the favorite command replies. It shows the
        /// contact support popup with the server error text and then starts closing, so the result
        /// stays whatever was recorded before.
        /// </summary>
        private async void OnWaitingTimeout()
        {
            await _commandFactory.Get<ContactSupportCommand>().Execute(this, new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Favorites_ServerError, AppResources.Popups_btnName_Ok), ViewContext);

            ClosePopup();
        }
        
        /// <summary>
        /// CloseClicked and ActionAnimationCompleted both only start the closing animation.
        /// PopupClosedAnimationCompleted is the only way this controller completes once the popup
        /// is set up.
        /// </summary>
        private void AddListeners()
        {
            _popup.AddToFavoritesButtonClicked += AddGameToFavorites;
            _popup.RemoveFromFavoritesButtonClicked += RemoveGameFromFavorites;
            _popup.DeleteGameButtonClicked += DeleteGameResources;
            _popup.CloseClicked += ClosePopup;
            _popup.ActionAnimationCompleted += ClosePopup;
            _popup.WaitingAnimationStarted += EnableNotFavoritesButtons;
            _popup.WaitingAnimationCompleted += OnWaitingTimeout;
            _popup.PopupClosedAnimationCompleted += CompleteController;
        }
        
        private void RemoveListeners()
        {
            // OnStop can run when no popup was created, because asset loading failed or stopped.
            if (_popup != null)
            {
                _popup.AddToFavoritesButtonClicked -= AddGameToFavorites;
                _popup.RemoveFromFavoritesButtonClicked -= RemoveGameFromFavorites;
                _popup.DeleteGameButtonClicked -= DeleteGameResources;
                _popup.CloseClicked -= ClosePopup;
                _popup.ActionAnimationCompleted -= ClosePopup;
                _popup.WaitingAnimationStarted -= EnableNotFavoritesButtons;
                _popup.WaitingAnimationCompleted -= OnWaitingTimeout;
                _popup.PopupClosedAnimationCompleted -= CompleteController;
            }
        }
		
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("ArenaGameOptionsController");
    }
}
