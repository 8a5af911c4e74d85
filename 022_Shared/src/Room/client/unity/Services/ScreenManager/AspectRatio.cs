/*
 * Describes a fixed set of screen aspect ratios with derived lower and upper bounds, maps game
 * orientation to screen orientation, and keeps the game's default orthographic projection and
 * viewport in step with orientation and display size. ScreenManager picks the coordinate system
 * and projection from ScreenSettings by the current orientation. It first guesses that orientation
 * from the display size: portrait when width is not greater than height. An orientation change
 * sets the supported screen orientation at once but applies the new projection on the next frame,
 * while a display mode change refreshes only the viewport. Events fire only on an actual change of
 * orientation, projection or viewport.
 */
using System;
using System.Linq;
using Evtero;
using XLog;
using Linq.Extras;
using Evtero.Ext;
using Evtero.Platform;
using Evtero.Graphics;
using SYDENOR.Common.Logging;

namespace SYDENOR.Common.Screen
{
    public class AspectRatio
    {
        /// <summary>
        /// Looks the type up in All; any type without an entry there gets a new instance whose
        /// ratio is MinAspectRatio (4/3) and whose name is the type's ToString.
        /// </summary>
        public static AspectRatio GetAspectByType(AspectType type)
        {
            return All.FirstOrDefault(a => a.Type == type) ?? new AspectRatio(type, MinAspectRatio);
        }

        public AspectType Type { get; }
        public float Ratio { get; }
        public string Name { get; }

        /// <summary>
        /// Static fields initialize in textual order, so these six must stay above All, and All
        /// must stay above MinAspectRatio and MaxAspectRatio; reordering would put nulls into All
        /// or make the bounds fail.
        /// </summary>
        public static readonly AspectRatio Aspect4X3 = new AspectRatio(AspectType.Ratio4X3, 4f / 3f, "4x3");
        public static readonly AspectRatio Aspect3X2 = new AspectRatio(AspectType.Ratio3X2, 3f / 2f, "3x2");
        public static readonly AspectRatio Aspect5X3 = new AspectRatio(AspectType.Ratio5X3, 5f / 3f, "5x3");

        public static readonly AspectRatio Aspect16X9 = new AspectRatio(AspectType.Ratio16X9, 16f / 9f, "16x9");
        public static readonly AspectRatio Aspect18X9 = new AspectRatio(AspectType.Ratio18X9, 18f / 9f, "18x9");
        public static readonly AspectRatio Aspect19_5X9 = new AspectRatio(AspectType.Ratio19_5X9, 2.1653333f, "19.5x9");

        public static readonly AspectRatio[] All =
        {
            Aspect4X3,
            Aspect3X2,
            Aspect5X3,

            Aspect16X9,
            Aspect18X9,
            Aspect19_5X9
        };

        /// <summary>
        /// Bounds taken over All: the minimum is 4/3 from Aspect4X3 and the maximum is the ratio of
        /// Aspect19_5X9.
        /// </summary>
        public static readonly float MinAspectRatio = All.MinBy(item => item.Ratio).Ratio;
        public static readonly float MaxAspectRatio = All.MaxBy(item => item.Ratio).Ratio;

        /// <summary>
        /// Uses the enum member's ToString as the display name.
        /// </summary>
        public AspectRatio(AspectType type, float ratio) : this(type, ratio, type.ToString())
        {
        }

        public AspectRatio(AspectType type, float ratio, string name)
        {
            Type = type;
            Ratio = ratio;
            Name = name;
        }

        /// <summary>
        /// Never true for members of All or for GetAspectByType results, since their ratios lie
        /// within the bounds; only an instance built directly with a smaller ratio reports it.
        /// </summary>
        public bool LessThanMinAspectRatio
        {
            get { return Ratio < MinAspectRatio; }
        }

        public bool MoreThanMaxAspectRatio
        {
            get { return Ratio > MaxAspectRatio; }
        }

        public override string ToString()
        {
            return $"Type: {Type}, Ratio: {Ratio}, Name: {Name}";
        }
    }

    internal static class GameOrientationExtensions
    {
        /// <summary>
        /// Only Portrait maps to Portrait; every other GameOrientation value becomes Landscape.
        /// </summary>
        public static ScreenOrientation AsScreenOrientation(this GameOrientation orientation)
        {
            return orientation == GameOrientation.Portrait
                ? ScreenOrientation.Portrait
                : ScreenOrientation.Landscape;
        }

        /// <summary>
        /// A square size counts as portrait: 1000x1000 gives Portrait, while 1920x1080 gives
        /// Landscape.
        /// </summary>
        public static GameOrientation SuggestedOrientation(this Size size)
        {
            return size.Width <= size.Height
                ? GameOrientation.Portrait
                : GameOrientation.Landscape;
        }
    }


    public class ScreenManager : IGameOrientationProvider, IDisposable
    {
        /// <summary>
        /// The events start with no-op handlers, so they can be raised without a null check.
        /// </summary>
        public event Action<GameOrientation> OrientationChanged = (a) => { };
        public event Action<Rectangle> CoordinateSystemChanged = (a) => { };
        public event Action<RectangleF> ProjectionChanged = (a) => { };
        public event Action<Evtero.Graphics.ViewPort> ViewPortChanged = (a) => { };

        static readonly Logger Log = LogManager.Default.GetLogger(nameof(ScreenManager));

        readonly Evtero.Game _game;

        GameOrientation _orientation;
        public readonly ScreenSettings Settings;

