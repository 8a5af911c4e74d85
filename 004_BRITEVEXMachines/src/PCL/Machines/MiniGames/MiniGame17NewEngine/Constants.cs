namespace BRITEVEX.Machines.MiniGames.MiniGame17
{
	/// <summary>
	/// Constants.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// IntroScene_Path.
		/// </summary>
		public const string IntroScene_Path = "bonus/intro/scene.object";

		/// <summary>
		/// IntroScene_SoundClickId.
		/// </summary>
		public const string IntroScene_SoundClickId = "sound_click";

		/// <summary>
		/// IntroScene_SoundBgId.
		/// </summary>
		public const string IntroScene_SoundBgId = "sound_bg";

		/// <summary>
		/// IntroScene_TransitionId.
		/// </summary>
		public const string IntroScene_TransitionId = "transition";

		/// <summary>
		/// IntroScene_BtnSpinId.
		/// </summary>
		public const string IntroScene_BtnSpinId = "btn_spin";

		/// <summary>
		/// IntroScene_DrumId.
		/// </summary>
		public const string IntroScene_DrumId = "drum";

		/// <summary>
		/// IntroScene_SoundClick_PlayState.
		/// </summary>
		public const string IntroScene_SoundClick_PlayState = "play";

		/// <summary>
		/// IntroScene_SoundClick_OffState.
		/// </summary>
		public const string IntroScene_SoundClick_OffState = "off";

		/// <summary>
		/// IntroScene_SoundBg_PlayState.
		/// </summary>
		public const string IntroScene_SoundBg_PlayState = "play";

		/// <summary>
		/// IntroScene_SoundBg_OffState.
		/// </summary>
		public const string IntroScene_SoundBg_OffState = "off";

		/// <summary>
		/// IntroScene_Transition_InState.
		/// </summary>
		public const string IntroScene_Transition_InState = "in";

		/// <summary>
		/// IntroScene_Drum_DefaultState.
		/// </summary>
		public const string IntroScene_Drum_DefaultState = "default";

		/// <summary>
		/// IntroScene_Drum_SpinStatePattern.
		/// </summary>
		public const string IntroScene_Drum_SpinStatePattern = "spin_{0}";

		/// <summary>
		/// IntroScene_Drum_Items_Pattern.
		/// </summary>
		public const string IntroScene_Drum_Items_Pattern = "item_{0}";

		/// <summary>
		/// IntroScene_Drum_Items_Count.
		/// </summary>
		public const int IntroScene_Drum_Items_Count = 5;

		#region Round0

		/// <summary>
		/// Round0Scene_Path.
		/// </summary>
		public const string Round0Scene_Path = "bonus/round0/scene.object";

		/// <summary>
		/// Round0Scene_SoundWinId.
		/// </summary>
		public const string Round0Scene_SoundWinId = "sound_win";

		/// <summary>
		/// Round0Scene_SoundClickId.
		/// </summary>
		public const string Round0Scene_SoundClickId = "sound_click";

		/// <summary>
		/// Round0Scene_SoundBgId.
		/// </summary>
		public const string Round0Scene_SoundBgId = "sound_bg";

		/// <summary>
		/// Round0Scene_PostDimTimerId.
		/// </summary>
		public const string Round0Scene_PostDimTimerId = "post_dim_timer";

		/// <summary>
		/// Round0Scene_TxtPicksLeftId.
		/// </summary>
		public const string Round0Scene_TxtPicksLeftId = "txt_picksLeft";

		/// <summary>
		/// Round0Scene_TxtTotalWinId.
		/// </summary>
		public const string Round0Scene_TxtTotalWinId = "txt_totalWin";

		/// <summary>
		/// Round0Scene_SoundWin_PlayState.
		/// </summary>
		public const string Round0Scene_SoundWin_PlayState = "play";

		/// <summary>
		/// Round0Scene_SoundWin_OffState.
		/// </summary>
		public const string Round0Scene_SoundWin_OffState = "off";

		/// <summary>
		/// Round0Scene_SoundClick_PlayState.
		/// </summary>
		public const string Round0Scene_SoundClick_PlayState = "play";

		/// <summary>
		/// Round0Scene_SoundClick_OffState.
		/// </summary>
		public const string Round0Scene_SoundClick_OffState = "off";

		/// <summary>
		/// Round0Scene_SoundBg_PlayState.
		/// </summary>
		public const string Round0Scene_SoundBg_PlayState = "play";

		/// <summary>
		/// Round0Scene_SoundBg_OffState.
		/// </summary>
		public const string Round0Scene_SoundBg_OffState = "off";

		/// <summary>
		/// Round0Scene_PostDimTimer_DefaultState.
		/// </summary>
		public const string Round0Scene_PostDimTimer_DefaultState = "default";

		/// <summary>
		/// Round0Scene_PostDimTimer_TimerState.
		/// </summary>
		public const string Round0Scene_PostDimTimer_TimerState = "timer";

		/// <summary>
		/// Round0Scene_Items_Pattern.
		/// </summary>
		public const string Round0Scene_Items_Pattern = "item_{0}";

		/// <summary>
		/// Round0Scene_Items_Count.
		/// </summary>
		public const int Round0Scene_Items_Count = 15;

		/// <summary>
		/// Round0Scene_Items_WinState.
		/// </summary>
		public const string Round0Scene_Items_WinState = "win";

		/// <summary>
		/// Round0Scene_Items_UpState.
		/// </summary>
		public const string Round0Scene_Items_UpState = "up";

		/// <summary>
		/// Round0Scene_Items_DimWinState.
		/// </summary>
		public const string Round0Scene_Items_DimWinState = "dim_win";

		/// <summary>
		/// Round0Scene_Items_TxtWins_Pattern.
		/// </summary>
		public const string Round0Scene_Items_TxtWins_Pattern = "txt_win{0}";

		/// <summary>
		/// Round0Scene_Items_TxtWins_Count.
		/// </summary>
		public const int Round0Scene_Items_TxtWins_Count = 4;

		/// <summary>
		/// Round0Scene_Items_TxtDims_Pattern.
		/// </summary>
		public const string Round0Scene_Items_TxtDims_Pattern = "txt_dim{0}";

		/// <summary>
		/// Round0Scene_Items_TxtDims_Count.
		/// </summary>
		public const int Round0Scene_Items_TxtDims_Count = 4;
		#endregion

		#region WinScene

		/// <summary>
		/// WinScene_Path.
		/// </summary>
		public const string WinScene_Path = "bonus/win/scene.object";

		/// <summary>
		/// WinScene_TxtTotalWinId.
		/// </summary>
		public const string WinScene_TxtTotalWinId = "txt_totalWin";

		/// <summary>
		/// WinScene_TxtFormulaTextId.
		/// </summary>
		public const string WinScene_TxtFormulaTextId = "txt_formulaText";

		/// <summary>
		/// WinScene_BtnBackToGameId.
		/// </summary>
		public const string WinScene_BtnBackToGameId = "btn_backToGame";

		/// <summary>
		/// WinScene_CkxShareId.
		/// </summary>
		public const string WinScene_CkxShareId = "ckx_share";
		#endregion
	}
}
