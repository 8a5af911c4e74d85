using System;

namespace BRITEVEX.AnimationPlayer.Contracts
{
    /// <summary>The channels' player: driven by the frame pulse once played, holding still while paused.</summary>
    public interface IAnimationPlayer : IChannelControllable, IDisposable
    {
        void Play();
        void Pause();
        void Resume();
    }
}
