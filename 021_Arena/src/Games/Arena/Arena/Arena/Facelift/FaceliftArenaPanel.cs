/*
 * Lays out and drives a horizontally scrolling arena lobby panel: a table of game icons, banners,
 * page separators and machine playlists inside a scaled icon container, plus an optional sticky
 * banner on the left, a scene-driven background and a connection indicator. The constructor sizes
 * and places the table from the screen settings, the notch and the container scale. Initialize or
 * UpdateModel installs an ArenaIcons grid indexed [column, row] and wraps it in a GamesModel;
 * Update then sets each column's width from the type of its row-0 item and scrolls back to the
 * stored game. A feature flag decides whether scrolling targets a game's column offset or its
 * page, where page positions are sums of column widths up to a PageSeparatorData column. Adding or
 * removing the banner shifts and narrows the table by a stored offset and toggles a scissor on the
 * left padding mask; most other public methods post named events to state machines on nodes found
 * in InitializeComponents.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.MVC;
using Index = Evtero.MVC.Index;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Src.Utils;
using Evtero.Utils;
using Evtero.Content;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Screen.Notch;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.Controls.V3;
using Core.Utils;
using ContentSystem;
using ContentSystem.Scenes;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.Banner.View;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.InApp.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.Machines.Logic.GameIcon;
using BRITEVEX.Shared.Machines.Models.GameIcon;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using MachinePlaylistViewModel = SM.MachinePlaylists.API.Model.MachinePlaylistViewModel;

using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.Arena.Facelift
{
    using Game = Evtero.Game;
    using ArenaRoom = BRITEVEX.Contracts.Arena.ArenaRoom;
    [SceneResource("Lobby/scene@.object", ScreenConstructor.Landscape, SceneVersion.VectorMask),
     MultiSceneResource(SceneVersion.VectorMask, "Lobby/scene@.object", "Lobby/sceneHaxe.object")]
    public class FaceliftArenaPanel : UIControlV3, INetworkView
    {
        private readonly Game _game;
        private readonly IGameIconProvider _iconProvider;
        private readonly IFeatureProvider _featureProvider;
        private readonly IGameIconBindingPrecached _iconBinding;
        private readonly GameIconView _iconViewTemplate;
        protected readonly TableNode GamesTable;
        /// <summary>
        /// Indexed [column, row]. It starts as a 0x0 array, so every scan over it does nothing
        /// until a model is installed.
        /// </summary>
        protected ArenaIconViewModel[,] ArenaIcons = new ArenaIconViewModel[0, 0];
        protected bool BannerAdded;
        /// <summary>
        /// The container's X scale, read once in the constructor before the container is moved. It
        /// converts between screen units and the container's local units throughout the layout
        /// math.
        /// </summary>
        private readonly float _scaleCoefficient;

        private GamesModel _gamesModel;
        private StickyBanner _banner;
        /// <summary>
        /// Game to scroll to. Update re-applies it through UpdateNavigation, so every relayout
        /// snaps back to this game.
        /// </summary>
        private int _scrollToGameId;
        /// <summary>
        /// Kept so RemoveBannerFromPanel can undo exactly the shift and shrink that
        /// AddBannerToPanel applied.
        /// </summary>
        private int _tableOffset;

        /// <summary>
        /// Twice the visible columns: 8 without a banner and 6 with one.
        /// </summary>
        public int GamesPerPage => ColumnsPerPage * 2;
        private int ColumnsPerPage => BannerAdded ? 3 : 4;


        public IGameIconBindingPrecached IconBinding => _iconBinding;

        public FaceliftArenaPanel(ContainerNode rootNode, IGameIconProvider iconProvider,
            IGameIconViewFactory gameIconViewFactory, Func<IGameIconBindingPrecached> gameIconBindingFactory, ScreenSettings screenSettings, IHierarchicContentManager contentManager,
            IFeatureProvider featureProvider, IScreenNotch screenNotch) :
            base(rootNode, contentManager)
        {
            _featureProvider = featureProvider;
            _iconProvider = iconProvider;
            // The body reads scene nodes such as _iconContainer and _leftPaddingMask, so they must
            // already be assigned by the time it runs.
            _game = _sceneObject.Game;
            _iconBinding = gameIconBindingFactory();
            _iconViewTemplate = gameIconViewFactory.Create();
            var iconWidth = _iconViewTemplate.ItemSize.Width;
            var tableRectangle = screenSettings.LandscapeCoordinateSystem;
            _scaleCoefficient = GetScaleCoefficient();

            GamesTable = new TableNode(_game, IconBinding) { SizeMode = SizeMode.Relative };
            GamesTable.DefaultColumnWidth = iconWidth;
            GamesTable.DefaultRowHeight = (int)(_iconViewTemplate.ItemSize.Height * 0.95f);
            // Screen-space X, which is the layout rectangle's left edge minus the scene offset
            // plus the notch width, is divided by the scale to get the table's local X. For
            // example, rect X 0, scene X -100, notch 40 and scale 2 give (0 + 100 + 40) / 2 = 70.
            GamesTable.TransformModel.Position = new Vector2D(((float)tableRectangle.X - _sceneObject.TransformModel.PositionX + screenNotch.GetNotchLeftWidth()) / _scaleCoefficient, 0);
            // The container is moved only after _scaleCoefficient was read, so this move does not
            // change the cached scale.
            _iconContainer.TransformModel.PositionX *= 2;
            GamesTable.BoundingRect = new Rectangle(GamesTable.BoundingRect.X, GamesTable.BoundingRect.Y, GamesTable.BoundingRect.Width, tableRectangle.Height);
            // The width is the screen width left after the container's new X, in local units. For
            // example, width 1920, container X 60 and scale 1.5 give 1240.
            GamesTable.BoundingRect = new Rectangle(GamesTable.BoundingRect.X, GamesTable.BoundingRect.Y, (int)((tableRectangle.Width - _iconContainer.TransformModel.PositionX) / _scaleCoefficient), GamesTable.BoundingRect.Height);
            GamesTable.DefaultColumnResizeMode = ResizeMode.Horizontal;
            GamesTable.Initialize();
            // Moves the icon container under the left padding mask before the table is added, so
            // the mask's scissor can later clip the icons behind the banner.
            UpdatePanelForMachinePlaylists();
            _iconContainer.AddChild(GamesTable);
            _bannerContainer.TransformModel.PositionY = _iconContainer.TransformModel.PositionY;

            // Removed again in Dispose. It can fire before any model exists, which is why its
            // handler uses a null check.
            _game.Platform.GraphicsDevice.DeviceReady += OnGraphicsDeviceReady;
        }

        public virtual void Initialize(ArenaIconViewModel[,] games, int scrollToGameId, ArenaRoom arenaRoom)
        {
            // Stored before InitModel, because InitModel ends in Update, which scrolls to
            // _scrollToGameId.
            _scrollToGameId = scrollToGameId;
            IconBinding.InClassicRoom = arenaRoom == ArenaRoom.ClassicArena;
            // Views are precached from the grid before the table receives its data model.
            _iconBinding.PrecacheViews(games);
            InitModel(games);
        }

        /// <summary>
        /// Unlike Initialize, this also registers the new model with the game loop right away. For
        /// the first model, that step happens in OnInitialize.
        /// </summary>
        public void UpdateModel(ArenaIconViewModel[,] games)
        {
            InitModel(games);
            _gamesModel.OnAddedToGameLoop();
        }

        private void InitModel(ArenaIconViewModel[,] games)
        {
            // Replaces the grid that every lookup and scroll calculation in this class reads.
            ArenaIcons = games;
            _gamesModel = new GamesModel(Game, ArenaIcons, _iconProvider);
            GamesTable.DataModel = _gamesModel;
            Update();
        }

        public void AddBannerToPanel(StickyBanner banner)
        {
            Guard.EnsureThread();
            _banner = banner;
            _bannerContainer.AddChild(_banner);
            // The banner is positioned before the offset is computed, because CalculateTableOffset
            // reads the banner's X.
            _banner.TransformModel.PositionX = GamesTable.TransformModel.PositionX + GetBannerLeftPadding();
            _tableOffset = CalculateTableOffset();
            // The table moves right and narrows by the same amount, so its right edge stays where
            // it was.
            GamesTable.TransformModel.PositionX += _tableOffset;
            GamesTable.BoundingRect = new Rectangle(GamesTable.BoundingRect.X, GamesTable.BoundingRect.Y, GamesTable.BoundingRect.Width - _tableOffset, GamesTable.BoundingRect.Height);
            GamesTable.ViewportSize = GamesTable.BoundingRect.Size;
            // Setting this flag switches ColumnsPerPage to 3 and GamesPerPage to 6.
            BannerAdded = true;
            _leftPaddingMask.RasterizerModel.ScissorEnable = true;
            CorrectMaskScissor();
            // Recomputes column widths, because the page separator width depends on the table's
            // new bounding width.
            Update();
        }

        public void RemoveBannerFromPanel(bool updateGamesTable)
        {
            // Does nothing when no banner is attached.
            if (_banner != null)
            {
                _bannerContainer.RemoveChild(_banner);
                _banner = null;
                _leftPaddingMask.RasterizerModel.ScissorEnable = false;
                BannerAdded = false;
                // When updateGamesTable is false, the table keeps its shifted position and reduced
                // width. Only the banner, the scissor and the flag are reset.
                if (updateGamesTable)
                {
                    GamesTable.TransformModel.PositionX -= _tableOffset;
                    GamesTable.BoundingRect = new Rectangle(GamesTable.BoundingRect.X, GamesTable.BoundingRect.Y, GamesTable.BoundingRect.Width + _tableOffset, GamesTable.BoundingRect.Height);
                    GamesTable.ViewportSize = GamesTable.BoundingRect.Size;
                    Update();
                }
            }
        }

        /// <summary>
        /// Requires _banner to be set. The scissor starts past the banner's width and its distance
        /// from the origin, in screen units. For example, width 300, X -20 and scale 1.5 give (300
        /// + 20) * 1.5 = 480. The scissor's width and height are kept.
        /// </summary>
        private void CorrectMaskScissor()
        {
            _leftPaddingMask.RasterizerModel.Scissor =
                new Rectangle(
                    (int)(
                        (_banner.BoundingRect.Width + Math.Abs(_banner.TransformModel.PositionX)) *
                        _scaleCoefficient),
                    0,
                    _leftPaddingMask.RasterizerModel.Scissor.Width,
                    _leftPaddingMask.RasterizerModel.Scissor.Height);
        }

        private void UpdatePanelForMachinePlaylists()
        {
            // The scissor stays off until a banner is added.
            _leftPaddingMask.RasterizerModel.ScissorEnable = false;
            _iconContainer.Parent
                .RemoveChild(_iconContainer, ComponentRemoveMode.KeepController);
            _leftPaddingMask
                .AddChild(_iconContainer);
        }

        private void Update()
        {
            // When the grid has any columns, the loop below rewrites column 0. This line is the
            // only effect on an empty grid.
            GamesTable.SetColumnWidth(0, 0);

            // Only the row-0 item of each column decides that column's width. The tests run in
            // this order, so an item matching several types takes the first branch it meets.
            for (int i = 0; i < ArenaIcons.GetLength(0); i++)
            {
                var item = ArenaIcons[i, 0];
                if (item is PageSpaceData)
                {
                    GamesTable.SetColumnWidth(i, 0);
                }
                else if (item is EmptyPageSeparatorData)
                {
                    GamesTable.SetColumnWidth(i, GetEmptyPageSeparatorWidth());
                }
                else if (item is PageSeparatorData)
                {
                    GamesTable.SetColumnWidth(i, GetPageSeparatorWidth());
                }
                else if (item is ArenaBannerModel)
                {
                    SetColumnWidthForElement(i, GetBannersSpacing());
                }
                else if (item is MachinePlaylistViewModel machinePlaylistItem)
                {
                    ScrollItemContext context = IconBinding.CreateItemContext(new Index(i, 0), item);
                    IconBinding.CacheItemContext(context);
                    IconBinding.SetData(new Index(i, 0), context.ScrollItem, item);
                    GamesTable.SetColumnWidth(i, machinePlaylistItem.Width);
                }
                else if (!(item is GameIconViewModel))
                {
                    SetColumnWidthForElement(i, 0);
                }
                else
                {
                    GamesTable.SetColumnWidth(i, GamesTable.DefaultColumnWidth);
                }
            }

            // After the widths change, the model is invalidated, and UpdateNavigation then
            // re-scrolls instantly to the stored game.
            _gamesModel.SafeInvalidate();

            UpdateNavigation();
        }

        private void SetColumnWidthForElement(int i, int additionalWidth)
        {
            // The hint comes from the binding for the item's type, and additionalWidth is added to
            // its width.
            var sizeHint = IconBinding.SizeHint(new Index(0, i), ArenaIcons[i, 0].GetType());
            GamesTable.SetColumnWidth(i, sizeHint.Width + additionalWidth);
        }

        private int CalculateTableOffset()
        {
            // Local offset that moves the table's left edge just past the banner, its spacing and
            // the right padding. For example, banner width 400, banner X 50, spacing 20 at scale
            // 1.5 (30), padding 10, container X 60 at scale 1.5 (40) and table X 70 give 400 + 50
            // + 30 + 10 - 40 - 70 = 380.
            return _banner.BoundingRect.Width + (int)_banner.TransformModel.Position.X +
                   (int)(GetBannersSpacing() * _scaleCoefficient) + _bannerRightPadding.BoundingRect.Width -
                   (int)(_iconContainer.TransformModel.PositionX / _scaleCoefficient) -
                   (int)GamesTable.TransformModel.PositionX;
        }

        protected virtual int GetBannerLeftPadding()
        {
            // Converts the scene padding node's width into the container's local units.
            return (int)(_bannerLeftPadding.BoundingRect.Width / _scaleCoefficient);
        }

        protected virtual int GetBannersSpacing()
        {
            return _bannerSpacing.BoundingRect.Width;
        }

        protected virtual int GetEmptyPageSeparatorWidth()
        {
            // Empty page separators take up no width unless a subclass overrides this.
            return 0;
        }

        protected virtual int GetPageSeparatorWidth()
        {
            // The table's width in screen units. For example, container scale 1.5 and width 1200
            // give 1800.
            var totalGamesWidth = _iconContainer.TransformModel.Scale.X * GamesTable.BoundingRect.Width;
            // Splits the space left after four default columns into four parts, with a floor of a
            // quarter column. For example, default 200 and total 1800 give (1800 - 800) / 4 = 250,
            // while a total of 900 gives 25, raised to 50.
            return Math.Max(GamesTable.DefaultColumnWidth / 4, ((int)totalGamesWidth - GamesTable.DefaultColumnWidth * 4) / 4);
        }

        protected float GetScaleCoefficient()
        {
            // Reads the live scale. The constructor caches the result once, so later scale changes
            // do not reach _scaleCoefficient.
            return _iconContainer.TransformModel.ScaleX;
        }

        public void ShowCustomBackground(WebImageNode backgroundImage)
        {
            // Switches the background state machine to its holder state before the image is
            // attached.
            LobbyBg_ShowBgHolder();
            backgroundImage.BoundingRect = GetImageBoundingRect(backgroundImage);
            backgroundImage.TransformModel.Origin = GetImageMidpoint(backgroundImage.Texture);
            // With its origin at the texture's center and its position at the scene's midpoint,
            // the image is centered on the scene.
            backgroundImage.TransformModel.Position = _sceneObject.BoundingRect.GetMidpoint();
            _bgHolder.AddChild(backgroundImage);
        }

        private Rectangle GetImageBoundingRect(WebImageNode backgroundImage)
        {
            // The bounding rect is exactly the sprite sheet texture's size.
            var texture = backgroundImage.SpriteFrameSheetReference.Texture;
            return new Rectangle(new Size(texture.Width, texture.Height));
        }

        private Vector2D GetImageMidpoint(Texture2D texture)
        {
            // Integer division rounds odd sizes down. For example, a width of 101 gives 50.
            var midX = texture.Width / 2;
            var midY = texture.Height / 2;
            return new Vector2D(midX, midY);
        }

        public void ShowDefaultBackground(ArenaRoom arenaRoom, bool isVipLobby)
        {
            // VIP lobbies pick a state by room, and all other lobbies show the plain lobby state.
            if (isVipLobby)
            {
                VipUserFlow(arenaRoom);
            }
            else
            {
                LobbyBg_ShowLobby();
            }
        }

        private void VipUserFlow(ArenaRoom arenaRoom)
        {
            if (arenaRoom == ArenaRoom.ClassicArena)
            {
                LobbyBg_ShowClassicRoom();
            }
            else
            {
                LobbyBg_ShowVipArena();
            }
        }

        public void DecorateSlotoClubMode()
        {
            LobbyBg_ShowSlotoClub();
        }

        public void RemoveBackground()
        {
            // Clears whatever ShowCustomBackground added to the holder.
            _bgHolder.RemoveAllChildren(default(ComponentRemoveMode));
        }

        public Task ScrollToGameAsync(int gameId)
        {
            // Subscribes before the scroll starts, so the finish event cannot be missed. The task
            // completes when ScrollFinished fires, and ScrollToGame is called here with animation.
            var eventTask = TaskUtils.FromEvent(
                a => GamesTable.ScrollToBehaviour.ScrollFinished += a,
                a => GamesTable.ScrollToBehaviour.ScrollFinished -= a);
            ScrollToGame(gameId);
            return eventTask;
        }

        public void ScrollToGame(int gameId, bool noScrollAnimation = false)
        {
            // Stored so later relayouts through UpdateNavigation come back to this game.
            _scrollToGameId = gameId;
            if( _featureProvider.IsFeatureIdEnabled(GameFeatureString.OneRoomArenaScrolling))
            {
                var position = GetGamePositionOffset(gameId);
                ScrollToSlotPosition(position, noScrollAnimation);
            }
            else
            {
                var pageId = GetPageByGameId(gameId);
                ScrollToPage(pageId, noScrollAnimation);
            }
        }

        private void ScrollToSlotPosition(int offset, bool noScrollAnimation)
        {
            if (noScrollAnimation)
            {
                // An instant jump sets the offset directly and calls the finish hook itself, so
                // subclasses react in the same way as after an animated scroll.
                GamesTable.ContentOffset = new Vector2D(offset, 0);
                OnGamesScrollFinished();
            }
            else
            {
                GamesTable.ScrollTo(new Vector2D(offset, 0));
            }
        }

        private int GetGamePositionOffset(int gameId)
        {
            int offset = 0;
            // A negative id, or an id not found in the grid, gives offset 0, which is the start of
            // the table.
            if (gameId >= 0)
            {
                for (int i = 0; i < ArenaIcons.GetLength(0); i++)
                {
                    for (int j = 0; j < ArenaIcons.GetLength(1); j++)
                    {
                        if (CheckGameIcon(ArenaIcons[i, j] as GameIconViewModel, gameId))
                        {
                            // The offset is the sum of the widths of all columns left of the
                            // match. For example, widths 0, 300, 200 and 200 with the game in
                            // column 3 give 500. The break leaves only the row loop, so a game in
                            // several columns gives the offset of the rightmost one.
                            offset = Enumerable.Range(0, i).Select(column => GamesTable.ColumnWidth(column)).Sum();
                            break;
                        }
                    }
                }
            }
            return offset;
        }

        public void ScrollToStart(bool noScrollAnimation = false)
        {
            ScrollToPage(0, noScrollAnimation);
        }

        public void FocusMachinePlaylist(int playlistWidth)
        {
            var spacing = GetBannersSpacing();
            int bannersWidth = 0;
            // Sums the hinted width plus spacing of every banner column in row 0. For example, two
            // 400-wide banners with spacing 20 give 840. The scroll target is that sum plus
            // playlistWidth. It is always animated and does not change _scrollToGameId.
            for (int i = 0; i < ArenaIcons.GetLength(0); i++)
            {
                var item = ArenaIcons[i, 0];
                if (item is ArenaBannerModel)
                {
                    var sizeHint = IconBinding.SizeHint(new Index(0, i), item.GetType());
                    bannersWidth += sizeHint.Width + spacing;
                }
            }

            GamesTable.ScrollTo(new Vector2D(bannersWidth + playlistWidth, 0));
        }

        public async void LockGamesTableTouchArea(int duration)
        {
            // Touch input on the table is disabled for duration milliseconds, and then the area
            // captured here is restored.
            var originalTouchableArea = GamesTable.TouchableArea;
            GamesTable.TouchableArea = Rectangle.Empty;
            await Task.Delay(duration);
            GamesTable.TouchableArea = originalTouchableArea;
        }

        public virtual void ScrollToPage(int pageId, bool noScrollAnimation = false)
        {
            // Follows the same pattern as ScrollToSlotPosition, but the target is a page start.
            var positionX = GetPagePosition(pageId);
            if (noScrollAnimation)
            {
                GamesTable.ContentOffset = new Vector2D(positionX, 0);
                OnGamesScrollFinished();
            }
            else
            {
                GamesTable.ScrollTo(new Vector2D(positionX, 0));
            }
        }

        /// <summary>
        /// Hook for subclasses. It runs directly after instant jumps.
        /// </summary>
        protected virtual void OnGamesScrollFinished()
        {
        }

        protected virtual void UpdateNavigation()
        {
            // The default navigation snaps without animation to the stored game, and Update calls
            // this after every relayout.
            ScrollToGame(_scrollToGameId, true);
        }

        protected virtual int GetPagePosition(int pageId)
        {
            var result = 0;

            // Page 0 is always at offset 0.
            if (pageId != 0)
            {
                var columns = 0;
                var iconsCounter = 0;

                // Finds the column of the pageId-th PageSeparatorData in row 0. If there are fewer
                // separators than pageId, columns stays 0 and the result is just one separator
                // width.
                for (int i = 0; i < ArenaIcons.GetLength(0); i++)
                {
                    var item = ArenaIcons[i, 0];
                    if (item is PageSeparatorData)
                    {
                        iconsCounter++;
                        if (iconsCounter == pageId)
                        {
                            columns = i;
                            break;
                        }
                    }
                }

                // Sums the widths left of the separator and then adds one separator width, landing
                // just past a separator column that Update sized with GetPageSeparatorWidth. For
                // example, with separators in columns 5 and 11, page 2 sums columns 0 through 10.
                result = Enumerable.Range(0, columns).Select((int i) => GamesTable.ColumnWidth(i)).Sum() +
                         GetPageSeparatorWidth();
            }

            return result;
        }

        public int GetPageByGameId(int gameId)
        {
            int result = 0;
            // Scans column by column through every row, counting each PageSeparatorData cell seen
            // before the game. That count is the game's page.
            for (int i = 0; i < ArenaIcons.GetLength(0); i++)
            {
                for (int j = 0; j < ArenaIcons.GetLength(1); j++)
                {
                    var item = ArenaIcons[i, j];

                    if (item is PageSeparatorData)
                    {
                        result += 1;
                    }

                    if ((item is GameIconViewModel) && CheckGameIcon(item as GameIconViewModel, gameId))
                    {
                        return result;
                    }
                }
            }

            // A game that is not found reports page 0, the same as a game on the first page.
            return 0;
        }

        public GameIconViewModel GetGameIconViewModelById(int gameId)
        {
            // Returns the first match in column-by-column order, or null when no icon has that id.
            for (int i = 0; i < ArenaIcons.GetLength(0); i++)
            {
                for (int j = 0; j < ArenaIcons.GetLength(1); j++)
                {
                    if (ArenaIcons[i, j] is GameIconViewModel iconModel && CheckGameIcon(iconModel, gameId))
                    {
                        return iconModel;
                    }
                }
            }

            return null;
        }

        private static bool CheckGameIcon(GameIconViewModel iconModel, int gameId)
        {
            if (iconModel == null)
            {
                return false;
            }

            var game = iconModel.GameModel;
            // An icon with no GameModel yields a null id, which never equals gameId, so it gives
            // false.
            return game?.GameId == gameId;
        }

        private void OnGraphicsDeviceReady()
        {
            // Invalidates the current model when the device reports ready. The null check covers
            // the event firing before Initialize has created a model.
            _gamesModel?.SafeInvalidate();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Requires Initialize to have installed a model first, or _gamesModel is null here.
            _gamesModel.OnAddedToGameLoop();

            ScrollToGame(_scrollToGameId, true);
        }

        public GameIconViewModel GetIconNextToRightLinkedJackPotIcon(int gameId)
        {
            int column = 0;
            int row = 0;
            // The break leaves only the row loop, so when a game appears in several columns the
            // last match found wins.
            for (int i = 0; i < ArenaIcons.GetLength(0); i++)
            {
                for (int j = 0; j < ArenaIcons.GetLength(1); j++)
                {
                    if ((ArenaIcons[i, j] is GameIconViewModel) && CheckGameIcon(ArenaIcons[i, j] as GameIconViewModel, gameId))
                    {
                        row = j;
                        column = i;
                        break;
                    }
                }
            }

            // Returns the item in the next column on the same row when it is a game icon. A game
            // found at (0, 0) cannot be told apart from no match, and both give null. A game in
            // the last column also gives null.
            return (column != 0 || row != 0) && column + 1 < ArenaIcons.GetLength(0)
                ? ArenaIcons[column + 1, row] as GameIconViewModel
                : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Teardown undoes the constructor: the template view is disposed, the DeviceReady
                // handler removed, the table detached and disposed, and any sprite loading by the
                // model cancelled.
                _iconViewTemplate.Dispose();
                _game.Platform.GraphicsDevice.DeviceReady -= OnGraphicsDeviceReady;
                _iconContainer.RemoveChild(GamesTable, ComponentRemoveMode.KeepController);
                GamesTable.ScrollToBehaviour.ScrollFinished -= OnGamesScrollFinished;
                GamesTable.Dispose();
                _gamesModel?.SetCancelSpriteLoading();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// These connection helpers map onto the 3G and Wi-Fi states. The 2G and 4G states are
        /// reachable only through the ConnectionContainer_ methods.
        /// </summary>
        public void Show3GConnected()
        {
            ConnectionContainer_Show3gConnected();
        }

        public void Show3GNotConnected()
        {
            ConnectionContainer_Show3gNotConnected();
        }

        public void ShowWiFiConnected()
        {
            ConnectionContainer_ShowWifiConnected();
        }

        public void ShowWiFiNotConnected()
        {
            ConnectionContainer_ShowWifiNotConnected();
        }

        public void ShowEmpty()
        {
            ConnectionContainer_Hide();
        }

        /// <summary>
        /// Each wrapper posts one named event to the state machine of one scene node. The event
        /// name must match a state defined in the scene.
        /// </summary>
        public void LobbyBg_ShowLobby()
        {
            _lobbyBg.PostStateMachineEvent("ShowLobby");
        }

        public void LobbyBg_ShowClassicRoom()
        {
            _lobbyBg.PostStateMachineEvent("ShowClassicRoom");
        }

        public void LobbyBg_ShowVipArena()
        {
            _lobbyBg.PostStateMachineEvent("ShowVipArena");
        }

        public void LobbyBg_ShowSlotoClub()
        {
            _lobbyBg.PostStateMachineEvent("ShowSlotoClub");
        }

        public void LobbyBg_ShowBgHolder()
        {
            _lobbyBg.PostStateMachineEvent("ShowBgHolder");
        }

        /// <summary>
        /// These scroll bar and arrow button wrappers follow the same pattern, each posting a fixed
        /// event name to the node found in InitializeComponents.
        /// </summary>
        public void Scroll_bar_haxe_Default()
        {
            _scroll_bar_haxe.PostStateMachineEvent("default");
        }

        public void Scroll_bar_haxe_Show()
        {
            _scroll_bar_haxe.PostStateMachineEvent("show");
        }

        public void RightArrowScroll_NoSoundHover()
        {
            _rightArrowScroll.PostStateMachineEvent("noSoundHover");
        }

        public void RightArrowScroll_YesSoundHover()
        {
            _rightArrowScroll.PostStateMachineEvent("yesSoundHover");
        }

        public void RightArrowScroll_Up()
        {
            _rightArrowScroll.PostStateMachineEvent("up");
        }

        public void RightArrowScroll_Dis()
        {
            _rightArrowScroll.PostStateMachineEvent("dis");
        }

        public void LeftArrowScroll_NoSoundHover()
        {
            _leftArrowScroll.PostStateMachineEvent("noSoundHover");
        }

        public void LeftArrowScroll_YesSoundHover()
        {
            _leftArrowScroll.PostStateMachineEvent("yesSoundHover");
        }

        public void LeftArrowScroll_Up()
        {
            _leftArrowScroll.PostStateMachineEvent("up");
        }

        public void LeftArrowScroll_Dis()
        {
            _leftArrowScroll.PostStateMachineEvent("dis");
        }

        public void LeftArrow_Hide()
        {
            _leftArrow.PostStateMachineEvent("hide");
        }

        public void LeftArrow_Show()
        {
            _leftArrow.PostStateMachineEvent("show");
        }

        public void LeftArrow_Dis()
        {
            _leftArrow.PostStateMachineEvent("dis");
        }

        public void StartBtn_NoSoundHover()
        {
            _startBtn.PostStateMachineEvent("noSoundHover");
        }

        public void StartBtn_YesSoundHover()
        {
            _startBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void StartBtn_Up()
        {
            _startBtn.PostStateMachineEvent("up");
        }

        public void StartBtn_Dis()
        {
            _startBtn.PostStateMachineEvent("dis");
        }

        public void PrevtBtn_NoSoundHover()
        {
            _prevtBtn.PostStateMachineEvent("noSoundHover");
        }

        public void PrevtBtn_YesSoundHover()
        {
            _prevtBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void PrevtBtn_Up()
        {
            _prevtBtn.PostStateMachineEvent("up");
        }

        public void PrevtBtn_Dis()
        {
            _prevtBtn.PostStateMachineEvent("dis");
        }

        public void RightArrow_Hide()
        {
            _rightArrow.PostStateMachineEvent("hide");
        }

        public void RightArrow_Show()
        {
            _rightArrow.PostStateMachineEvent("show");
        }

        public void RightArrow_Dis()
        {
            _rightArrow.PostStateMachineEvent("dis");
        }

        public void FinishBtn_NoSoundHover()
        {
            _finishBtn.PostStateMachineEvent("noSoundHover");
        }

        public void FinishBtn_YesSoundHover()
        {
            _finishBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void FinishBtn_Up()
        {
            _finishBtn.PostStateMachineEvent("up");
        }

        public void FinishBtn_Dis()
        {
            _finishBtn.PostStateMachineEvent("dis");
        }

        public void NextBtn_NoSoundHover()
        {
            _nextBtn.PostStateMachineEvent("noSoundHover");
        }

        public void NextBtn_YesSoundHover()
        {
            _nextBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void NextBtn_Up()
        {
            _nextBtn.PostStateMachineEvent("up");
        }

        public void NextBtn_Dis()
        {
            _nextBtn.PostStateMachineEvent("dis");
        }

        /// <summary>
        /// The connection indicator's states cover hidden, Wi-Fi, 2G, 3G and 4G, each in a
        /// connected and a not-connected form.
        /// </summary>
        public void ConnectionContainer_Hide()
        {
            _connectionContainer.PostStateMachineEvent("Hide");
        }

        public void ConnectionContainer_ShowWifiConnected()
        {
            _connectionContainer.PostStateMachineEvent("ShowWifiConnected");
        }

        public void ConnectionContainer_ShowWifiNotConnected()
        {
            _connectionContainer.PostStateMachineEvent("ShowWifiNotConnected");
        }

        public void ConnectionContainer_Show2gConnected()
        {
            _connectionContainer.PostStateMachineEvent("Show2gConnected");
        }

        public void ConnectionContainer_Show2gNotConnected()
        {
            _connectionContainer.PostStateMachineEvent("Show2gNotConnected");
        }

        public void ConnectionContainer_Show3gConnected()
        {
            _connectionContainer.PostStateMachineEvent("Show3gConnected");
        }

        public void ConnectionContainer_Show3gNotConnected()
        {
            _connectionContainer.PostStateMachineEvent("Show3gNotConnected");
        }

        public void ConnectionContainer_Show4gConnected()
        {
            _connectionContainer.PostStateMachineEvent("Show4gConnected");
        }

        public void ConnectionContainer_Show4gNotConnected()
        {
            _connectionContainer.PostStateMachineEvent("Show4gNotConnected");
        }

        protected override void InitializeComponents()
        {
            // Nodes are looked up by id from the scene. Child lookups such as _bgHolder, the
            // scroll bar parts and the arrow buttons rely on their parent nodes being found first,
            // so the order matters. The base call runs last.
            _lobbyBg = _sceneObject.FindById<ControlNode>("LobbyBg");
            _bannerSpacing = _sceneObject.FindById<ControlNode>("BannerSpacing");
            _bannerRightPadding = _sceneObject.FindById<ControlNode>("BannerRightPadding");
            _bannerLeftPadding = _sceneObject.FindById<ControlNode>("BannerLeftPadding");
            _bannerSpacingWeb = _sceneObject.FindById<ControlNode>("BannerSpacingWeb");
            _bannerLeftPaddingWeb = _sceneObject.FindById<ControlNode>("BannerLeftPaddingWeb");
            _iconContainer = _sceneObject.FindById<ControlNode>("IconContainer");
            _leftPaddingMask = _sceneObject.FindById<RasterizerNode>("LeftPaddingMask");
            _bannerContainer = _sceneObject.FindById<ControlNode>("BannerContainer");
            _indicatorContainerArena = _sceneObject.FindById<ControlNode>("IndicatorContainerArena");
            _scroll_bar_haxe = _sceneObject.FindById<ControlNode>("scroll_bar_haxe");
            _leftArrow = _sceneObject.FindById<WidgetNode>("LeftArrow");
            _rightArrow = _sceneObject.FindById<WidgetNode>("RightArrow");
            _connectionContainer = _sceneObject.FindById<ControlNode>("ConnectionContainer");
            _bgHolder = _lobbyBg.FindById<ContainerNode>("BgHolder");
            _scroll_bar_container = _scroll_bar_haxe.FindById<ContainerNode>("scroll_bar_container");
            _rightArrowScroll = _scroll_bar_haxe.FindById<ButtonNode>("rightArrowScroll");
            _leftArrowScroll = _scroll_bar_haxe.FindById<ButtonNode>("leftArrowScroll");
            _startBtn = _leftArrow.FindById<ButtonNode>("startBtn");
            _pageTxtL = _leftArrow.FindById<BitmapTextNode>("pageTxtL");
            _prevtBtn = _leftArrow.FindById<ButtonNode>("prevtBtn");
            _finishBtn = _rightArrow.FindById<ButtonNode>("finishBtn");
            _pageTxtR = _rightArrow.FindById<BitmapTextNode>("pageTxtR");
            _nextBtn = _rightArrow.FindById<ButtonNode>("nextBtn");
            _scroll_bar_bg = _scroll_bar_container.FindById<WidgetNode>("scroll_bar_bg");
            _scroll_bar = _scroll_bar_container.FindById<SpriteScrollBarNode>("scroll_bar");

            base.InitializeComponents();
        }

        /// <summary>
        /// Public scene node references filled in by InitializeComponents. The layout and state
        /// machine code above reads them.
        /// </summary>
        public ControlNode _lobbyBg;
        public ControlNode _bannerSpacing;
        public ControlNode _bannerRightPadding;
        public ControlNode _bannerLeftPadding;
        public ControlNode _bannerSpacingWeb;
        public ControlNode _bannerLeftPaddingWeb;
        public ControlNode _iconContainer;
        public RasterizerNode _leftPaddingMask;
        public ControlNode _bannerContainer;
        public ControlNode _indicatorContainerArena;
        public ControlNode _scroll_bar_haxe;
        public WidgetNode _leftArrow;
        public WidgetNode _rightArrow;
        public ControlNode _connectionContainer;
        public ContainerNode _bgHolder;
        public ContainerNode _scroll_bar_container;
        public ButtonNode _rightArrowScroll;
        public ButtonNode _leftArrowScroll;
        public ButtonNode _startBtn;
        public BitmapTextNode _pageTxtL;
        public ButtonNode _prevtBtn;
        public ButtonNode _finishBtn;
        public BitmapTextNode _pageTxtR;
        public ButtonNode _nextBtn;
        public WidgetNode _scroll_bar_bg;
        public SpriteScrollBarNode _scroll_bar;
    }
}
