/*
 * Holds the literal identifiers and timings for this bonus. These are state names driven on state
 * machines, node ids searched in the scene, and the round id that forms the scene path.
 */
namespace BRITEVEX.Machines.Slots.Bonus.ChooseActiveGameFieldForFsBonus
{
    public class ChooseActiveGameFieldForFsBonusConstants
    {
        /// <summary>
        /// The view inserts this id into its scene path, giving "bonus/round0/scene.object".
        /// </summary>
        public const int ChooseActiveGameFieldForFsBonusId = 0;
        public const int FinishTime = 3000;
        /// <summary>
        /// Passed to DelayAction in the restore animation before the wins are replayed.
        /// </summary>
        public const int RestoringTimeout = 500;

        /// <summary>
        /// Compared as a string with PrizeWin.WinType. A match selects the dim_another and
        /// win_another animations and switches item touch back on.
        /// </summary>
        public const string WinSecondClick = "1";

        /// <summary>
        /// Node names searched breadth-first in the scene. The animated frame is the "render" child
        /// of each node.
        /// </summary>
        public const string RenderTrgetWinState = "RT_win";
        public const string RenderTrgetGameManiaState = "RT_GM";
        public const string WinAnother = "win_another";
        public const string DimAnother = "dim_another";
        public const string WinStatic = "win_static";
        public const string WinAnotherStatic = "win_another_static";
        public const string ShowGameMania = "show_GM";
        public const string ShowFrame = "show_frame";
        public const string LoseStatic = "lose_static";
        public const string InstantWin = "instant_win";
        public const string Click = "click";

        public const string MysteryWinId = "mystery_win";
        public const string CharacterId = "character";
        public const string RenderTargetWinId = "RT_win";
        public const string ItemIntroId = "item_intro";
        public const int InstantWinChooseId = 0;
        public const int MysteryWinChooseId = 1;

        public const int IncreaseTotalWinTime = 2800;
        public const string RenderTargetCoinsId = "RT_coins";

        public const string WinTextId = "txt_win";
        public const string MinWinTextId = "txt_minWin";
        public const string MaxWinTextId = "txt_maxWin";
        public const string TimerSound = "timer_sound";
    }
}
