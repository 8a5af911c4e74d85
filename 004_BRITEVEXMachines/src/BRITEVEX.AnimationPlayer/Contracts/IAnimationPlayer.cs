/*
 * Channel-based animation player that adds overall play, pause, resume and disposal.
 */
using System;

namespace BRITEVEX.AnimationPlayer.Contracts
{
    public interface IAnimationPlayer : IChannelControllable, IDisposable
    {
        void Play();
        void Pause();
        void Resume();
    }
}
