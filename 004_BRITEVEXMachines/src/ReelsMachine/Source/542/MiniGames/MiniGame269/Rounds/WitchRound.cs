/*
 * Configures the tale round that TopPanel maps to index 2 by supplying the scene path, the
 * "item_{0}" item pattern with a count of 5, and the state and sound keys TaleRoundBase reads; it
 * holds no logic or state of its own.
 */
using Evtero;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal class WitchRound : TaleRoundBase
    {
        protected override string ScenePath
        {
            // Only this scene path differs from CarriageRound; every other value here matches it.
            get { return "bonus/round2/scene.object"; }
        }

        protected override string ItemsPattern
        {
            get { return "item_{0}"; }
        }

        protected override int ItemsCount
        {
            get { return 5; }
        }

        protected override string WinState
        {
            get { return "win"; }
        }

        protected override string LoseState
        {
            get { return "lose"; }
        }

        protected override FastString WinDimmedState
        {
            get { return "win_dim"; }
        }

        protected override FastString LoseDimmedState
        {
            get { return "lose_dim"; }
        }

        protected override string ItemSoundKey
        {
            get { return "item_sound"; }
        }

        protected override string BgSoundKey
        {
            get { return "bg_music"; }
        }

        protected override string PlayBgSoundState
        {
            get { return "play_sound"; }
        }

        protected override string StopBgSoundState
        {
            get { return "stop"; }
        }

        protected override string SoundWinState
        {
            get { return "win"; }
        }

        protected override string SoundLoseState
        {
            get { return "lose"; }
        }
    }
}
