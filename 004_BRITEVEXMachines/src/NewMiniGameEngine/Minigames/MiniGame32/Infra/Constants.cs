/*
 * Holds the string ids, state names, name patterns and counts for the intro, round and win scenes,
 * all as compile-time constants grouped by scene. Each group starts with the scene file path, then
 * node ids, then the states each node can be switched to. Repeated nodes are given as a format
 * pattern with a {0} slot plus a Count, so a caller can build each name by formatting the pattern
 * with an index. Many states share the same text, such as "default" or "show", but each node keeps
 * its own constant, so one node's state can be renamed without touching the others.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame321
{
    public class Constants
    {

        #region === IntroScene ===
        /// <summary>
        /// IntroRound writes this same path as a literal in its ScenePath, so the two must be kept
        /// equal by hand.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";

        public const string IntroScene_StartId = "start";
        #endregion

        #region === RoundScene ===
        /// <summary>
        /// Node ids in the round scene come first, followed by the state names of each node and
        /// then the families of repeated nodes.
        /// </summary>
        public const string RoundScene_Path = "bonus/round/scene.object";

        public const string RoundScene_BgSoundId = "bg_sound";
        public const string RoundScene_GiftsAllId = "gifts_all";
        public const string RoundScene_FlySoundId = "fly_sound";

        public const string RoundScene_LucyLaughId = "lucy_laugh";
        public const string RoundScene_LucyWinkId = "lucy_wink";

        public const string RoundScene_FinalSnowId = "final_snow";
        public const string RoundScene_WinLightId = "win_light";
        public const string RoundScene_PicksLightId = "picks_light";

        public const string RoundScene_MaryChristmasTxtId = "mary_christmas_txt";
        public const string RoundScene_PrizesAwardedTxtId = "prizes_awarded_txt";
        public const string RoundScene_ChooseGiftTxtId = "choose_gift_txt";

        public const string RoundScene_CentrPlaceholderId = "centr_placeholder";
        public const string RoundScene_FyParticleId = "fy_particle";
        public const string RoundScene_FlyPicksId = "fly_picks";
        public const string RoundScene_TxtTotalWinId = "txt_total_win";
        public const string RoundScene_TxtPicksId = "txt_picks";

        public const string RoundScene_FlyCharacterId = "fly_character";
        public const string RoundScene_LucyId = "lucy";

        public const string RoundScene_FinalSnow_DefaultState = "default";
        public const string RoundScene_FinalSnow_OnState = "on";

        public const string RoundScene_WinLight_DefaultState = "default";
        public const string RoundScene_WinLight_ShowState = "show";

        public const string RoundScene_PicksLight_DefaultState = "default";
        public const string RoundScene_PicksLight_ShowState = "show";

        public const string RoundScene_MaryChristmasTxt_DefaultState = "default";
        public const string RoundScene_MaryChristmasTxt_ShowState = "show";

        public const string RoundScene_PrizesAwardedTxt_DefaultState = "default";
        public const string RoundScene_PrizesAwardedTxt_ShowState = "show";

        /// <summary>
        /// Only "off" is a fixed state for this text; the others are built by formatting, e.g.
        /// string.Format(RoundScene_ChooseGiftTxt_PickStatePattern, 2) gives "pick2".
        /// </summary>
        public const string RoundScene_ChooseGiftTxt_OffState = "off";
        public const string RoundScene_ChooseGiftTxt_DelayStatePattern = "delay{0}";
        public const string RoundScene_ChooseGiftTxt_PickStatePattern = "pick{0}";
        public const string RoundScene_ChooseGiftTxt_DefaultStatePattern = "default{0}";

        public const string RoundScene_FyParticle_DefaultState = "default";
        public const string RoundScene_FyParticle_ShowState = "show";


        public const string RoundScene_FlyPicks_DefaultState = "default";
        public const string RoundScene_FlyPicks_CentrState = "centr";
        public const string RoundScene_FlyPicks_ScoreState = "score";
        public const string RoundScene_FlyPicks_AppearState = "appear";

        public const string RoundScene_FlyCharacter_FlyPersonsId = "fly_persons";

        public const string RoundScene_FlyCharacter_DefaultState = "default";
        public const string RoundScene_FlyCharacter_StaticState = "static";
        public const string RoundScene_FlyCharacter_ShowState = "show";

        /// <summary>
        /// This is the same text as the two box_item patterns under Items, but it is a separate
        /// constant because it belongs to the fly_persons node.
        /// </summary>
        public const string RoundScene_FlyCharacter_FlyPersons_BoxItemStatePattern = "box_item_{0}";

        public const string RoundScene_Lucy_LucyStatePattern = "lucy_{0}";
        public const string RoundScene_Lucy_StaticState = "static";

        /// <summary>
        /// Formatting this pattern with each of the RoundScene_Renders_Count indexes gives the
        /// three render node names; each render holds a renderVideo child with default and show
        /// states.
        /// </summary>
        public const string RoundScene_Renders_Pattern = "render{0}";
        public const int RoundScene_Renders_Count = 3;

        public const string RoundScene_Renders_RenderVideoId = "renderVideo";
        public const string RoundScene_Renders_RenderVideo_DefaultState = "default";
        public const string RoundScene_Renders_RenderVideo_ShowState = "show";

        public const string RoundScene_SnowFights_Pattern = "snow_fight_{0}";
        public const int RoundScene_SnowFights_Count = 2;

        public const string RoundScene_SnowFights_DefaultState = "default";
        public const string RoundScene_SnowFights_ShowState = "show";

        public const string RoundScene_Rts_Pattern = "rt_{0}";
        /// <summary>
        /// There are 18 rt nodes, the same as RoundScene_Items_Count, and each can switch between
        /// showing a character and showing a value.
        /// </summary>
        public const int RoundScene_Rts_Count = 18;

        public const string RoundScene_Rts_DefaultState = "default";
        public const string RoundScene_Rts_ShowCharacterState = "show_character";
        public const string RoundScene_Rts_ShowValueState = "show_value";

        public const string RoundScene_Items_Pattern = "item_{0}";
        public const int RoundScene_Items_Count = 18;

        public const string RoundScene_Items_DimmedCharactersId = "dimmed_characters";
        public const string RoundScene_Items_ValueTxtId = "value_txt";
        public const string RoundScene_Items_ItemsBoxId = "items_box";

        /// <summary>
        /// Item states come in value and character pairs for win, dimmed and restore, plus a
        /// default state and an up state.
        /// </summary>
        public const string RoundScene_Items_DefaultState = "default";
        public const string RoundScene_Items_WinValueState = "win_value";
        public const string RoundScene_Items_RestoreCharacterState = "restore_character";
        public const string RoundScene_Items_UpState = "up";
        public const string RoundScene_Items_DimmedCharacterState = "dimmed_character";
        public const string RoundScene_Items_DimmedValueState = "dimmed_value";
        public const string RoundScene_Items_RestoreValueState = "restore_value";
        public const string RoundScene_Items_WinCharacterState = "win_character";

        public const string RoundScene_Items_DimmedCharacters_BoxItemStatePattern = "box_item_{0}";
        public const string RoundScene_Items_ItemsBox_BoxItemStatePattern = "box_item_{0}";

        /// <summary>
        /// The person nodes are named by formatting this pattern with each of the
        /// RoundScene_Persons_Count indexes, which is four.
        /// </summary>
        public const string RoundScene_Persons_Pattern = "person_{0}";

        public const int RoundScene_Persons_Count = 4;

        public const string RoundScene_Persons_DefaultState = "default";
        public const string RoundScene_Persons_MoveState = "move";
        public const string RoundScene_Persons_StaticState = "static";
        public const string RoundScene_Persons_AppearState = "appear";

        #endregion

        #region === WinScene ===
        public const string WinScene_Path = "bonus/win/scene.object";

        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_PagesId = "pages";

        /// <summary>
        /// There are two formula text nodes, and their names are built from the pattern with
        /// WinScene_FormulaTexts_Count.
        /// </summary>
        public const string WinScene_FormulaTexts_Pattern = "formula_text{0}";
        public const int WinScene_FormulaTexts_Count = 2;

        /// <summary>
        /// The pages node switches to one of these two states, depending on whether the result is
        /// shown as a win or a loss.
        /// </summary>
        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_LoseState = "lose";
        #endregion
    }
}
