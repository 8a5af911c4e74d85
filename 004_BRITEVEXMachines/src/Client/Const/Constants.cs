/*
 * Holds the string ids, state names and counts for three bonus scenes: the intro popup, the round
 * scene and the win scene. Ids name objects inside a scene, and state names are values those
 * objects switch to. Each *_Pattern string has a {0} slot for an index, and where a matching
 * *_Count exists it gives how many such objects there are. The constants are grouped by scene,
 * then by object, following their name prefixes.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame26
{
    public class Constants
    {
        // Popup Start
        public const string IntroScene_Path = "bonus/intro/scene.object";
        /// <summary>
        /// StartPopup passes this same literal as the object id to StartPopupHandler, rather than
        /// reading it from here.
        /// </summary>
        public const string IntroScene_StartId = "start";
        // End Popup Start

        // Round 
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_BonusWinTxtId = "bonus_win_txt";
        public const string RoundScene_UiTxtId = "ui_txt";
        public const string RoundScene_SvitokId = "svitok";
        public const string RoundScene_TrumpetsId = "trumpets";
        public const string RoundScene_WinPopupId = "win_popup";
        public const string RoundScene_CardsKingId = "cards_king";
        public const string RoundScene_KingPanelId = "king_panel";
        public const string RoundScene_ItemSoundsId = "item_sounds";
        public const string RoundScene_CardSoundId = "card_sound";
        public const string RoundScene_BgMusicId = "bg_music";

        /// <summary>
        /// Filled with a round number to give the ui_txt state name; for example, round 2 gives
        /// "round_2".
        /// </summary>
        public const string RoundScene_UiTxt_RoundStatePattern = "round_{0}";

        public const string RoundScene_Svitok_DefaultState = "default";
        public const string RoundScene_Svitok_AnimState = "anim";

        public const string RoundScene_Trumpets_DefaultState = "default";
        public const string RoundScene_Trumpets_AnimState = "anim";

        public const string RoundScene_WinPopup_DefaultState = "default";
        public const string RoundScene_WinPopup_WinState = "win";
        public const string RoundScene_WinPopup_LoseState = "lose";

        /// <summary>
        /// The same "card_{0}" shape is used for the card objects and for the states under
        /// card_states, so index 3 gives "card_3" in both places.
        /// </summary>
        public const string RoundScene_Cards_Pattern = "card_{0}";
        /// <summary>
        /// The number of card objects that RoundScene_Cards_Pattern is expanded for.
        /// </summary>
        public const int RoundScene_Cards_Count = 5;
        public const string RoundScene_Cards_CardStatesId = "card_states";
        public const string RoundScene_Cards_CardStates_CardStatePattern = "card_{0}";
        public const string RoundScene_Cards_CardStates_DefaultState = "default";

        /// <summary>
        /// This is the same string as RoundScene_Cards_CardStatesId, kept as a separate constant
        /// for the cards_king branch.
        /// </summary>
        public const string RoundScene_CardsKing_CardStatesId = "card_states";
        public const string RoundScene_CardsKing_CardStates_CardStatePattern = "card_{0}";
        public const string RoundScene_CardsKing_CardStates_DefaultState = "default";

        public const string RoundScene_KingPanel_KingsCardOpeningId = "kings_card_opening";
        public const string RoundScene_KingPanel_KingsId = "kings";

        public const string RoundScene_KingPanel_DefaultState = "default";
        public const string RoundScene_KingPanel_NoKingState = "no_king";
        public const string RoundScene_KingPanel_OutState = "out";

        public const string RoundScene_KingPanel_KingsCardOpening_DefaultState = "default";
        public const string RoundScene_KingPanel_KingsCardOpening_AnimState = "anim";

        /// <summary>
        /// For example, index 1 gives the state "king_1" on the kings object inside king_panel.
        /// </summary>
        public const string RoundScene_KingPanel_Kings_KingStatePattern = "king_{0}";

        public const string RoundScene_Maps_Pattern = "map_{0}";
        /// <summary>
        /// Four map objects, named through RoundScene_Maps_Pattern.
        /// </summary>
        public const int RoundScene_Maps_Count = 4;
        public const string RoundScene_Maps_DefaultState = "default";
        public const string RoundScene_Maps_WinState = "win";
        /// <summary>
        /// A separate state name from the plain win state on the same map objects.
        /// </summary>
        public const string RoundScene_Maps_WinRestoreState = "win_restore";
        public const string RoundScene_Maps_SelectState = "select";

        public const string RoundScene_Kards_Pattern = "kard_{0}";
        /// <summary>
        /// Five kard objects, which is the same count as the cards.
        /// </summary>
        public const int RoundScene_Kards_Count = 5;
        public const string RoundScene_Kards_DimState = "dim";
        public const string RoundScene_Kards_LoseDimState = "lose_dim";
        public const string RoundScene_Kards_WinState = "win";
        public const string RoundScene_Kards_UpState = "up";
        public const string RoundScene_Kards_LoseState = "lose";
        public const string RoundScene_Kards_WinDimState = "win_dim";

        /// <summary>
        /// Unlike most patterns here, there is no underscore before the index, so index 1 gives
        /// "score1".
        /// </summary>
        public const string RoundScene_Kards_Scores_Pattern = "score{0}";
        public const int RoundScene_Kards_Scores_Count = 3;

        public const string RoundScene_ItemSounds_DefaultState = "default";
        public const string RoundScene_ItemSounds_WinState = "win";
        public const string RoundScene_ItemSounds_LoseState = "lose";

        public const string RoundScene_CardSound_DefaultState = "default";
        public const string RoundScene_CardSound_PlayState = "play";

        public const string RoundScene_BgMusic_StopState = "stop";
        /// <summary>
        /// This is the same "king_{0}" shape as the king panel states, but it is applied as a state
        /// of the bg_music object.
        /// </summary>
        public const string RoundScene_BgMusic_KingStatePattern = "king_{0}";
        // End Round

        // Win 
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_PagesId = "pages";
        public const string WinScene_ShareId = "share";

        public const string WinScene_Pages_KingdomsTxtId = "kingdoms_txt";

        /// <summary>
        /// The two states of the pages object, win and big_win.
        /// </summary>
        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_BigWinState = "big_win";

        /// <summary>
        /// Two formula text objects; like the score pattern, there is no underscore, so index 0
        /// gives "formula_text0".
        /// </summary>
        public const string WinScene_Pages_FormulaTexts_Pattern = "formula_text{0}";
        public const int WinScene_Pages_FormulaTexts_Count = 2;

        /// <summary>
        /// Two total-win text objects named in the same way, for example "total_win_text1".
        /// </summary>
        public const string WinScene_Pages_TotalWinTexts_Pattern = "total_win_text{0}";
        public const int WinScene_Pages_TotalWinTexts_Count = 2;
        // End Win
    }
}
