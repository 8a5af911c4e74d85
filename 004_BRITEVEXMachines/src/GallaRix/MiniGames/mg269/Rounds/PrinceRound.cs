/*
 * Configures a tale round on top of TaleRoundBase by supplying only its scene path, five items
 * named with item_{0}, and the state and sound keys the base class uses. All behaviour comes from
 * the base.
 */
using Evtero;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal class PrinceRound : TaleRoundBase
    {
        protected override string ScenePath => "bonus/round3/scene.object";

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
    }
}
