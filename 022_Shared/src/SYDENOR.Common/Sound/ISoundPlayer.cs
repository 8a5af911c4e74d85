/*
 * Controls one audio player: attach it with InitializePlayer, detach it with Deinitialize, and
 * drive playback and volume. Each call takes an optional transition duration that defaults to 0.
 */
using Evtero.AudioPlayers;

namespace SYDENOR.Common.Sound
{
    public interface ISoundPlayer
    {
        PlayerState State { get; }
        PlayerState TargetState { get; }

        float Volume { get; }
        bool Looping { get; }

        void InitializePlayer(AbstractPlayer player);
        void Deinitialize();

        void Play(int duration = 0, bool playFromStart = false);
        void Stop(int duration = 0);
        void Pause(int duration = 0);
        void Resume(int duration = 0);

        void ChangeVolume(float volume, int duration = 0);
    }
}
