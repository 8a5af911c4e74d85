/*
 * Collects the scene paths, element ids and state names this minigame's code uses for its intro,
 * panel, four round and win scenes. Constant names follow the pattern Scene_Element_State, so each
 * name tells which scene and element it belongs to. Values ending in Pattern hold a {0}
 * placeholder for a number, and the matching Count says how many numbered elements there are. Each
 * value is plain string data, so changing a value changes what gets looked up, while renaming a
 * constant does not.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame10
{
    public class Constants
    {
        /// <summary>
        /// Path of the intro scene; the root id, start id and root states below all belong to this
        /// scene.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";

        public const string IntroScene_RootId = "root";

        public const string IntroScene_Root_StartId = "start";

        public const string IntroScene_Root_DefaultState = "default";

        public const string IntroScene_Root_FadeoutState = "fadeout";

        /// <summary>
        /// Path of the panel scene; the ids that follow name its sounds, deep meter, indicator,
        /// total win, instructions and level transition elements.
        /// </summary>
        public const string PanelScene_Path = "bonus/panel/scene.object";

        public const string PanelScene_TransitionSoundId = "transition_sound";

        public const string PanelScene_BgSoundId = "bg_sound";

        public const string PanelScene_DeepMeterId = "deep_meter";

        public const string PanelScene_IndicatorId = "indicator";

        public const string PanelScene_TotalWinId = "total_win";

        public const string PanelScene_InstructionsId = "instructions";

        public const string PanelScene_LevelTransitionId = "level_transition";

        /// <summary>
        /// Several elements share the state value "default", but each has its own constant, so one
        /// can change without affecting the others.
        /// </summary>
        public const string PanelScene_TransitionSound_DefaultState = "default";

        public const string PanelScene_TransitionSound_TransitionState = "transition";

        public const string PanelScene_BgSound_DefaultState = "default";

        public const string PanelScene_BgSound_OffState = "off";

        /// <summary>
        /// Pattern with a {0} placeholder; String.Format(pattern, 2) gives "idle_2", so one
        /// constant names the idle state for every level.
        /// </summary>
        public const string PanelScene_DeepMeter_IdleStatePattern = "idle_{0}";

        /// <summary>
        /// The same level_{0} value also appears for the instruction and the level transition, so
        /// one level number yields matching state names in all three elements.
        /// </summary>
        public const string PanelScene_DeepMeter_LevelStatePattern = "level_{0}";

        public const string PanelScene_Indicator_DefaultState = "default";

        /// <summary>
        /// The indicator has three states: default, green and red.
        /// </summary>
        public const string PanelScene_Indicator_GreenState = "green";

        public const string PanelScene_Indicator_RedState = "red";

        /// <summary>
        /// The instruction is a child of the instructions element; the parent switches between hide
        /// and show, and the child picks a level state.
        /// </summary>
        public const string PanelScene_Instructions_InstructionId = "instruction";

        public const string PanelScene_Instructions_HideState = "hide";

        public const string PanelScene_Instructions_ShowState = "show";

        public const string PanelScene_Instructions_Instruction_LevelStatePattern = "level_{0}";

        public const string PanelScene_LevelTransition_IdleStatePattern = "idle_{0}";

        public const string PanelScene_LevelTransition_LevelStatePattern = "level_{0}";

        /// <summary>
        /// The level transition has Levels_Count (4) numbered children named from this pattern; the
        /// pattern alone does not fix whether numbering starts at 0 or 1.
        /// </summary>
        public const string PanelScene_LevelTransition_Levels_Pattern = "level_{0}";

        public const int PanelScene_LevelTransition_Levels_Count = 4;

        /// <summary>
        /// Path of the first round scene; its ids cover two sounds, the items group and the plants.
        /// </summary>
        public const string Round1Scene_Path = "bonus/round1/scene.object";

        public const string Round1Scene_ItemSoundId = "item_sound";

        public const string Round1Scene_ClickSoundId = "click_sound";

        public const string Round1Scene_ItemsId = "items";

        public const string Round1Scene_PlantsId = "plants";

        public const string Round1Scene_ItemSound_DefaultState = "default";

        public const string Round1Scene_ItemSound_WinState = "win";

        public const string Round1Scene_ItemSound_BigWinState = "big_win";

        public const string Round1Scene_ItemSound_LoseState = "lose";

        public const string Round1Scene_ClickSound_DefaultState = "default";

        public const string Round1Scene_ClickSound_ClickState = "click";

        /// <summary>
        /// Each round scene has seven items named from item_{0}, and each item has two children
        /// named from points{0}, as given by the Pointss count.
        /// </summary>
        public const string Round1Scene_Items_Items_Pattern = "item_{0}";

        public const int Round1Scene_Items_Items_Count = 7;

        /// <summary>
        /// Round 1 items have up, win, big_win, dim_win and dim_big states but no lose or dim_lose
        /// state, unlike the items in rounds 2 to 4.
        /// </summary>
        public const string Round1Scene_Items_Items_UpState = "up";

        public const string Round1Scene_Items_Items_WinState = "win";

        public const string Round1Scene_Items_Items_BigWinState = "big_win";

        public const string Round1Scene_Items_Items_DimWinState = "dim_win";

        public const string Round1Scene_Items_Items_DimBigState = "dim_big";

        public const string Round1Scene_Items_Items_Pointss_Pattern = "points{0}";

        public const int Round1Scene_Items_Items_Pointss_Count = 2;

        /// <summary>
        /// The plants element has a single anim state.
        /// </summary>
        public const string Round1Scene_Plants_AnimState = "anim";

        /// <summary>
        /// Round 2 repeats round 1's ids and values and adds lose and dim_lose item states; each
        /// round keeps its own constants, so one round can diverge from the others.
        /// </summary>
        public const string Round2Scene_Path = "bonus/round2/scene.object";

        public const string Round2Scene_ItemSoundId = "item_sound";

        public const string Round2Scene_ClickSoundId = "click_sound";

        public const string Round2Scene_ItemsId = "items";

        public const string Round2Scene_PlantsId = "plants";

        public const string Round2Scene_ItemSound_DefaultState = "default";

        public const string Round2Scene_ItemSound_WinState = "win";

        public const string Round2Scene_ItemSound_BigWinState = "big_win";

        public const string Round2Scene_ItemSound_LoseState = "lose";

        public const string Round2Scene_ClickSound_DefaultState = "default";

        public const string Round2Scene_ClickSound_ClickState = "click";

        public const string Round2Scene_Items_Items_Pattern = "item_{0}";

        public const int Round2Scene_Items_Items_Count = 7;

        /// <summary>
        /// The item states are listed in a different order than in round 1, but the order does not
        /// matter because every constant is looked up by its name.
        /// </summary>
        public const string Round2Scene_Items_Items_DimBigState = "dim_big";

        public const string Round2Scene_Items_Items_WinState = "win";

        public const string Round2Scene_Items_Items_UpState = "up";

        public const string Round2Scene_Items_Items_BigWinState = "big_win";

        public const string Round2Scene_Items_Items_LoseState = "lose";

        public const string Round2Scene_Items_Items_DimLoseState = "dim_lose";

        public const string Round2Scene_Items_Items_DimWinState = "dim_win";

        public const string Round2Scene_Items_Items_Pointss_Pattern = "points{0}";

        public const int Round2Scene_Items_Items_Pointss_Count = 2;

        public const string Round2Scene_Plants_AnimState = "anim";

        /// <summary>
        /// Round 3 lists the same names as round 2 in a different order, and all of the values are
        /// equal.
        /// </summary>
        public const string Round3Scene_Path = "bonus/round3/scene.object";

        public const string Round3Scene_ItemsId = "items";

        public const string Round3Scene_ItemSoundId = "item_sound";

        public const string Round3Scene_ClickSoundId = "click_sound";

        public const string Round3Scene_PlantsId = "plants";

        public const string Round3Scene_Items_Items_Pattern = "item_{0}";

        public const int Round3Scene_Items_Items_Count = 7;

        /// <summary>
        /// Round 3 items have the same seven states as round 2: big_win, win, up, dim_big, lose,
        /// dim_lose and dim_win.
        /// </summary>
        public const string Round3Scene_Items_Items_BigWinState = "big_win";

        public const string Round3Scene_Items_Items_WinState = "win";

        public const string Round3Scene_Items_Items_UpState = "up";

        public const string Round3Scene_Items_Items_DimBigState = "dim_big";

        public const string Round3Scene_Items_Items_LoseState = "lose";

        public const string Round3Scene_Items_Items_DimLoseState = "dim_lose";

        public const string Round3Scene_Items_Items_DimWinState = "dim_win";

        public const string Round3Scene_Items_Items_Pointss_Pattern = "points{0}";

        public const int Round3Scene_Items_Items_Pointss_Count = 2;

        /// <summary>
        /// Sound states for round 3 match those of the earlier rounds: default, win, big_win and
        /// lose for the item sound, and default and click for the click sound.
        /// </summary>
        public const string Round3Scene_ItemSound_DefaultState = "default";

        public const string Round3Scene_ItemSound_WinState = "win";

        public const string Round3Scene_ItemSound_BigWinState = "big_win";

        public const string Round3Scene_ItemSound_LoseState = "lose";

        public const string Round3Scene_ClickSound_DefaultState = "default";

        public const string Round3Scene_ClickSound_ClickState = "click";

        public const string Round3Scene_Plants_AnimState = "anim";

        /// <summary>
        /// Round 4 has no plants element, unlike rounds 1 to 3; its sounds and items otherwise
        /// mirror round 3.
        /// </summary>
        public const string Round4Scene_Path = "bonus/round4/scene.object";

        public const string Round4Scene_ItemSoundId = "item_sound";

        public const string Round4Scene_ClickSoundId = "click_sound";

        public const string Round4Scene_ItemsId = "items";

        public const string Round4Scene_ItemSound_DefaultState = "default";

        public const string Round4Scene_ItemSound_WinState = "win";

        public const string Round4Scene_ItemSound_BigWinState = "big_win";

        public const string Round4Scene_ItemSound_LoseState = "lose";

        public const string Round4Scene_ClickSound_DefaultState = "default";

        public const string Round4Scene_ClickSound_ClickState = "click";

        public const string Round4Scene_Items_Items_Pattern = "item_{0}";

        /// <summary>
        /// Round 4 also has seven items, each with two points children.
        /// </summary>
        public const int Round4Scene_Items_Items_Count = 7;

        public const string Round4Scene_Items_Items_BigWinState = "big_win";

        public const string Round4Scene_Items_Items_WinState = "win";

        public const string Round4Scene_Items_Items_UpState = "up";

        public const string Round4Scene_Items_Items_DimBigState = "dim_big";

        public const string Round4Scene_Items_Items_LoseState = "lose";

        public const string Round4Scene_Items_Items_DimLoseState = "dim_lose";

        public const string Round4Scene_Items_Items_DimWinState = "dim_win";

        public const string Round4Scene_Items_Items_Pointss_Pattern = "points{0}";

        public const int Round4Scene_Items_Items_Pointss_Count = 2;

        /// <summary>
        /// Path of the win scene; its ids name the pages, back_to_game and share elements.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";

        public const string WinScene_PagesId = "pages";

        public const string WinScene_BackToGameId = "back_to_game";

        public const string WinScene_ShareId = "share";

        /// <summary>
        /// The pages element holds the formula and total win texts and switches between a win state
        /// and a lose state.
        /// </summary>
        public const string WinScene_Pages_FormulaTextId = "formula_text";

        public const string WinScene_Pages_TotalWinTextId = "total_win_text";

        public const string WinScene_Pages_WinState = "win";

        public const string WinScene_Pages_LoseState = "lose";
    }
}
