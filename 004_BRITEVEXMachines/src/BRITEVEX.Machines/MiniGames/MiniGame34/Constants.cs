/*
 * Gathers the string keys and counts that name objects in the bonus scenes: one path per scene
 * (intro, three rounds, win), child object ids, state names, and "{0}" patterns that take an
 * index. Constant names follow the object nesting: scene first, then child, then state.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame34
{
    public class Constants
    {
        #region MyRegion
        public const string
            IntroScene_Path = "bonus/intro/scene.object",
            IntroScene_StartId = "start";

        /// <summary>
        /// The patterns use composite format syntax, so string.Format(Round0Scene_Doors_Pattern, 2)
        /// gives "door_2". Round0Scene_Woods_Pattern with 0 gives "wood_0", the same value as
        /// Round0Scene_Wood0Id. Round0Scene_Suits_Pattern with 3 gives "suit3", which differs from
        /// the "suit_3" in Round0Scene_Suits_Suit3Id.
        /// </summary>
        public const string Round0Scene_Path = "bonus/round0/scene.object",
            Round0Scene_TransitionId = "transition",
            Round0Scene_RoundId = "round",
            Round0Scene_TotalwinTxtId = "totalwin_txt",
            Round0Scene_RingsId = "rings",
            Round0Scene_Wood0Id = "wood_0",
            Round0Scene_Door2TxtId = "door2_txt",
            Round0Scene_Door1TxtId = "door1_txt",
            Round0Scene_Door0TxtId = "door0_txt",
            Round0Scene_Suits_Pattern = "suit{0}",
            Round0Scene_Suits_Suit3Id = "suit_3",
            Round0Scene_Suits_Suit3_DefaultState = "default",
            Round0Scene_Suits_Suit3_ShowState = "show",
            Round0Scene_Transition_DefaultState = "default",
            Round0Scene_Transition_AnimState = "anim",
            Round0Scene_Rings_DefaultState = "default",
            Round0Scene_Rings_RestoreState = "restore",
            Round0Scene_Rings_Rings_Pattern = "ring{0}",
            Round0Scene_Rings_Rings_SmokeSuitId = "smoke_suit",
            Round0Scene_Rings_Rings_WinState = "win",
            Round0Scene_Rings_Rings_UpState = "up",
            Round0Scene_Rings_Rings_SmokeSuit_SuitStatePattern = "suit{0}",
            Round0Scene_Woods_Pattern = "wood_{0}",
            Round0Scene_Woods_WinStatePattern = "win{0}",
            Round0Scene_Woods_Suits_Pattern = "suit{0}",
            Round0Scene_Wood0_WinStatePattern = "win{0}",
            Round0Scene_Wood0_Suits_Pattern = "suit{0}",
            Round0Scene_Doors_Pattern = "door_{0}",
            Round0Scene_Doors_DefaultState = "default",
            Round0Scene_Doors_WinState = "win";

        /// <summary>
        /// Each count pairs with the pattern that has the same prefix. The wood_0 object has its
        /// own suit count of 4, one more than the 3 set for the Woods pattern.
        /// </summary>
        public const int
            Round0Scene_Suits_Count = 3,
            Round0Scene_Rings_Rings_Count = 9,
            Round0Scene_Woods_Count = 2,
            Round0Scene_Woods_Suits_Count = 3,
            Round0Scene_Wood0_Suits_Count = 4,
            Round0Scene_Doors_Count = 3;


        /// <summary>
        /// Round 1 reuses the transition, round and total win id values of round 0 and adds a
        /// cash-left text. Its item names carry an underscore ("item_3"), unlike round 2's "item3".
        /// </summary>
        public const string Round1Scene_Path = "bonus/round1/scene.object",
            Round1Scene_TransitionId = "transition",
            Round1Scene_CashleftTxtId = "cashleft_txt",
            Round1Scene_RoundId = "round",
            Round1Scene_TotalwinTxtId = "totalwin_txt",
            Round1Scene_Transition_DefaultState = "default",
            Round1Scene_Transition_AnimState = "anim",
            Round1Scene_Items_Pattern = "item_{0}",
            Round1Scene_Items_WinState = "win",
            Round1Scene_Items_UpState = "up",
            Round1Scene_Items_NewState = "new",
            Round1Scene_Items_DimState = "dim",
            Round1Scene_Items_Scores_Pattern = "score{0}";

        /// <summary>
        /// Eight items, each with two score names formatted from Round1Scene_Items_Scores_Pattern.
        /// </summary>
        public const int
            Round1Scene_Items_Count = 8,
            Round1Scene_Items_Scores_Count = 2;


        /// <summary>
        /// Round 2 adds a single door, a win popup and background music, each switched through its
        /// own state names. A key id sits under the Items prefix.
        /// </summary>
        public const string Round2Scene_Path = "bonus/round2/scene.object",
            Round2Scene_TransitionId = "transition",
            Round2Scene_WinPopupId = "win_popup",
            Round2Scene_TotalwinTxtId = "totalwin_txt",
            Round2Scene_RoundId = "round",
            Round2Scene_BgMusicId = "bg_music",
            Round2Scene_DoorId = "door",
            Round2Scene_Transition_DefaultState = "default",
            Round2Scene_Transition_AnimState = "anim",
            Round2Scene_WinPopup_DefaultState = "default",
            Round2Scene_WinPopup_VisState = "vis",
            Round2Scene_Items_Pattern = "item{0}",
            Round2Scene_Items_KeyId = "key",
            Round2Scene_Items_WinState = "win",
            Round2Scene_Items_LoseDimState = "lose_dim",
            Round2Scene_Items_UpState = "up",
            Round2Scene_Items_WinDimState = "win_dim",
            Round2Scene_Items_LoseState = "lose",
            Round2Scene_BgMusic_PlayState = "play",
            Round2Scene_BgMusic_StopState = "stop",
            Round2Scene_Door_DefaultState = "default",
            Round2Scene_Door_WinState = "win";

        /// <summary>
        /// Count of round 2 items formatted through "item{0}".
        /// </summary>
        public const int
            Round2Scene_Items_Count = 4;

        /// <summary>
        /// The win scene has only object ids in this class, with no state names or counts.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object",
            WinScene_FormulaTextId = "formula_text",
            WinScene_TotalWinTextId = "total_win_text",
            WinScene_ShareId = "share",
            WinScene_BackToGameId = "back_to_game";
        #endregion
    }
}
