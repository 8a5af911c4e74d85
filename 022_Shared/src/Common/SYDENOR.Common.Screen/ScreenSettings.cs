/*
 * Derives the game's virtual coordinate systems from the device display mode and a target
 * resolution height. The display is normalised to landscape, and its ratio is matched to the
 * widest known aspect type not exceeding it. A resource area, resolutionHeight tall and
 * resolutionHeight times the zero-point ratio wide, is then centred inside a landscape rectangle
 * and a portrait rectangle sized to the screen's ratio. Ratios outside the supported range are
 * clamped first, and every result is fixed in the constructor.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Platform;
using Evtero.Graphics;
using Evtero.Utils;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using XLog;

namespace SYDENOR.Common.Screen
{
	public class ScreenSettings : IScreenSettings
	{
		private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(ScreenSettings)}");

		/// <summary>
		/// Reference aspect: the resource area's width is resolutionHeight times this ratio, and
		/// BasisAspectRatio never exceeds it.
		/// </summary>
		public static readonly AspectRatio ZeroPointAspectRatio = AspectRatio.Aspect3X2;
		public readonly Size LandscapeSize;
		public readonly int ResolutionHeight;

		public readonly Rectangle LandscapeCoordinateSystem;
		public readonly Rectangle PortraitCoordinateSystem;
		public readonly RectangleF LandscapeProjection;
		public readonly RectangleF PortraitProjection;

		public readonly AspectRatio ScreenRatio;

		/// <summary>
		/// Known aspect types no wider than the screen, allowing a 0.01 tolerance, ordered widest
		/// first; element 0 supplies ScreenRatio's type and name.
		/// </summary>
		public readonly AspectType[] SupportedAspectTypesByProximity;

		public ScreenSettings(DisplayMode displayMode, int resolutionHeight)
		{
			Log.Info(LogCategory.UiEngine | LogCategory.Init, $"Desired display mode: {displayMode}");

			ResolutionHeight = resolutionHeight;

			// For a 1080×2340 mode, LandscapeSize is 2340×1080 and aspectRatio is about 2.167.
			LandscapeSize = GetLandscapeSize(displayMode);
			float aspectRatio = (float)LandscapeSize.Width / LandscapeSize.Height;

			SupportedAspectTypesByProximity = GetClosestAspectTypes(aspectRatio);

			AspectRatio supportedAspectByType = AspectRatio.GetAspectByType(SupportedAspectTypesByProximity[0]);
			// Keeps the matched type and name but the screen's exact ratio, so later sizing uses
			// the real proportions.
			ScreenRatio = new AspectRatio(supportedAspectByType.Type, aspectRatio, supportedAspectByType.Name);

			Log.Info(LogCategory.UiEngine | LogCategory.Init, $"Game screen resolved. {LandscapeSize}, {this.ScreenRatio}");

			// The resource area's width: with resolutionHeight 640 and a zero-point ratio of 1.5,
			// it is 960.
			int resourceUnit = Convert.ToInt32(Math.Round(resolutionHeight * ZeroPointAspectRatio.Ratio));
			LandscapeCoordinateSystem = CalculateLanscapeCoordinateSystem(LandscapeSize, ScreenRatio, resourceUnit, resolutionHeight);
			PortraitCoordinateSystem = CalculatePortraitCoordinateSystem(LandscapeSize, ScreenRatio, resourceUnit, resolutionHeight);

			LandscapeProjection = Rectangle.ToRectangleF(LandscapeCoordinateSystem);
			PortraitProjection = Rectangle.ToRectangleF(PortraitCoordinateSystem);
		}

		/// <summary>
		/// The narrower of the two ratios: a screen narrower than the zero-point ratio is returned
		/// as is, and a wider one yields the zero-point ratio.
		/// </summary>
		public AspectRatio BasisAspectRatio =>
			ScreenRatio.Ratio < ZeroPointAspectRatio.Ratio ? ScreenRatio : ZeroPointAspectRatio;

		public AspectRatio AspectRatio => ScreenRatio;

		static AspectType[] GetClosestAspectTypes(float ratio)
		{
			AspectType[] types = AspectRatio.All
				.Where(ar => ar.Ratio < ratio || (ar.Ratio - ratio).IsInsignificant(0.01f))
				.OrderByDescending(r => r.Ratio)
				.Select(r => r.Type)
				.ToArray();
			// If no known ratio is at or below the screen's, a single default AspectType keeps
			// index 0 valid for the constructor.
			if (types.Length == 0)
			{
				types = new AspectType[1];
			}

			return types;
		}

		/// <summary>
		/// Putting the longer side first makes the result the same whichever way the device is
		/// currently held.
		/// </summary>
		static Size GetLandscapeSize(DisplayMode mode)
		{
			int longerSide = Math.Max(mode.Width, mode.Height);
			int shorterSide = Math.Min(mode.Width, mode.Height);
			return new Size(longerSide, shorterSide);
		}

		/// <summary>
		/// An out-of-range ratio is clamped to MinAspectRatio through MaxAspectRatio and sized by
		/// the ratio alone. Otherwise the real size is used, which gives the same width formula.
		/// </summary>
		static Rectangle CalculateLanscapeCoordinateSystem(Size landscapeSize, AspectRatio screenRatio, int resourceWidth, int resourceHeight)
		{
			if (screenRatio.LessThanMinAspectRatio || screenRatio.MoreThanMaxAspectRatio)
			{
				return CalculateFixedHeightCoordinateSystem(MathHelper.Clamp(screenRatio.Ratio, AspectRatio.MinAspectRatio, AspectRatio.MaxAspectRatio), resourceWidth, resourceHeight);
			}

			return CalculateFixedHeightCoordinateSystem(landscapeSize, resourceWidth, resourceHeight);
		}

		static Rectangle CalculatePortraitCoordinateSystem(Size landscapeSize, AspectRatio screenRatio, int resourceWidth, int resourceHeight)
		{
			if (screenRatio.LessThanMinAspectRatio || screenRatio.MoreThanMaxAspectRatio)
			{
				return CalculateFixedWidthCoordinateSystem(MathHelper.Clamp(screenRatio.Ratio, AspectRatio.MinAspectRatio, AspectRatio.MaxAspectRatio), resourceWidth, resourceHeight);
			}

			return CalculateFixedWidthCoordinateSystem(new Size(landscapeSize.Height, landscapeSize.Width), resourceWidth, resourceHeight);
		}

		/// <summary>
		/// Height is fixed at resourceHeight and width follows the ratio. X is minus half the
		/// surplus, so the resource area sits centred: 640 × 2.167 ≈ 1387, X = -(1387 - 960) / 2 =
		/// -213.
		/// </summary>
		static Rectangle CalculateFixedHeightCoordinateSystem(float aspectRatio, int resourceWidth, int resourceHeight)
		{
			int screenWidth = Convert.ToInt32(resourceHeight * aspectRatio);
			return new Rectangle(-CalculateHalfDelta(screenWidth, resourceWidth), 0, screenWidth, resourceHeight);
		}

		/// <summary>
		/// Portrait: width is resourceHeight and height is resourceHeight times the ratio. The
		/// rectangle is offset so its width centres over the resource width and the resource height
		/// centres within its height.
		/// </summary>
		static Rectangle CalculateFixedWidthCoordinateSystem(float aspectRatio, int resourceWidth, int resourceHeight)
		{
			int screenHeight = Convert.ToInt32(resourceHeight * aspectRatio);
			int offsetX = CalculateHalfDelta(resourceHeight, resourceWidth);
			int offsetY = CalculateHalfDelta(screenHeight, resourceHeight);
			return new Rectangle(-offsetX, -offsetY, resourceHeight, screenHeight);
		}

		/// <summary>
		/// Dividing by the screen height in resource units (1080 / 640 = 1.6875) turns 2340 px into
		/// about 1387, which is resolutionHeight times the screen ratio. Convert.ToInt32 rounds to
		/// the nearest integer, with ties going to even.
		/// </summary>
		static Rectangle CalculateFixedHeightCoordinateSystem(Size screenSize, int resourceWidth, int resourceHeight)
		{
			SizeF requestedScreeSizeInResourceUnits = CalculateScreenSizeInResourceUnits(screenSize.Width, screenSize.Height, resourceHeight);

			int screenWidth = Convert.ToInt32(screenSize.Width / requestedScreeSizeInResourceUnits.Height);
			return new Rectangle(-CalculateHalfDelta(screenWidth, resourceWidth), 0, screenWidth, resourceHeight);
		}

		/// <summary>
		/// landscapeSize arrives swapped here (1080×2340), so the height is 2340 / (1080 / 640) ≈
		/// 1387. offsetX = (640 - 960) / 2 = -160 puts X at 160, and offsetY = (1387 - 640) / 2 =
		/// 373 puts Y at -373.
		/// </summary>
		static Rectangle CalculateFixedWidthCoordinateSystem(Size screenSize, int resourceWidth, int resourceHeight)
		{
			SizeF requestedScreeSizeInResourceUnits = CalculateScreenSizeInResourceUnits(screenSize.Width, screenSize.Height, resourceHeight);

			int screenHeight = Convert.ToInt32(screenSize.Height / requestedScreeSizeInResourceUnits.Width);
			int offsetX = CalculateHalfDelta(resourceHeight, resourceWidth);
			int offsetY = CalculateHalfDelta(screenHeight, resourceHeight);
			return new Rectangle(-offsetX, -offsetY, resourceHeight, screenHeight);
		}

		/// <summary>
		/// Both callers pass resourceHeight as resourceUnit, so these are pixel sizes divided by
		/// the target height.
		/// </summary>
		static SizeF CalculateScreenSizeInResourceUnits(int width, int height, int resourceUnit)
		{
			float widthInZeroPointUnits = (float)width / resourceUnit;
			float heightInZeroPointUnits = (float)height / resourceUnit;
			return new SizeF(widthInZeroPointUnits, heightInZeroPointUnits);
		}

		/// <summary>
		/// Integer division truncates toward zero, so an odd difference loses half a unit: 427 / 2
		/// = 213 and -320 / 2 = -160.
		/// </summary>
		static int CalculateHalfDelta(int x, int y)
		{
			return (x - y) / 2;
		}
	}
}
