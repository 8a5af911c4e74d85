/*
 * Shows a horizontal strip of friend scoreboard icons, first as spinning placeholder reels and
 * then as a scrollable row of real entries. InitializePanel waits two frames, then measures the
 * viewport from scene markers. ShowPlaceholders sizes an odd number of reels to that viewport,
 * fills them with pooled anonymous icons and lays them out centred. ShowScores builds one pooled
 * icon per entry and loads real icons into the reels. It waits for avatars or a timeout, stops the
 * reels in a staggered order and swaps them for the full strip inside a scroll area. The strip
 * stays shown until the token is cancelled, and then every node goes back to its pool.
 * InitializePanel must finish before ShowPlaceholders, and ShowPlaceholders must run before
 * ShowScores, because each reads state the earlier call sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Core.Utils;

using Evtero;
using Evtero.Content;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Layouts.V3;
using Evtero.Models;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using BRITEVEX.CommonViews.Popups.Social;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.FriendScoreboard.API.Model;
using BRITEVEX.Shared.Utils.Pool;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using UIFactory = SYDENOR.Common.View.UIFactory;
using XLog;

namespace BRITEVEX.Arena.FriendScoreboard
{
    /// <summary>
    /// Scene-backed panel whose node fields are bound in InitializeComponents and whose
    /// ResourceVersion selects the icon and reel scene variants.
    /// </summary>
    [SceneResource("Scoreboard/scene@.object")]
    public class FriendScoreboardPanel : UIControlV3, IConnectToLoginModeViewHolder
    {
        private const int MobileResourceVersion = 0;

        /// <summary>
        /// Sizes the separator pool and scales the icon pool; it also seeds the pull thresholds
        /// before any scoreboard has been shown.
        /// </summary>
        private const int DefaultIconCount = 21;
        /// <summary>
        /// Initial and warm-up size of the reel pool.
        /// </summary>
        private const int DefaultLoadingIconsCount = 8;
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FriendScoreboardPanel));
        
        /// <summary>
        /// Upper bound on how long ShowIcons waits for avatars before it stops the reels anyway.
        /// </summary>
        private static readonly TimeSpan UserIconLoadTimeout = TimeSpan.FromMilliseconds(3000);
        private static readonly TimeSpan MachineIconTimeout = TimeSpan.FromMilliseconds(5000);

        /// <summary>
        /// World scale of the left marker, extracted in InitializePanel; world widths are divided
        /// by it to get local viewport sizes.
        /// </summary>
        private Vector2D _scale = new Vector2D(1, 1);

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does not
        /// throw.
        /// </summary>
        public event Action<int> PulledToPosition = _ => { };
        public event Action<FriendScoreboardMode, FriendScoreboardMode, SpinDirection> ModeChanged = (_, __, ___) => { };

        /// <summary>
        /// Index of the leftmost icon the scroll area was last moved to, clamped by ScrollToIcon.
        /// </summary>
        protected int CurrentOffset;
        /// <summary>
        /// Number of entries in the strip currently shown, set by ShowIcons and used as the upper
        /// bound in ScrollToIcon.
        /// </summary>
        protected int IconsCount;

        /// <summary>
        /// Set by ShowScores; the pull handlers read its StartPlace and EndPlace.
        /// </summary>
        protected FriendScoreboardViewModel ViewModel;

        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Neither template is added to the layout; their bounding widths serve as the size of one
        /// icon slot and one separator.
        /// </summary>
        private readonly FriendScoreboardIcon _iconTemplate;
        private readonly FriendScoreboardItemSeparator _separatorTemplate;
        /// <summary>
        /// Child of _icons_ph that holds the bare layout during the placeholder phase and the
        /// scroll area during the scores phase, so hiding _icons_ph hides both.
        /// </summary>
        private readonly ContainerNode _container;
        protected readonly ScrollAreaNode _scrollArea;
        /// <summary>
        /// Culled each frame by Update against the measured viewport rectangle.
        /// </summary>
        private readonly CullingLinearLayout _horizontalLayout;
        private readonly NodePool<FriendScoreboardIconReel> _loadingIconReelsPool;
        private readonly NodePool<FriendScoreboardIcon> _iconPool;
        private readonly NodePool<FriendScoreboardItemSeparator> _separatorPool;
        /// <summary>
        /// Sized once by SetLoadingIconsCountOnce; entry i is a reel whose four icons are kept in
        /// row i of _pooledLoadingIcons so they can be returned to the icon pool separately.
        /// </summary>
        private PooledNode<FriendScoreboardIconReel>[] _pooledLoadingIconReels;
        private PooledNode<FriendScoreboardIcon>[,] _pooledLoadingIcons;
        
        /// <summary>
        /// Replaces the bounceable behaviour on the scroll area and raises PulledLeft and
        /// PulledRight when the content is dragged past its thresholds.
        /// </summary>
        private readonly ScrollAreaHorizontalPullBehavior _scrollAreaPullBehavior;

        private readonly ScoreboardSocialButtonsView _socialButtonsView;
        
        /// <summary>
        /// Makes PopulatePlaceholdersFromPool and ReturnPlaceholdersToPool alternate, so reels are
        /// neither taken twice nor returned twice.
        /// </summary>
        private bool _loadingPlaceholdersPopulated;
        /// <summary>
        /// Computed on first use from the viewport width and never recomputed afterwards.
        /// </summary>
        private int? _oneScreenIconsCount;
        
        /// <summary>
        /// Set only when InitializePanel finishes measuring; until then Update leaves the culling
        /// rectangle alone.
        /// </summary>
        private bool _initialized;
        
        /// <summary>
        /// Half of how far the laid-out strip is wider than the viewport, in local units; it
        /// centres the placeholder strip and offsets every scroll target.
        /// </summary>
        private int _overflow;
        private Size _viewportSize;
        private float _viewportX;

        public FriendScoreboardPanel(
            ContainerNode rootSceneObject,
            UIFactory uiFactory,
            WebImageLoader webImageLoader,
            IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            _uiFactory = uiFactory;
            // Virtual ResourceVersion is read here, so a subclass override is used for the
            // templates and for every pooled icon and reel.
            _iconTemplate = _uiFactory.Create<FriendScoreboardIcon, MultiSceneResourceAttribute>(true, ResourceVersion);
            _separatorTemplate = _uiFactory.Create<FriendScoreboardItemSeparator>(false, null);
            
            AddOwnership(_iconTemplate);
            AddOwnership(_separatorTemplate);

            // The center buttons start hidden; ShowStandalone later shows the connect button.
            CenterButtonsContainer_Hide();

            _loadingIconReelsPool = new NodePool<FriendScoreboardIconReel>(
                Game,
                () => _uiFactory.Create<FriendScoreboardIconReel, MultiSceneResourceAttribute>(true, ResourceVersion),
                DefaultLoadingIconsCount
            );
            _separatorPool = new NodePool<FriendScoreboardItemSeparator>(
                Game,
                () => _uiFactory.CreateAndInitialize<FriendScoreboardItemSeparator>(),
                DefaultIconCount
            );
            // Reset is passed for both pool callbacks, so an icon taken from the pool carries no
            // anonymous, leader or avatar state from its last use.
            _iconPool = new NodePool<FriendScoreboardIcon>(
                Game,
                () => _uiFactory.Create<FriendScoreboardIcon, MultiSceneResourceAttribute>(true, ResourceVersion),
                DefaultIconCount * DefaultLoadingIconsCount,
                icon => icon.Reset(),
                icon => icon.Reset()
            );
            
            _horizontalLayout = new CullingLinearLayout(this.Game, LinearLayout.Direction.Horizontal);
            AddOwnership(_horizontalLayout);
            
            _container = new ContainerNode(this.Game);
            // Hanging the container under _icons_ph lets PanelsVisible hide the whole strip with
            // one flag.
            _icons_ph.AddChild(_container);
            
            _scrollArea = new ScrollAreaNode(this.Game)
            {
                ScrollBehaviour = new BounceableScrollBehavior(this.FramePulse),
            };
            // Thresholds start from DefaultIconCount, e.g. 0.9/21 ≈ 0.043 to pull and 0.2/21 ≈
            // 0.0095 to return, and ShowScoresInternal recomputes them for each scoreboard.
            _scrollAreaPullBehavior = new ScrollAreaHorizontalPullBehavior(
                _scrollArea,
                GetPullThresholdRatio(DefaultIconCount),
                GetReturnThresholdRatio(DefaultIconCount));
            // Pulling right requests the scoreboard's last place and pulling left its first place.
            _scrollAreaPullBehavior.PulledRight += () => PulledToPosition(ViewModel.EndPlace);
            _scrollAreaPullBehavior.PulledLeft += () => PulledToPosition(ViewModel.StartPlace);
            this.AddOwnership(_scrollArea);
            
            // The pull behaviour replaces the bounceable one set a few lines above, so
            // CancelScroll acts on the pull behaviour.
            _scrollArea.ScrollBehaviour = _scrollAreaPullBehavior;

            _socialButtonsView = uiFactory.CreateAndInitialize<ScoreboardSocialButtonsView>();
            _connectBtnPlaceholder.AddChild(_socialButtonsView);
        }

        public IConnectToLoginModeAware View => _socialButtonsView;

        /// <summary>
        /// Overridable so layouts with other markers can measure a different viewport.
        /// </summary>
        protected virtual AbstractNode LeftMarker => _leftMarker;
        protected virtual AbstractNode RightMarker => _rightMarker;
        
        protected virtual int ResourceVersion => MobileResourceVersion;

        /// <summary>
        /// Two FramePulsate events are awaited before any world transform is read; a cancelled
        /// token returns early and leaves _initialized false.
        /// </summary>
        public async Task InitializePanel(CancellationToken token)
        {
            try
            {
                await Core.Utils.TaskUtils.FromEvent<float>(
                    action => Game.FramePulse.FramePulsate += action,
                    action => Game.FramePulse.FramePulsate -= action,
                    token);
                await Core.Utils.TaskUtils.FromEvent<float>(
                    action => Game.FramePulse.FramePulsate += action,
                    action => Game.FramePulse.FramePulsate -= action,
                    token);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            if (token.IsCancellationRequested)
            {
                return;
            }

            // Example: scale 2, left marker at x=100 with width 20 gives _viewportX = 140; right
            // marker at x=900 with width 20 gives 900 - 40 - 140 = 720 world units, stored as 360
            // local.
            var scale = LeftMarker.TransformModel.WorldTransform;
            Matrix2D.ExtractScale(ref scale.Transform, ref this._scale);
            
            this._viewportX = LeftMarker.TransformModel.WorldTransform.Position.X + LeftMarker.BoundingRect.Width * this._scale.X;
            var viewportWidth = (int) ((this.RightMarker.TransformModel.WorldTransform.Position.X - this.RightMarker.BoundingRect.Width * this._scale.X - this._viewportX));
            // The height is multiplied and then divided by the same Y scale, so it ends up as the
            // marker's local height, truncated to an int.
            var viewportHeight = _verticalMarker.BoundingRect.Height * this._scale.Y;
            this._viewportSize = new Size((int) (viewportWidth / this._scale.X), (int) (viewportHeight / this._scale.Y));
            _initialized = true;
        }

        private bool PanelsVisible
        {
            set { _icons_ph.Visible = value; }
        }

        protected void PullToPosition(int targetPosition)
        {
            PulledToPosition(targetPosition);
        }

        /// <summary>
        /// Value throws until SetLoadingIconsCountOnce has run, so both properties are valid only
        /// after the first ShowPlaceholders.
        /// </summary>
        protected int OneScreenIconsCount => _oneScreenIconsCount.Value;
        /// <summary>
        /// Middle index of the odd reel count, e.g. 7 reels give index 3.
        /// </summary>
        protected int CentralLoadingIconIndex => _oneScreenIconsCount.Value / 2;

        /// <summary>
        /// Thresholds shrink as entries grow, e.g. 5 entries give 0.18 to pull and 0.04 to return.
        /// </summary>
        private static float GetPullThresholdRatio(int iconCount) => 0.9f / iconCount;

        private static float GetReturnThresholdRatio(int iconCount) => 0.2f / iconCount;

        /// <summary>
        /// X comes from the stored measurement, while Y follows the current world position of
        /// _icons_ph.
        /// </summary>
        private Vector2D ViewportWorldPosition
        {
            get
            {
                var position = _icons_ph.TransformModel.WorldTransform.Position;
                return new Vector2D(_viewportX, position.Y);
            }
        }

        /// <summary>
        /// Pools and the social view are released only on an explicit dispose, after the base class
        /// has run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing)
            {
                return;
            }

            _loadingIconReelsPool.Dispose();
            ReturnPlaceholdersToPool();
            _separatorPool.DisposeIfNotNull();
            _iconPool.DisposeIfNotNull();
            _socialButtonsView.DisposeIfNotNull();
        }

        private void ShowConnectButton()
        {
            CenterButtonsContainer_ShowFacebookConnectBtn();
        }

        private void ShowInviteFriendsButton()
        {
            CenterButtonsContainer_Hide();
        }

        private void HideCenterButton()
        {
            CenterButtonsContainer_Hide();
        }

        /// <summary>
        /// Clears any previous strip, takes the reels from the pools and starts each one spinning
        /// in the requested direction.
        /// </summary>
        public void ShowPlaceholders(SpinDirection initialDirection, bool justOpened)
        {
            HideCenterButton();

            Clear();
            PopulatePlaceholdersFromPool();

            _container.AddChild(_horizontalLayout);
            
            for (int i = 0; i < _pooledLoadingIconReels.Length; i++)
            {
                var iconReel = _pooledLoadingIconReels[i];
                _horizontalLayout.Add(iconReel);
                iconReel.Object.Visible = true;
                iconReel.Object.StartSpinning(initialDirection);

                // n reels get n - 1 separators between them, each drawn just above the reel to its
                // left.
                if (i != _pooledLoadingIconReels.Length - 1)
                {
                    var separator = _separatorPool.TakePooled();
                    separator.DrawOrder = iconReel.DrawOrder + 1;
                    _horizontalLayout.Add(separator);
                }
            }

            _horizontalLayout.Layout();
            // Example: a 760-wide strip in a 700-wide viewport gives _overflow 30, so the strip
            // moves 30 left and hangs 30 over each edge.
            _overflow = (int) Math.Round((_horizontalLayout.BoundingRect.Width - this._viewportSize.Width) / 2f);
            var viewportPosition = ViewportWorldPosition;
            // The viewport's world position is converted into _icons_ph space before the overflow
            // shift is applied.
            _horizontalLayout.TransformModel.Position = _icons_ph.TransformModel.InvertTransformVector(ref viewportPosition) - new Vector2D(_overflow, 0);

            CancelScroll();
            UpdateBeforeOpenning();
        }

        /// <summary>
        /// Hook for subclasses, run after the placeholders are laid out and any scroll is
        /// cancelled.
        /// </summary>
        protected virtual void UpdateBeforeOpenning()
        {
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);

            if (_initialized)
            {
                // The cull rectangle is rebuilt every frame from the viewport origin and the
                // stored size.
                _horizontalLayout.WorldCullRect = new Rectangle(ViewportWorldPosition, this._viewportSize);
            }
        }

        public async Task ShowScores(FriendScoreboardViewModel scoreboardViewModel, bool justOpened, CancellationToken cancellationToken)
        {
            try
            {
                // Assigned before the await so pull events raised while icons load already see the
                // new scoreboard.
                ViewModel = scoreboardViewModel;
                await ShowScoresInternal(scoreboardViewModel, justOpened, cancellationToken);
            }
            catch (OperationCanceledException e)
            {
                Log.Debug("No show scores in scoreboard panel.", e);
            }
        }

        public virtual void ShowNoFriends()
        {
            PanelsVisible = false;
            ShowInviteFriendsButton();
        }

        public virtual void ShowStandalone()
        {
            PanelsVisible = false;
            ShowConnectButton();
        }

        /// <summary>
        /// Pre-creates pool nodes: 8 reels, 21 separators and 84 icons.
        /// </summary>
        public void InitIcons(CancellationToken stopToken)
        {
            _loadingIconReelsPool.Init(DefaultLoadingIconsCount, stopToken);
            _separatorPool.Init(DefaultIconCount, stopToken);
            _iconPool.Init(DefaultIconCount * 4, stopToken);
        }

        private async Task ShowScoresInternal(FriendScoreboardViewModel scoreboardViewModel, bool justOpened, CancellationToken cancellationToken)
        {
            this.PanelsVisible = true;

            _scrollAreaPullBehavior.PullThresholdRatio = GetPullThresholdRatio(scoreboardViewModel.ViewModels.Length);
            _scrollAreaPullBehavior.ReturnThresholdRatio = GetReturnThresholdRatio(scoreboardViewModel.ViewModels.Length);

            // Example: 2 anonymous entries, EndPlace 10 and RequestedPlace 7 give centerOffset 5,
            // the index that ShowIcons tries to centre.
            var occupiedPlaces = scoreboardViewModel.ViewModels.Where(friend => friend is AnonymousPlaceholderViewModel).Count();
            var centerOffset = occupiedPlaces + scoreboardViewModel.EndPlace - scoreboardViewModel.RequestedPlace;
            // Starts empty so the finally block can dispose it even when building the icons is
            // cancelled.
            ScoreboardIcon[] icons = Array<ScoreboardIcon>.Empty;
            try
            {
                icons = await TaskUtils.Run(
                    () => GetScoreboardIcons(scoreboardViewModel.ViewModels, cancellationToken),
                    cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                
                await ShowIcons(icons, centerOffset, cancellationToken);
            }
            catch (OperationCanceledException e)
            {
                Log.Debug("No show icons in scoreboard panel.", e);
            }
            finally
            {
                // Because ShowIcons returns only once the token is cancelled, this cleanup runs
                // when the scoreboard is dismissed; it detaches the strip, returns the reels and
                // hands every entry icon back.
                Clear();
                ReturnPlaceholdersToPool();
                icons.DisposeAll();
            }
        }

        /// <summary>
        /// Displays the icons and then keeps waiting on a completion source that only cancellation
        /// completes, so the method returns normally after cancellation rather than throwing.
        /// </summary>
        private async Task ShowIcons(IReadOnlyList<ScoreboardIcon> icons, int centerIconIndex, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var taskCompletionSource = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => taskCompletionSource.TrySetResult(false)))
            {
                this.IconsCount = icons.Count;

                // Example: 7 reels (centre 3), 20 icons, centerIconIndex 15 give leftBorder 3,
                // rightBorder clamp(16,3,20) = 16, centre 15 and start clamp(12,0,13) = 12, so the
                // reels show entries 12 to 18.
                var leftBorder = MathHelper.Clamp(this.CentralLoadingIconIndex, 0, icons.Count);
                var rightBorder = MathHelper.Clamp(icons.Count - this.OneScreenIconsCount + leftBorder, leftBorder, icons.Count);
                var centerClampedIndex = MathHelper.Clamp(centerIconIndex, leftBorder, rightBorder);
                var startFakeScrollIndex = MathHelper.Clamp(centerClampedIndex - this.CentralLoadingIconIndex, 0, icons.Count - _pooledLoadingIconReels.Length);

                // Slot 0 of each reel gets the real icon for that screen position; this needs at
                // least as many icons as reels.
                for (var i = 0; i < _pooledLoadingIconReels.Length; i++)
                {
                    _pooledLoadingIconReels[i].Object.Put(0, icons[startFakeScrollIndex + i].Object);
                }

                // Continues on whichever comes first: all avatars loaded or the 3 second timeout.
                await Task.WhenAny(GameTimer.Wait(UserIconLoadTimeout, this.FramePulse, cancellationToken), Task.WhenAll(icons.Select(icon => icon.AvatarFinishedLoading)));
                cancellationToken.ThrowIfCancellationRequested();
                
                // Converted to a reel index, e.g. 15 - 12 = 3, so the reel holding the requested
                // entry stops first.
                await StopPlaceholdersSpinning(centerIconIndex - startFakeScrollIndex);
                cancellationToken.ThrowIfCancellationRequested();

                // The reels are released only after they stop, then the real icons are moved into
                // the emptied layout.
                Clear();
                ReturnPlaceholdersToPool();

                for (var i = 0; i < icons.Count; i++)
                {
                    var icon = icons[i];
                    _horizontalLayout.Add(icon.Object);
                    if (i != icons.Count - 1)
                    {
                        var separator = _separatorPool.TakePooled();
                        separator.DrawOrder = icon.Object.DrawOrder + 1;
                        _horizontalLayout.Add(separator);
                    }
                }

                _horizontalLayout.Layout();
                _scrollArea.AddContent(_horizontalLayout);
                // Viewport and content sizes let the scroll area clamp and bounce the strip within
                // the measured window.
                _scrollArea.ViewportSize = this._viewportSize;
                _scrollArea.ContentSize = _horizontalLayout.BoundingRect.Size();
                // Jumps to the first entry the reels showed, so the swap from reels to strip does
                // not visibly move anything.
                this.ScrollToIcon(startFakeScrollIndex);
                var viewportPosition = ViewportWorldPosition;
                _scrollArea.TransformModel.Position = _icons_ph.TransformModel.InvertTransformVector(ref viewportPosition);

                CancelScroll();

                _container.AddChild(_scrollArea);

                await taskCompletionSource.Task;
            }
        }

        /// <summary>
        /// Offset is clamped to 0..IconsCount - OneScreenIconsCount; e.g. 60-wide icons, 4-wide
        /// separators, offset 12 and _overflow 30 give 64 * 12 + 30 = 798.
        /// </summary>
        protected virtual void ScrollToIcon(int offset, bool ease = false)
        {
            CurrentOffset = MathHelper.Clamp(offset, 0, IconsCount - OneScreenIconsCount);

            var targetPosition =
                (_iconTemplate.BoundingRect.Width + _separatorTemplate.BoundingRect.Width) * CurrentOffset + _overflow;
            if (ease)
            {
                _scrollArea.ScrollTo(new Vector2D(targetPosition, 0));
            }
            else
            {
                // Without easing, any running scroll-to animation is cancelled before the offset
                // is set directly.
                _scrollArea.ScrollToBehaviour.Cancel();
                _scrollArea.ContentOffset = new Vector2D(targetPosition, 0);
            }
        }

        private void PopulatePlaceholdersFromPool()
        {
            // The reel count must be known before the arrays below exist; a repeat call while
            // reels are already out does nothing.
            SetLoadingIconsCountOnce();

            if (_loadingPlaceholdersPopulated)
            {
                return;
            }

            for (var i = 0; i < _pooledLoadingIconReels.Length; i++)
            {
                var loadingViewReel = _loadingIconReelsPool.TakePooled();
                // Each reel carries four anonymous, untouchable icons that cycle while it spins.
                for (int j = 0; j < 4; j++)
                {
                    var loadingView = _iconPool.TakePooled();
                    loadingView.Object.AsAnonymousView();
                    loadingView.Object.WithoutTouches();
                    _pooledLoadingIcons[i, j] = loadingView;
                    loadingViewReel.Object.Put(j, loadingView);
                }

                _pooledLoadingIconReels[i] = loadingViewReel;
            }
            
            _loadingPlaceholdersPopulated = true;
        }

        /// <summary>
        /// Example: 90-wide icon plus 20-wide separator makes 110; a 1090 viewport fits 9 with 100
        /// left, which exceeds 90, so 10, and 10 | 1 = 11.
        /// </summary>
        private void SetLoadingIconsCountOnce()
        {
            if (_oneScreenIconsCount.HasValue)
            {
                return;
            }

            try
            {
                var iconWithSeparatorWidth = _iconTemplate.BoundingRect.Width + _separatorTemplate.BoundingRect.Width;
                var iconsFit = (int) Math.Floor(this._viewportSize.Width / (float) iconWithSeparatorWidth);
                var halfIconVisible = this._viewportSize.Width - iconsFit * iconWithSeparatorWidth > _iconTemplate.BoundingRect.Width;
                var numberOfIconsVisible = halfIconVisible ? (iconsFit + 1) : iconsFit;
                
                // Return odd number of icons so we have central one to focus on
                _pooledLoadingIconReels = new PooledNode<FriendScoreboardIconReel>[numberOfIconsVisible | 1];
                _pooledLoadingIcons = new PooledNode<FriendScoreboardIcon>[numberOfIconsVisible | 1, 4];
                _oneScreenIconsCount = numberOfIconsVisible | 1;
            }
            catch (Exception e)
            {
                // Failures are logged and rethrown as AppException with the original as inner
                // exception.
                Log.Error($"Method {nameof(FriendScoreboardPanel)}.{nameof(SetLoadingIconsCountOnce)} failed", e);
                throw new AppException($"Method {nameof(FriendScoreboardPanel)}.{nameof(SetLoadingIconsCountOnce)} failed", e);
            }
        }

        private void ReturnPlaceholdersToPool()
        {
            if (!_loadingPlaceholdersPopulated)
            {
                return;
            }
            // The flag is cleared first, so a repeated call, such as Clear followed by the
            // explicit return, finds nothing left to return.
            _loadingPlaceholdersPopulated = false;

            for (var i = 0; i < _pooledLoadingIconReels.Length; i++)
            {
                // Icons are detached from the reel before its pooled handle is disposed; the icons
                // themselves are disposed from the grid below.
                _pooledLoadingIconReels[i].Object.ClearPlaceholders();
                _pooledLoadingIconReels[i].Dispose();
                _pooledLoadingIconReels[i] = null;
            }

            for (var i = 0; i < _pooledLoadingIcons.GetLength(0); i++)
            {
                for (var j = 0; j < _pooledLoadingIcons.GetLength(1); j++)
                {
                    _pooledLoadingIcons[i, j].DisposeIfNotNull();
                    _pooledLoadingIcons[i, j] = null;
                }
            }
        }
        
        /// <summary>
        /// Resets both positions, detaches the scroll area and layout from the container, empties
        /// the layout and returns any reels, leaving the panel ready for a new placeholder or score
        /// pass.
        /// </summary>
        private void Clear()
        {
            _scrollArea.TransformModel.Position = Vector2D.Zero;
            _horizontalLayout.TransformModel.Position = Vector2D.Zero;
            
            _container.RemoveChild(_scrollArea);
            _container.RemoveChild(_horizontalLayout);
            
            _scrollArea.RemoveContent(_horizontalLayout);
            _horizontalLayout.RemoveAll();
            
            ReturnPlaceholdersToPool();
        }

        private void CancelScroll()
        {
            _scrollArea.ScrollBehaviour.Cancel();
        }

        /// <summary>
        /// One pooled icon per entry, in order; entries that are neither anonymous nor friend
        /// scores leave null in the array.
        /// </summary>
        private ScoreboardIcon[] GetScoreboardIcons(ScoreboardEntryViewModelBase[] viewModels, CancellationToken closeToken)
        {
            var numberOfPlayers = viewModels.Length;

            var icons = new ScoreboardIcon[numberOfPlayers];
            
            for (var i = 0; i < numberOfPlayers; i++)
            {
                var viewModel = viewModels[i];
                closeToken.ThrowIfCancellationRequested();

                var pooledIcon = _iconPool.TakePooled();
                var icon = pooledIcon.Object;

                var scoreboardIcon = GetScoreboardItem(closeToken, viewModel, icon, pooledIcon);

                icon.Tapped += () =>
                {
                    // A tap stops any scroll in progress before the entry's click action runs.
                    CancelScroll();
                    viewModel.DoClick();
                };
                
                
                icon.LongTapped += viewModel.DoLongTap;

                icons[i] = scoreboardIcon;
            }

            return icons;
        }

        private ScoreboardIcon GetScoreboardItem(CancellationToken closeToken, ScoreboardEntryViewModelBase viewModel,
            FriendScoreboardIcon icon, PooledNode<FriendScoreboardIcon> pooledIcon)
        {
            ScoreboardIcon scoreboardIcon = null;
            if (viewModel is AnonymousPlaceholderViewModel)
            {
                icon.AsAnonymousView();
                scoreboardIcon = new ScoreboardIcon(pooledIcon, () => icon.AvatarFinishedLoading);
            }
            else if (viewModel is FriendScoreViewModel)
            {
                scoreboardIcon = GetFriendsScoreItem(closeToken, viewModel, icon, pooledIcon);
            }

            return scoreboardIcon;
        }

        private ScoreboardIcon GetFriendsScoreItem(CancellationToken closeToken, ScoreboardEntryViewModelBase viewModel,
            FriendScoreboardIcon icon, PooledNode<FriendScoreboardIcon> pooledIcon)
        {
            var friend = (FriendScoreViewModel) viewModel;

            icon.AsMe(friend.UserModel.IsMe)
                .WithName(friend.UserModel.FirstName)
                .WithAvatar(friend.UserModel.UserAvatar)
                .WithPlace(friend.Place);

            // Leader entries reach here only when they are also FriendScoreViewModel instances;
            // they show their score and ignore touches.
            if (viewModel is LeaderScoreViewModel leader)
            {
                icon.AsLeadersView(leader.Score).WithoutTouches();
            }

            return new ScoreboardIcon(pooledIcon, () => icon.AvatarFinishedLoading);
        }

        /// <summary>
        /// Example with 7 reels: reel 6 stops after 135 ms and reel 0 after 645 ms, while the
        /// centre reel stops at once.
        /// </summary>
        private Task StopPlaceholdersSpinning(int centerIconIndex)
        {
            var tasks = new Task[_pooledLoadingIconReels.Length];
            for (var i = _pooledLoadingIconReels.Length - 1; i >= 0; i--)
            {
                var delay = i == centerIconIndex
                    ? TimeSpan.Zero
                    : TimeSpan.FromMilliseconds(85 * (_pooledLoadingIconReels.Length - i) + 50);
                tasks[i] = StopReelAfterDelay(_pooledLoadingIconReels[i].Object, delay);
            }

            return Task.WhenAll(tasks);
        }

        private async Task StopReelAfterDelay(FriendScoreboardIconReel reel, TimeSpan delay)
        {
            // The delay ignores cancellation; ShowIcons checks its token once all reels have
            // stopped.
            await GameTimer.Wait(delay, FramePulse, CancellationToken.None);
            await reel.StopSpinning();
        }
        
        /// <summary>
        /// Each of these methods posts one fixed event name to a scene node's state machine.
        /// </summary>
        public void ItemContainer_MobileContainerShow()
        {
            _itemContainer.PostStateMachineEvent("MobileContainerShow");
        }

        public void ItemContainer_HaxeContainerShow()
        {
            _itemContainer.PostStateMachineEvent("HaxeContainerShow");
        }

        public void RightArrow_Show()
        {
            _rightArrow.PostStateMachineEvent("show");
        }

        public void RightArrow_Dis()
        {
            _rightArrow.PostStateMachineEvent("dis");
        }

        public void RightArrow_Hide()
        {
            _rightArrow.PostStateMachineEvent("hide");
        }

        public void RightArrowReverseBtn_Up()
        {
            _rightArrowReverseBtn.PostStateMachineEvent("up");
        }

        public void RightArrowRewindBtn_Up()
        {
            _rightArrowRewindBtn.PostStateMachineEvent("up");
        }

        public void RightArrowPlayBtn_Up()
        {
            _rightArrowPlayBtn.PostStateMachineEvent("up");
        }

        public void LeftArrow_Show()
        {
            _leftArrow.PostStateMachineEvent("show");
        }

        public void LeftArrow_Dis()
        {
            _leftArrow.PostStateMachineEvent("dis");
        }

        public void LeftArrow_Hide()
        {
            _leftArrow.PostStateMachineEvent("hide");
        }

        public void LeftArrowReverseBtn_Up()
        {
            _leftArrowReverseBtn.PostStateMachineEvent("up");
        }

        public void LeftArrowRewindBtn_Up()
        {
            _leftArrowRewindBtn.PostStateMachineEvent("up");
        }

        public void LeftArrowPlayBtn_Up()
        {
            _leftArrowPlayBtn.PostStateMachineEvent("up");
        }
        
        public void CenterButtonsContainer_ShowFacebookConnectBtn()
        {
            _centerButtonsContainer.PostStateMachineEvent("showFacebookConnectBtn");
        }

        public void CenterButtonsContainer_Hide()
        {
            _centerButtonsContainer.PostStateMachineEvent("hide");
        }
        
        /// <summary>
        /// Parents are looked up before their children, because the arrow buttons and placeholders
        /// are searched inside nodes found earlier.
        /// </summary>
        protected override void InitializeComponents()
        {
            _panel = _sceneObject.FindById<ControlNode>("panel");
            _itemContainer = _panel.FindById<ControlNode>("ItemContainer");
            _centerButtonsContainer = _panel.FindById<ControlNode>("centerButtonsContainer");
            _leftMarker = _panel.FindById<ScreenAlignmentNode>("leftMarker");
            _rightMarker = _panel.FindById<ScreenAlignmentNode>("rightMarker");
            _leftMarkerHaxe = _panel.FindById<ScreenAlignmentNode>("leftMarkerHaxe");
            _rightMarkerHaxe = _panel.FindById<ScreenAlignmentNode>("rightMarkerHaxe");
            _verticalMarker = _panel.FindById<ControlNode>("verticalMarker");
            _icons_ph = _itemContainer.FindById<ContainerNode>("icons_ph");
            _rightArrowWidget = _itemContainer.FindById<WidgetNode>("RightArrowWidget");
            _rightArrow = _itemContainer.FindById<WidgetNode>("RightArrow");
            _leftArrowWidget = _itemContainer.FindById<WidgetNode>("LeftArrowWidget");
            _leftArrow = _itemContainer.FindById<WidgetNode>("LeftArrow");
            _connectBtnPlaceholder = _centerButtonsContainer.FindById<ContainerNode>("ConnectBtnPlaceholder");
            _rightArrowReverseBtn = _rightArrow.FindById<ButtonNode>("ReverseBtn");
            _leftArrowReverseBtn = _leftArrow.FindById<ButtonNode>("ReverseBtn");
            _rightArrowRewindBtn = _rightArrow.FindById<ButtonNode>("RewindBtn");
            _leftArrowRewindBtn = _leftArrow.FindById<ButtonNode>("RewindBtn");
            _rightArrowPlayBtn = _rightArrow.FindById<ButtonNode>("PlayBtn");
            _leftArrowPlayBtn = _leftArrow.FindById<ButtonNode>("PlayBtn");
            base.InitializeComponents();
        }

        /// <summary>
        /// Bound by InitializeComponents from the scene object.
        /// </summary>
        public ControlNode _panel;
        public ControlNode _itemContainer;
        public ControlNode _centerButtonsContainer;
        public ScreenAlignmentNode _leftMarker;
        public ScreenAlignmentNode _rightMarker;
        public ScreenAlignmentNode _leftMarkerHaxe;
        public ScreenAlignmentNode _rightMarkerHaxe;
        public ControlNode _verticalMarker;
        public ContainerNode _icons_ph;
        public WidgetNode _rightArrowWidget;
        public WidgetNode _rightArrow;
        public WidgetNode _leftArrowWidget;
        public WidgetNode _leftArrow;
        public ContainerNode _connectBtnPlaceholder;
        public ButtonNode _rightArrowReverseBtn;
        public ButtonNode _leftArrowReverseBtn;
        public ButtonNode _rightArrowRewindBtn;
        public ButtonNode _leftArrowRewindBtn;
        public ButtonNode _rightArrowPlayBtn;
        public ButtonNode _leftArrowPlayBtn;
        
        /// <summary>
        /// Pairs a pooled entry icon with a getter for its avatar load task; disposing it hands the
        /// icon back.
        /// </summary>
        private sealed class ScoreboardIcon : IDisposable
        {
            private readonly PooledNode<FriendScoreboardIcon> _icon;
            private readonly Func<Task> _avatarFinishedLoading;

            public ScoreboardIcon(PooledNode<FriendScoreboardIcon> icon, Func<Task> avatarFinishedLoading)
            {
                _icon = icon;
                _avatarFinishedLoading = avatarFinishedLoading;
            }

            public ContainerNode Object => _icon;

            /// <summary>
            /// Calls the getter each time, so it returns the icon's current load task.
            /// </summary>
            public Task AvatarFinishedLoading => _avatarFinishedLoading();

            public void Dispose()
            {
                _icon.DisposeIfNotNull();
            }
        }
    }
}