        /// <summary>
        /// _orientation must be set before Projection is read, because Projection and
        /// CoordinateSystem choose their settings by it; the projection is applied before the
        /// viewport, which is built from that same projection.
        /// </summary>
        public ScreenManager(Evtero.Game game, ScreenSettings settings)
        {
            _game = game;
            Settings = settings;

            DisplayMode displayMode = game.GameView.CurrentDisplayMode;
            _orientation = displayMode.Size.SuggestedOrientation();

            UpdateProjectionState(Projection);
            UpdateRasterizerState(displayMode.Size, Projection);

            // Dispose removes this subscription; until then the game view holds a reference to the
            // manager and keeps calling it.
            game.GameView.DisplayModeChange += OnDisplayModeChanged;
        }

        /// <summary>
        /// Any orientation other than Landscape uses the portrait settings.
        /// </summary>
        public Rectangle CoordinateSystem => _orientation != GameOrientation.Landscape ? Settings.PortraitCoordinateSystem : Settings.LandscapeCoordinateSystem;

        public RectangleF Projection => _orientation != GameOrientation.Landscape ? Settings.PortraitProjection : Settings.LandscapeProjection;

        /// <summary>
        /// The getter reports the applied orientation, so right after a set it still returns the
        /// old value until the next frame runs UpdateGameOrientation.
        /// </summary>
        public GameOrientation Orientation
        {
            get { return _orientation; }
            set { SetOrientation(value); }
        }

        public void Dispose()
        {
            _game.GameView.DisplayModeChange -= OnDisplayModeChanged;
        }

        /// <summary>
        /// Only the viewport is rebuilt for the new size; orientation is not re-derived from it and
        /// changes only through the Orientation setter.
        /// </summary>
        void OnDisplayModeChanged(DisplayMode displayMode)
        {
            Log.Info(LogCategory.UiEngine, $"Display mode changed: {displayMode}");
            UpdateRasterizerState(displayMode.Size, Projection);
        }

        void SetOrientation(GameOrientation orientation)
        {
            Log.Debug(LogCategory.UiEngine, $"SetOrientation[orientation:{orientation}]");

            // The platform's allowed orientation changes immediately, while projection, coordinate
            // system and events wait for the next frame via ExecuteOnNextFrame.
            SetSupportedOrientation(orientation);

            _game.ExecuteOnNextFrame(() => UpdateGameOrientation(orientation));
        }

        void SetSupportedOrientation(GameOrientation orientation)
        {
            Log.Debug(LogCategory.UiEngine, $"SetSupportedOrientation[orientation:{orientation}]");

            _game.GameView.SupportedOrientation = orientation.AsScreenOrientation();
        }

        void UpdateGameOrientation(GameOrientation orientation)
        {
            Log.Debug(LogCategory.UiEngine, $"UpdateOrientation[orientation:{orientation}]");

            // Compares against the orientation current when the deferred call runs, so setting
            // Portrait twice from Landscape raises the events once.
            if (orientation != _orientation)
            {
                _orientation = orientation;

                // The projection is updated before CoordinateSystemChanged and OrientationChanged
                // fire, so their handlers already see the new default projection.
                UpdateProjectionState(Projection);

                Log.Debug(LogCategory.UiEngine, $"CoordinateSystemChanged[coordinateSystem:{CoordinateSystem}]");
                CoordinateSystemChanged(CoordinateSystem);

                Log.Debug(LogCategory.UiEngine, $"OrientationChanged[orientation:{orientation}]");
                OrientationChanged(orientation);
            }

            // Runs whether or not the orientation changed, rebuilding the viewport from the
            // current display size and the projection for the applied orientation.
            UpdateRasterizerState(_game.GameView.CurrentDisplayMode.Size, Projection);
        }

        void UpdateRasterizerState(Size screenSize, RectangleF projection)
        {
            Log.Debug(LogCategory.UiEngine, $"UpdateViewPort[screenSize:{screenSize}]");

            // The viewport always covers the whole screen from (0,0) and carries the projection
            // rectangle.
            Evtero.Graphics.ViewPort viewPort = Evtero.Graphics.ViewPort.CreateViewPort(0, 0, screenSize.Width, screenSize.Height, ref projection);
            // The rasterizer context is replaced and ViewPortChanged raised only when the new
            // viewport differs from the game's current one.
            if (!viewPort.Equals(_game.GetCurrentViewPort()))
            {
                Evtero.Graphics.States.RasterizerContextDescription rasterizerDesc = new Evtero.Graphics.States.RasterizerContextDescription();
                rasterizerDesc.ViewPort = viewPort;
                rasterizerDesc.ViewPortEnable = true;

                // The state is fetched by the scissor flag, left at the description's default, and
                // the enabled viewport flag; the viewport is then set on the new context.
                _game.RenderSupport.DefaultRasterizerContext = new Evtero.Graphics.States.RasterizerContext(
                    _game.RenderSupport.RasterizerStatesManager.GetState(rasterizerDesc.ScissorTestEnable, rasterizerDesc.ViewPortEnable))
                {
                    ViewPort = viewPort
                };

                Log.Debug(LogCategory.UiEngine, $"ViewPortChanged[viewPort:{viewPort}]");
                ViewPortChanged(viewPort);
            }
        }

        void UpdateProjectionState(RectangleF projection)
        {
            Log.Debug(LogCategory.UiEngine, $"UpdateProjectionState[projection:{projection}]");

            // Skipped when the projection equals the game's current one, so ProjectionChanged
            // fires only on a real change.
            if (!projection.Equals(_game.GetCurrentProjection()))
            {
                Evtero.Graphics.States.ProjectionState projectionState =
                    new Evtero.Graphics.States.ProjectionState(Evtero.Graphics.States.ProjectionDescription.Orthogonal(projection));
                _game.RenderSupport.DefaultProjectionState = projectionState;

                Log.Debug(LogCategory.UiEngine, $"ProjectionChanged[projection:{projection}]");
                ProjectionChanged(projection);
            }
        }
    }
}
