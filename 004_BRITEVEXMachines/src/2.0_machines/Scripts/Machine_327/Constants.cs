/*
 * String identifiers and counts for four scenes: intro, round, show-win and win. Each scene has a
 * path to its scene file, ids for its child objects, and names of the states those objects can
 * switch to. Constants with a longer prefix, such as RoundScene_RTTxt_TxtLightningId, name a child
 * inside the object named by the shorter prefix. Constants ending in Pattern are format strings
 * with a {0} slot for an index. The matching Count constant gives how many indexed objects of that
 * kind exist.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame327
{
    public class Constants 
    {
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";
        
        /// <summary>
        /// The round scene carries most of the ids below; every constant prefixed RoundScene_
        /// belongs to it.
        /// </summary>
        public const string RoundScene_Path = "bonus/round/scene.object";

		public const string RoundScene_ButtonLightningId = "button_lightning";
        public const string RoundScene_RTTxtId = "RT_txt";
		public const string RoundScene_MolniebanaId = "molniebana";
		public const string RoundScene_LightningId = "lightning";
		public const string RoundScene_PrizesPopupId = "prizes_popup";
		public const string RoundScene_VoiceoverMusicId = "voiceover_music";
		public const string RoundScene_DoctorSoundId = "doctor_sound";
		public const string RoundScene_WindowSoundId = "window_sound";
		public const string RoundScene_BgMusicId = "bg_music";
		public const string RoundScene_SoundItemsId = "sound_items";
        public const string RoundScene_TeslaId = "tesla";
        public const string RoundScene_DockId = "dock";
        
        /// <summary>
        /// Many objects share the literal state names "default", "anim", "play" and "win", but each
        /// object keeps its own constant so one can change without affecting the others.
        /// </summary>
        public const string RoundScene_ButtonLightning_DefaultState = "default";
        public const string RoundScene_ButtonLightning_AnimState = "anim";
        
        public const string RoundScene_RTTxt_TxtLightningId = "txt_lightning";
        public const string RoundScene_RTTxt_TxtLightning_DefaultState = "default";
        public const string RoundScene_RTTxt_TxtLightning_AnimState = "anim";
		/// <summary>
		/// Formatting this pattern with an index yields the object id, for example string.Format
		/// with 1 gives "fly_1"; RoundScene_Flys_Count says there are 2 such objects.
		/// </summary>
		public const string RoundScene_Flys_Pattern = "fly_{0}";
        public const int RoundScene_Flys_Count = 2;
		public const string RoundScene_Flys_DefaultState = "default";
		public const string RoundScene_Flys_AnimState = "anim";
		public const string RoundScene_Teslas_Pattern = "tesla_{0}";
		public const int RoundScene_Teslas_Count = 2;
		public const string RoundScene_Lightning_DefaultState = "default";
		public const string RoundScene_Lightning_AnimState = "anim";
		public const string RoundScene_PrizesPopup_DefaultState = "default";
		public const string RoundScene_PrizesPopup_ShowState = "show";
		public const string RoundScene_VoiceoverMusic_DefaultState = "default";
		public const string RoundScene_VoiceoverMusic_PlayState = "play";
		public const string RoundScene_DoctorSound_DefaultState = "default";
		public const string RoundScene_DoctorSound_PlayState = "play";
		public const string RoundScene_Walks_Pattern = "walk_{0}";
		public const int RoundScene_Walks_Count = 4;
		public const string RoundScene_Walks_DefaultState = "default";
		public const string RoundScene_Walks_PlayState = "play";
		public const string RoundScene_WindowSound_DefaultState = "default";
		/// <summary>
		/// The window sound has a separate "play_restore" state beside "play", so a restored
		/// session can use a different state name from a live one.
		/// </summary>
		public const string RoundScene_WindowSound_PlayRestoreState = "play_restore";
        public const string RoundScene_WindowSound_PlayState = "play";
		public const string RoundScene_BgMusic_DefaultState = "default";
		public const string RoundScene_BgMusic_PlayState = "play";
		public const string RoundScene_SoundItems_DefaultState = "default";
		/// <summary>
		/// Formatting this pattern with -1 gives "win-1", the same string as
		/// RoundScene_SoundItems_Win_1State, so either constant reaches that state.
		/// </summary>
		public const string RoundScene_SoundItems_WinStatePattern = "win{0}";
        public const string RoundScene_SoundItems_Win_1State = "win-1";
        public const string RoundScene_SoundItems_WindowState = "window";
        public const string RoundScene_Items_Pattern = "item_{0}";
        /// <summary>
        /// At 18, the items are the largest indexed group in the round scene.
        /// </summary>
        public const int RoundScene_Items_Count = 18;
        /// <summary>
        /// "character" is the id of a child inside each item object, and its win states below are
        /// named separately from the item's own states.
        /// </summary>
        public const string RoundScene_Items_CharacterId = "character";
        public const string RoundScene_Items_WinState = "win";
        public const string RoundScene_Items_RestoreState = "restore";
        public const string RoundScene_Items_UpState = "up";
        public const string RoundScene_Items_DimState = "dim";
        /// <summary>
        /// As with the sound items, formatting with -1 produces "win-1", equal to
        /// RoundScene_Items_Character_Win_1State.
        /// </summary>
        public const string RoundScene_Items_Character_WinStatePattern = "win{0}";
        public const string RoundScene_Items_Character_Win_1State = "win-1";
        public const string RoundScene_Txts_Pattern = "txt_{0}";
        public const int RoundScene_Txts_Count = 4;
		public const string RoundScene_Txts_DefaultState = "default";
		public const string RoundScene_Txts_X2AnimState = "x2_anim";
		public const string RoundScene_Txts_WinState = "win";
        /// <summary>
        /// Score ids are nested inside each txt object, so a full lookup goes through both
        /// patterns, for example "txt_2" and then "score1".
        /// </summary>
        public const string RoundScene_Txts_Scores_Pattern = "score{0}";
		public const int RoundScene_Txts_Scores_Count = 2;
		public const string RoundScene_Monsters_Pattern = "monster_{0}";
		public const int RoundScene_Monsters_Count = 4;
		public const string RoundScene_Monsters_DefaultState = "default";
		public const string RoundScene_Monsters_GoState = "go";
		public const string RoundScene_Monsters_EmptyState = "empty";
		public const string RoundScene_Ladders_Pattern = "ladder_{0}";
		public const int RoundScene_Ladders_Count = 4;
		public const string RoundScene_Ladders_DefaultState = "default";
        /// <summary>
        /// Ladder open states take an index, so "open_3" and its restore twin "open_restore_3" are
        /// built from the same number.
        /// </summary>
        public const string RoundScene_Ladders_OpenStatePattern = "open_{0}";
        public const string RoundScene_Ladders_OpenRestoreStatePattern = "open_restore_{0}";
		public const string RoundScene_MonsterWindows_Pattern = "monster_window_{0}";
		public const int RoundScene_MonsterWindows_Count = 4;
		/// <summary>
		/// Monster windows have both an indexed "win_{0}" state and a plain "win" state; these are
		/// different strings and are not interchangeable.
		/// </summary>
		public const string RoundScene_MonsterWindows_WinStatePattern = "win_{0}";
		public const string RoundScene_MonsterWindows_DefaultState = "default";
		public const string RoundScene_MonsterWindows_WinState = "win";
		/// <summary>
		/// The leave state is also indexed, for example "leave_2".
		/// </summary>
		public const string RoundScene_MonsterWindows_LeaveStatePattern = "leave_{0}";
		public const string RoundScene_MonsterWindows_GoState = "go";
        public const string RoundScene_Tesla_TeslartId = "teslart";
        public const string RoundScene_Tesla_DefaultState = "default";
        public const string RoundScene_Tesla_OffState = "off";
        public const string RoundScene_Dock_DefaultState = "default";
        public const string RoundScene_Dock_WinState = "win";

        public const string ShowWinScene_Path = "bonus/show_win/scene.object";
		public const string ShowWinScene_PopupMcId = "popup_mc";
		public const string ShowWinScene_PopupMc_DefaultState = "default";
		/// <summary>
		/// The popup's win state is chosen by index through this pattern, for example "win_1".
		/// </summary>
		public const string ShowWinScene_PopupMc_WinStatePattern = "win_{0}";
		/// <summary>
		/// The two "teslart{0}" children sit inside the popup object, not at the top of the
		/// show-win scene.
		/// </summary>
		public const string ShowWinScene_PopupMc_Teslarts_Pattern = "teslart{0}";
		public const int ShowWinScene_PopupMc_Teslarts_Count = 2;
		
		public const string WinScene_Path = "bonus/win/scene.object";
		public const string WinScene_BackToGameId = "back_to_game";
		public const string WinScene_ShareId = "share";
		public const string WinScene_FormulaTextId = "formula_text";
		/// <summary>
		/// The pages object holds the total-win text child, and it switches between the "win" and
		/// "lose" states.
		/// </summary>
		public const string WinScene_PagesId = "pages";
        public const string WinScene_Pages_TotalWinTextId = "total_win_text";
		public const string WinScene_Pages_WinState = "win";
		public const string WinScene_Pages_LoseState = "lose";
    }
}
