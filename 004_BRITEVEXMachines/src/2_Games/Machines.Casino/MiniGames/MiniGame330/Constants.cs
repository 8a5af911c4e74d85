/*
 * Collects the names the MiniGame330 bonus uses to reach its scene assets: a file path for each
 * scene, the ids of objects inside it, and the names of the states those objects can be switched
 * to. Constants are grouped by scene (intro, four round scenes, a sound scene and a win scene),
 * and each name spells out its nesting as Scene_Object_Child_State. Several entries are composite
 * format strings with a {0} slot, and most of them have a matching count constant for building a
 * run of numbered ids or states. All members are compile-time constants, so nothing here holds
 * state or needs calls in a set order.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    /// <summary>
    /// Only const members are declared, so an instance would carry no data. C# copies const values
    /// into every assembly that reads them, so a changed string reaches other assemblies only after
    /// they are rebuilt.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Path of the intro scene asset. The next five names describe objects and states that, by
        /// their prefix, live in this scene.
        /// </summary>
        public const string IntroScene_Path = @"bonus/intro/scene.object";
        /// <summary>
        /// Going by the prefixes, start sits under root.
        /// </summary>
        public const string IntroScene_RootId = @"root";
        /// <summary>
        /// The three state names that follow belong to root, not to start.
        /// </summary>
        public const string IntroScene_Root_StartId = @"start";
        public const string IntroScene_Root_DefaultState = @"default";
        public const string IntroScene_Root_FadeoutState = @"fadeout";
        public const string IntroScene_Root_OnState = @"on";

        #region Round0

        /// <summary>
        /// The Round0 scene file sits in bonus/round next to round1, round2 and round3, and the
        /// four share most of one object tree. Each round keeps its own copy of every name, so
        /// editing "default" here leaves every other round's constant unchanged.
        /// </summary>
        public const string RoundRound0Scene_Path = @"bonus/round/round0.object";
        public const string RoundRound0Scene_RoundId = @"round";
        /// <summary>
        /// fly_result holds a child named result (FlyResult_ResultId below), and that child's own
        /// states are default and fly.
        /// </summary>
        public const string RoundRound0Scene_Round_FlyResultId = @"fly_result";
        public const string RoundRound0Scene_Round_FlyId = @"fly";
        public const string RoundRound0Scene_Round_PanelRound0Id = @"panel_round0";
        public const string RoundRound0Scene_Round_TotalwinId = @"totalwin";
        public const string RoundRound0Scene_Round_FloatingTextId = @"floating_text";
        public const string RoundRound0Scene_Round_PizzaId = @"pizza";
        public const string RoundRound0Scene_Round_ChefId = @"chef";
        public const string RoundRound0Scene_Round_ScreenId = @"screen";
        /// <summary>
        /// States of the root round object. Unlike rounds 1 to 3, Round0 defines no show state for
        /// it.
        /// </summary>
        public const string RoundRound0Scene_Round_DefaultState = @"default";
        public const string RoundRound0Scene_Round_HideState = @"hide";
        public const string RoundRound0Scene_Round_FlyResult_ResultId = @"result";
        public const string RoundRound0Scene_Round_FlyResult_DefaultState = @"default";
        public const string RoundRound0Scene_Round_FlyResult_FlyState = @"fly";
        public const string RoundRound0Scene_Round_Fly_DefaultState = @"default";
        public const string RoundRound0Scene_Round_Fly_MouseState = @"mouse";
        public const string RoundRound0Scene_Round_Fly_PizzaState = @"pizza";
        /// <summary>
        /// Composite format string: string.Format with 2 gives "panel_round2". Here it pairs with a
        /// count of 3, while rounds 1 to 3 use 2; which index a run of that length starts from is
        /// left to the code that formats it.
        /// </summary>
        public const string RoundRound0Scene_Round_PanelRounds_Pattern = @"panel_round{0}";
        /// <summary>
        /// Read with the pattern above: a zero-based run of 3 gives panel_round0, panel_round1 and
        /// panel_round2, and a one-based run gives panel_round1 to panel_round3.
        /// </summary>
        public const int RoundRound0Scene_Round_PanelRounds_Count = 3;
        public const string RoundRound0Scene_Round_PanelRounds_DefaultState = @"default";
        public const string RoundRound0Scene_Round_PanelRounds_ActiveState = @"active";
        public const string RoundRound0Scene_Round_PanelRound0_DefaultState = @"default";
        /// <summary>
        /// The totalwin object contains a child that is also named totalwin, so the same id appears
        /// at two levels.
        /// </summary>
        public const string RoundRound0Scene_Round_Totalwin_TotalwinId = @"totalwin";
        public const string RoundRound0Scene_Round_Totalwin_DefaultState = @"default";
        public const string RoundRound0Scene_Round_Totalwin_TotalwinAnimState = @"totalwin_anim";
        public const string RoundRound0Scene_Round_FloatingText_DefaultState = @"default";
        public const string RoundRound0Scene_Round_FloatingText_ShowLoseState = @"show_lose";
        public const string RoundRound0Scene_Round_FloatingText_ShowTextState = @"show_text";
        public const string RoundRound0Scene_Round_FloatingText_ShowWinState = @"show_win";
        /// <summary>
        /// Item ids come from this pattern; formatting 14 gives "item14".
        /// </summary>
        public const string RoundRound0Scene_Round_Items_Pattern = @"item{0}";
        /// <summary>
        /// With 15 items, a zero-based run spans item0 to item14 and a one-based run spans item1 to
        /// item15.
        /// </summary>
        public const int RoundRound0Scene_Round_Items_Count = 15;
        public const string RoundRound0Scene_Round_Items_DimState = @"dim";
        public const string RoundRound0Scene_Round_Items_UpState = @"up";
        public const string RoundRound0Scene_Round_Items_WinState = @"win";
        /// <summary>
        /// A pattern for state names, not ids, and it has no count constant. Formatting 1 gives
        /// "fake1", the same text Round3 stores as its fixed Fake1State.
        /// </summary>
        public const string RoundRound0Scene_Round_Items_FakeStatePattern = @"fake{0}";
        public const string RoundRound0Scene_Round_Items_DimBigState = @"dim_big";
        public const string RoundRound0Scene_Round_Items_LoseState = @"lose";
        public const string RoundRound0Scene_Round_Items_DimLoseState = @"dim_lose";
        public const string RoundRound0Scene_Round_Items_WinBigState = @"win_big";
        public const string RoundRound0Scene_Round_Items_GlowState = @"glow";
        /// <summary>
        /// Ids of result children under each item; formatting 0 gives "result0".
        /// </summary>
        public const string RoundRound0Scene_Round_Items_Results_Pattern = @"result{0}";
        /// <summary>
        /// Two result children per item, in all four rounds.
        /// </summary>
        public const int RoundRound0Scene_Round_Items_Results_Count = 2;
        public const string RoundRound0Scene_Round_Pizza_DefaultState = @"default";
        public const string RoundRound0Scene_Round_Pizza_AnimState = @"anim";
        public const string RoundRound0Scene_Round_Chef_DefaultState = @"default";
        public const string RoundRound0Scene_Round_Chef_WinState = @"win";
        public const string RoundRound0Scene_Round_Chef_RoundState = @"round";
        public const string RoundRound0Scene_Round_Chef_WinkState = @"wink";
        public const string RoundRound0Scene_Round_Screen_DefaultState = @"default";
        public const string RoundRound0Scene_Round_Screen_OpenState = @"open";
        #endregion

        #region Round1

        public const string RoundRound1Scene_Path = @"bonus/round/round1.object";
        public const string RoundRound1Scene_RoundId = @"round";
        public const string RoundRound1Scene_Round_FlyResultId = @"fly_result";
        public const string RoundRound1Scene_Round_FlyId = @"fly";
        /// <summary>
        /// Round1 adds its own panel_round1 id beside panel_round0 and, unlike Round0, defines
        /// separate fire and active states for that panel.
        /// </summary>
        public const string RoundRound1Scene_Round_PanelRound1Id = @"panel_round1";
        public const string RoundRound1Scene_Round_PanelRound0Id = @"panel_round0";
        public const string RoundRound1Scene_Round_TotalwinId = @"totalwin";
        public const string RoundRound1Scene_Round_FloatingTextId = @"floating_text";
        public const string RoundRound1Scene_Round_PizzaId = @"pizza";
        public const string RoundRound1Scene_Round_ChefId = @"chef";
        public const string RoundRound1Scene_Round_ScreenId = @"screen";
        public const string RoundRound1Scene_Round_DefaultState = @"default";
        public const string RoundRound1Scene_Round_HideState = @"hide";
        /// <summary>
        /// The show state appears in rounds 1 to 3 but not in Round0.
        /// </summary>
        public const string RoundRound1Scene_Round_ShowState = @"show";
        public const string RoundRound1Scene_Round_FlyResult_ResultId = @"result";
        public const string RoundRound1Scene_Round_FlyResult_DefaultState = @"default";
        public const string RoundRound1Scene_Round_FlyResult_FlyState = @"fly";
        public const string RoundRound1Scene_Round_Fly_DefaultState = @"default";
        public const string RoundRound1Scene_Round_Fly_MouseState = @"mouse";
        public const string RoundRound1Scene_Round_Fly_PizzaState = @"pizza";
        public const string RoundRound1Scene_Round_PanelRounds_Pattern = @"panel_round{0}";
        /// <summary>
        /// Two numbered panels here against three in Round0, although the pattern text is the same.
        /// </summary>
        public const int RoundRound1Scene_Round_PanelRounds_Count = 2;
        public const string RoundRound1Scene_Round_PanelRounds_DefaultState = @"default";
        public const string RoundRound1Scene_Round_PanelRounds_ActiveState = @"active";
        /// <summary>
        /// These states apply to panel_round1 alone. The shared PanelRounds states are declared
        /// separately, so the two "active" constants can be changed independently.
        /// </summary>
        public const string RoundRound1Scene_Round_PanelRound1_FireState = @"fire";
        public const string RoundRound1Scene_Round_PanelRound1_ActiveState = @"active";
        public const string RoundRound1Scene_Round_Totalwin_TotalwinId = @"totalwin";
        public const string RoundRound1Scene_Round_Totalwin_DefaultState = @"default";
        public const string RoundRound1Scene_Round_Totalwin_TotalwinAnimState = @"totalwin_anim";
        public const string RoundRound1Scene_Round_FloatingText_DefaultState = @"default";
        public const string RoundRound1Scene_Round_FloatingText_ShowLoseState = @"show_lose";
        public const string RoundRound1Scene_Round_FloatingText_ShowTextState = @"show_text";
        public const string RoundRound1Scene_Round_FloatingText_ShowWinState = @"show_win";
        /// <summary>
        /// Same 15-item layout and the same set of item states as Round0.
        /// </summary>
        public const string RoundRound1Scene_Round_Items_Pattern = @"item{0}";
        public const int RoundRound1Scene_Round_Items_Count = 15;
        public const string RoundRound1Scene_Round_Items_DimState = @"dim";
        public const string RoundRound1Scene_Round_Items_UpState = @"up";
        public const string RoundRound1Scene_Round_Items_WinState = @"win";
        public const string RoundRound1Scene_Round_Items_FakeStatePattern = @"fake{0}";
        public const string RoundRound1Scene_Round_Items_DimBigState = @"dim_big";
        public const string RoundRound1Scene_Round_Items_LoseState = @"lose";
        public const string RoundRound1Scene_Round_Items_DimLoseState = @"dim_lose";
        public const string RoundRound1Scene_Round_Items_WinBigState = @"win_big";
        public const string RoundRound1Scene_Round_Items_GlowState = @"glow";
        public const string RoundRound1Scene_Round_Items_Results_Pattern = @"result{0}";
        public const int RoundRound1Scene_Round_Items_Results_Count = 2;
        public const string RoundRound1Scene_Round_Pizza_DefaultState = @"default";
        public const string RoundRound1Scene_Round_Pizza_AnimState = @"anim";
        public const string RoundRound1Scene_Round_Chef_DefaultState = @"default";
        public const string RoundRound1Scene_Round_Chef_WinState = @"win";
        public const string RoundRound1Scene_Round_Chef_RoundState = @"round";
        public const string RoundRound1Scene_Round_Chef_WinkState = @"wink";
        public const string RoundRound1Scene_Round_Screen_DefaultState = @"default";
        public const string RoundRound1Scene_Round_Screen_OpenState = @"open";
        #endregion

        #region Round2

        /// <summary>
        /// Round2 mirrors Round1, with panel_round2 in place of panel_round1 and the same values
        /// everywhere else.
        /// </summary>
        public const string RoundRound2Scene_Path = @"bonus/round/round2.object";
        public const string RoundRound2Scene_RoundId = @"round";
        public const string RoundRound2Scene_Round_FlyResultId = @"fly_result";
        public const string RoundRound2Scene_Round_FlyId = @"fly";
        /// <summary>
        /// Round2's own panel id, set beside panel_round0 as in Round1.
        /// </summary>
        public const string RoundRound2Scene_Round_PanelRound2Id = @"panel_round2";
        public const string RoundRound2Scene_Round_PanelRound0Id = @"panel_round0";
        public const string RoundRound2Scene_Round_TotalwinId = @"totalwin";
        public const string RoundRound2Scene_Round_FloatingTextId = @"floating_text";
        public const string RoundRound2Scene_Round_PizzaId = @"pizza";
        public const string RoundRound2Scene_Round_ChefId = @"chef";
        public const string RoundRound2Scene_Round_ScreenId = @"screen";
        public const string RoundRound2Scene_Round_DefaultState = @"default";
        public const string RoundRound2Scene_Round_HideState = @"hide";
        public const string RoundRound2Scene_Round_ShowState = @"show";
        public const string RoundRound2Scene_Round_FlyResult_ResultId = @"result";
        public const string RoundRound2Scene_Round_FlyResult_DefaultState = @"default";
        public const string RoundRound2Scene_Round_FlyResult_FlyState = @"fly";
        public const string RoundRound2Scene_Round_Fly_DefaultState = @"default";
        public const string RoundRound2Scene_Round_Fly_MouseState = @"mouse";
        public const string RoundRound2Scene_Round_Fly_PizzaState = @"pizza";
        public const string RoundRound2Scene_Round_PanelRounds_Pattern = @"panel_round{0}";
        /// <summary>
        /// Two numbered panels, matching Round1.
        /// </summary>
        public const int RoundRound2Scene_Round_PanelRounds_Count = 2;
        public const string RoundRound2Scene_Round_PanelRounds_DefaultState = @"default";
        public const string RoundRound2Scene_Round_PanelRounds_ActiveState = @"active";
        public const string RoundRound2Scene_Round_PanelRound2_FireState = @"fire";
        public const string RoundRound2Scene_Round_PanelRound2_ActiveState = @"active";
        public const string RoundRound2Scene_Round_Totalwin_TotalwinId = @"totalwin";
        public const string RoundRound2Scene_Round_Totalwin_DefaultState = @"default";
        public const string RoundRound2Scene_Round_Totalwin_TotalwinAnimState = @"totalwin_anim";
        public const string RoundRound2Scene_Round_FloatingText_DefaultState = @"default";
        public const string RoundRound2Scene_Round_FloatingText_ShowLoseState = @"show_lose";
        public const string RoundRound2Scene_Round_FloatingText_ShowTextState = @"show_text";
        public const string RoundRound2Scene_Round_FloatingText_ShowWinState = @"show_win";
        public const string RoundRound2Scene_Round_Items_Pattern = @"item{0}";
        public const int RoundRound2Scene_Round_Items_Count = 15;
        public const string RoundRound2Scene_Round_Items_DimState = @"dim";
        public const string RoundRound2Scene_Round_Items_UpState = @"up";
        public const string RoundRound2Scene_Round_Items_WinState = @"win";
        public const string RoundRound2Scene_Round_Items_FakeStatePattern = @"fake{0}";
        public const string RoundRound2Scene_Round_Items_DimBigState = @"dim_big";
        public const string RoundRound2Scene_Round_Items_LoseState = @"lose";
        public const string RoundRound2Scene_Round_Items_DimLoseState = @"dim_lose";
        public const string RoundRound2Scene_Round_Items_WinBigState = @"win_big";
        public const string RoundRound2Scene_Round_Items_GlowState = @"glow";
        public const string RoundRound2Scene_Round_Items_Results_Pattern = @"result{0}";
        public const int RoundRound2Scene_Round_Items_Results_Count = 2;
        public const string RoundRound2Scene_Round_Pizza_DefaultState = @"default";
        public const string RoundRound2Scene_Round_Pizza_AnimState = @"anim";
        public const string RoundRound2Scene_Round_Chef_DefaultState = @"default";
        public const string RoundRound2Scene_Round_Chef_WinState = @"win";
        public const string RoundRound2Scene_Round_Chef_RoundState = @"round";
        public const string RoundRound2Scene_Round_Chef_WinkState = @"wink";
        public const string RoundRound2Scene_Round_Screen_DefaultState = @"default";
        public const string RoundRound2Scene_Round_Screen_OpenState = @"open";
        #endregion

        #region Round3

        /// <summary>
        /// Round3 is a smaller scene: it has no fly, floating_text, pizza, chef or screen ids, uses
        /// a chef2 object instead, and has only three items.
        /// </summary>
        public const string RoundRound3Scene_Path = @"bonus/round/round3.object";
        public const string RoundRound3Scene_RoundId = @"round";
        public const string RoundRound3Scene_Round_FlyResultId = @"fly_result";
        /// <summary>
        /// Own panel id plus panel_round0, following the layout of rounds 1 and 2.
        /// </summary>
        public const string RoundRound3Scene_Round_PanelRound3Id = @"panel_round3";
        public const string RoundRound3Scene_Round_PanelRound0Id = @"panel_round0";
        public const string RoundRound3Scene_Round_TotalwinId = @"totalwin";
        /// <summary>
        /// chef2 exists only in Round3; its states are default and animation.
        /// </summary>
        public const string RoundRound3Scene_Round_Chef2Id = @"chef2";
        public const string RoundRound3Scene_Round_DefaultState = @"default";
        public const string RoundRound3Scene_Round_HideState = @"hide";
        public const string RoundRound3Scene_Round_ShowState = @"show";
        public const string RoundRound3Scene_Round_FlyResult_ResultId = @"result";
        public const string RoundRound3Scene_Round_FlyResult_DefaultState = @"default";
        public const string RoundRound3Scene_Round_FlyResult_FlyState = @"fly";
        public const string RoundRound3Scene_Round_PanelRound3_FireState = @"fire";
        public const string RoundRound3Scene_Round_PanelRound3_ActiveState = @"active";
        public const string RoundRound3Scene_Round_PanelRounds_Pattern = @"panel_round{0}";
        public const int RoundRound3Scene_Round_PanelRounds_Count = 2;
        public const string RoundRound3Scene_Round_PanelRounds_DefaultState = @"default";
        public const string RoundRound3Scene_Round_PanelRounds_ActiveState = @"active";
        public const string RoundRound3Scene_Round_Totalwin_TotalwinId = @"totalwin";
        public const string RoundRound3Scene_Round_Totalwin_DefaultState = @"default";
        public const string RoundRound3Scene_Round_Totalwin_TotalwinAnimState = @"totalwin_anim";
        public const string RoundRound3Scene_Round_Items_Pattern = @"item{0}";
        /// <summary>
        /// Three items against fifteen in the earlier rounds, so code that walks the items needs
        /// this round's count rather than another round's.
        /// </summary>
        public const int RoundRound3Scene_Round_Items_Count = 3;
        public const string RoundRound3Scene_Round_Items_UpState = @"up";
        public const string RoundRound3Scene_Round_Items_WinState = @"win";
        /// <summary>
        /// One fixed fake state replaces the fake{0} pattern of the earlier rounds. Round3 items
        /// also lack the dim_big, lose, dim_lose, win_big and glow states.
        /// </summary>
        public const string RoundRound3Scene_Round_Items_Fake1State = @"fake1";
        public const string RoundRound3Scene_Round_Items_DimState = @"dim";
        /// <summary>
        /// Result children follow the same pattern and count of two as in the other rounds.
        /// </summary>
        public const string RoundRound3Scene_Round_Items_Results_Pattern = @"result{0}";
        public const int RoundRound3Scene_Round_Items_Results_Count = 2;
        public const string RoundRound3Scene_Round_Chef2_DefaultState = @"default";
        public const string RoundRound3Scene_Round_Chef2_AnimationState = @"animation";
        #endregion

        #region RoundSounds

        /// <summary>
        /// A separate scene holds the round sound objects, and each sound is driven by switching it
        /// to one of its named states.
        /// </summary>
        public const string RoundSoundsScene_Path = @"bonus/round/sounds.object";
        public const string RoundSoundsScene_SoundSingingId = @"sound_singing";
        public const string RoundSoundsScene_SoundTotalwinId = @"sound_totalwin";
        public const string RoundSoundsScene_SoundBgId = @"sound_bg";
        public const string RoundSoundsScene_SoundItemId = @"sound_item";
        /// <summary>
        /// The singing, totalwin and bg sounds each expose the same pair of play and stop states.
        /// </summary>
        public const string RoundSoundsScene_SoundSinging_PlayState = @"play";
        public const string RoundSoundsScene_SoundSinging_StopState = @"stop";
        public const string RoundSoundsScene_SoundTotalwin_PlayState = @"play";
        public const string RoundSoundsScene_SoundTotalwin_StopState = @"stop";
        public const string RoundSoundsScene_SoundBg_PlayState = @"play";
        public const string RoundSoundsScene_SoundBg_StopState = @"stop";
        /// <summary>
        /// sound_item has default, win and win_big instead of play and stop. Its win and win_big
        /// values are spelled the same as the item states of those names.
        /// </summary>
        public const string RoundSoundsScene_SoundItem_DefaultState = @"default";
        public const string RoundSoundsScene_SoundItem_WinState = @"win";
        public const string RoundSoundsScene_SoundItem_WinBigState = @"win_big";
        #endregion

        #region Win

        /// <summary>
        /// The win scene declares share, total_win_text, formula_text, pages and back_to_game ids,
        /// and only pages has states listed.
        /// </summary>
        public const string WinScene_Path = @"bonus/win/scene.object";
        public const string WinScene_ShareId = @"share";
        public const string WinScene_TotalWinTextId = @"total_win_text";
        public const string WinScene_FormulaTextId = @"formula_text";
        public const string WinScene_PagesId = @"pages";
        public const string WinScene_BackToGameId = @"back_to_game";
        /// <summary>
        /// pages switches between these two states, win and lose.
        /// </summary>
        public const string WinScene_Pages_WinState = @"win";
        public const string WinScene_Pages_LoseState = @"lose";
        #endregion

    }

}
