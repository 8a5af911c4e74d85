/*
 * Configures a five-item tale round like the other TaleRoundBase rounds, but overrides its
 * end-of-round delay, how win amounts map to game states, and its win animation. The win animation
 * stages the selected item's win, the top panel updates and the dimming of the other items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal class PrincessRound : TaleRoundBase
    {
        protected override string ScenePath => "bonus/round5/scene.object";

        protected override string ItemsPattern => "item_{0}";

        protected override int ItemsCount => 5;

        protected override string WinState => "win";

        protected override string LoseState => "lose";

        protected override FastString WinDimmedState => "win_dim";

        protected override FastString LoseDimmedState => "lose_dim";

        protected override string ItemSoundKey => "item_sound";

        protected override string BgSoundKey => "bg_music";

        protected override string PlayBgSoundState => "play_sound";

        protected override string StopBgSoundState => "stop";

        protected override string SoundWinState => "win";

        protected override string SoundLoseState => "lose";

        protected override int EndRoundDelay => 4000;

        /// <summary>
        /// Any positive amount counts as a big win, and zero or a negative amount ends the game;
        /// for example, 0 gives End and 150 gives BigWin, and no other TaleGameState is returned.
        /// </summary>
        protected override TaleGameState GetGameState(long amount)
        {
            if (amount <= 0)
            {
                return TaleGameState.End;
            }

            return TaleGameState.BigWin;
        }

        protected override async Task StartWinAnimation(SelectionItem selectedItem, IEnumerable<SceneObject> notSelectedItems, TaleDto taleDto, IEnumerable<FastString> dimStates)
        {
            Scene.ById(ItemSoundKey).ToState(SoundWinState);

            // The win animation is started without awaiting it, so the tale icon can be set 2000
            // ms into it; the dimming, the party effect and the total win wait for it to finish.
            var winAnimation = selectedItem.ChangeStateAsync(WinState);

            await ActionHelpers.WaitAsync(Scene, 2000f);

            TopPanel.SetWinTaleIconAsync();

            await winAnimation;

            notSelectedItems.ToState(dimStates);
            Scene.ById("party_win").ToState("win");

            await ActionHelpers.WaitAsync(Scene, 300f);

            TopPanel.SetTotalWin(taleDto.TotalWin);
        }
    }
}
