/*
 * Holds the string keys and counts that address three bonus scenes by file path, child object id
 * and state name: an intro scene, a round scene and a win scene. Names nest by underscore from
 * scene to object to child to state, so Round0Scene_Lines_Items_WinState is the win state of an
 * item inside a line of the round scene. Identifiers ending in Pattern carry a {0} placeholder for
 * an index, and most of them sit beside a Count constant giving how many indexed names there are.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame36
{
    /// <summary>
    /// Every member is a compile-time const, so its value is copied into any referencing assembly
    /// at build time; changing a value means rebuilding those assemblies too.
    /// </summary>
    public class Constants
    {
        public const string IntroScene_Path = "bonus/intro/scene.object";

        public const string IntroScene_StartId = "start";

        public const string Round0Scene_Path = "bonus/round0/scene.object";

        public const string Round0Scene_SoundsId = "sounds";

        public const string Round0Scene_TimerId = "timer";

        public const string Round0Scene_TotalWinId = "total_win";

        /// <summary>
        /// The fourth line has its own fixed id rather than being built from
        /// Round0Scene_Lines_Pattern, whose count is 3, and its items below have no special-win
        /// states.
        /// </summary>
        public const string Round0Scene_Line4Id = "line_4";

        public const string Round0Scene_TextBlockId = "text_block";

        public const string Round0Scene_DiggerId = "digger";

        public const string Round0Scene_Sounds_WinSoundId = "win_sound";

        public const string Round0Scene_Sounds_SpecialWinSoundId = "special_win_sound";

        public const string Round0Scene_Sounds_LoseSoundId = "lose_sound";

        public const string Round0Scene_Sounds_ClickSoundId = "click_sound";

        /// <summary>
        /// The play and off values repeat for each sound, but every sound has its own constant, so
        /// one sound's state name can change without touching the others.
        /// </summary>
        public const string Round0Scene_Sounds_WinSound_PlayState = "play";

        public const string Round0Scene_Sounds_WinSound_OffState = "off";

        public const string Round0Scene_Sounds_SpecialWinSound_PlayState = "play";

        public const string Round0Scene_Sounds_SpecialWinSound_OffState = "off";

        public const string Round0Scene_Sounds_LoseSound_PlayState = "play";

        public const string Round0Scene_Sounds_LoseSound_OffState = "off";

        public const string Round0Scene_Sounds_ClickSound_PlayState = "play";

        public const string Round0Scene_Sounds_ClickSound_OffState = "off";

        /// <summary>
        /// Filled with an index, for example string.Format of this pattern with 2 gives
        /// "bg_sound_2"; the count below says there are four such names.
        /// </summary>
        public const string Round0Scene_Sounds_BgSounds_Pattern = "bg_sound_{0}";

        public const int Round0Scene_Sounds_BgSounds_Count = 4;

        public const string Round0Scene_Sounds_BgSounds_PlayState = "play";

        public const string Round0Scene_Sounds_BgSounds_OffState = "off";

        public const string Round0Scene_Timer_DefaultState = "default";

        public const string Round0Scene_Timer_Timer1State = "timer_1";

        public const string Round0Scene_Lines_Pattern = "line_{0}";

        public const int Round0Scene_Lines_Count = 3;

        /// <summary>
        /// The gold line is not indexed, and its GoldLineStatePattern has no matching Count, so the
        /// range of that state index is not set in this class.
        /// </summary>
        public const string Round0Scene_Lines_GoldLineId = "gold_line";

        public const string Round0Scene_Lines_OnState = "on";

        public const string Round0Scene_Lines_OffState = "off";

        public const string Round0Scene_Lines_Items_Pattern = "item_{0}";

        /// <summary>
        /// Each of the three indexed lines holds seven items named from item_{0}, which gives 3 × 7
        /// = 21 indexed items besides the seven of line_4.
        /// </summary>
        public const int Round0Scene_Lines_Items_Count = 7;

        public const string Round0Scene_Lines_Items_DimmedWinSpecialState = "dimmed_win_special";

        public const string Round0Scene_Lines_Items_WinState = "win";

        public const string Round0Scene_Lines_Items_UpState = "up";

        public const string Round0Scene_Lines_Items_DimmedLoseState = "dimmed_lose";

        public const string Round0Scene_Lines_Items_WinSpecialState = "win_special";

        public const string Round0Scene_Lines_Items_LoseState = "lose";

        public const string Round0Scene_Lines_Items_DimmedWinState = "dimmed_win";

        public const string Round0Scene_Lines_Items_ResultWins_Pattern = "result_win{0}";

        public const int Round0Scene_Lines_Items_ResultWins_Count = 2;

        public const string Round0Scene_Lines_GoldLine_GoldLineStatePattern = "gold_line_{0}";

        public const string Round0Scene_Lines_GoldLine_DefaultState = "default";

        public const string Round0Scene_Line4_OnState = "on";

        public const string Round0Scene_Line4_OffState = "off";

        public const string Round0Scene_Line4_Items_Pattern = "item_{0}";

        public const int Round0Scene_Line4_Items_Count = 7;

        public const string Round0Scene_Line4_Items_LoseState = "lose";

        public const string Round0Scene_Line4_Items_DimmedWinState = "dimmed_win";

        public const string Round0Scene_Line4_Items_DimmedLoseState = "dimmed_lose";

        public const string Round0Scene_Line4_Items_UpState = "up";

        public const string Round0Scene_Line4_Items_WinState = "win";

        public const string Round0Scene_Line4_Items_ResultWins_Pattern = "result_win{0}";

        public const int Round0Scene_Line4_Items_ResultWins_Count = 2;

        public const string Round0Scene_TextBlock_TextOnState = "text_on";

        public const string Round0Scene_TextBlock_TextOffState = "text_off";

        public const string Round0Scene_Digger_DefaultState = "default";

        /// <summary>
        /// Like the gold line state pattern, this digger state pattern has no Count, so its index
        /// range is not set here.
        /// </summary>
        public const string Round0Scene_Digger_DiggerStatePattern = "digger_{0}";

        public const string Round0Scene_Digger_IkNodes_Pattern = "ikNode_{0}";

        public const int Round0Scene_Digger_IkNodes_Count = 2;

        public const string WinScene_Path = "bonus/win/scene.object";

        public const string WinScene_ShareId = "share";

        public const string WinScene_BackToGameId = "back_to_game";

        public const string WinScene_PagesId = "pages";

        /// <summary>
        /// Two state names for the pages object; the total-win and formula texts below are named
        /// under it, two of each.
        /// </summary>
        public const string WinScene_Pages_SmallWinState = "small_win";

        public const string WinScene_Pages_BigWinState = "big_win";

        public const string WinScene_Pages_TotalWinTexts_Pattern = "total_win_text{0}";

        public const int WinScene_Pages_TotalWinTexts_Count = 2;

        public const string WinScene_Pages_FormulaTexts_Pattern = "formula_text{0}";

        public const int WinScene_Pages_FormulaTexts_Count = 2;

    }
}
