// ReSharper disable InconsistentNaming
namespace BRITEVEX.Machines.MiniGames.MiniGame299
{
    /// <summary>
    /// Holds the element ids, state names and format patterns used to find parts of the MiniGame299
    /// scenes and change their states. Each name follows Scene_Element_Sub_Kind, so the name shows
    /// which element a constant belongs to.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// These match the path and "start" id that the MiniGame295 StartPopup uses as literals.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";

        /// <summary>
        /// The ids that follow are looked up in the round scene. The *State constants are state
        /// names for those elements.
        /// </summary>
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_FinalWaveId = "final_wave";
        public const string RoundScene_RollTxtId = "roll_txt";
        public const string RoundScene_DiceId = "dice";
        public const string RoundScene_ArrowId = "arrow";
        public const string RoundScene_GirlId = "girl";
        public const string RoundScene_GreyId = "grey";
        public const string RoundScene_SerferId = "serfer";
        public const string RoundScene_WavesId = "waves";
        /// <summary>
        /// Several elements share state strings such as "default" and "appear". Each keeps its own
        /// constant, so changing one element's state name in the scene means changing only its own
        /// constant.
        /// </summary>
        public const string RoundScene_FinalWave_DefaultState = "default";
        public const string RoundScene_FinalWave_PlayState = "play";
        public const string RoundScene_Dice_AppearState = "appear";
        public const string RoundScene_Dice_DefaultState = "default";
        public const string RoundScene_Dice_StopState = "stop";
        public const string RoundScene_Dice_UpState = "up";
        public const string RoundScene_Dice_RollState = "roll";
        public const string RoundScene_Dice_RollInfinitelyState = "roll_infinitely";
        /// <summary>
        /// The pattern takes an index through string.Format, so 2 gives "dice_values2". The _Count
        /// constant next to it is the count that goes with it.
        /// </summary>
        public const string RoundScene_Dice_DiceValuess_Pattern = "dice_values{0}";
        public const int RoundScene_Dice_DiceValuess_Count = 3;
        /// <summary>
        /// Formats a number into a state name, so 4 gives "value_4".
        /// </summary>
        public const string RoundScene_Dice_DiceValuess_ValueStatePattern = "value_{0}";
        public const string RoundScene_Arrow_DefaultState = "default";
        public const string RoundScene_Arrow_AppearState = "appear";
        public const string RoundScene_Arrow_DisappearState = "disappear";
        public const string RoundScene_Girl_AppearState = "appear";
        public const string RoundScene_Girl_DefaultState = "default";
        public const string RoundScene_Girl_CycleState = "cycle";
        /// <summary>
        /// There is no separator, so 1 gives "feedback1". By contrast, item_{0} below gives
        /// "item_1".
        /// </summary>
        public const string RoundScene_Girl_FeedbackStatePattern = "feedback{0}";
        public const string RoundScene_Grey_OnState = "on";
        public const string RoundScene_Grey_OffState = "off";
        public const string RoundScene_Serfer_MenId = "men";
        public const string RoundScene_Serfer_ItemStatePattern = "item_{0}";
        public const string RoundScene_Serfer_StartState = "start";
        public const string RoundScene_Serfer_DefaultState = "default";
        public const string RoundScene_Serfer_Men_MoveState = "move";
        public const string RoundScene_Serfer_Men_StaticState = "static";
        /// <summary>
        /// Like feedback{0}, this has no separator, so 2 gives "flip2". flip_win is a fixed name,
        /// not a product of the pattern.
        /// </summary>
        public const string RoundScene_Serfer_Men_FlipStatePattern = "flip{0}";
        public const string RoundScene_Serfer_Men_FlipWinState = "flip_win";

        public const string RoundScene_Scores_Pattern = "score_{0}"; // score_{0}
        /// <summary>
        /// This count for the score pattern is larger than the 3 that goes with the dice, item and
        /// music patterns.
        /// </summary>
        public const int RoundScene_Scores_Count = 20;

        public const string RoundScene_Scores_AppearState = "appear";
        public const string RoundScene_Scores_AppearDolphineState = "appear_dolphine";
        public const string RoundScene_Scores_WinValueState = "win_value";
        public const string RoundScene_Scores_PassedValueState = "passed_value";
        public const string RoundScene_Scores_DefaultState = "default";
        public const string RoundScene_Scores_RestartState = "restart";

        public const string RoundScene_Waves_WaveDoubleId = "wave_double";
        public const string RoundScene_Waves_RestartMainState = "restart_main";
        public const string RoundScene_Waves_HideState = "hide";
        public const string RoundScene_Waves_ShowState = "show";
        public const string RoundScene_Waves_WaveDouble_AppearState = "appear";
        public const string RoundScene_Waves_WaveDouble_DisappearState = "disappear";

        /// <summary>
        /// The ids from here on belong to the round sounds object, a separate file from the round
        /// scene.
        /// </summary>
        public const string RoundSoundsScene_Path = "bonus/round/sounds.object";
        public const string RoundSoundsScene_WinRollAgainId = "win_roll_again";
        public const string RoundSoundsScene_WinJackpotId = "win_jackpot";
        public const string RoundSoundsScene_SurferSurfSingleId = "surfer_surf_single";
        public const string RoundSoundsScene_RollingDiceId = "rolling_dice";
        public const string RoundSoundsScene_BonusVoiceId = "bonus_voice";
        public const string RoundSoundsScene_Items_Pattern = "item_{0}";
        public const int RoundSoundsScene_Items_Count = 3;
        /// <summary>
        /// Given 1, this yields "bonus_music_1". Three names go with the pattern.
        /// </summary>
        public const string RoundSoundsScene_BonusMusics_Pattern = "bonus_music_{0}";
        public const int RoundSoundsScene_BonusMusics_Count = 3;


        /// <summary>
        /// Going by their names, the win scene ids nest: pages holds formula_text, share,
        /// back_to_game and the total_win_text names, and back_to_game holds up and down.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_PagesId = "pages";
        public const string WinScene_Pages_FormulaTextId = "formula_text";
        public const string WinScene_Pages_ShareId = "share";
        public const string WinScene_Pages_BackToGameId = "back_to_game";
        /// <summary>
        /// The win_big and win_small strings are used again for up and down. The caller, not this
        /// class, picks which one applies.
        /// </summary>
        public const string WinScene_Pages_WinBigState = "win_big";
        public const string WinScene_Pages_WinSmallState = "win_small";
        /// <summary>
        /// Two names go with this pattern, and 1 gives "total_win_text1".
        /// </summary>
        public const string WinScene_Pages_TotalWinTexts_Pattern = "total_win_text{0}";
        public const int WinScene_Pages_TotalWinTexts_Count = 2;
        public const string WinScene_Pages_BackToGame_UpId = "up";
        public const string WinScene_Pages_BackToGame_DownId = "down";
        public const string WinScene_Pages_BackToGame_Up_WinBigState = "win_big";
        public const string WinScene_Pages_BackToGame_Up_WinSmallState = "win_small";
        public const string WinScene_Pages_BackToGame_Down_WinBigState = "win_big";
        public const string WinScene_Pages_BackToGame_Down_WinSmallState = "win_small";
    }
}
// ReSharper restore InconsistentNaming
