/*
 * Names and settings the progress panel uses from its scene: node ids, panel variants, and the
 * tooltip, slider, finish and flying point animation names. Each is a virtual property, so a
 * machine can subclass and rename a single entry. The icon index and size are static, so
 * constructing any instance overwrites them for every reader.
 */
namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	public class ProgressPanelConstants
	{
		/// <summary>
		/// Static with private setters, so the most recently constructed instance wins. Before any
		/// instance is constructed, both read 0.
		/// </summary>
		public static int IconIndex { get; private set; }
		public static int IconSize { get; private set; }

		public ProgressPanelConstants(int iconIndex, int iconSize)
		{
			IconIndex = iconIndex;
			IconSize = iconSize;
		}

		public virtual int RequiredStateId { get { return 1; } }

		public virtual string DigitDelimiter { get { return "_"; } }

		public virtual string ProgressPanel { get { return "progress_panel"; } }
		public virtual string IconsHolder { get { return "icons_holder"; } }
		public virtual string PanelWide { get { return "wide"; } }
		public virtual string PanelNormal { get { return "normal"; } }
		public virtual string PanelWideDisabled { get { return "grayscale_wide"; } }
		public virtual string PanelNormalDisabled { get { return "grayscale"; } }
		public virtual string ProgressBar { get { return "progress_bar"; } }
		public virtual string PointsText { get { return "points_txt"; } }
		public virtual string MaxPointsText { get { return "max_points_txt"; } }
		public virtual string TotalWinText { get { return "totalwin_txt"; } }
		public virtual string PrizeCoin { get { return "prize_coin"; } }
		public virtual string PrizeCoinSpinAnimation { get { return "spin"; } }

		public virtual string TooltipName { get { return "tooltip"; } }
		public virtual string TooltipWideShow { get { return "show_wide"; } }
		public virtual string TooltipNormalShow { get { return "show_normal"; } }
		public virtual string TooltipHide { get { return "hide"; } }

		public virtual string Slider { get { return "slider"; } }
		public virtual string SliderStaticAnimation { get { return "static"; } }
		public virtual string SliderMoveAnimation { get { return "move"; } }
		public virtual string SliderWinAnimation { get { return "win"; } }
		public virtual string SliderShineAnimation { get { return "shine"; } }
		public virtual string FinishObject { get { return "finish"; } }
		public virtual string FinishStaticAnimation { get { return "default"; } }
		public virtual string FinishMoveAnimation { get { return "move"; } }
		public virtual string FinishWinAnimation { get { return "win"; } }

		public virtual string PointStart { get { return "point_start"; } }
		public virtual string PointFly { get { return "point_fly"; } }
		public virtual string PointFlyAnimation { get { return "fly"; } }
		public virtual string PointInvisibleAnimation { get { return "default"; } }
		/// <summary>
		/// Returns the same "fly" as PointFlyAnimation, but each can be overridden separately.
		/// Several other entries also share values ("move", "win", "default"), so changing one
		/// leaves the others as they are.
		/// </summary>
		public virtual string PointFlyDuration { get { return "fly"; } }
		public virtual bool PointFlyAlong { get { return false; } }
	}
}
