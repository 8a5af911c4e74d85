/*
 * Lays out the lobby's horizontally scrolling grid of game icons in a TableView, with an optional
 * classic-room button and an optional banner to its left that slide away as the grid scrolls. Each
 * left-side element moves the table right by its own width and narrows it by the same amount, and
 * records a default X that the per-frame handler later offsets by the clamped scroll position.
 * Initialize(games, ...) stores the grid, builds the data model and places the button, and it must
 * run before the parameterless Initialize, which scrolls to the requested game. The banner arrives
 * asynchronously and is attached on the game thread unless the panel was disposed meanwhile.
 * Update recomputes spacer column widths whenever the table's width changes.
 */
using System;
using System.Linq;
using SYDENOR.Common;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.ClassicRoom;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.Graphics;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared;
using BRITEVEX.Shared.BannerInLobby;
using BRITEVEX.Shared.BannerInLobby.Model;
using BRITEVEX.Shared.BannerInLobby.View;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using Rectangle = Evtero.Rectangle;
using Size = Evtero.Size;
using Vector2D = Evtero.Vector2D;
using System.Threading.Tasks;
using Evtero.Widgets;
using SizeMode = Evtero.MVC.SizeMode;


namespace BRITEVEX.Arena.Arena.Arena
{
    using Game = Evtero.Game;
    [SceneResource("Lobby/scene@.object")]
    public class ArenaPanel : UIControl
    {
        public const int Rows = 2;
        public const int Columns = 4;
        /// <summary>
        /// Columns in one page of the grid: four game columns plus one spacer column. ScrollToGame
        /// rounds a column index down to a multiple of this to find its page.
        /// </summary>
        public const int ColumnsAndSpaces = Columns + 1;
        public const int GamesPerPage = Rows * Columns;

        protected SceneObject _classicRoomButtonContainer;
        protected SceneObject _bannerContainer;
        protected SceneObject _iconContainer;
        protected SceneObject _iconStartY;
        protected SceneObject _lobbyBgContainer;

        private readonly UIFactory _uiFactory;
        private readonly IGameIconProvider _iconProvider;
        private readonly LobbyBannerFactory _lobbyBannerFactory;
        private readonly Navigator _navigator;
        private readonly NavigationStack _navigationStack;
        private readonly IThreadEnvironment _threadEnvironment;

        private readonly Game _game;
        private readonly Rectangle _coordinateSystem;
        private readonly TableView _gamesTable;
        private readonly GameIconBinding _iconBinding;
        /// <summary>
        /// Built with a callback that detaches it from DeviceReady. Dispose also removes it
        /// explicitly.
        /// </summary>
        private readonly WeakEventHandler<IGraphicsDevice, ArenaPanel> _onGraphicsDeviceReady;
        private GamesModel _gamesModel;
        private GameIconViewModel[,] _games;

        /// <summary>
        /// Stored by Initialize(games, ...) and used only when the parameterless Initialize
        /// scrolls.
        /// </summary>
        private int _scrollToGameId;

        // Banner
        private LobbyBanner _banner;
        /// <summary>
        /// _bannerAdded is set only by AddBannerToPanel. _bannerWidth stays 0 until then, so the
        /// frame handler's width formula ignores the banner until it exists.
        /// </summary>
        private bool _bannerAdded;
        private float _bannerDefaultX;
        private int _bannerWidth;

        // ClassicRoom
        private ClassicRoomButton _classicRoomButton;
        private float _classicButtonDefaultX;

        /// <summary>
        /// _tableInitialX keeps the table's X from before any shift and is where the classic button
        /// is placed. _tableDefaultX is the resting X after the button and banner have pushed the
        /// table right.
        /// </summary>
        private readonly float _tableInitialX;
        private readonly int _maxTableWidth;

        /// <summary>
        /// Width reserved by the classic button, taken from its Offset. It is 0 when there is no
        /// button.
        /// </summary>
        private int _classicRoomButtonOffset;
        private float _tableDefaultX;

        private bool _disposed;

        public event Action<Poster> BannerClicked = poster => { };
        public event Action BannerLoaded = () => { };
        public event Action<GameIconViewModel> GameClicked = game => { };
        public event Action<GameModel> GameLongTap = game => { };
        public event Action ClassicRoomButtonClicked = () => { };

