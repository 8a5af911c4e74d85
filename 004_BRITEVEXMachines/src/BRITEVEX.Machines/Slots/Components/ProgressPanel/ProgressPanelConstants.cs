namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	// Scene names, states and progress settings ProgressPanelComponent reads. A machine's subclass overrides the
	// names its scene uses. The progress icon (index and height in rows) is one per slot, so it is kept statically
	// for the components that find it on the reels without the panel's instance.
	public class ProgressPanelConstants
	{
		public static int IconIndex { get; private set; }
		public static int IconSize { get; private set; }

		public ProgressPanelConstants(int iconIndex, int iconSize)
		{
			IconIndex = iconIndex;
			IconSize = iconSize;
		}

		// id of the spin response's progressive state the panel shows
		public virtual int RequiredStateId { get { return 1; } }

		public virtual string DigitDelimiter { get { return "_"; } }

		// Panel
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

		// Tooltip
		public virtual string TooltipName { get { return "tooltip"; } }
		public virtual string TooltipWideShow { get { return "show_wide"; } }
		public virtual string TooltipNormalShow { get { return "show_normal"; } }
		public virtual string TooltipHide { get { return "hide"; } }

		// Slider
		public virtual string Slider { get { return "slider"; } }
		public virtual string SliderStaticAnimation { get { return "static"; } }
		public virtual string SliderMoveAnimation { get { return "move"; } }
		public virtual string SliderWinAnimation { get { return "win"; } }
		public virtual string SliderShineAnimation { get { return "shine"; } }
		public virtual string FinishObject { get { return "finish"; } }
		public virtual string FinishStaticAnimation { get { return "default"; } }
		public virtual string FinishMoveAnimation { get { return "move"; } }
		public virtual string FinishWinAnimation { get { return "win"; } }

		// Points flying from the progress icon to the slider
		public virtual string PointStart { get { return "point_start"; } }
		public virtual string PointFly { get { return "point_fly"; } }
		public virtual string PointFlyAnimation { get { return "fly"; } }
		public virtual string PointInvisibleAnimation { get { return "default"; } }
		public virtual string PointFlyDuration { get { return "fly"; } }
		public virtual bool PointFlyAlong { get { return false; } }
	}
}
