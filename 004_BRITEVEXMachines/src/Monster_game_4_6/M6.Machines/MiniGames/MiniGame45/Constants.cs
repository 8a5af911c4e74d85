/*
 * Names the scene files, object ids and state names for a bonus with an intro, a panel, four
 * rounds and four win scenes. Each group opens with a _Path to a scene.object file, and the
 * constants after it share its prefix. Longer names nest an object id and then a state. Names
 * ending in Pattern hold one {0} placeholder for string.Format, and the _Count constants give how
 * many items a pattern covers. Only literal values live here, with no logic.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
	/// <summary>
	/// Holds only const fields. C# copies const values into the code that uses them, so other
	/// assemblies see a changed value only after they are rebuilt.
	/// </summary>
	public class Constants
	{
		
		/// <summary>
		/// Intro scene. With IntroScene_Items_Count 4, the item pattern yields four ids; for
		/// example, index 2 gives item_2. The pattern itself fixes no starting index.
		/// </summary>
		public const string IntroScene_Path = "bonus/intro/scene.object";
		
		public const string IntroScene_Items_Pattern = "item_{0}";
		public const int    IntroScene_Items_Count = 4;
		/// <summary>
		/// Id of the picks count object inside an intro item, followed by the three intro item
		/// states: win, up and lose.
		/// </summary>
		public const string IntroScene_Items_PicksCountId = "picks_count";
		public const string IntroScene_Items_WinState = "win";
		public const string IntroScene_Items_UpState = "up";
		public const string IntroScene_Items_LoseState = "lose";
		
		
		/// <summary>
		/// Panel scene, holding the total win and picks text objects.
		/// </summary>
		public const string PanelScene_Path = "bonus/panel/scene.object";
		
		public const string PanelScene_TotalwinTxtId = "totalwin_txt";
		public const string PanelScene_PicksTxtId = "picks_txt";
		
		/// <summary>
		/// The rounds text object takes its states from round_{0}, so index 1 gives round_1.
		/// </summary>
		public const string PanelScene_TxtRoundsId = "txt_rounds";
		public const string PanelScene_TxtRounds_RoundStatePattern = "round_{0}";
		
		
		/// <summary>
		/// First round scene: a grid of 15 items plus RT, item sound, music and hero head objects,
		/// each with its own state names.
		/// </summary>
		public const string Round0Scene_Path = "bonus/round0/scene.object";
		
		public const string Round0Scene_RTId = "RT";
		public const string Round0Scene_ItemSoundsId = "item_sounds";
		public const string Round0Scene_BgMusicId = "bg_music";
		public const string Round0Scene_HeroHeadId = "hero_head";
		
		/// <summary>
		/// Round 0 calls its RT states object RT_states, while round 1 uses rt_stm under its RT
		/// object.
		/// </summary>
		public const string Round0Scene_RT_RTStatesId = "RT_states";
		/// <summary>
		/// State values such as default, anim, win and play repeat across rounds, so a state string
		/// alone does not show which scene it belongs to.
		/// </summary>
		public const string Round0Scene_RT_RTStates_DefaultState = "default";
		public const string Round0Scene_RT_RTStates_AnimState = "anim";
		
		public const string Round0Scene_ItemSounds_DefaultState = "default";
		public const string Round0Scene_ItemSounds_WinState = "win";
		
		public const string Round0Scene_BgMusic_DefaultState = "default";
		public const string Round0Scene_BgMusic_PlayState = "play";
		
		/// <summary>
		/// Hero head states are formatted like the items, for example item_5, alongside default.
		/// </summary>
		public const string Round0Scene_HeroHead_ItemStatePattern = "item_{0}";
		public const string Round0Scene_HeroHead_DefaultState = "default";
		
		/// <summary>
		/// Round 0 item ids. Each item has picks and score object ids and five states: picks_dim,
		/// win, win_picks, up and win_dim.
		/// </summary>
		public const string Round0Scene_Items_Pattern = "item_{0}";
		public const int    Round0Scene_Items_Count = 15;
		public const string Round0Scene_Items_PicksId = "picks";
		public const string Round0Scene_Items_ScoreId = "score";
		public const string Round0Scene_Items_PicksDimState = "picks_dim";
		public const string Round0Scene_Items_WinState = "win";
		public const string Round0Scene_Items_WinPicksState = "win_picks";
		public const string Round0Scene_Items_UpState = "up";
		public const string Round0Scene_Items_WinDimState = "win_dim";
		
		
		/// <summary>
		/// Second round scene, which adds hero, ice and a separate picks object to the RT, sound
		/// and music set.
		/// </summary>
		public const string Round1Scene_Path = "bonus/round1/scene.object";
		
		public const string Round1Scene_RTId = "RT";
		public const string Round1Scene_ItemSoundsId = "item_sounds";
		public const string Round1Scene_BgMusicId = "bg_music";
		public const string Round1Scene_HeroId = "hero";
		public const string Round1Scene_IceId = "ice";
		public const string Round1Scene_PicksId = "picks";
		
		public const string Round1Scene_RT_RtStmId = "rt_stm";
		public const string Round1Scene_RT_RtStm_DefaultState = "default";
		public const string Round1Scene_RT_RtStm_AnimState = "anim";
		
		public const string Round1Scene_ItemSounds_DefaultState = "default";
		public const string Round1Scene_ItemSounds_WinState = "win";
		
		public const string Round1Scene_BgMusic_DefaultState = "default";
		public const string Round1Scene_BgMusic_PlayState = "play";
		
		public const string Round1Scene_Hero_DefaultState = "default";
		/// <summary>
		/// The hero switches between default and attack.
		/// </summary>
		public const string Round1Scene_Hero_AttackState = "attack";
		
		/// <summary>
		/// Ice states take the item pattern, for example item_3, alongside default.
		/// </summary>
		public const string Round1Scene_Ice_ItemStatePattern = "item_{0}";
		public const string Round1Scene_Ice_DefaultState = "default";
		
		/// <summary>
		/// The separate picks object has its own picks id and the states default, win and dim.
		/// </summary>
		public const string Round1Scene_Picks_PicksId = "picks";
		public const string Round1Scene_Picks_DefaultState = "default";
		public const string Round1Scene_Picks_WinState = "win";
		public const string Round1Scene_Picks_DimState = "dim";
		
		/// <summary>
		/// Round 1 items list a score id but no picks id, unlike rounds 0, 2 and 3; their item
		/// states match the other rounds.
		/// </summary>
		public const string Round1Scene_Items_Pattern = "item_{0}";
		public const int    Round1Scene_Items_Count = 15;
		public const string Round1Scene_Items_ScoreId = "score";
		public const string Round1Scene_Items_PicksDimState = "picks_dim";
		public const string Round1Scene_Items_WinState = "win";
		public const string Round1Scene_Items_WinPicksState = "win_picks";
		public const string Round1Scene_Items_UpState = "up";
		public const string Round1Scene_Items_WinDimState = "win_dim";
		
		
		/// <summary>
		/// Third round scene: items, sounds and music plus fire ball and women objects, with no RT
		/// object.
		/// </summary>
		public const string Round2Scene_Path = "bonus/round2/scene.object";
		
		public const string Round2Scene_ItemSoundsId = "item_sounds";
		public const string Round2Scene_BgMusicId = "bg_music";
		public const string Round2Scene_FireBallId = "fire_ball";
		public const string Round2Scene_WomenId = "women";
		
		public const string Round2Scene_ItemSounds_DefaultState = "default";
		public const string Round2Scene_ItemSounds_WinState = "win";
		
		public const string Round2Scene_BgMusic_DefaultState = "default";
		public const string Round2Scene_BgMusic_PlayState = "play";
		
		public const string Round2Scene_Items_Pattern = "item_{0}";
		public const int    Round2Scene_Items_Count = 15;
		public const string Round2Scene_Items_PicksId = "picks";
		public const string Round2Scene_Items_ScoreId = "score";
		public const string Round2Scene_Items_PicksDimState = "picks_dim";
		public const string Round2Scene_Items_WinState = "win";
		public const string Round2Scene_Items_WinPicksState = "win_picks";
		public const string Round2Scene_Items_UpState = "up";
		public const string Round2Scene_Items_WinDimState = "win_dim";
		
		/// <summary>
		/// Fire ball states take the item pattern, for example item_4, alongside default, while the
		/// women object switches between default and shoot.
		/// </summary>
		public const string Round2Scene_FireBall_ItemStatePattern = "item_{0}";
		public const string Round2Scene_FireBall_DefaultState = "default";
		
		public const string Round2Scene_Women_DefaultState = "default";
		public const string Round2Scene_Women_ShootState = "shoot";
		
		
		/// <summary>
		/// Fourth round scene: items, sounds, music and a hero whose states take the item pattern.
		/// </summary>
		public const string Round3Scene_Path = "bonus/round3/scene.object";
		
		public const string Round3Scene_ItemSoundsId = "item_sounds";
		public const string Round3Scene_BgMusicId = "bg_music";
		public const string Round3Scene_HeroId = "hero";
		
		public const string Round3Scene_ItemSounds_DefaultState = "default";
		public const string Round3Scene_ItemSounds_WinState = "win";
		
		public const string Round3Scene_BgMusic_DefaultState = "default";
		public const string Round3Scene_BgMusic_PlayState = "play";
		
		public const string Round3Scene_Hero_ItemStatePattern = "item_{0}";
		public const string Round3Scene_Hero_DefaultState = "default";
		
		public const string Round3Scene_Items_Pattern = "item_{0}";
		public const int Round3Scene_Items_Count = 15;
		public const string Round3Scene_Items_PicksId = "picks";
		public const string Round3Scene_Items_ScoreId = "score";
		public const string Round3Scene_Items_PicksDimState = "picks_dim";
		public const string Round3Scene_Items_WinState = "win";
		public const string Round3Scene_Items_WinPicksState = "win_picks";
		public const string Round3Scene_Items_UpState = "up";
		public const string Round3Scene_Items_WinDimState = "win_dim";
		
		
		/// <summary>
		/// The four win scenes, numbered 0 to 3 like the rounds, share the same object ids: share,
		/// formula text, total win text and back to game. Only their paths differ.
		/// </summary>
		public const string Win0Scene_Path = "bonus/win0/scene.object";
		public const string Win0Scene_ShareId = "share";
		public const string Win0Scene_FormulaTextId = "formula_text";
		public const string Win0Scene_TotalWinTextId = "total_win_text";
		public const string Win0Scene_BackToGameId = "back_to_game";

		public const string Win1Scene_Path = "bonus/win1/scene.object";
		public const string Win1Scene_ShareId = "share";
		public const string Win1Scene_FormulaTextId = "formula_text";
		public const string Win1Scene_TotalWinTextId = "total_win_text";
		public const string Win1Scene_BackToGameId = "back_to_game";

		public const string Win2Scene_Path = "bonus/win2/scene.object";
		public const string Win2Scene_ShareId = "share";
		public const string Win2Scene_FormulaTextId = "formula_text";
		public const string Win2Scene_TotalWinTextId = "total_win_text";
		public const string Win2Scene_BackToGameId = "back_to_game";

		public const string Win3Scene_Path = "bonus/win3/scene.object";
		public const string Win3Scene_ShareId = "share";
		public const string Win3Scene_FormulaTextId = "formula_text";
		public const string Win3Scene_TotalWinTextId = "total_win_text";
		public const string Win3Scene_BackToGameId = "back_to_game";

	}
}
