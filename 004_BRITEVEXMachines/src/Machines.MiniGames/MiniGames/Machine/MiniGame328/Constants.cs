/*
 * Collects the ids, state names, scene paths and counts that name objects in the bonus scenes.
 * These are an intro, a panel with scores, map and fireworks, five round scenes, a transition and
 * a win screen. Patterns carry a {0} slot filled by string.Format, and a _Count constant says how
 * many such objects exist. Names join scene, object and child ids from outer to inner, and end in
 * Id, State, Pattern, Path or Count.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328
{
    /// <summary>
    /// Every member is public const, so its value is compiled into each assembly that reads it;
    /// changing a value means rebuilding those callers too.
    /// </summary>
    public class Constants
    {

        /// <summary>
        /// Formatting with a level number gives that level's win state; for example, 3 gives
        /// "level_3_win", the same text as PanelScene_Map_Level3WinState. Editing this pattern or
        /// the fixed win states alone makes them disagree.
        /// </summary>
        public const string PanelScene_Map_LevelWinePattern = "level_{0}_win";

        /// <summary>
        /// Five rounds, the same number as the Round0Scene_Path through Round4Scene_Path scenes and
        /// the five score, firework and map holder slots.
        /// </summary>
        public const int Max_Rounds_Count = 5;

        /// <summary>
        /// IntroPopup in MiniGame327 loads this same path and hands this same start id to its
        /// handler.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";

        public const string IntroScene_StartId = "start";

        /// <summary>
        /// Panel scene ids follow; each later PanelScene_X_..._State constant is a state of the
        /// object named X.
        /// </summary>
        public const string PanelScene_Path = "bonus/panel/scene.object";

        public const string PanelScene_PickAgainId = "pick_again";

        public const string PanelScene_WinItemId = "win_item";

        public const string PanelScene_MapId = "map";

        public const string PanelScene_WinTextId = "win_text";

        public const string PanelScene_TotalWinGlowId = "total_win_glow";

        public const string PanelScene_PicksId = "picks";

        public const string PanelScene_TableTextId = "table_text";

        public const string PanelScene_RoundHolderId = "round_holder";

        public const string PanelScene_PickAgain_DefaultState = "default";

        public const string PanelScene_PickAgain_ShowState = "show";

        /// <summary>
        /// With PanelScene_Scores_Count at 5, formatting yields ids such as "score_2". Each of
        /// those holds a "score" child and takes the default, duration, move and show states.
        /// </summary>
        public const string PanelScene_Scores_Pattern = "score_{0}";

        public const int PanelScene_Scores_Count = 5;

        public const string PanelScene_Scores_ScoreId = "score";

        public const string PanelScene_Scores_DefaultState = "default";

        public const string PanelScene_Scores_DurationState = "duration";

        public const string PanelScene_Scores_MoveState = "move";

        public const string PanelScene_Scores_ShowState = "show";

        public const string PanelScene_WinItem_SkinId = "skin";

        public const string PanelScene_WinItem_DefaultState = "default";

        public const string PanelScene_WinItem_DuratoinState = "duratoin";

        public const string PanelScene_WinItem_MoveState = "move";

        public const string PanelScene_WinItem_ShowState = "show";

        /// <summary>
        /// Formatting with a round index picks the win item skin's state; for example, 2 gives
        /// "round_2".
        /// </summary>
        public const string PanelScene_WinItem_Skin_RoundStatePattern = "round_{0}";

        public const string PanelScene_Fireworks_Pattern = "firework_{0}";

        public const int PanelScene_Fireworks_Count = 5;

        public const string PanelScene_Fireworks_DefaultState = "default";

        public const string PanelScene_Fireworks_ShowState = "show";

        public const string PanelScene_MapHolders_Pattern = "map_holder_{0}";

        public const int PanelScene_MapHolders_Count = 5;

        public const string PanelScene_Map_DefaultState = "default";

        /// <summary>
        /// These fixed win states equal PanelScene_Map_LevelWinePattern formatted with 0 through 4.
        /// They are listed out of order, but each of 0 to 4 appears once.
        /// </summary>
        public const string PanelScene_Map_Level1WinState = "level_1_win";

        public const string PanelScene_Map_Level4WinState = "level_4_win";

        public const string PanelScene_Map_Level2WinState = "level_2_win";

        /// <summary>
        /// Formatting with a level number gives the plain level state; for example, 1 gives
        /// "level_1", next to "level_1_win" from the win pattern.
        /// </summary>
        public const string PanelScene_Map_LevelStatePattern = "level_{0}";

        public const string PanelScene_Map_Level3WinState = "level_3_win";

        public const string PanelScene_Map_Level0WinState = "level_0_win";

        public const string PanelScene_TotalWinGlow_DefaultState = "default";

        public const string PanelScene_TotalWinGlow_ShowState = "show";

        /// <summary>
        /// Formatting with an index gives the table text's state; for example, 0 gives "text_0".
        /// </summary>
        public const string PanelScene_TableText_TextStatePattern = "text_{0}";

        /// <summary>
        /// Round0, Round2 and Round3 share the item pattern "item{0}" with counts of 8, 10 and 10,
        /// so one id names different objects in different round scenes.
        /// </summary>
        public const string Round0Scene_Path = "bonus/round0/scene.object";

        /// <summary>
        /// Each round scene has sound_click with default and click states and sound_bg with default
        /// and start states; in Round4 these sit under the taxi.
        /// </summary>
        public const string Round0Scene_SoundClickId = "sound_click";

        public const string Round0Scene_SoundBgId = "sound_bg";

        public const string Round0Scene_SoundClick_DefaultState = "default";

        public const string Round0Scene_SoundClick_ClickState = "click";

        public const string Round0Scene_SoundBg_DefaultState = "default";

        public const string Round0Scene_SoundBg_StartState = "start";

        /// <summary>
        /// Formatting gives "item3", with no separator, unlike panel patterns such as "score_3".
        /// </summary>
        public const string Round0Scene_Items_Pattern = "item{0}";

        public const int Round0Scene_Items_Count = 8;

        public const string Round0Scene_Items_ScoreId = "score";

        public const string Round0Scene_Items_ScoreHolderId = "score_holder";

        public const string Round0Scene_Items_WinHolderId = "win_holder";

        /// <summary>
        /// Round0, Round1 and Round2 items use static, lose_dim, up and win_dim. Round3 adds win
        /// and lose, and Round4's taxi items use win, win_continue, up and lose instead.
        /// </summary>
        public const string Round0Scene_Items_StaticState = "static";

        public const string Round0Scene_Items_LoseDimState = "lose_dim";

        public const string Round0Scene_Items_UpState = "up";

        public const string Round0Scene_Items_WinDimState = "win_dim";

        public const string Round1Scene_Path = "bonus/round1/scene.object";

        public const string Round1Scene_SoundClickId = "sound_click";

        public const string Round1Scene_SoundBgId = "sound_bg";

        /// <summary>
        /// Only Round1 defines the end_touchable, start_touchable and start_visible ids.
        /// </summary>
        public const string Round1Scene_EndTouchableId = "end_touchable";

        public const string Round1Scene_StartTouchableId = "start_touchable";

        public const string Round1Scene_StartVisibleId = "start_visible";

        public const string Round1Scene_SoundClick_DefaultState = "default";

        public const string Round1Scene_SoundClick_ClickState = "click";

        public const string Round1Scene_SoundBg_DefaultState = "default";

        public const string Round1Scene_SoundBg_StartState = "start";

        /// <summary>
        /// Round1 has four play items. Each has a play state and a container_item1 holding item1,
        /// whose score_holder holds a score child.
        /// </summary>
        public const string Round1Scene_PlayItems_Pattern = "play_item{0}";

        public const int Round1Scene_PlayItems_Count = 4;

        public const string Round1Scene_PlayItems_ContainerItem1Id = "container_item1";

        public const string Round1Scene_PlayItems_PlayState = "play";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1Id = "item1";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_ScoreHolderId = "score_holder";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_WinHolderId = "win_holder";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_StaticState = "static";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_LoseDimState = "lose_dim";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_UpState = "up";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_WinDimState = "win_dim";

        public const string Round1Scene_PlayItems_ContainerItem1_Item1_ScoreHolder_ScoreId = "score";

        public const string Round2Scene_Path = "bonus/round2/scene.object";

        public const string Round2Scene_SoundBgId = "sound_bg";

        public const string Round2Scene_SoundClickId = "sound_click";

        public const string Round2Scene_SoundBg_DefaultState = "default";

        public const string Round2Scene_SoundBg_StartState = "start";

        public const string Round2Scene_SoundClick_DefaultState = "default";

        public const string Round2Scene_SoundClick_ClickState = "click";

        public const string Round2Scene_Items_Pattern = "item{0}";

        public const int Round2Scene_Items_Count = 10;

        public const string Round2Scene_Items_ScoreId = "score";

        public const string Round2Scene_Items_ScoreHolderId = "score_holder";

        public const string Round2Scene_Items_WinHolderId = "win_holder";

        public const string Round2Scene_Items_StaticState = "static";

        public const string Round2Scene_Items_LoseDimState = "lose_dim";

        public const string Round2Scene_Items_UpState = "up";

        public const string Round2Scene_Items_WinDimState = "win_dim";

        public const string Round3Scene_Path = "bonus/round3/scene.object";

        public const string Round3Scene_SoundClickId = "sound_click";

        public const string Round3Scene_SoundBgId = "sound_bg";

        /// <summary>
        /// Only Round3 has a text_you_found object, with its own default and show states.
        /// </summary>
        public const string Round3Scene_TextYouFoundId = "text_you_found";

        public const string Round3Scene_SoundClick_DefaultState = "default";

        public const string Round3Scene_SoundClick_ClickState = "click";

        public const string Round3Scene_SoundBg_DefaultState = "default";

        public const string Round3Scene_SoundBg_StartState = "start";

        public const string Round3Scene_TextYouFound_DefaultState = "default";

        public const string Round3Scene_TextYouFound_ShowState = "show";

        public const string Round3Scene_Items_Pattern = "item{0}";

        public const int Round3Scene_Items_Count = 10;

        public const string Round3Scene_Items_ScoreId = "score";

        public const string Round3Scene_Items_WinHolderId = "win_holder";

        public const string Round3Scene_Items_LoseDimState = "lose_dim";

        public const string Round3Scene_Items_WinState = "win";

        public const string Round3Scene_Items_UpState = "up";

        public const string Round3Scene_Items_StaticState = "static";

        public const string Round3Scene_Items_LoseState = "lose";

        public const string Round3Scene_Items_WinDimState = "win_dim";

        public const string Round4Scene_Path = "bonus/round4/scene.object";

        /// <summary>
        /// In Round4 the sounds and items are named under the taxi object rather than at scene
        /// level, and the taxi has two items.
        /// </summary>
        public const string Round4Scene_TaxiId = "taxi";

        public const string Round4Scene_Taxi_SoundClickId = "sound_click";

        public const string Round4Scene_Taxi_SoundBgId = "sound_bg";

        public const string Round4Scene_Taxi_DefaultState = "default";

        public const string Round4Scene_Taxi_ShowState = "show";

        public const string Round4Scene_Taxi_SoundClick_DefaultState = "default";

        public const string Round4Scene_Taxi_SoundClick_ClickState = "click";

        public const string Round4Scene_Taxi_SoundBg_DefaultState = "default";

        public const string Round4Scene_Taxi_SoundBg_StartState = "start";

        public const string Round4Scene_Taxi_Items_Pattern = "item{0}";

        public const int Round4Scene_Taxi_Items_Count = 2;

        public const string Round4Scene_Taxi_Items_WinHolderId = "win_holder";

        /// <summary>
        /// Each taxi item has a multiplier child as well as its win holder.
        /// </summary>
        public const string Round4Scene_Taxi_Items_MultiplierId = "multiplier";

        public const string Round4Scene_Taxi_Items_WinState = "win";

        public const string Round4Scene_Taxi_Items_WinContinueState = "win_continue";

        public const string Round4Scene_Taxi_Items_UpState = "up";

        public const string Round4Scene_Taxi_Items_LoseState = "lose";

        /// <summary>
        /// The transition scene has one object, switched between default and show.
        /// </summary>
        public const string TransitionScene_Path = "bonus/transition/scene.object";

        public const string TransitionScene_TransitionId = "transition";

        public const string TransitionScene_Transition_DefaultState = "default";

        public const string TransitionScene_Transition_ShowState = "show";

        /// <summary>
        /// FinishPopup in MiniGame327 uses these same win scene strings for its scene, texts, pages
        /// and two buttons. The win and lose page states match the ones it picks from isWin.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";

        public const string WinScene_BackToGameId = "back_to_game";

        public const string WinScene_PagesId = "pages";

        public const string WinScene_TotalWinTextId = "total_win_text";

        public const string WinScene_FormulaTextId = "formula_text";

        public const string WinScene_ShareId = "share";

        public const string WinScene_Pages_WinState = "win";

        public const string WinScene_Pages_LoseState = "lose";
    }
}
