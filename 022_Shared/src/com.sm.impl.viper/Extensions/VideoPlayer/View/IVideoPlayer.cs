/*
 * Common disposable video player contract: play, pause and reset, volume, the scene node and video
 * area size, and events for the last frame and for exceptions.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.VideoPlayer.View
{
    public interface IVideoPlayer : IDisposable
    {
        event Action OnLastFrameReached;

        event Action<Exception> OnExceptionOccured;

        VideoPlayerType PlayerType { get; }

        AbstractNode PlayerNode { get; }

        Size VideoAreaSize { get; }

        float Volume { get; set; }

        void Play();

        void Pause();

        Task Reset();
    }
}
