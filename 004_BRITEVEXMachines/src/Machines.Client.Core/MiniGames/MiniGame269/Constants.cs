/*
 * Holds the scene paths, object ids, state names and format patterns for the MiniGame269 scenes,
 * grouped per scene: intro, panel, rounds 0 to 5, and win. A pattern constant takes an index
 * through string.Format. Most patterns sit beside a Count constant that gives how many such
 * objects the scene holds.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class Constants
  {
    /// <summary>
    /// The same path string as StartPopup's ScenePath in MiniGame264, so both name a scene at that
    /// relative location.
    /// </summary>
    public const string IntroScene_Path = "bonus/intro/scene.object";
    public const string IntroScene_StartId = "start";

    /// <summary>
    /// Panel scene ids; the four object ids below are paired with the state names that follow them.
    /// </summary>
    public const string PanelScene_Path = "bonus/panel/scene.object";
    public const string PanelScene_TransitionId = "transition";
    public const string PanelScene_PartyId = "party";
    public const string PanelScene_FrameId = "frame";
    public const string PanelScene_TxtPanelId = "txt_panel";

    /// <summary>
    /// Several objects across scenes share state names such as default and anim, and each name only
    /// has meaning for the object it is applied to.
    /// </summary>
    public const string PanelScene_Transition_DefaultState = "default";
    public const string PanelScene_Transition_AnimState = "anim";
    public const string PanelScene_Transition_AnimOutState = "anim_out";

    public const string PanelScene_Party_DefaultState = "default";
    public const string PanelScene_Party_AnimState = "anim";

    /// <summary>
    /// Frame state patterns take a round number; for example, round 3 formats to round_anim_3,
    /// round_lose_3 or round_3.
    /// </summary>
    public const string PanelScene_Frame_RoundAnimStatePattern = "round_anim_{0}";
    public const string PanelScene_Frame_RoundLoseStatePattern = "round_lose_{0}";
    public const string PanelScene_Frame_RoundStatePattern = "round_{0}";

    /// <summary>
    /// Applied to the txt_panel object; the text matches the frame's round pattern but targets a
    /// different object.
    /// </summary>
    public const string PanelScene_TxtPanel_RoundStatePattern = "round_{0}";

    /// <summary>
    /// Has no separator before the index, so index 1 yields totalwin1; the Count of 2 gives how
    /// many such objects are addressed.
    /// </summary>
    public const string PanelScene_Totalwins_Pattern = "totalwin{0}";
    public const int PanelScene_Totalwins_Count = 2;

    /// <summary>
    /// Round 0 has four of each patterned group (light particles, lights, belts, items), plus a
    /// video, music, a sound object, and item_4 addressed by its own id.
    /// </summary>
    public const string Round0Scene_Path = "bonus/round0/scene.object";
    public const string Round0Scene_ItemSoundId = "item_sound";
    public const string Round0Scene_BgMusicId = "bg_music";
    public const string Round0Scene_BeltVideoId = "belt_video";
    public const string Round0Scene_Item4Id = "item_4";

    /// <summary>
    /// States for the item sound object; this set differs from the later rounds, which use win and
    /// lose instead.
    /// </summary>
    public const string Round0Scene_ItemSound_DefaultState = "default";
    public const string Round0Scene_ItemSound_LockOpenState = "lock_open";
    public const string Round0Scene_ItemSound_SelectBookState = "select_book";

    public const string Round0Scene_BgMusic_PlaySoundState = "play_sound";
    public const string Round0Scene_BgMusic_StopState = "stop";

    /// <summary>
    /// The doubled s in LightParticless is part of the name; light_particles_{0} with index 2 gives
    /// light_particles_2.
    /// </summary>
    public const string Round0Scene_LightParticless_Pattern = "light_particles_{0}";
    public const int Round0Scene_LightParticless_Count = 4;
    public const string Round0Scene_LightParticless_OnState = "on";
    public const string Round0Scene_LightParticless_OffState = "off";
    public const string Round0Scene_LightParticless_AnimOutState = "anim_out";

    /// <summary>
    /// Light ids use light_{0}, distinct from light_particles_{0}; both groups have four objects
    /// with on, off and anim_out states.
    /// </summary>
    public const string Round0Scene_Lights_Pattern = "light_{0}";
    public const int Round0Scene_Lights_Count = 4;
    public const string Round0Scene_Lights_OnState = "on";
    public const string Round0Scene_Lights_OffState = "off";
    public const string Round0Scene_Lights_AnimOutState = "anim_out";

    /// <summary>
    /// The belt_{0} here is a state of belt_video, while Round0Scene_Belts_Pattern uses the same
    /// text for object ids; the two are formatted separately.
    /// </summary>
    public const string Round0Scene_BeltVideo_DefaultState = "default";
    public const string Round0Scene_BeltVideo_BeltStatePattern = "belt_{0}";

    public const string Round0Scene_Belts_Pattern = "belt_{0}";
    public const int Round0Scene_Belts_Count = 4;
    public const string Round0Scene_Belts_DefaultState = "default";
    public const string Round0Scene_Belts_AnimState = "anim";
    public const string Round0Scene_Belts_NoBeltState = "no_belt";

    /// <summary>
    /// Item ids share the item_{0} text with every round scene; the index picks the object within
    /// whichever scene it is looked up in.
    /// </summary>
    public const string Round0Scene_Items_Pattern = "item_{0}";
    public const int Round0Scene_Items_Count = 4;
    public const string Round0Scene_Items_AnimState = "anim";
    public const string Round0Scene_Items_EndState = "end";
    public const string Round0Scene_Items_UpState = "up";

    /// <summary>
    /// States for item_4, which has open in addition to up.
    /// </summary>
    public const string Round0Scene_Item4_OpenState = "open";
    public const string Round0Scene_Item4_UpState = "up";

    /// <summary>
    /// Round 1 adds a Frog_RT object holding a child with id frog; its items have a count of five,
    /// as in rounds 2 to 5.
    /// </summary>
    public const string Round1Scene_Path = "bonus/round1/scene.object";
    public const string Round1Scene_ItemSoundId = "item_sound";
    public const string Round1Scene_BgMusicId = "bg_music";
    public const string Round1Scene_FrogRTId = "Frog_RT";

    public const string Round1Scene_ItemSound_DefaultState = "default";
    public const string Round1Scene_ItemSound_WinState = "win";
    public const string Round1Scene_ItemSound_LoseState = "lose";

    public const string Round1Scene_BgMusic_PlaySoundState = "play_sound";
    public const string Round1Scene_BgMusic_StopState = "stop";

    /// <summary>
    /// Child id looked up under Frog_RT, which itself switches between default and anim.
    /// </summary>
    public const string Round1Scene_FrogRT_FrogId = "frog";
    public const string Round1Scene_FrogRT_DefaultState = "default";
    public const string Round1Scene_FrogRT_AnimState = "anim";

    /// <summary>
    /// Items in rounds 1 to 5 share one state set: win, lose, their dim variants, and up, with
    /// click added only in round 1.
    /// </summary>
    public const string Round1Scene_Items_Pattern = "item_{0}";
    public const int Round1Scene_Items_Count = 5;
    public const string Round1Scene_Items_LoseDimState = "lose_dim";
    public const string Round1Scene_Items_WinState = "win";
    public const string Round1Scene_Items_UpState = "up";
    public const string Round1Scene_Items_LoseState = "lose";
    public const string Round1Scene_Items_ClickState = "click";
    public const string Round1Scene_Items_WinDimState = "win_dim";

    /// <summary>
    /// Rounds 2, 3 and 4 repeat round 1's layout without the frog and the click state, differing
    /// only in the scene path.
    /// </summary>
    public const string Round2Scene_Path = "bonus/round2/scene.object";
    public const string Round2Scene_ItemSoundId = "item_sound";
    public const string Round2Scene_BgMusicId = "bg_music";

    public const string Round2Scene_ItemSound_DefaultState = "default";
    public const string Round2Scene_ItemSound_WinState = "win";
    public const string Round2Scene_ItemSound_LoseState = "lose";

    public const string Round2Scene_BgMusic_PlaySoundState = "play_sound";
    public const string Round2Scene_BgMusic_StopState = "stop";

    public const string Round2Scene_Items_Pattern = "item_{0}";
    public const int Round2Scene_Items_Count = 5;
    public const string Round2Scene_Items_WinState = "win";
    public const string Round2Scene_Items_LoseDimState = "lose_dim";
    public const string Round2Scene_Items_UpState = "up";
    public const string Round2Scene_Items_WinDimState = "win_dim";
    public const string Round2Scene_Items_LoseState = "lose";

    public const string Round3Scene_Path = "bonus/round3/scene.object";
    public const string Round3Scene_ItemSoundId = "item_sound";
    public const string Round3Scene_BgMusicId = "bg_music";

    public const string Round3Scene_ItemSound_DefaultState = "default";
    public const string Round3Scene_ItemSound_WinState = "win";
    public const string Round3Scene_ItemSound_LoseState = "lose";

    public const string Round3Scene_BgMusic_PlaySoundState = "play_sound";
    public const string Round3Scene_BgMusic_StopState = "stop";

    public const string Round3Scene_Items_Pattern = "item_{0}";
    public const int Round3Scene_Items_Count = 5;
    public const string Round3Scene_Items_WinState = "win";
    public const string Round3Scene_Items_LoseDimState = "lose_dim";
    public const string Round3Scene_Items_UpState = "up";
    public const string Round3Scene_Items_WinDimState = "win_dim";
    public const string Round3Scene_Items_LoseState = "lose";

    public const string Round4Scene_Path = "bonus/round4/scene.object";
    public const string Round4Scene_ItemSoundId = "item_sound";
    public const string Round4Scene_BgMusicId = "bg_music";

    public const string Round4Scene_ItemSound_DefaultState = "default";
    public const string Round4Scene_ItemSound_WinState = "win";
    public const string Round4Scene_ItemSound_LoseState = "lose";

    public const string Round4Scene_BgMusic_PlaySoundState = "play_sound";
    public const string Round4Scene_BgMusic_StopState = "stop";

    public const string Round4Scene_Items_Pattern = "item_{0}";
    public const int Round4Scene_Items_Count = 5;
    public const string Round4Scene_Items_WinState = "win";
    public const string Round4Scene_Items_LoseDimState = "lose_dim";
    public const string Round4Scene_Items_UpState = "up";
    public const string Round4Scene_Items_WinDimState = "win_dim";
    public const string Round4Scene_Items_LoseState = "lose";

    /// <summary>
    /// Round 5 matches the earlier rounds plus a party_win object with default and win states.
    /// </summary>
    public const string Round5Scene_Path = "bonus/round5/scene.object";
    public const string Round5Scene_PartyWinId = "party_win";
    public const string Round5Scene_ItemSoundId = "item_sound";
    public const string Round5Scene_BgMusicId = "bg_music";

    public const string Round5Scene_PartyWin_DefaultState = "default";
    public const string Round5Scene_PartyWin_WinState = "win";

    public const string Round5Scene_ItemSound_DefaultState = "default";
    public const string Round5Scene_ItemSound_WinState = "win";
    public const string Round5Scene_ItemSound_LoseState = "lose";

    public const string Round5Scene_BgMusic_PlaySoundState = "play_sound";
    public const string Round5Scene_BgMusic_StopState = "stop";

    public const string Round5Scene_Items_Pattern = "item_{0}";
    public const int Round5Scene_Items_Count = 5;
    public const string Round5Scene_Items_WinState = "win";
    public const string Round5Scene_Items_LoseDimState = "lose_dim";
    public const string Round5Scene_Items_UpState = "up";
    public const string Round5Scene_Items_WinDimState = "win_dim";
    public const string Round5Scene_Items_LoseState = "lose";

    /// <summary>
    /// Win scene ids; pages and sound each switch between win and lose states, and two formula text
    /// objects are addressed through formula_text{0}.
    /// </summary>
    public const string WinScene_Path = "bonus/win/scene.object";
    public const string WinScene_SoundId = "sound";
    public const string WinScene_BackToGameId = "back_to_game";
    public const string WinScene_TotalWinTextId = "total_win_text";
    public const string WinScene_ShareId = "share";
    public const string WinScene_PagesId = "pages";

    public const string WinScene_Sound_WinState = "win";
    public const string WinScene_Sound_LoseState = "lose";

    /// <summary>
    /// Index 0 formats to formula_text0, with no separator, as with totalwin{0}.
    /// </summary>
    public const string WinScene_FormulaTexts_Pattern = "formula_text{0}";
    public const int WinScene_FormulaTexts_Count = 2;

    public const string WinScene_Pages_WinState = "win";
    public const string WinScene_Pages_LoseState = "lose";     
  }
}
