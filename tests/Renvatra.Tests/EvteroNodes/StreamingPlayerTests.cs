/*
 * Plays a downloaded sound through StreamSoundPlayer, with RawPcmDecoder turning the bytes into
 * PCM. The player must be initialized before Play, and it holds one voice from the game's voice
 * manager while it plays. The voice is released after the sound ends or is stopped. Voice counts
 * are polled, since the release can come after PlayFinished or Stop.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Media;
using SYDENOR.Common.Network;
using SYDENOR.Common.Sound;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class StreamingPlayerTests
    {
        /// <summary>
        /// Every URL gives 1600 zero bytes, which RawPcmDecoder plays as 0.1 s of silence.
        /// </summary>
        private sealed class SoundLoader : IWebLoader
        {
            public Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken))
            {
                return Task.FromResult<Stream>(new MemoryStream(new byte[1600]));
            }

            public Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken))
            {
                return Load(url, cancellationToken);
            }
        }

        [Fact]
        public async Task A_downloaded_sound_streams_through_a_voice_and_reports_its_end()
        {
            var test = new NodeTestGame();
            // Registered before the player is made, so the download can be decoded.
            test.Game.MediaProviders.Register(typeof(IAudioDecoderProvider), new RawPcmDecoder());
            var sound = new StreamSoundPlayer(test.Game, new SoundLoader(), "http://127.0.0.1/jingle.ogg");
            var finished = new TaskCompletionSource<bool>();
            sound.PlayFinished += () => finished.TrySetResult(true);

            Assert.True(await sound.Initialize());
            sound.Play();
            Assert.Equal(1, test.Game.AudioSupport.VoiceManager.UsedVoicesCount);

            // WhenAny returns the finish task only if PlayFinished fires within 5 seconds, and
            // otherwise returns the delay and the assert fails.
            Assert.Same(finished.Task, await Task.WhenAny(finished.Task, Task.Delay(5000)));
            // The voice may be released after PlayFinished, so the count is polled up to 100 times
            // at 50 ms, for 5 seconds in all.
            for (int i = 0; i < 100 && test.Game.AudioSupport.VoiceManager.UsedVoicesCount != 0; i++)
                await Task.Delay(50);
            Assert.Equal(0, test.Game.AudioSupport.VoiceManager.UsedVoicesCount);
            sound.Dispose();
        }

        [Fact]
        public async Task A_looping_sound_plays_on_until_stopped()
        {
            var test = new NodeTestGame();
            test.Game.MediaProviders.Register(typeof(IAudioDecoderProvider), new RawPcmDecoder());
            var sound = new StreamSoundPlayer(test.Game, new SoundLoader(), "http://127.0.0.1/music.ogg");
            bool finished = false;
            sound.PlayFinished += () => finished = true;
            Assert.True(await sound.Initialize());

            sound.Play(looping: true);
            // 700 ms is seven lengths of the 0.1 s clip, so a play that did not loop would have
            // finished by now.
            await Task.Delay(700);
            Assert.False(finished);
            Assert.Equal(1, test.Game.AudioSupport.VoiceManager.UsedVoicesCount);
            sound.Stop();
            // Stop releases the voice, and the count is polled for up to 5 seconds.
            for (int i = 0; i < 100 && test.Game.AudioSupport.VoiceManager.UsedVoicesCount != 0; i++)
                await Task.Delay(50);

            Assert.Equal(0, test.Game.AudioSupport.VoiceManager.UsedVoicesCount);
            sound.Dispose();
        }
    }
}