        private float ScrollPosition
        {
            get
            {
                return _gamesTable.ContentOffset.X;
            }
            set
            {
                _gamesTable.ScrollTo(new Vector2D(value, 0), false);
            }
        }

        public ClassicRoomButton ClassicRoomButton
        {
            get
            {
                return _classicRoomButton;
            }
        }

        /// <summary>
        /// Sizes the table to the full game coordinate system. Column width and row height come
        /// from a GameIconView that is created only to read its ItemSize and is disposed by the
        /// using block.
        /// </summary>
        public ArenaPanel(
            SceneObject rootSceneObject,
            UIFactory uiFactory,
            RemoteUIFactory remoteUiFactory,
            IGameIconProvider iconProvider,
            LobbyBannerFactory lobbyBannerFactory,
            Navigator navigator,
            NavigationStack navigationStack,
            ScreenController screenController)
            : base(rootSceneObject)
        {
            _uiFactory = uiFactory;
            _iconProvider = iconProvider;
            _lobbyBannerFactory = lobbyBannerFactory;
            _navigator = navigator;
            _navigationStack = navigationStack;

            _game = _sceneObject.Game;
            _threadEnvironment = _game.Platform.GameThreadEnvironment;

            _iconBinding = new GameIconBinding(remoteUiFactory);

            _gamesTable = new TableView(_game, _iconBinding)
            {
                SizeMode = SizeMode.Manual,
            };
            _coordinateSystem = screenController.GameCoordinateSystem;

            _gamesTable.Model.Size = new Size(_coordinateSystem.Width, _coordinateSystem.Height);

            _maxTableWidth = _coordinateSystem.Width;

            using (var iconView = remoteUiFactory.Create<GameIconView>(false))
            {
                _gamesTable.DefaultColumnWidth = iconView.ItemSize.Width;
                // Rows are 95% of the icon's height, so an icon 200 high gives rows of 190.
                _gamesTable.DefaultRowHeight = (int)(iconView.ItemSize.Height * 0.95f);
            }

            _iconContainer.AddChild(_gamesTable);

            // Converts the coordinate system's left edge into the panel's local space. For
            // example, left -100 with the panel at X 50 gives -150.
            _gamesTable.Model.Position = new Vector2D(
                _coordinateSystem.Left - _sceneObject.Model.Position.X,
                _iconStartY.Model.Position.Y);

            _tableDefaultX = _gamesTable.Model.Position.X;
            _tableInitialX = _gamesTable.Model.Position.X;

            _onGraphicsDeviceReady = WeakEventHandler.Make(_game.Platform.GraphicsDevice, this, c => c.OnGraphicsDeviceReady(), (s, e) => s.DeviceReady -= e);
            _game.Platform.GraphicsDevice.DeviceReady += _onGraphicsDeviceReady;
        }

        /// <summary>
        /// With a classic room, the button is placed at the table's initial X, and the table moves
        /// right by the button's offset and narrows by the same amount. For example, width 1280 and
        /// offset 200 give a table 1080 wide. The slide-on-scroll handler is hooked only outside
        /// the classic room. A banner is requested only outside it too, and the factory may return
        /// null.
        /// </summary>
        public void Initialize(GameIconViewModel[,] games, int scrollToGameId, bool withClassicRoom, bool inClassicRoom)
        {
            _games = games;
            _scrollToGameId = scrollToGameId;

            _gamesModel = new GamesModel(Game, _games, _iconProvider);

            _iconBinding.InClassicRoom = inClassicRoom;

            if (withClassicRoom)
            {
                _classicRoomButton = _uiFactory.CreateAndInitialize<ClassicRoomButton>();
                _classicRoomButtonContainer.AddChild(_classicRoomButton);

                _classicRoomButton.Clicked += () =>
                                              {
                                                  // Touch is turned off before the event is raised.
                                                  // Nothing in this class turns it back on, except
                                                  // that removing the button drops it entirely.
                                                  _classicRoomButton.SetTouchable(false);
                                                  ClassicRoomButtonClicked();
                                              };

                _classicRoomButton.Model.Position = new Vector2D(_tableInitialX, _classicRoomButton.Model.Position.Y);

                _classicRoomButtonOffset = _classicRoomButton.Offset;
                _classicButtonDefaultX = _classicRoomButton.Model.Position.X;

                _gamesTable.Model.Position += new Vector2D(_classicRoomButtonOffset, 0);
                _tableDefaultX = _gamesTable.Model.Position.X;
                _gamesTable.Model.Size += new Size(-_classicRoomButtonOffset, 0);

                if (inClassicRoom)
                {
                    _classicRoomButton.SlotoClassicsButtonContainer_ShowBackToLobby();
                    LobbyBgContainer_ShowClassicRoom();
                }
                else
                {
                    _classicRoomButton.SlotoClassicsButtonContainer_ShowSlotoClassics();
                    LobbyBgContainer_ShowLobby();

                    _game.FramePulsate += GameOnFramePulsateClassicRoomIsTurnedOn;
                }
            }

            // Runs after the table width is adjusted for the button, because the separator widths
            // are derived from that width.
            Update();

            _gamesTable.DataModel = _gamesModel;

            if (!inClassicRoom)
            {
                LobbyBanner banner = _lobbyBannerFactory.Create();
                if (banner != null)
                {
                    InitBanner(banner);
                }
            }
        }

