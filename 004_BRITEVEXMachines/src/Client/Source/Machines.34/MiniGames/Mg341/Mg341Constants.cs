/*
 * Holds compile-time constants for one mini game: scene file paths, element ids, state names, id
 * and state patterns with a {0} slot, element counts, and numeric distances, durations, delays and
 * scales. The values are grouped by scene (intro, round 0, scatter and win), with a balloon block
 * and a free-spins versus picks block at the top. Because every member is const, C# copies each
 * value into the code that reads it at compile time, so a changed value only takes effect in code
 * rebuilt against this class.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>
    /// Plain class with only public const members, so nothing needs an instance; members are read
    /// as Constants.Name.
    /// </summary>
    public class Constants
    {
        #region Balloon
        
        /// <summary>
        /// The coin and balloon pairs each give a distance and a duration as plain integers, with
        /// no unit stated; the balloon moves a shorter distance (1000) over a longer time (2500)
        /// than the coin (1200 over 1500).
        /// </summary>
        public const int CoinMaxDistance = 1200;
        public const int CoinMoveDuration = 1500;
        
        public const int BalloonMaxDistance = 1000;
        public const int BalloonMoveDuration = 2500;
        #endregion
        #region Win
        /// <summary>
        /// These hold the same strings as WinScene_CkxShare_Id and WinScene_Pages_Id further down,
        /// so two names reach the same id; editing one string without the other makes them point at
        /// different elements.
        /// </summary>
        public const string WinScene_ShareId = "ckx_share";
        public const string WinScene_PagesId = "pages";
        
        /// <summary>
        /// These equal WinScene_Pages_SmallWin_State and WinScene_Pages_BigWin_State below, so the
        /// same pairs have to be kept in step.
        /// </summary>
        public const string WinScene_Pages_SmallWinState = "small_win";
        public const string WinScene_Pages_BigWinState = "big_win";
        
        /// <summary>
        /// Across the win, restore, fly-item and win-sound groups, the free-spins variant is always
        /// "0" and the picks variant is always "1", stored as strings rather than ints; matching
        /// one group against another relies on this shared numbering.
        /// </summary>
        public const string Win_State_FreeSpins_Index = "0";
        public const string Win_State_Picks_Index = "1";
        public const string Restore_State_FreeSpins_Index = "0";
        public const string Restore_State_Picks_Index = "1";
        
        public const string Fly_Item_Free_Spins_Index = "0";
        public const string Fly_Item_Picks_Index = "1";
        public const string Win_Sound_FreeSpins = "0";
        public const string Win_Sound_Picks = "1";
        
        /// <summary>
        /// Float factors for the spins and picks targets; both 0.7 and 0.9 are below 1.
        /// </summary>
        public const float SpinsTargetScale = 0.7f;
        public const float PicksTargetScale = 0.9f;
        /// <summary>
        /// Integer delay in the same style as the durations above, with no unit stated here.
        /// </summary>
        public const int AfterFinishDelay = 3000;
        
        #endregion
        
        /// <summary>
        /// The flyer distance equals CoinMaxDistance (1200), while FlyieMoveDuration (1000) is
        /// shorter than CoinMoveDuration (1500) and equal to DelayBeforeFlying.
        /// </summary>
        public const int FlyerMoveDistance = 1200;
        public const int FlyieMoveDuration = 1000;
        public const int DelayBeforeFlying = 1000;
        /// <summary>
        /// Each scene path has the form bonus/&lt;name&gt;/scene.object; the four in this class are
        /// intro, round0, scatter and win.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_BtnBackToGame_Id = "btn_backToGame";
        
        public const string Round0Scene_Path = "bonus/round0/scene.object";
        /// <summary>
        /// Every round 0 sound element uses the same pair of states, play and off. The scatter
        /// sounds further down use default and play instead, so there is no state name common to
        /// both scenes for silencing.
        /// </summary>
        public const string Round0Scene_SoundPickHat_Id = "sound_pickHat";
        public const string Round0Scene_SoundPickHat_Play_State = "play";
        public const string Round0Scene_SoundPickHat_Off_State = "off";
        
        public const string Round0Scene_SoundJackpot_Id = "sound_jackpot";
        public const string Round0Scene_SoundJackpot_Play_State = "play";
        public const string Round0Scene_SoundJackpot_Off_State = "off";
        
        public const string Round0Scene_SoundDollarSwitch_Id = "sound_dollarSwitch";
        public const string Round0Scene_SoundDollarSwitch_Play_State = "play";
        public const string Round0Scene_SoundDollarSwitch_Off_State = "off";
        
        public const string Round0Scene_SoundDollarFly_Id = "sound_dollarFly";
        public const string Round0Scene_SoundDollarFly_Play_State = "play";
        public const string Round0Scene_SoundDollarFly_Off_State = "off";
        
        public const string Round0Scene_SoundCoinReveal_Id = "sound_coinReveal";
        public const string Round0Scene_SoundCoinReveal_Play_State = "play";
        public const string Round0Scene_SoundCoinReveal_Off_State = "off";
        
        public const string Round0Scene_SoundDollarReveal_Id = "sound_dollarReveal";
        public const string Round0Scene_SoundDollarReveal_Play_State = "play";
        public const string Round0Scene_SoundDollarReveal_Off_State = "off";
        
        public const string Round0Scene_SoundClick_Id = "sound_click";
        public const string Round0Scene_SoundClick_Play_State = "play";
        public const string Round0Scene_SoundClick_Off_State = "off";
        
        public const string Round0Scene_SoundBg_Id = "sound_bg";
        public const string Round0Scene_SoundBg_Play_State = "play";
        public const string Round0Scene_SoundBg_Off_State = "off";
        
        /// <summary>
        /// Each pattern takes one value in its {0} slot, so formatting winDup_{0} with 2, as
        /// string.Format does, gives winDup_2. The constant after each pattern is a count, 3 for
        /// winDups.
        /// </summary>
        public const string Round0Scene_WinDups_Id_Pattern = "winDup_{0}";
        public const int Round0Scene_WinDups_Count = 3;
        
        public const string Round0Scene_WinDup_Default_State = "default";
        public const string Round0Scene_WinDup_Anim_State = "anim";
        
        public const string Round0Scene_FlyCoinDups_Id_Pattern = "flyCoinDup_{0}";
        public const int Round0Scene_FlyCoinDups_Count = 3;
        
        public const string Round0Scene_FlyCoinDup_Default_State = "default";
        public const string Round0Scene_FlyCoinDup_Anim_State = "anim";
        
        public const string Round0Scene_FlyDollarDups_Id_Pattern = "flyDollarDup_{0}";
        public const int Round0Scene_FlyDollarDups_Count = 3;
        
        public const string Round0Scene_FlyDollarDup_Default_State = "default";
        public const string Round0Scene_FlyDollarDup_Anim_State = "anim";
        
        public const string Round0Scene_TotalWinPin_Id = "totalWinPin";
        
        public const string Round0Scene_FlyBalloon_Id = "flyBalloon";
        
        public const string Round0Scene_FlyBalloon_Default_State = "default";
        public const string Round0Scene_FlyBalloon_Anim_State = "anim";
        
        /// <summary>
        /// Two win elements, against three of each dup kind above.
        /// </summary>
        public const string Round0Scene_Wins_Id_Pattern = "win_{0}";
        public const int Round0Scene_Wins_Count = 2;
        
        public const string Round0Scene_Win_Default_State = "default";
        public const string Round0Scene_Win_Anim_State = "anim";
        
        public const string Round0Scene_DollarPins_Id_Pattern = "dollarPin_{0}";
        public const int Round0Scene_DollarPins_Count = 3;
        
        public const string Round0Scene_Tooltip_Id = "tooltip";
        
        public const string Round0Scene_Tooltip_Default_State = "default";
        /// <summary>
        /// Unlike the default state, the tooltip's animation state is a pattern, so formatting it
        /// with 1 gives anim_1.
        /// </summary>
        public const string Round0Scene_Tooltip_Anim_State_Pattern = "anim_{0}";
        
        public const string Round0Scene_Item_ItemWinPin_Id = "itemWinPin";
        public const string Round0Scene_Item_TxtWinCoin_Id = "txt_winCoin";
        public const string Round0Scene_Item_ItemPin_Id = "itemPin";
        public const string Round0Scene_Items_Id_Pattern = "item_{0}";
        /// <summary>
        /// Nine round 0 items, against twelve items in the scatter scene.
        /// </summary>
        public const int Round0Scene_Items_Count = 9;
        
        /// <summary>
        /// Item states mix patterns and a fixed name: static_{0}, win_{0} and dim_{0} each take a
        /// value, while up has no slot.
        /// </summary>
        public const string Round0Scene_Item_Static_State_Pattern = "static_{0}";
        public const string Round0Scene_Item_Up_State = "up";
        public const string Round0Scene_Item_Win_State_Pattern = "win_{0}";
        public const string Round0Scene_Item_Dim_State_Pattern = "dim_{0}";
        
        public const string Round0Scene_CoinsWin_Id = "coins_win";
        
        public const string Round0Scene_CoinsWin_Default_State = "default";
        public const string Round0Scene_CoinsWin_Anim_State = "anim";
        
        public const string Round0Scene_TotalWin_TxtTotalWin_Id = "txt_totalWin";
        public const string Round0Scene_TotalWin_Id = "totalWin";
        
        public const string Round0Scene_TotalWin_Default_State = "default";
        public const string Round0Scene_TotalWin_Anim_State = "anim";
        
        public const string Round0Scene_PicksLeft_TxtPicksLeft_Id = "txt_picksLeft";
        public const string Round0Scene_PicksLeft_Id = "picksLeft";
        
        public const string Round0Scene_PicksLeft_Default_State = "default";
        public const string Round0Scene_PicksLeft_Anim_State = "anim";
        
        /// <summary>
        /// There are six txt_dollar ids, three dol_txt ids and six dollar ids. Each count is a
        /// separate constant, so changing how many dollars the scene has means editing every count
        /// that applies.
        /// </summary>
        public const string Round0Scene_DolTxt_TxtDollars_Id_Pattern = "txt_dollar_{0}";
        public const int Round0Scene_TxtDollars_Count = 6;
        
        public const string Round0Scene_DolTxts_Id_Pattern = "dol_txt_{0}";
        public const int Round0Scene_DolTxts_Count = 3;
        
        public const string Round0Scene_DolTxt_Default_State = "default";
        public const string Round0Scene_DolTxt_Anim_State_Pattern = "anim_{0}";
        
        public const string Round0Scene_Dollars_Id_Pattern = "dollar_{0}";
        public const int Round0Scene_Dollars_Count = 6;
        
        /// <summary>
        /// A dollar element has four fixed states, none with a placeholder: default, win, lose and
        /// dim.
        /// </summary>
        public const string Round0Scene_Dollar_Default_State = "default";
        public const string Round0Scene_Dollar_Win_State = "win";
        public const string Round0Scene_Dollar_Lose_State = "lose";
        public const string Round0Scene_Dollar_Dim_State = "dim";
        public const string ScatterScene_Path = "bonus/scatter/scene.object";
        public const string ScatterScene_SoundFly_Id = "sound_fly";
        
        /// <summary>
        /// Scatter sound states start from default rather than off; the background sound also has
        /// fade_in as a third state.
        /// </summary>
        public const string ScatterScene_SoundFly_Default_State = "default";
        public const string ScatterScene_SoundFly_Play_State = "play";
        
        public const string ScatterScene_SoundWins_Id_Pattern = "sound_win_{0}";
        public const int ScatterScene_SoundWins_Count = 2;
        
        public const string ScatterScene_SoundWin_Default_State = "default";
        public const string ScatterScene_SoundWin_Play_State = "play";
        
        /// <summary>
        /// Same id string as Round0Scene_SoundClick_Id, and ScatterScene_SoundBg_Id likewise
        /// matches Round0Scene_SoundBg_Id.
        /// </summary>
        public const string ScatterScene_SoundClick_Id = "sound_click";
        
        public const string ScatterScene_SoundClick_Default_State = "default";
        public const string ScatterScene_SoundClick_Play_State = "play";
        
        public const string ScatterScene_SoundBg_Id = "sound_bg";
        
        public const string ScatterScene_SoundBg_Default_State = "default";
        public const string ScatterScene_SoundBg_Play_State = "play";
        public const string ScatterScene_SoundBg_FadeIn_State = "fade_in";
        
        public const string ScatterScene_StarBlick_StarBlickRender_Id = "starBlick_render";
        
        public const string ScatterScene_StarBlick_StarBlickRender_Default_State = "default";
        public const string ScatterScene_StarBlick_StarBlickRender_Show_State = "show";
        
        public const string ScatterScene_StarBlick_Id = "starBlick";
        
        /// <summary>
        /// Same string as ScatterScene_Item_TxtFreeSpins_Id, so the fly and item constants hold one
        /// child id for their free-spins text.
        /// </summary>
        public const string ScatterScene_Fly_TxtFreeSpins_Id = "txt_freeSpins";
        public const string ScatterScene_Flys_Id_Pattern = "fly_{0}";
        public const int ScatterScene_Flys_Count = 2;
        
        public const string ScatterScene_Fly_Default_State = "default";
        public const string ScatterScene_Fly_Anim_State = "anim";
        /// <summary>
        /// This id has no number. ScatterScene_Item_TxtTexts_Id_Pattern puts its number straight
        /// after txt_text with no underscore, so formatting that pattern with 1 gives txt_text1,
        /// not txt_text.
        /// </summary>
        public const string ScatterScene_Fly_TxtText1_Id = "txt_text";
        
        public const string ScatterScene_ItemHolders_Id_Pattern = "itemHolder_{0}";
        
        /// <summary>
        /// The scatter scene has twelve holders, twelve txt_text ids and twelve items; these are
        /// three separate constants that share the same value.
        /// </summary>
        public const int ScatterScene_ItemHolders_Count = 12;
        public const string ScatterScene_FreeSpinsHolder_Id = "freeSpinsHolder";
        public const string ScatterScene_PicksHolder_Id = "picksHolder";
        public const string ScatterScene_StartAnim_Id = "startAnim";
        
        public const string ScatterScene_StartAnim_Default_State = "default";
        /// <summary>
        /// The start animation has four states; anim_1 is a fixed name here, not a pattern.
        /// </summary>
        public const string ScatterScene_StartAnim_Anim1_State = "anim_1";
        public const string ScatterScene_StartAnim_Anim_State = "anim";
        public const string ScatterScene_StartAnim_Static_State = "static";
        public const string ScatterScene_TxtTotalPicks_Id = "txt_totalPicks";
        
        public const string ScatterScene_TxtTotalFreeSpins_Id = "txt_totalFreeSpins";
        public const string ScatterScene_Item_TxtFreeSpins_Id = "txt_freeSpins";
        public const string ScatterScene_Item_TxtTexts_Id_Pattern = "txt_text{0}";
        
        public const int ScatterScene_TxtTexts_Count = 12;
        
        public const string ScatterScene_Items_Id_Pattern = "item_{0}";
        public const int ScatterScene_Items_Count = 12;
        
        public const string ScatterScene_Item_Static_State_Pattern = "static_{0}";
        public const string ScatterScene_Item_Up_State = "up";
        /// <summary>
        /// Beyond the states that round 0 items have, scatter items add restore_{0}; formatting it
        /// with 0 gives restore_0.
        /// </summary>
        public const string ScatterScene_Item_Restore_State_Pattern = "restore_{0}";
        public const string ScatterScene_Item_Win_State_Pattern = "win_{0}";
        public const string ScatterScene_Item_Dim_State_Pattern = "dim_{0}";
        /// <summary>
        /// Win scene path; the pages id and the small and big win states below repeat the strings
        /// of the Win region at the top.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BtnBackToGame_Id = "btn_backToGame";
        public const string WinScene_Pages_Id = "pages";
        
        public const string WinScene_Pages_SmallWin_State = "small_win";
        public const string WinScene_Pages_BigWin_State = "big_win";
        /// <summary>
        /// The big-win total text and formula text ids both end in Big, and this class has no
        /// small-win counterpart for either.
        /// </summary>
        public const string WinScene_TxtTotalWinBig_Id = "txt_totalWinBig";
        public const string WinScene_CkxShare_Id = "ckx_share";
        public const string WinScene_TxtFormulaTextBig_Id = "txt_formulaTextBig";
    }
}
