/*
 * Works out how a screen of a given pixel size maps onto resource units whose height is fixed at
 * the resource height. The constructor stores its inputs and ranks the supported aspect ratios
 * against the screen's ratio. It takes the best one as ScreenRatio, and only then builds
 * GameCoordinateSystem, which reads ScreenRatio and ScreenSizeInResourceUnits. The coordinate
 * system and BasisAspectRatio are both anchored on the 3:2 ZeroPointAspectRatio, whose content
 * width is centred inside the wider or narrower screen area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using XLog;
using BRITEVEX.Shared.Logging;



namespace SYDENOR.Common.Screen
{
    public class ScreenController
    {
        #region Constructors

        public ScreenController(int resourceHeight, Size screenSizeInPixels)
        {
            Log.Info(LogCategory.UiEngine | LogCategory.Init,
                     $"Determining aspect. Screen size: {screenSizeInPixels}");

            // Save constructor data.
            _resourceHeight = resourceHeight;
            _screenSizeInPixels = screenSizeInPixels;

            // Determine the screen ratio.
            try
            {
                // Both fields must already be set here because the ratio search and the coordinate
                // calculation read them, and ScreenRatio must be set before
                // CalculateScreenCoordinateSystem, which branches on it.
                AllSupportedScreenRatiosByProximity = EnumerateClosestRatios().ToArray();
                ScreenRatio = AllSupportedScreenRatiosByProximity.First();
            }
            catch (InvalidOperationException e)
            {
                var message = $"Screen is unsupported [Width = {screenSizeInPixels.Width}, Height = {screenSizeInPixels.Height}]";
                Log.Warn(LogCategory.UiEngine | LogCategory.Init, message, e);
                // An InvalidOperationException raised during the ratio search is logged and
                // rethrown as UnsupportedScreenException, with the original kept as the inner
                // exception.
                throw new UnsupportedScreenException(message, e);
            }

            // Calculate game coordinate system.
            GameCoordinateSystem = CalculateScreenCoordinateSystem();

            Log.Info(LogCategory.UiEngine | LogCategory.Init,
                     $"Detected screen ratio: {ScreenRatio}. Detected coordinate system: {GameCoordinateSystem}");
        }

        #endregion

        #region Properties

        public AspectRatio BasisAspectRatio
        {
            get
            {
                // Caps the basis at 3:2: screens at least that wide get ZeroPointAspectRatio, and
                // narrower ones keep their own ratio.
                if (ScreenRatio.Ratio >= ZeroPointAspectRatio.Ratio) return ZeroPointAspectRatio;
                return ScreenRatio;
            }
        }

        public Rectangle GameCoordinateSystem { get; private set; }

        /// <summary>
        /// Scales the width so that the height equals _resourceHeight: a 2560x1440 screen with a
        /// resource height of 1080 gives scale 1.333 and width round(2560 / 1.333) = 1920, so the
        /// result is 1920x1080.
        /// </summary>
        public Size ScreenSizeInResourceUnits
        {
            get
            {
                // Intermediate scale. To determine the positioning of the screen content.
                var scale = _screenSizeInPixels.Height / (float)_resourceHeight;

                // The actual screen width in resource units.
                // We assume that the height of the coordinate system is always _resourceHeight resource units.
                var resourceWidth = (int)Math.Round(_screenSizeInPixels.Width / scale);

                return new Size(resourceWidth, _resourceHeight);
            }
        }

        public AspectRatio ScreenRatio { get; private set; }
        public AspectRatio[] AllSupportedScreenRatiosByProximity { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// For any type other than LessThan4X3, the rectangle spans the full
        /// ScreenSizeInResourceUnits, shifted left by half the surplus over the 3:2 width: with a
        /// resource height of 1080 and a 1920x1080 screen it is (-150, 0, 1920, 1080).
        /// </summary>
        private Rectangle CalculateScreenCoordinateSystem()
        {
            var requiredRatio = ZeroPointAspectRatio.Ratio;
            // Width of the 3:2 content area in resource units, e.g. round(1080 * 1.5) = 1620.
            var requiredWidth = (int)Math.Round(_resourceHeight * requiredRatio);

            // In the narrow-screen branch the width is fixed at 4:3 of the resource height and the
            // height grows to match the screen ratio, with the extra height placed above y = 0.
            // With height 1080 and ratio 1.25, actualWidth is 1440, actualHeight is 1152 and
            // reservedWidth is (1440 - 1620) / 2 = -90, giving (90, -72, 1440, 1152).
            if (ScreenRatio.Type == AspectType.LessThan4X3)
            {
                var actualWidth = (int)(_resourceHeight * 4.0f / 3.0f);
                var actualHeight = (int)(actualWidth / ScreenRatio.Ratio);
                var reservedWidth = (actualWidth - requiredWidth) / 2;

                // NOTE: we force the width no matter how narrow the screen is
                return new Rectangle(
                    -reservedWidth,
                    _resourceHeight - actualHeight,
                    actualWidth,
                    actualHeight);
            }

            // Else it is supposed that ScreenSizeInResourceUnits is calculated and its height exactly equals
            // _resourceHeight. 

            var reservedWidthForContent = (ScreenSizeInResourceUnits.Width - requiredWidth) / 2;

            // NOTE: we force the width no matter how narrow the screen is
            return new Rectangle(
                -reservedWidthForContent,
                0,
                ScreenSizeInResourceUnits.Width,
                _resourceHeight);
        }

        private IEnumerable<AspectRatio> EnumerateClosestRatios()
        {
            float width = _screenSizeInPixels.Width;
            float height = _screenSizeInPixels.Height;
            // Supported ratios up to 0.01 above width/height are kept, widest first, so the first
            // element is the nearest one not meaningfully wider than the screen.
            var screenRatio = width / height;

            // Add a 0.01 error margin when identifying wide or very tall screens.
            var closestRatios =
                AspectRatio.All.Where(r => r.Ratio <= screenRatio + 0.01).OrderByDescending(r => r.Ratio).ToArray();

            // When no supported ratio fits, a single LessThan4X3 entry carrying the exact screen
            // ratio is used, so the sequence is never empty.
            if (closestRatios.Length == 0) closestRatios = new[] { new AspectRatio(AspectType.LessThan4X3, screenRatio) };

            return closestRatios;
        }

        #endregion

        #region Fields

        public static readonly AspectRatio ZeroPointAspectRatio = AspectRatio.Aspect3X2;
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ScreenController), null);

        private readonly int _resourceHeight;
        private readonly Size _screenSizeInPixels;

        #endregion
    }

    /// <summary>
    /// Thrown by the ScreenController constructor when the screen ratio cannot be determined.
    /// </summary>
    public class UnsupportedScreenException : Exception
    {
        public UnsupportedScreenException(string message) : base(message) { }
        public UnsupportedScreenException(string message, Exception inner) : base(message, inner) { }
    }
}
