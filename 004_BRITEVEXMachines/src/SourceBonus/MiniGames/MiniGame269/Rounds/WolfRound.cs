/*
 * Round scene that fits TaleRoundBase's shared round flow to bonus/round1/scene.object by
 * supplying its object pattern, state names and sound keys. Five items named "item_{0}" switch
 * between win, lose and their dimmed variants. On a click, the chosen item changes to its click
 * state, then the Frog_RT object plays its anim state and is set back to default.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal class WolfRound : TaleRoundBase
    {
        // scene path
        protected override string ScenePath => "bonus/round1/scene.object";

        // Pictures
        protected override string ItemsPattern => "item_{0}";
        protected override int ItemsCount => 5;
        protected override string WinState => "win";
        protected override string LoseState => "lose";
        /// <summary>
        /// The dimmed states are typed as FastString, while the other state names here are plain
        /// strings, which follows the types the base class declares.
        /// </summary>
        protected override FastString WinDimmedState => "win_dim";
        protected override FastString LoseDimmedState => "lose_dim";
        // Sounds
        protected override string ItemSoundKey => "item_sound";
        protected override string BgSoundKey => "bg_music";
        /// <summary>
        /// The bg_music object has a play state, play_sound, and a stop state.
        /// </summary>
        protected override string PlayBgSoundState => "play_sound";
        protected override string StopBgSoundState => "stop";
        protected override string SoundWinState => "win";
        protected override string SoundLoseState => "lose";

        protected override async Task StartClickAnimation(int selectedIndex)
        {
            // The item changes state first, and only then does the frog animation start.
            Items[selectedIndex].ChangeState("click");

            var frogAnim = Scene.ById(new FastString("Frog_RT")).ToStateAsync(new FastString("anim"));
            // The default state is set only after the awaited anim transition has completed.
            await frogAnim;
            Scene.ById(new FastString("Frog_RT")).ToState(new FastString("default"));
        }
    }
}
