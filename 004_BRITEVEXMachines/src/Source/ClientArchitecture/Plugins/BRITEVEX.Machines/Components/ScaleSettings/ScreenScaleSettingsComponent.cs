/*
 * Supplies per-layout scale factors chosen by the current screen's aspect ratio. The base class
 * holds one table mapping ScaleType to a factor for each supported aspect ratio. It picks the
 * table that matches ScreenSettings.ScreenRatio.Type on every query, so a change of screen ratio
 * takes effect on the next call. The concrete component fills only the 19.5:9 and 4:3 tables. The
 * 3:2, 5:3 and 16:9 tables stay empty, so those screens get the caller's default scale and
 * SettingsExist is false.
 */
using System.Collections.Generic;
using Linq.Extras;
using SYDENOR.Common.Screen;

namespace BRITEVEX.Machines.Slots.Components.ScaleSettings
{
	public class ScreenScaleSettingsComponent : ScreenScaleSettingsComponentBase
	{
		public ScreenScaleSettingsComponent(ScreenSettings screenSettings) : base(screenSettings)
		{
			SettingsRatio19_5X9 = new Dictionary<ScaleType, float>
						{
								      { ScaleType.DefaultLandscape, 0.88f },
								      { ScaleType.DefaultPortrait, 0.88f },
								      { ScaleType.Bonus, 0.88f },
								      { ScaleType.Wide, 0.88f },
								      { ScaleType.FourReels, 0.88f },
								      { ScaleType.EightReels, 0.88f },
								      { ScaleType.TenReels, 0.88f },
					      };

			// Example: on a 4:3 screen GetScaleOrDefault(ScaleType.Bonus) returns 0.833333333f; on
			// 16:9 it returns the default value, which is 1 unless one is given.
			SettingsRatio4X3 = new Dictionary<ScaleType, float>
					      {
								      { ScaleType.DefaultLandscape, 0.9f },
								      { ScaleType.DefaultPortrait, 0.815f },
								      { ScaleType.Bonus, 0.833333333f },
								      { ScaleType.Wide, 0.86f },
								      { ScaleType.FourReels, 0.9f },
								      { ScaleType.EightReels, 0.95f },
								      { ScaleType.TenReels, 0.955f }
					      };
		}
	}

	public abstract class ScreenScaleSettingsComponentBase : SlotComponentBase
	{
		private readonly ScreenSettings _screenSettings;

		/// <summary>
		/// Setters are protected so subclasses can replace whole tables; every table starts out
		/// empty.
		/// </summary>
		protected Dictionary<ScaleType, float> SettingsRatio4X3 { get; set; } = new Dictionary<ScaleType, float>();

		protected Dictionary<ScaleType, float> SettingsRatio3X2 { get; set; } = new Dictionary<ScaleType, float>();

		protected Dictionary<ScaleType, float> SettingsRatio5X3 { get; set; } = new Dictionary<ScaleType, float>();

		protected Dictionary<ScaleType, float> SettingsRatio16X9 { get; set; } = new Dictionary<ScaleType, float>();

		protected Dictionary<ScaleType, float> SettingsRatio19_5X9 { get; set; } = new Dictionary<ScaleType, float>();

		protected ScreenScaleSettingsComponentBase(ScreenSettings screenSettings)
		{
			_screenSettings = screenSettings;
		}

		public bool SettingsExist => !GetSettings(_screenSettings.ScreenRatio.Type).IsNullOrEmpty();

		public float GetScaleOrDefault(ScaleType scaleType, float defaultValue = 1)
		{
			// A null table or a missing key falls back to defaultValue; the table is looked up on
			// every call, not cached.
			var settings = GetSettings(_screenSettings.ScreenRatio.Type);

			if (settings == null || !settings.ContainsKey(scaleType))
				return defaultValue;

			return settings[scaleType];
		}

		private Dictionary<ScaleType, float> GetSettings(AspectType aspectType)
        {
            switch (aspectType)
            {
                case AspectType.Aspect4X3:
                    return SettingsRatio4X3;
                case AspectType.Aspect3X2:
                    return SettingsRatio3X2;
                case AspectType.Aspect5X3:
                    return SettingsRatio5X3;
                case AspectType.Aspect16X9:
                    return SettingsRatio16X9;
                case AspectType.Aspect19_5X9:
                    return SettingsRatio19_5X9;
                default:
                    // An aspect ratio not listed here gets a fresh empty table, so lookups fall
                    // back to the default and SettingsExist is false.
                    return new Dictionary<ScaleType, float>();
            }

        }
    }
}
