/*
 * Holds the string keys and counts that the MiniGame332 bonus code uses to load scene files and to
 * address elements, sounds and animation states inside them. Each scene starts with a _Path
 * constant naming its scene.object file. After the path come the ids of that scene's elements,
 * then the ids of their children, then the state names each element can be set to. Names ending in
 * Pattern contain a {0} composite-format placeholder for an index, so string.Format("item_{0}", 5)
 * gives "item_5". Names ending in Count give how many indexed elements such a pattern covers.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    /// <summary>
    /// Every member is a const, so the C# compiler copies each value into the code that reads it;
    /// after changing a value, every assembly that uses it must be rebuilt or it keeps the old
    /// string. Many values repeat across scenes, such as "bg_sound", "default" and "off", so
    /// searching for a value finds many constants, and the prefix of each name tells which scene
    /// and element it belongs to.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Only a path is defined for the background scene; no element ids or states under it
        /// appear in this class.
        /// </summary>
        public const string BackgroundScene_Path = "bonus/background/scene.object";

        /// <summary>
        /// All scene paths share the form bonus/&lt;game&gt;/&lt;screen&gt;/scene.object, with
        /// london and wendy as the two game folders and the Wendy rounds numbered round0 to round2.
        /// </summary>
        public const string LondonIntroScene_Path = "bonus/london/intro/scene.object";

        public const string LondonIntroScene_BgSoundId = "bg_sound";

        public const string LondonIntroScene_WelcomeSoundId = "welcome_sound";

        public const string LondonIntroScene_StartId = "start";

        /// <summary>
        /// The intro background sound has three states, start, repeat and off, while the welcome
        /// sound below has only on and off.
        /// </summary>
        public const string LondonIntroScene_BgSound_StartState = "start";

        public const string LondonIntroScene_BgSound_RepeatState = "repeat";

        public const string LondonIntroScene_BgSound_OffState = "off";

        public const string LondonIntroScene_WelcomeSound_OnState = "on";

        public const string LondonIntroScene_WelcomeSound_OffState = "off";

        /// <summary>
        /// In the London round scene every further id and state carries the LondonBonus segment,
        /// placing it under the london_bonus element.
        /// </summary>
        public const string LondonRoundScene_Path = "bonus/london/round/scene.object";

        public const string LondonRoundScene_LondonBonusId = "london_bonus";

        public const string LondonRoundScene_LondonBonus_VoiceSoundId = "voice_sound";

        public const string LondonRoundScene_LondonBonus_BgSoundId = "bg_sound";

        public const string LondonRoundScene_LondonBonus_PickSoundId = "pick_sound";

        public const string LondonRoundScene_LondonBonus_ItemSoundId = "item_sound";

        public const string LondonRoundScene_LondonBonus_FlyParticalId = "fly_partical";

        public const string LondonRoundScene_LondonBonus_PeterWendyId = "peter_wendy";

        public const string LondonRoundScene_LondonBonus_ItemsId = "items";

        public const string LondonRoundScene_LondonBonus_BbParticalId = "bb_partical";

        public const string LondonRoundScene_LondonBonus_Bb3Id = "bb_3";

        /// <summary>
        /// This Id names a child of voice_sound, not a state; the voice sound's own on and off
        /// states follow.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_VoiceSound_SoundId = "sound";

        public const string LondonRoundScene_LondonBonus_VoiceSound_OnState = "on";

        public const string LondonRoundScene_LondonBonus_VoiceSound_OffState = "off";

        public const string LondonRoundScene_LondonBonus_BgSound_OnState = "on";

        public const string LondonRoundScene_LondonBonus_BgSound_RepeatState = "repeat";

        public const string LondonRoundScene_LondonBonus_BgSound_OffState = "off";

        /// <summary>
        /// An index fills the placeholder, e.g. string.Format(pattern, 2) gives "play_2"; off is
        /// the only fixed state defined for the pick sound.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_PickSound_PlayStatePattern = "play_{0}";

        public const string LondonRoundScene_LondonBonus_PickSound_OffState = "off";

        /// <summary>
        /// The item sound has three fixed states, default, win and big_win, and no index pattern.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_ItemSound_DefaultState = "default";

        public const string LondonRoundScene_LondonBonus_ItemSound_WinState = "win";

        public const string LondonRoundScene_LondonBonus_ItemSound_BigWinState = "big_win";

        public const string LondonRoundScene_LondonBonus_FlyPartical_DefaultState = "default";

        /// <summary>
        /// The fly particle and peter_wendy elements each pair a fixed default state with an
        /// indexed one, play_{n} and anim_{n}.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_FlyPartical_PlayStatePattern = "play_{0}";

        public const string LondonRoundScene_LondonBonus_PeterWendy_DefaultState = "default";

        public const string LondonRoundScene_LondonBonus_PeterWendy_AnimStatePattern = "anim_{0}";

        /// <summary>
        /// The items container switches only between default and hide; the item-level states
        /// further down apply to each child item.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Items_DefaultState = "default";

        public const string LondonRoundScene_LondonBonus_Items_HideState = "hide";

        /// <summary>
        /// With the count of 12 this pattern names twelve child items of the items element, e.g.
        /// index 7 gives "item_7".
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Items_Items_Pattern = "item_{0}";

        public const int LondonRoundScene_LondonBonus_Items_Items_Count = 12;

        /// <summary>
        /// star_color is a child inside each item; its states come from the color_{0} pattern
        /// below, so color index n selects "color_n".
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Items_Items_StarColorId = "star_color";

        /// <summary>
        /// Each item has four fixed states: win, up, dimmed and win_static.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Items_Items_WinState = "win";

        public const string LondonRoundScene_LondonBonus_Items_Items_UpState = "up";

        public const string LondonRoundScene_LondonBonus_Items_Items_DimmedState = "dimmed";

        public const string LondonRoundScene_LondonBonus_Items_Items_WinStaticState = "win_static";

        public const string LondonRoundScene_LondonBonus_Items_Items_StarColor_ColorStatePattern = "color_{0}";

        /// <summary>
        /// The bb_partical element has only two states, default and play.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_BbPartical_DefaultState = "default";

        public const string LondonRoundScene_LondonBonus_BbPartical_PlayState = "play";

        /// <summary>
        /// bb_3 is the same string Bbs_Pattern gives for index 3, and its step_{n}, static_{n} and
        /// default values equal the Bbs state values, although they are kept as separate constants.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Bb3_StepStatePattern = "step_{0}";

        public const string LondonRoundScene_LondonBonus_Bb3_StaticStatePattern = "static_{0}";

        public const string LondonRoundScene_LondonBonus_Bb3_DefaultState = "default";

        /// <summary>
        /// With a count of 3 this pattern yields three ids, e.g. "bb_1"; formatting 3 gives "bb_3",
        /// the same string as Bb3Id.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Bbs_Pattern = "bb_{0}";

        public const int LondonRoundScene_LondonBonus_Bbs_Count = 3;

        /// <summary>
        /// Each bb element has a win_text child; the bb_3 constants above define no such child.
        /// </summary>
        public const string LondonRoundScene_LondonBonus_Bbs_WinTextId = "win_text";

        public const string LondonRoundScene_LondonBonus_Bbs_StepStatePattern = "step_{0}";

        public const string LondonRoundScene_LondonBonus_Bbs_StaticStatePattern = "static_{0}";

        public const string LondonRoundScene_LondonBonus_Bbs_DefaultState = "default";

        /// <summary>
        /// The London win scene keeps its content under pages, which switches between bonus, win
        /// and lose.
        /// </summary>
        public const string LondonWinScene_Path = "bonus/london/win/scene.object";

        public const string LondonWinScene_PagesId = "pages";

        public const string LondonWinScene_Pages_BgSoundId = "bg_sound";

        /// <summary>
        /// back_to_game has two children, up and down, and each uses the same three state values as
        /// pages, so one outcome name can select the matching state on all three elements.
        /// </summary>
        public const string LondonWinScene_Pages_BackToGameId = "back_to_game";

        public const string LondonWinScene_Pages_ShareId = "share";

        /// <summary>
        /// The three text ids all sit under pages, next to the share and back_to_game ids.
        /// </summary>
        public const string LondonWinScene_Pages_SpinsWinTextId = "spins_win_text";

        public const string LondonWinScene_Pages_TotalWinTextId = "total_win_text";

        public const string LondonWinScene_Pages_FormulaTextId = "formula_text";

        public const string LondonWinScene_Pages_BonusState = "bonus";

        public const string LondonWinScene_Pages_WinState = "win";

        public const string LondonWinScene_Pages_LoseState = "lose";

        public const string LondonWinScene_Pages_BackToGame_UpId = "up";

        public const string LondonWinScene_Pages_BackToGame_DownId = "down";

        public const string LondonWinScene_Pages_BackToGame_Up_BonusState = "bonus";

        public const string LondonWinScene_Pages_BackToGame_Up_WinState = "win";

        public const string LondonWinScene_Pages_BackToGame_Up_LoseState = "lose";

        public const string LondonWinScene_Pages_BackToGame_Down_BonusState = "bonus";

        public const string LondonWinScene_Pages_BackToGame_Down_WinState = "win";

        public const string LondonWinScene_Pages_BackToGame_Down_LoseState = "lose";

        /// <summary>
        /// The Wendy intro scene defines only bg_sound and start and no sound states, unlike the
        /// London intro.
        /// </summary>
        public const string WendyIntroScene_Path = "bonus/wendy/intro/scene.object";

        public const string WendyIntroScene_BgSoundId = "bg_sound";

        public const string WendyIntroScene_StartId = "start";

        /// <summary>
        /// The Wendy lose scene and the Wendy win scene at the end of the class use the same six
        /// ids and the same on/off and win/lose state values; only their paths differ.
        /// </summary>
        public const string WendyLoseScene_Path = "bonus/wendy/lose/scene.object";

        public const string WendyLoseScene_BgSoundId = "bg_sound";

        public const string WendyLoseScene_BackToGameId = "back_to_game";

        public const string WendyLoseScene_TotalWinTextId = "total_win_text";

        public const string WendyLoseScene_FormulaTextId = "formula_text";

        public const string WendyLoseScene_PagesId = "pages";

        public const string WendyLoseScene_ShareId = "share";

        public const string WendyLoseScene_BgSound_OnState = "on";

        public const string WendyLoseScene_BgSound_OffState = "off";

        public const string WendyLoseScene_Pages_WinState = "win";

        public const string WendyLoseScene_Pages_LoseState = "lose";

        /// <summary>
        /// Round 0 is the largest scene here, with two life groups (peter_life and hook_life),
        /// popups, 18 items, 18 texts and animation elements.
        /// </summary>
        public const string WendyRound0Scene_Path = "bonus/wendy/round0/scene.object";

        /// <summary>
        /// life_appear switches between off and appear.
        /// </summary>
        public const string WendyRound0Scene_LifeAppearId = "life_appear";

        public const string WendyRound0Scene_PickSoundId = "pick_sound";

        public const string WendyRound0Scene_ItemClickSoundId = "item_click_sound";

        public const string WendyRound0Scene_BgSoundId = "bg_sound";

        public const string WendyRound0Scene_ItemWinSoundId = "item_win_sound";

        public const string WendyRound0Scene_PopupSoundId = "popup_sound";

        public const string WendyRound0Scene_PopupId = "popup";

        public const string WendyRound0Scene_FlyParticalId = "fly_partical";

        public const string WendyRound0Scene_PeterLifeId = "peter_life";

        public const string WendyRound0Scene_HookLifeId = "hook_life";

        public const string WendyRound0Scene_TotalWinId = "total_win";

        public const string WendyRound0Scene_TotalWinSeqId = "total_win_seq";

        public const string WendyRound0Scene_TextsId = "texts";

        public const string WendyRound0Scene_ItemAnimId = "item_anim";

        public const string WendyRound0Scene_ItemsId = "items";

        public const string WendyRound0Scene_PeterHookId = "peter_hook";

        public const string WendyRound0Scene_PixieAnimId = "pixie_anim";

        public const string WendyRound0Scene_FireworksId = "fireworks";

        public const string WendyRound0Scene_LifeAppear_OffState = "off";

        public const string WendyRound0Scene_LifeAppear_AppearState = "appear";

        /// <summary>
        /// The pick, item-win and popup sounds take indexed play_{n} or win_{n} states, each beside
        /// a fixed off state; the item-click sound instead has the fixed states off and click.
        /// </summary>
        public const string WendyRound0Scene_PickSound_PlayStatePattern = "play_{0}";

        public const string WendyRound0Scene_PickSound_OffState = "off";

        public const string WendyRound0Scene_ItemClickSound_OffState = "off";

        public const string WendyRound0Scene_ItemClickSound_ClickState = "click";

        public const string WendyRound0Scene_BgSound_OnState = "on";

        public const string WendyRound0Scene_BgSound_OffState = "off";

        public const string WendyRound0Scene_ItemWinSound_WinStatePattern = "win_{0}";

        public const string WendyRound0Scene_ItemWinSound_OffState = "off";

        public const string WendyRound0Scene_PopupSound_PlayStatePattern = "play_{0}";

        public const string WendyRound0Scene_PopupSound_OffState = "off";

        /// <summary>
        /// popup has a popup_text child and pairs play_{n} with hide_{n}, so an index n gives both
        /// "play_n" and "hide_n".
        /// </summary>
        public const string WendyRound0Scene_Popup_PopupTextId = "popup_text";

        public const string WendyRound0Scene_Popup_DefaultState = "default";

        public const string WendyRound0Scene_Popup_PlayStatePattern = "play_{0}";

        public const string WendyRound0Scene_Popup_HideStatePattern = "hide_{0}";

        public const string WendyRound0Scene_FlyPartical_DefaultState = "default";

        public const string WendyRound0Scene_FlyPartical_PlayState = "play";

        /// <summary>
        /// life_0 is named on its own and also equals what Lifes_Pattern gives for index 0; the
        /// Life0 set adds blink, which the pattern states lack, while default, empty, appear and
        /// disappear hold the same values in both sets.
        /// </summary>
        public const string WendyRound0Scene_PeterLife_Life0Id = "life_0";

        public const string WendyRound0Scene_PeterLife_Lifes_Pattern = "life_{0}";

        /// <summary>
        /// Peter's group counts 5 indexed lives; the hook group below counts 2.
        /// </summary>
        public const int WendyRound0Scene_PeterLife_Lifes_Count = 5;

        public const string WendyRound0Scene_PeterLife_Lifes_DefaultState = "default";

        public const string WendyRound0Scene_PeterLife_Lifes_EmptyState = "empty";

        public const string WendyRound0Scene_PeterLife_Lifes_AppearState = "appear";

        public const string WendyRound0Scene_PeterLife_Lifes_DisappearState = "disappear";

        public const string WendyRound0Scene_PeterLife_Life0_DefaultState = "default";

        public const string WendyRound0Scene_PeterLife_Life0_EmptyState = "empty";

        public const string WendyRound0Scene_PeterLife_Life0_AppearState = "appear";

        public const string WendyRound0Scene_PeterLife_Life0_DisappearState = "disappear";

        public const string WendyRound0Scene_PeterLife_Life0_BlinkState = "blink";

        /// <summary>
        /// The hook lives have no appear state, only default, empty and disappear, plus blink for
        /// life_0.
        /// </summary>
        public const string WendyRound0Scene_HookLife_Life0Id = "life_0";

        public const string WendyRound0Scene_HookLife_Lifes_Pattern = "life_{0}";

        public const int WendyRound0Scene_HookLife_Lifes_Count = 2;

        public const string WendyRound0Scene_HookLife_Lifes_DefaultState = "default";

        public const string WendyRound0Scene_HookLife_Lifes_EmptyState = "empty";

        public const string WendyRound0Scene_HookLife_Lifes_DisappearState = "disappear";

        public const string WendyRound0Scene_HookLife_Life0_DefaultState = "default";

        public const string WendyRound0Scene_HookLife_Life0_EmptyState = "empty";

        public const string WendyRound0Scene_HookLife_Life0_DisappearState = "disappear";

        public const string WendyRound0Scene_HookLife_Life0_BlinkState = "blink";

        /// <summary>
        /// total_win holds the total_win_text child, while the separate total_win_seq element has
        /// its own default and play states.
        /// </summary>
        public const string WendyRound0Scene_TotalWin_TotalWinTextId = "total_win_text";

        public const string WendyRound0Scene_TotalWinSeq_DefaultState = "default";

        public const string WendyRound0Scene_TotalWinSeq_PlayState = "play";

        /// <summary>
        /// The 18 texts match the 18 items in count; each text has a win_text child and shares win,
        /// dimmed and win_static with the items, with default where items have up.
        /// </summary>
        public const string WendyRound0Scene_Texts_Texts_Pattern = "text_{0}";

        public const int WendyRound0Scene_Texts_Texts_Count = 18;

        public const string WendyRound0Scene_Texts_Texts_WinTextId = "win_text";

        public const string WendyRound0Scene_Texts_Texts_DefaultState = "default";

        public const string WendyRound0Scene_Texts_Texts_WinState = "win";

        public const string WendyRound0Scene_Texts_Texts_DimmedState = "dimmed";

        public const string WendyRound0Scene_Texts_Texts_WinStaticState = "win_static";

        public const string WendyRound0Scene_ItemAnim_DefaultState = "default";

        public const string WendyRound0Scene_ItemAnim_WinState = "win";

        /// <summary>
        /// There is no underscore before the index, so index 1 gives "win_item1"; each of the 2
        /// such children takes win_{n} states.
        /// </summary>
        public const string WendyRound0Scene_ItemAnim_WinItems_Pattern = "win_item{0}";

        public const int WendyRound0Scene_ItemAnim_WinItems_Count = 2;

        public const string WendyRound0Scene_ItemAnim_WinItems_WinStatePattern = "win_{0}";

        public const string WendyRound0Scene_PixieAnim_DefaultState = "default";

        public const string WendyRound0Scene_PixieAnim_WinState = "win";

        public const string WendyRound0Scene_Items_Items_Pattern = "item_{0}";

        public const int WendyRound0Scene_Items_Items_Count = 18;

        public const string WendyRound0Scene_Items_Items_WinState = "win";

        public const string WendyRound0Scene_Items_Items_UpState = "up";

        public const string WendyRound0Scene_Items_Items_DimmedState = "dimmed";

        public const string WendyRound0Scene_Items_Items_WinStaticState = "win_static";

        /// <summary>
        /// Each of the 18 items repeats the item_anim layout: two win_item{n} children with win_{n}
        /// states.
        /// </summary>
        public const string WendyRound0Scene_Items_Items_WinItems_Pattern = "win_item{0}";

        public const int WendyRound0Scene_Items_Items_WinItems_Count = 2;

        public const string WendyRound0Scene_Items_Items_WinItems_WinStatePattern = "win_{0}";

        /// <summary>
        /// peter_hook has six fixed states: a fall and a swing for both peter and hook, plus cross
        /// and idle.
        /// </summary>
        public const string WendyRound0Scene_PeterHook_PeterFallState = "peter_fall";

        public const string WendyRound0Scene_PeterHook_PeterSwingState = "peter_swing";

        public const string WendyRound0Scene_PeterHook_CrossState = "cross";

        public const string WendyRound0Scene_PeterHook_IdleState = "idle";

        public const string WendyRound0Scene_PeterHook_HookSwingState = "hook_swing";

        public const string WendyRound0Scene_PeterHook_HookFallState = "hook_fall";

        public const string WendyRound0Scene_Fireworks_DefaultState = "default";

        public const string WendyRound0Scene_Fireworks_WinState = "win";

        /// <summary>
        /// Round 1 has no life groups; it has three items, three texts and a chatacters element
        /// with win and idle.
        /// </summary>
        public const string WendyRound1Scene_Path = "bonus/wendy/round1/scene.object";

        public const string WendyRound1Scene_PickSoundId = "pick_sound";

        public const string WendyRound1Scene_ItemClickSoundId = "item_click_sound";

        public const string WendyRound1Scene_BgSoundId = "bg_sound";

        public const string WendyRound1Scene_ItemWinSoundId = "item_win_sound";

        public const string WendyRound1Scene_PopupSoundId = "popup_sound";

        public const string WendyRound1Scene_FireworksId = "fireworks";

        public const string WendyRound1Scene_FlyParticalId = "fly_partical";

        public const string WendyRound1Scene_PopupId = "popup";

        public const string WendyRound1Scene_TotalWinId = "total_win";

        public const string WendyRound1Scene_TotalWinSeqId = "total_win_seq";

        public const string WendyRound1Scene_TextsId = "texts";

        public const string WendyRound1Scene_ItemsId = "items";

        public const string WendyRound1Scene_ChatactersId = "chatacters";

        public const string WendyRound1Scene_PickSound_PlayStatePattern = "play_{0}";

        public const string WendyRound1Scene_PickSound_OffState = "off";

        public const string WendyRound1Scene_ItemClickSound_OffState = "off";

        public const string WendyRound1Scene_ItemClickSound_ClickState = "click";

        public const string WendyRound1Scene_BgSound_OnState = "on";

        public const string WendyRound1Scene_BgSound_OffState = "off";

        public const string WendyRound1Scene_ItemWinSound_OffState = "off";

        /// <summary>
        /// The item-win sound has a fixed "win_0" state here, the same string the win_{0} pattern
        /// gives for index 0 in rounds 0 and 2.
        /// </summary>
        public const string WendyRound1Scene_ItemWinSound_Win0State = "win_0";

        public const string WendyRound1Scene_PopupSound_PlayStatePattern = "play_{0}";

        public const string WendyRound1Scene_PopupSound_OffState = "off";

        /// <summary>
        /// fireworks here has four states, default, start, win_repeat and win, two more than in
        /// rounds 0 and 2.
        /// </summary>
        public const string WendyRound1Scene_Fireworks_DefaultState = "default";

        public const string WendyRound1Scene_Fireworks_StartState = "start";

        public const string WendyRound1Scene_Fireworks_WinRepeatState = "win_repeat";

        public const string WendyRound1Scene_Fireworks_WinState = "win";

        public const string WendyRound1Scene_FlyPartical_DefaultState = "default";

        public const string WendyRound1Scene_FlyPartical_PlayState = "play";

        public const string WendyRound1Scene_Popup_PopupTextId = "popup_text";

        public const string WendyRound1Scene_Popup_DefaultState = "default";

        public const string WendyRound1Scene_Popup_PlayStatePattern = "play_{0}";

        public const string WendyRound1Scene_Popup_HideStatePattern = "hide_{0}";

        public const string WendyRound1Scene_TotalWin_TotalWinTextId = "total_win_text";

        public const string WendyRound1Scene_TotalWinSeq_DefaultState = "default";

        public const string WendyRound1Scene_TotalWinSeq_PlayState = "play";

        public const string WendyRound1Scene_Texts_Texts_Pattern = "text_{0}";

        public const int WendyRound1Scene_Texts_Texts_Count = 3;

        public const string WendyRound1Scene_Texts_Texts_WinTextId = "win_text";

        public const string WendyRound1Scene_Texts_Texts_DefaultState = "default";

        /// <summary>
        /// Unlike round 0, the round 1 texts take indexed dimmed_{n}, win_static_{n} and win_{n}
        /// states beside a fixed default, so index 2 gives "dimmed_2".
        /// </summary>
        public const string WendyRound1Scene_Texts_Texts_DimmedStatePattern = "dimmed_{0}";

        public const string WendyRound1Scene_Texts_Texts_WinStaticStatePattern = "win_static_{0}";

        public const string WendyRound1Scene_Texts_Texts_WinStatePattern = "win_{0}";

        public const string WendyRound1Scene_Items_Items_Pattern = "item_{0}";

        public const int WendyRound1Scene_Items_Items_Count = 3;

        /// <summary>
        /// Round 1 items keep the same fixed win, up, dimmed and win_static values as round 0
        /// items.
        /// </summary>
        public const string WendyRound1Scene_Items_Items_WinState = "win";

        public const string WendyRound1Scene_Items_Items_UpState = "up";

        public const string WendyRound1Scene_Items_Items_DimmedState = "dimmed";

        public const string WendyRound1Scene_Items_Items_WinStaticState = "win_static";

        public const string WendyRound1Scene_Chatacters_WinState = "win";

        public const string WendyRound1Scene_Chatacters_IdleState = "idle";

        /// <summary>
        /// Round 2 has three items and a peter element with idle and appear, and no texts
        /// container.
        /// </summary>
        public const string WendyRound2Scene_Path = "bonus/wendy/round2/scene.object";

        public const string WendyRound2Scene_PickSoundId = "pick_sound";

        public const string WendyRound2Scene_ItemClickSoundId = "item_click_sound";

        public const string WendyRound2Scene_BgSoundId = "bg_sound";

        public const string WendyRound2Scene_ItemWinSoundId = "item_win_sound";

        public const string WendyRound2Scene_PopupSoundId = "popup_sound";

        public const string WendyRound2Scene_FlyParticalId = "fly_partical";

        public const string WendyRound2Scene_FireworksId = "fireworks";

        public const string WendyRound2Scene_PopupId = "popup";

        public const string WendyRound2Scene_ItemsId = "items";

        public const string WendyRound2Scene_TotalWinId = "total_win";

        public const string WendyRound2Scene_TotalWinSeqId = "total_win_seq";

        public const string WendyRound2Scene_PeterId = "peter";

        public const string WendyRound2Scene_PickSound_PlayStatePattern = "play_{0}";

        public const string WendyRound2Scene_PickSound_OffState = "off";

        public const string WendyRound2Scene_ItemClickSound_OffState = "off";

        public const string WendyRound2Scene_ItemClickSound_ClickState = "click";

        public const string WendyRound2Scene_BgSound_OnState = "on";

        public const string WendyRound2Scene_BgSound_OffState = "off";

        public const string WendyRound2Scene_ItemWinSound_OffState = "off";

        public const string WendyRound2Scene_ItemWinSound_WinStatePattern = "win_{0}";

        public const string WendyRound2Scene_PopupSound_PlayStatePattern = "play_{0}";

        public const string WendyRound2Scene_PopupSound_OffState = "off";

        public const string WendyRound2Scene_FlyPartical_DefaultState = "default";

        public const string WendyRound2Scene_FlyPartical_PlayState = "play";

        public const string WendyRound2Scene_Fireworks_DefaultState = "default";

        public const string WendyRound2Scene_Fireworks_WinState = "win";

        public const string WendyRound2Scene_Popup_PopupTextId = "popup_text";

        public const string WendyRound2Scene_Popup_DefaultState = "default";

        public const string WendyRound2Scene_Popup_PlayStatePattern = "play_{0}";

        public const string WendyRound2Scene_Popup_HideStatePattern = "hide_{0}";

        /// <summary>
        /// Round 2 items have up, dimmed and pick but no win state; their win_text child takes
        /// state_{n}, e.g. index 1 gives "state_1".
        /// </summary>
        public const string WendyRound2Scene_Items_Items_Pattern = "item_{0}";

        public const int WendyRound2Scene_Items_Items_Count = 3;

        public const string WendyRound2Scene_Items_Items_WinTextId = "win_text";

        public const string WendyRound2Scene_Items_Items_UpState = "up";

        public const string WendyRound2Scene_Items_Items_DimmedState = "dimmed";

        public const string WendyRound2Scene_Items_Items_PickState = "pick";

        public const string WendyRound2Scene_Items_Items_WinText_StateStatePattern = "state_{0}";

        public const string WendyRound2Scene_TotalWin_TotalWinTextId = "total_win_text";

        public const string WendyRound2Scene_TotalWinSeq_DefaultState = "default";

        public const string WendyRound2Scene_TotalWinSeq_PlayState = "play";

        public const string WendyRound2Scene_Peter_IdleState = "idle";

        public const string WendyRound2Scene_Peter_AppearState = "appear";

        public const string WendyWinScene_Path = "bonus/wendy/win/scene.object";

        public const string WendyWinScene_BgSoundId = "bg_sound";

        public const string WendyWinScene_TotalWinTextId = "total_win_text";

        public const string WendyWinScene_FormulaTextId = "formula_text";

        public const string WendyWinScene_PagesId = "pages";

        public const string WendyWinScene_BackToGameId = "back_to_game";

        public const string WendyWinScene_ShareId = "share";

        public const string WendyWinScene_BgSound_OnState = "on";

        public const string WendyWinScene_BgSound_OffState = "off";

        public const string WendyWinScene_Pages_WinState = "win";

        public const string WendyWinScene_Pages_LoseState = "lose";
    }
}