        /// <summary>
        /// Depends on _gamesModel, which only Initialize(games, ...) creates, so that overload has
        /// to be called first.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            _gamesModel.OnAddedToGameLoop();
            ScrollToGame(_scrollToGameId);
        }

        public void ScrollToStart()
        {
            ScrollPosition = 0;
        }

        /// <summary>
        /// Does nothing without a classic button. One of two notifications is shown, the second one
        /// also with the machine count. It stays until the awaited TouchHook.Apply task completes
        /// and is then cleared.
        /// </summary>
        public async Task ShowClassicRoomIntroTooltip(bool levelReached, int machinesCount)
        {
            if (_classicRoomButton != null)
            {
                if (levelReached)
                {
                    _classicRoomButton.Notification_ShowNotification2();
                }
                else
                {
                    _classicRoomButton.Notification_ShowNotification1();
                    _classicRoomButton.ShowNotificationWithMachinesCount(machinesCount);
                }

                await TouchHook.Apply(nameof(ArenaPanel),
                    _navigator,
                    _navigationStack,
                    _threadEnvironment,
                    ExclusivityState.Sticky);

                _classicRoomButton.Notification_ShowEmpty();
            }
        }


        /// <summary>
        /// The frame handler is unhooked first, so it stops moving the button. The table returns to
        /// full width at its original X. If a banner is present, its shift is applied again from
        /// the new resting X so the banner sits flush at the left.
        /// </summary>
        public void RemoveClassicRoomButton()
        {
            _game.FramePulsate -= GameOnFramePulsateClassicRoomIsTurnedOn;

            _classicRoomButtonContainer.RemoveChild(_classicRoomButton);
            _gamesTable.Model.Position = new Vector2D(_coordinateSystem.Left - _sceneObject.Model.Position.X,
                _iconStartY.Model.Position.Y);

            _gamesTable.Model.Size = new Size(_coordinateSystem.Width, _coordinateSystem.Height);

            _tableDefaultX = _gamesTable.Model.Position.X;
            if (_bannerAdded)
            {
                _bannerDefaultX = _tableDefaultX;
                _tableDefaultX += _banner.Model.Size.Width;
                _banner.Model.Position = new Vector2D(_bannerDefaultX, _gamesTable.Model.Position.Y);
                _gamesTable.Model.Position += new Vector2D(_banner.Model.Size.Width, 0);
                _gamesTable.Model.Size += new Size(-_banner.Model.Size.Width, 0);
            }
        }

        /// <summary>
        /// Ignores calls while there is no banner, no game or no featured game.
        /// </summary>
        public void UpdateBannerState(GameIconViewModel game)
        {
            if (_banner == null || game == null || _banner.FeatureGameVm == null)
            {
                return;
            }

            _banner.FeatureGameVm.IsFreeSpinsMode = game.IsFreeSpinsMode;
        }

