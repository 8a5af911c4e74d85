/*
 * Animates individual cells of a reel-engine grid as small spinning icon reels, while the stopped
 * icons stay in the engine's entities. InitializeIconsReel must run before the other members: it
 * builds the icon sources, the rotation provider and both renderers. Starting the first cell
 * switches to the rotating renderer and raises Animating. When the provider reports no active
 * cells after an update, the static renderer returns and Idle is raised. Draw refreshes cell
 * rectangles and advances the provider only while cells rotate, using the time saved by Update.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Graphics.Models;
using System;
using Evtero.Scene.V3;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;
using Evtero.Ext;
using System.Collections.Generic;
using Core.Utils;
using System.Linq;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.Renderers;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels {
    /// <summary>
    /// Scene Object that manages icons that rotates in a reel.
    /// </summary>
    public class IconReelIconsSceneObject : IconsSceneObject, IIconReelControl, IRotationProviderObserver, IIconReelFeedback {
        // Current state of the IconReel
        private IIconsRenderer _currentRenderer;
        // IconsRenderer that uses a single frame of the icon that doesnt moves
        private StaticIconsRenderer _staticRenderer;
        // IconsRenderer that renders icons that rotates in the reel
        private RotatingIconsRenderer _rotatingRenderer;

        /// <summary>
        /// These four sources are handed to the rotation provider. The initial source holds visible
        /// icons after replacement mapping, the rotation source yields the spin sequence, and the
        /// top-stop and stop sources hold the icon settling above and the icon a cell stops on.
        /// </summary>
        protected StoreIconSource _initialSource;
        protected IUpdatableIconSource _rotationSource;
        protected StoreIconSource _topStopSource;
        protected StoreIconSource _stopSource;

        // Icon rotation logic
        private IconReelRotationProvider _rotationProvider;
        // Icons source
        private ReelEngine _reelEngine;
        // Reels component index to access icons state
        private Index _drawableIndex;
        /// <summary>
        /// Component index for the entity position that UpdateCells reads.
        /// </summary>
        private Index _positionIndex;
        // Acceleration duration (in seconds)
        private float _accelerationDuration;
        // Deceleration duration (in seconds)
        private float _decelerationDuration;
        // Icons that cant be placed on top
        private IEnumerable<int> _prohibitedTopIcons;
        // Icons that can be replaced by bonus icons
        private IEnumerable<KeyValuePair<int, int>> _replacementIconsInfo;

        /// <summary>
        /// Time from the latest Update call, read by Draw to advance and render the rotation.
        /// </summary>
        public GameTime _time;

        /// <summary>
        /// Raised when a reel changes its state
        /// </summary>
        public event IconReelStateChangedDelegate OnReelStateChanged;
        // Raised when the whole reel changes its state
        public event IconReelSlotStateChangedDelegate OnSlotStateChanged;

        /// <summary>
        /// Starting with an empty prohibited list and an empty replacement map makes StopIconReel
        /// accept the first drawn top icon. VerifyIconsReplacement also returns ids unchanged until
        /// the setters are called.
        /// </summary>
        public IconReelIconsSceneObject(Game game)
            : base(game) {
            _prohibitedTopIcons = Array<int>.Empty;
            _replacementIconsInfo = new Dictionary<int, int>();
        }

        /// <summary>
        /// Configures the class for work
        /// </summary>
        /// <param name="reelEngine">The reel engine that is this class source of truth for drawable icons</param>
        /// <param name="iconsToRotate">IconId ordering that is used when rotating icons</param>
        /// <param name="accelerationDuration">The acceleration duration in seconds of an Icon that is rotating</param>
        /// <param name="decelerationDuration">The deceleration duration in seconds of an Icon that is stopping</param>
        /// <param name="invalidIconId">IconId to display for non-existing positions within the reel engine</param>
        /// <param name="inset">By how much the display areas are to shrink in relation to the reel symbols.</param>
        public void InitializeIconsReel(
            ReelEngine reelEngine,
            int[][] iconsToRotate,
            float accelerationDuration,
            float decelerationDuration,
            int invalidIconId,
            float inset = 0f) {

            _reelEngine = reelEngine;
            // Component indices are looked up once here and reused for every entity access.
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _positionIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            _accelerationDuration = accelerationDuration;
            _decelerationDuration = decelerationDuration;

            // Width is the reel count and height the line count. Every source and
            // InitializeTopStopIcons cover the grid with this size.
            var dimensions = new Evtero.Size(reelEngine.ReelConfig.ReelCount, reelEngine.ReelConfig.LineCount);
            _initialSource = new StoreIconSource(dimensions, invalidIconId, reelEngine.IconModel);
            _rotationSource = new SequentialIconSource(dimensions, reelEngine.IconModel, iconsToRotate);
            _topStopSource = new StoreIconSource(dimensions, invalidIconId, reelEngine.IconModel);
            _stopSource = new StoreIconSource(dimensions, invalidIconId, reelEngine.IconModel);

            // Must come after _rotationSource and _topStopSource exist, since it reads one and
            // fills the other.
            InitializeTopStopIcons();
            _rotationProvider = CreateRotationProvider();
            _staticRenderer = new StaticIconsRenderer(this, imageModel);
            _rotatingRenderer = new RotatingIconsRenderer(this, imageModel, reelEngine.ReelConfig.SymbolSize, dimensions, _rotationProvider, inset);
            // The reel starts idle, so the static renderer is active until a cell starts rotating.
            SwitchToRenderer(_staticRenderer);

            // UpdateCells takes the first ContainerNode child and uses its transform to map entity
            // positions into world space.
            var godMobNode = new ContainerNode(Game, 0);
            godMobNode.Initialize();
            AddChild(godMobNode);
        }

        // Creates a rotation provider
        protected virtual IconReelRotationProvider CreateRotationProvider() {
            return new IconReelRotationProvider(_initialSource, _topStopSource, _stopSource, _rotationSource, this);
        }

        /// <summary>
        /// Seeds every cell's top-stop icon with the next icon from that cell's rotation sequence.
        /// </summary>
        private void InitializeTopStopIcons() {
            for (var reel = 0; reel < _topStopSource.Dimensions.Width; reel++) {
                for (var line = 0; line < _topStopSource.Dimensions.Height; line++) {
                    SetTopStopIcon(reel, line, _rotationSource.GetNextIcon(reel, line).Id);
                }
            }
        }

        /// <summary>
        /// New sequences would leave stale top-stop icons, so they are seeded again from the new
        /// rotation source.
        /// </summary>
        public void UpdateRotatingIcons(int[][] iconsToRotate) {
            _rotationSource.UpdateIcons(iconsToRotate);
            InitializeTopStopIcons();
        }

        public void SetProhibitedTopIcons(IEnumerable<int> prohibitedTopIcons) {
            _prohibitedTopIcons = prohibitedTopIcons;
        }

        public void SetReplacementIconInfo(IEnumerable<KeyValuePair<int, int>> replacementIconsInfo) {
            _replacementIconsInfo = replacementIconsInfo;
        }

        public void SetVisibleIcon(int reel, int line, int iconId) {
            // The replaced id goes into the initial source, but the engine entity keeps the given
            // id. For example, with mapping {4 → 7}, SetVisibleIcon(0, 1, 4) stores 7 for the
            // animation and sets drawable 4 on the entity.
            var iconIdToStore = VerifyIconsReplacement(iconId);
            _initialSource.StoreIcon(reel, line, iconIdToStore);
            var icon = _reelEngine.GetStopedEntity(reel, line);
            // Cells without a stopped entity only update the initial source.
            if (icon != null) {
                icon.Set(_drawableIndex, iconId);
            }
        }

        private void SetTopStopIcon(int reel, int line, int iconId) {
            _topStopSource.StoreIcon(reel, line, iconId);
        }

        public void StartIconReel(int reel, int line, float speed) {
            // The state is read before starting so only the change from no active cells to some
            // active cells switches the renderer and raises Animating. Starting another cell while
            // others spin raises nothing.
            var hadAnyActiveIcons = _rotationProvider.HasAnyActiveIcons();
            _rotationProvider.StartRotation(reel, line, _accelerationDuration, speed);
            if (!hadAnyActiveIcons && _rotationProvider.HasAnyActiveIcons()) {
                // If it wasnt active and after starting to rotate an icon becomes active, change to rotation rendering mode
                SwitchToRenderer(_rotatingRenderer);
                // Reel is starting to rotate, send event
                OnSlotStateChanged?.Invoke(IconReelSlotState.Animating);
            }
        }

        public void StartIconReel(ReelLocation location, float speed) {
            StartIconReel(location.ReelIndex, location.LineIndex, speed);
        }

        public void StartMultipleIconReel(float speed, params ReelLocation[] locations) {
            // A null or empty array does nothing. Otherwise the cells start in array order, so at
            // most the first activating one raises Animating.
            if (locations == null || locations.Length == 0) {
                return;
            }

            for (var i = 0; i < locations.Length; i++) {
                StartIconReel(locations[i].ReelIndex, locations[i].LineIndex, speed);
            }
        }

        public void ChangeIconReelSpeed(int reel, int line, float speed) {
            _rotationProvider.ChangeSpeed(reel, line, speed);
        }

        public void ChangeIconReelSpeed(ReelLocation location, float speed) {
            ChangeIconReelSpeed(location.ReelIndex, location.LineIndex, speed);
        }

        public void ChangeMultipleIconReelSpeed(float speed, params ReelLocation[] locations) {
            // A null or empty array does nothing. Each cell's speed changes in array order.
            if (locations == null || locations.Length == 0) {
                return;
            }

            for (var i = 0; i < locations.Length; i++) {
                ChangeIconReelSpeed(locations[i].ReelIndex, locations[i].LineIndex, speed);
            }
        }

        public void StopIconReel(int reel, int line, int iconId) {
            // The stop icon is stored before StopRotation so the provider can find the icon the
            // cell settles on.
            _stopSource.StoreIcon(reel, line, iconId);
            _rotationProvider.StopRotation(reel, line, _decelerationDuration);

            int topIconId;
            // Draws from the cell's rotation sequence until an icon outside the prohibited list
            // appears. The sequence must contain at least one allowed icon for the loop to end.
            do {
                topIconId = _rotationSource.GetNextIcon(reel, line).Id;
            }
            while (_prohibitedTopIcons.Contains(topIconId));
            SetTopStopIcon(reel, line, topIconId);

            // Records the final icon as visible, applying replacement mapping to the animation
            // source and setting the entity's drawable.
            SetVisibleIcon(reel, line, iconId);
        }

        public void StopIconReel(IconReelStopInfo stopInfo) {
            StopIconReel(stopInfo.Location.ReelIndex, stopInfo.Location.LineIndex, stopInfo.IconId);
        }

        public void StopMultipleIconReel(params IconReelStopInfo[] stopInfos) {
            // A null or empty array does nothing; otherwise each cell stops in array order.
            if (stopInfos == null || stopInfos.Length == 0) {
                return;
            }

            for (var i = 0; i < stopInfos.Length; i++) {
                StopIconReel(stopInfos[i].Location.ReelIndex, stopInfos[i].Location.LineIndex, stopInfos[i].IconId);
            }
        }

        public IconReelSlotState GetIconReelState(int reel, int line) {
            return _rotationProvider.GetRotationState(reel, line);
        }

        public IconReelSlotState GetIconReelState(ReelLocation location) {
            return GetIconReelState(location.ReelIndex, location.LineIndex);
        }

        /// <summary>
        /// Forwards per-cell state changes from the provider to subscribers of OnReelStateChanged.
        /// </summary>
        void IRotationProviderObserver.OnIconReelStateChanged(int reel, int line, IconReelSlotState newState) {
            OnReelStateChanged?.Invoke(reel, line, newState);
        }

        void IRotationProviderObserver.OnPostUpdateRotationProvider() {
            // Once no cell is active, drawing goes back to the static renderer and subscribers get
            // Idle.
            if (!_rotationProvider.HasAnyActiveIcons()) {
                // If no icon is rotating switch to static rendering mode
                SwitchToRenderer(_staticRenderer);
                // Reel stopped to rotating, send event
                OnSlotStateChanged?.Invoke(IconReelSlotState.Idle);
            }
        }

        /// <summary>
        /// Draws the icons with the current renderer.
        /// </summary>
        public override void Draw(RenderContext renderContext) {
            // Before InitializeIconsReel no renderer exists, so nothing is drawn.
            if (_currentRenderer != null) {
                // Update Rotation
                if (_rotationProvider.HasAnyActiveIcons()) {
                    // Cell rectangles are refreshed before the provider advances, so it works from
                    // the entities' current positions.
                    UpdateCells();
                    _rotationProvider.Update(_time);
                }

                _currentRenderer.UseIcons(DrawableIcons, IconDrawOrderComparer);
                _currentRenderer.RenderIcons(Game, _time, renderContext);
            }
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels) {
            base.Update(time, transformModel, customModels);
            _time = time;
        }

        private void SwitchToRenderer(IIconsRenderer renderer) {
            _currentRenderer = renderer;
        }

        /// <summary>
        /// The first pair whose key matches wins; without a match the id comes back unchanged. For
        /// example, pairs (4, 7) and (4, 8) map 4 to 7.
        /// </summary>
        private int VerifyIconsReplacement(int storeIconId) {
            foreach (var pair in _replacementIconsInfo) {
                if (pair.Key == storeIconId) {
                    storeIconId = pair.Value;
                    break;
                }
            }
            return storeIconId;
        }

        private void UpdateCells() {
            var symbolSize = _reelEngine.ReelConfig.SymbolSize;
            // The symbol's on-screen size is its configured size times this node's scale. For
            // example, 100×80 at scale 0.5 gives 50×40.
            var symbolScreenSize = new Vector2D(symbolSize.X * TransformModel.Scale.X, symbolSize.Y * TransformModel.Scale.Y);

            var containerNode = this.GetFirstChild<ContainerNode>();
            var calc = new IconReelScaleCalculator(this);

            for (var i = 0; i < _reelEngine.ReelConfig.ReelCount; i++) {
                for (var j = 0; j < _reelEngine.ReelConfig.LineCount; j++) {
                    var entity = _reelEngine.GetStopedEntity(i, j);
                    
                    // Cells without a stopped entity keep their previous rectangles in the
                    // provider.
                    if (entity == null) continue;
                    var localPosition = entity.Get<Vector2D>(_positionIndex);
                    var localCell = new RectangleF(localPosition.X, localPosition.Y, _reelEngine.ReelConfig.SymbolSize.X, _reelEngine.ReelConfig.SymbolSize.Y);

                    var worldPosition = containerNode.TransformModel.InvertTransformVector(localPosition);
                    // Only Y position and height are multiplied by the screen's vertical scale.
                    // With a screen size of 50×40 and ScreenScaleY 1.5, the world cell is 60 tall.
                    var worldCell = new RectangleF(worldPosition.X, worldPosition.Y * calc.ScreenScaleY, symbolScreenSize.X, symbolScreenSize.Y * calc.ScreenScaleY);

                    _rotationProvider.SetLocalCell(i, j, localCell);
                    _rotationProvider.SetWorldCell(i, j, worldCell);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            // The rotating renderer is released here and nulled, so a repeated Dispose skips it.
            _rotatingRenderer?.Dispose();
            _rotatingRenderer = null;
        }
    }

    /// <summary>
    /// Converts between projection units and display pixels for a node: screen scale is display
    /// size over projection plane size, and world scale adds the node's transform D component.
    /// </summary>
    public class IconReelScaleCalculator {
        public readonly float ScreenScaleX;
        public readonly float ScreenScaleY;
        public readonly float WorldScaleX;
        public readonly float WorldScaleY;

        public IconReelScaleCalculator(AbstractNode source) {
            // For example, a 1920-wide display over a 960-wide plane gives a ScreenScaleX of 2.
            ScreenScaleX = source.Game.GameView.CurrentDisplayMode.Width / source.Game.RenderSupport.DefaultProjectionState.Description.Planes.Width;
            ScreenScaleY = source.Game.GameView.CurrentDisplayMode.Height / source.Game.RenderSupport.DefaultProjectionState.Description.Planes.Height;

            var worldScale = source.TransformModel.WorldTransform.Transform.D;
            WorldScaleX = worldScale * ScreenScaleX;
            WorldScaleY = worldScale * ScreenScaleY;
        }

        /// <summary>
        /// Maps a node's world position to display pixels using the screen scales only.
        /// </summary>
        public Vector2D GetWorldPosition(AbstractNode node) {
            return new Vector2D {
                X = node.TransformModel.WorldTransform.Position.X * ScreenScaleX,
                Y = node.TransformModel.WorldTransform.Position.Y * ScreenScaleY
            };
        }
    }

    /// <summary>
    /// Grid cell address: reel (column) and line (row), as used by the overload methods.
    /// </summary>
    public struct ReelLocation {
        public readonly int ReelIndex;
        public readonly int LineIndex;

        public ReelLocation(int reelIndex, int lineIndex) {
            ReelIndex = reelIndex;
            LineIndex = lineIndex;
        }
    }

    /// <summary>
    /// Pairs a cell with the icon id it should stop on, for StopIconReel and StopMultipleIconReel.
    /// </summary>
    public struct IconReelStopInfo {
        public readonly ReelLocation Location;
        public readonly int IconId;

        public IconReelStopInfo(int reelIndex, int lineIndex, int iconId) {
            Location = new ReelLocation(reelIndex, lineIndex);
            IconId = iconId;
        }
    }
}
