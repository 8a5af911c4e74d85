namespace BRITEVEX.Machines.MiniGames.MiniGame40
{
    public class Constants
    {
        /// <summary>
        /// Scene Path ID
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";

        /// <summary>
        /// GameObject Items Pattern
        /// </summary>
        public const string IntroScene_Items_Pattern = "item{0}";

        /// <summary>
        /// Устанавливает количество игровых объектов Items на сцене IntroScene_Path
        /// </summary>
        public const int IntroScene_Items_Count = 3;

        /// <summary>
        /// Устанавливает id объекта IntroScene_Items_ResultDimId на сцене
        /// </summary>
        public const string IntroScene_Items_ResultDimId = "result_dim";

        /// <summary>
        /// Устанавливает id объекта IntroScene_ResultId на сцене
        /// </summary>
        public const string IntroScene_Items_ResultId = "result";

        /// <summary>
        /// Устанавливает id состояния IntroScene_WinState на сцене
        /// </summary>
        public const string IntroScene_Items_WinState = "win";

        /// <summary>
        /// Устанавливает id состояния IntroScene_UpState на сцене
        /// </summary>
        public const string IntroScene_Items_UpState = "up";

        /// <summary>
        /// Устанавливает id состояния IntroScene_DimState на сцене
        /// </summary>
        public const string IntroScene_Items_DimState = "dim";

        /// <summary>
        /// Scene Path ID
        /// </summary>
        public const string Round0Scene_Path = "bonus/round0/scene.object";

        /// <summary>
        /// Устанавливает id объекта Round0Scene_TransitionId на сцене
        /// </summary>
        public const string Round0Scene_TransitionId = "transition";

        /// <summary>
        /// Устанавливает id объекта Round0Scene_SoundBgId на сцене
        /// </summary>
        public const string Round0Scene_SoundBgId = "sound_bg";

        /// <summary>
        /// Устанавливает id объекта Round0Scene_SoundItemId на сцене
        /// </summary>
        public const string Round0Scene_SoundItemId = "sound_item";

        /// <summary>
        /// Устанавливает id объекта Round0Scene_FailsTxtId на сцене
        /// </summary>
        public const string Round0Scene_FailsTxtId = "fails_txt";

        /// <summary>
        /// Устанавливает id объекта Round0Scene_TotalwinId на сцене
        /// </summary>
        public const string Round0Scene_TotalwinId = "totalwin";

        /// <summary>
        /// Устанавливает id объекта Round0Scene_FailsId на сцене
        /// </summary>
        public const string Round0Scene_FailsId = "fails";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_TransitionId
        /// </summary>
        public const string Round0Scene_Transition_OffState = "off";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_TransitionId
        /// </summary>
        public const string Round0Scene_Transition_OutState = "out";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_TransitionId
        /// </summary>
        public const string Round0Scene_Transition_BlackState = "black";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_TransitionId
        /// </summary>
        public const string Round0Scene_Transition_InState = "in";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_SoundBgId
        /// </summary>
        public const string Round0Scene_SoundBg_DefaultState = "default";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_SoundBgId
        /// </summary>
        public const string Round0Scene_SoundBg_StopState = "stop";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_SoundItemId
        /// </summary>
        public const string Round0Scene_SoundItem_DefaultState = "default";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_SoundItemId
        /// </summary>
        public const string Round0Scene_SoundItem_WinState = "win";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round0Scene_SoundItemId
        /// </summary>
        public const string Round0Scene_SoundItem_LoseState = "lose";

        public const string Round0Scene_Fails_4failStatePattern = "4fail_{0}";
        public const string Round0Scene_Fails_3failsState = "3 fails";
        public const string Round0Scene_Fails_3failsStatePattern = "3fails_{0}";
        public const string Round0Scene_Fails_2failsState = "2fails";
        public const string Round0Scene_Fails_4failsState = "4fails";
        public const string Round0Scene_Fails_2failsStatePattern = "2fails_{0}";

        /// <summary>
        /// GameObject Items Pattern
        /// </summary>
        public const string Round0Scene_Items_Pattern = "item{0}";

        /// <summary>
        /// Устанавливает количество игровых объектов Items на сцене Round0Scene_Path
        /// </summary>
        public const int Round0Scene_Items_Count = 15;

        /// <summary>
        /// Устанавливает id объекта Round0Scene_ResultId на сцене
        /// </summary>
        public const string Round0Scene_Items_ResultId = "result";

        /// <summary>
        /// Устанавливает id состояния Round0Scene_WinState на сцене
        /// </summary>
        public const string Round0Scene_Items_WinState = "win";

        /// <summary>
        /// Устанавливает id состояния Round0Scene_DimLoseState на сцене
        /// </summary>
        public const string Round0Scene_Items_DimLoseState = "dim_lose";

        /// <summary>
        /// Устанавливает id состояния Round0Scene_UpState на сцене
        /// </summary>
        public const string Round0Scene_Items_UpState = "up";

        /// <summary>
        /// Устанавливает id состояния Round0Scene_DimWinState на сцене
        /// </summary>
        public const string Round0Scene_Items_DimWinState = "dim_win";

        /// <summary>
        /// Устанавливает id состояния Round0Scene_LoseState на сцене
        /// </summary>
        public const string Round0Scene_Items_LoseState = "lose";

        /// <summary>
        /// Scene Path ID round1
        /// </summary>
        public const string Round1Scene_Path = "bonus/round1/scene.object";

        /// <summary>
        /// Устанавливает id объекта Round1Scene_TransitionId на сцене Round1Scene_Path
        /// </summary>
        public const string Round1Scene_TransitionId = "transition";

        /// <summary>
        /// Устанавливает id объекта Round1Scene_SoundBgId на сцене Round1Scene_Path
        /// </summary>
        public const string Round1Scene_SoundBgId = "sound_bg";

        /// <summary>
        /// Устанавливает id объекта Round1Scene_SoundItemId на сцене Round1Scene_Path
        /// </summary>
        public const string Round1Scene_SoundItemId = "sound_item";

        /// <summary>
        /// Устанавливает id объекта Round1Scene_FailsTxtId на сцене Round1Scene_Path
        /// </summary>
        public const string Round1Scene_FailsTxtId = "fails_txt";

        /// <summary>
        /// Устанавливает id объекта Round1Scene_TotalwinId на сцене Round1Scene_Path
        /// </summary>
        public const string Round1Scene_TotalwinId = "totalwin";

        /// <summary>
        /// Устанавливает id объекта Round1Scene_FailsId на сцене Round1Scene_Path
        /// </summary>
        public const string Round1Scene_FailsId = "fails";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_TransitionId
        /// </summary>
        public const string Round1Scene_Transition_OffState = "off";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_TransitionId
        /// </summary>
        public const string Round1Scene_Transition_OutState = "out";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_TransitionId
        /// </summary>
        public const string Round1Scene_Transition_BlackState = "black";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_TransitionId
        /// </summary>
        public const string Round1Scene_Transition_InState = "in";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_SoundBgId
        /// </summary>
        public const string Round1Scene_SoundBg_DefaultState = "default";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_SoundBgId
        /// </summary>
        public const string Round1Scene_SoundBg_StopState = "stop";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_SoundItemId
        /// </summary>
        public const string Round1Scene_SoundItem_DefaultState = "default";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_SoundItemId
        /// </summary>
        public const string Round1Scene_SoundItem_WinState = "win";

        /// <summary>
        /// Устанавливает состояние отображения перехода Round1Scene_SoundItemId
        /// </summary>
        public const string Round1Scene_SoundItem_LoseState = "lose";

        public const string Round1Scene_Fails_4failStatePattern = "4fail_{0}";
        public const string Round1Scene_Fails_3failsState = "3 fails";
        public const string Round1Scene_Fails_3failsStatePattern = "3fails_{0}";
        public const string Round1Scene_Fails_2failsState = "2fails";
        public const string Round1Scene_Fails_4failsState = "4fails";
        public const string Round1Scene_Fails_2failsStatePattern = "2fails_{0}";

        /// <summary>
        /// GameObject Items Pattern
        /// </summary>
        public const string Round1Scene_Items_Pattern = "item{0}";

        /// <summary>
        /// Устанавливает количество игровых объектов Items на сцене Round1Scene_Path
        /// </summary>
        public const int Round1Scene_Items_Count = 15;

        /// <summary>
        /// Устанавливает id объекта Round1Scene_ResultId на сцене
        /// </summary>
        public const string Round1Scene_Items_ResultId = "result";

        /// <summary>
        /// Устанавливает id состояния Round1Scene_WinState на сцене
        /// </summary>
        public const string Round1Scene_Items_WinState = "win";

        /// <summary>
        /// Устанавливает id состояния Round1Scene_DimLoseState на сцене
        /// </summary>
        public const string Round1Scene_Items_DimLoseState = "dim_lose";

        /// <summary>
        /// Устанавливает id состояния Round1Scene_UpState на сцене
        /// </summary>
        public const string Round1Scene_Items_UpState = "up";

        /// <summary>
        /// Устанавливает id состояния Round1Scene_DimWinState на сцене
        /// </summary>
        public const string Round1Scene_Items_DimWinState = "dim_win";

        /// <summary>
        /// Устанавливает id состояния Round1Scene_LoseState на сцене
        /// </summary>
        public const string Round1Scene_Items_LoseState = "lose";

        /// <summary>
        /// Scene Path ID
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";

        /// <summary>
        /// Устанавливает id объекта WinScene_SoundBgId на сцене WinScene_Path
        /// </summary>
        public const string WinScene_SoundBgId = "sound_bg";

        /// <summary>
        /// Устанавливает id объекта WinScene_BackToGameId на сцене WinScene_Path
        /// </summary>
        public const string WinScene_BackToGameId = "back_to_game";

        /// <summary>
        /// Устанавливает id объекта WinScene_ShareId на сцене WinScene_Path
        /// </summary>
        public const string WinScene_ShareId = "share";

        /// <summary>
        /// Устанавливает id объекта WinScene_TotalWinTextId на сцене WinScene_Path
        /// </summary>
        public const string WinScene_TotalWinTextId = "total_win_text";

        /// <summary>
        /// Устанавливает id объекта WinScene_FormulaTextId на сцене WinScene_Path
        /// </summary>
        public const string WinScene_FormulaTextId = "formula_text";

        /// <summary>
        /// Устанавливает состояние отображения перехода WinScene_SoundBgId
        /// </summary>
        public const string WinScene_SoundBg_DefaultState = "default";

        /// <summary>
        /// Устанавливает состояние отображения перехода WinScene_SoundBgId
        /// </summary>
        public const string WinScene_SoundBg_StopState = "stop";
    }
}