        /// <summary>
        /// Clamps the scroll position to the range 0 to the button offset and slides the button,
        /// banner and table left by that amount. The table then widens to fill what the button no
        /// longer covers. With offset 200, a scroll of 50 gives posX 50, the button stays visible
        /// and the table width is max - banner - 150. A scroll of 350 gives posX 200, the button is
        /// hidden and the width is max - banner. Negative overscroll clamps to 0.
        /// </summary>
        private void GameOnFramePulsateClassicRoomIsTurnedOn(GameTime gameTime)
        {
            var posX = Math.Max(0, Math.Min(_classicRoomButtonOffset, ScrollPosition));
            // The cast truncates, so posX 199.6 becomes 199 and the button is still visible.
            _classicRoomButton.SetVisible((int)posX < (_classicRoomButtonOffset));
            _classicRoomButton.Model.Position = new Vector2D(_classicButtonDefaultX - posX, _classicRoomButton.Model.Position.Y);
            if (_banner != null)
            {
                _banner.Model.Position = new Vector2D(_bannerDefaultX - posX, _banner.Model.Position.Y);
            }

            _gamesTable.Model.Position = new Vector2D(_tableDefaultX - posX, _gamesTable.Model.Position.Y);
            _gamesTable.Model.Size = new Size(
                (int)(_maxTableWidth - _bannerWidth - (_classicRoomButtonOffset - posX)),
                _gamesTable.Model.Size.Height);
        }

        /// <summary>
        /// Cancellation of the posters task is treated the same as zero posters, which disposes the
        /// banner. The banner is also disposed if the panel was disposed while waiting.
        /// </summary>
        private async void InitBanner(LobbyBanner banner)
        {
            int postersCount = 0;
            try
            {
                postersCount = await banner.PostersReadyTask;
            }
            catch (OperationCanceledException)
            {
                
            }

            if (postersCount == 0 || _disposed)
            {
                banner.Dispose();
                return;
            }

            // _disposed is checked again inside the marshalled action, because Dispose can run
            // after the earlier check but before the action executes on the game thread.
            _threadEnvironment.MarshalAsync(() =>
                                            {
                                                if (_disposed)
                                                {
                                                    banner.Dispose();
                                                }
                                                else
                                                {
                                                    AddBannerToPanel(banner);
                                                }
                                            });
        }

        /// <summary>
        /// The banner takes the table's current resting X, and the table moves right and narrows by
        /// the banner's width. The banner's events are re-raised as the panel's own. Update then
        /// recomputes spacers for the narrower table, and BannerLoaded fires last.
        /// </summary>
        private void AddBannerToPanel(LobbyBanner banner)
        {
            _banner = banner;
            _banner.GameClicked += g => GameClicked(g);
            _banner.GameLongTap += g => GameLongTap(g);
            _banner.BannerClicked += c => BannerClicked(c);
            _bannerContainer.AddChild(_banner);


            _bannerDefaultX = _tableDefaultX;
            _bannerWidth = _banner.Model.Size.Width;
            _tableDefaultX += _bannerWidth;
            _banner.Model.Position = new Vector2D(_bannerDefaultX, _gamesTable.Model.Position.Y);
            _gamesTable.Model.Position += new Vector2D(_bannerWidth, 0);
            _gamesTable.Model.Size += new Size(-_bannerWidth, 0);
            _bannerAdded = true;
            Update();
            BannerLoaded();
        }

        private void Update()
        {
            // Leftover width is split over the four columns, with a floor of a quarter column.
            // With width 1080 and columns 200 wide, (1080 - 800) / 4 = 70, which is above the
            // floor of 50, so the separator is 70.
            var separatorWidth = (_gamesTable.Model.Size.Width - _gamesTable.DefaultColumnWidth * Columns) / Columns;
            if (separatorWidth < _gamesTable.DefaultColumnWidth / Columns)
            {
                separatorWidth = _gamesTable.DefaultColumnWidth / Columns;
            }
            _gamesModel.UpdateSeparatorWidth(separatorWidth);
            // Edge spacer width is half the leftover width, but never less than an eighth of a
            // column. With the same numbers this is max(25, 140) = 140.
            var spaceToFill = Math.Max(_gamesTable.DefaultColumnWidth / 8, (_gamesTable.Model.Size.Width - _gamesTable.DefaultColumnWidth * Columns)/2);
            // Column 0 is zeroed first. It only gets a width again below if it is an empty spacer
            // column.
            _gamesTable.SetColumnWidth(0, 0);
            for (int i = 0; i < _games.GetLength(0); ++i)
            {
                // A column counts as a spacer only when both of its rows are empty. Only the first
                // two rows are checked, matching Rows. The first and last such columns get the
                // edge width, and the others get the separator width.
                if (_games[i, 0] == null && _games[i, 1] == null)
                {
                    if (i == 0 || i == _games.GetLength(0) - 1)
                    {
                        _gamesTable.SetColumnWidth(i, spaceToFill);
                    }
                    else
                    {
                        _gamesTable.SetColumnWidth(i, separatorWidth);
                    }
                }
            }
            _gamesModel.Invalidate();
        }

        private void OnGraphicsDeviceReady()
        {
            // The device can become ready before Initialize(games, ...) has created the model,
            // hence the null-conditional.
            _gamesModel?.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Set before anything else so that a pending banner callback disposes its banner
            // instead of attaching it.
            _disposed = true;

            if (disposing)
            {
                _game.Platform.GraphicsDevice.DeviceReady -= _onGraphicsDeviceReady;
                _game.FramePulsate -= GameOnFramePulsateClassicRoomIsTurnedOn;

                _iconContainer.RemoveChild(_gamesTable);

                _gamesTable.Dispose();

                if (_banner != null)
                {
                    _bannerContainer.RemoveChild(_banner);
                    _banner.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Finds the game's column and the first column of its page. For example, column 7 gives 7
        /// / 5 * 5 = 5. The scroll target is the summed width of all columns before that page.
        /// </summary>
        private void ScrollToGame(int gameId)
        {
            var col = GetGameCol(gameId);
            var currPageFirstCol = col / ColumnsAndSpaces * ColumnsAndSpaces;

            if (currPageFirstCol < 0)
            {
                return;
            }

            var posInPage = Enumerable.Range(0, currPageFirstCol).Select(i => _gamesTable.ColumnWidth(i)).Sum();
            var currPageSumWidth = Enumerable.Range(currPageFirstCol, ColumnsAndSpaces).Select(i => _gamesTable.ColumnWidth(i)).Sum();
            // With a banner, the page starts at the left edge. Without one, the page is centred by
            // subtracting half the unused width. For example, with posInPage 1000, table width
            // 1280 and page width 1100, the target is 1000 - 90 = 910. The result is never below
            // 0.
            var xPos = _banner != null
                ? posInPage
                : posInPage - (_gamesTable.Model.Size.Width - currPageSumWidth) / 2;

            ScrollPosition = Math.Max(0, xPos);
        }

        /// <summary>
        /// Returns the first column index, scanning columns and then rows, that holds a game with
        /// this id, or -1 if there is none.
        /// </summary>
        private int GetGameCol(int gameId)
        {
            for (int i = 0; i < _games.GetLength(0); ++i)
            {
                for (int j = 0; j < _games.GetLength(1); ++j)
                {
                    var game = _games[i, j];
                    if (game != null && game.GameModel != null && game.GameModel.GameId == gameId)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        public void LobbyBgContainer_ShowLobby()
        {
            // Switches the background by posting a named event to the container's state machine.
            // ShowClassicRoom below does the same with the other state.
            _lobbyBgContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLobby"));
        }

        public void LobbyBgContainer_ShowClassicRoom()
        {
            _lobbyBgContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowClassicRoom"));
        }

        #region UIControl implementation

        /// <summary>
        /// Вызывается для инициализации компонентов сцены.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The rest of the class uses these five objects without null checks, so each id has to
            // exist in the scene.
            _classicRoomButtonContainer = _sceneObject.FindById<SceneObject>("ClassicRoomButtonContainer");
            _bannerContainer = _sceneObject.FindById<SceneObject>("BannerContainer");
            _iconContainer = _sceneObject.FindById<SceneObject>("IconContainer");
            _iconStartY = _sceneObject.FindById<SceneObject>("IconStartY");
            _lobbyBgContainer = _sceneObject.FindById<SceneObject>("LobbyBgContainer");
            base.InitializeComponents();
        }
        #endregion
    }
}
