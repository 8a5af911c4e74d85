using System.IO;
using System.Threading.Tasks;
using Evtero.Audio;
using Evtero.AudioPlayers;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // A mini game's sound step: the round's sequence goes on when the sound has been heard to its end; a looping
    // sound lets it go on after its first run and plays on until the round lets it go.
    public class MiniGameSoundTests
    {
        /// <summary>The stream's bytes as 8 kHz mono 16-bit PCM (16000 bytes a second).</summary>
        private sealed class RawPcmDecoder : IAudioDecoder
        {
            private readonly Stream _stream = new MemoryStream(new byte[1600]);
            public bool Disposed;
            public AudioFormat Format { get { return new AudioFormat(1, 16, 8000); } }
            public long PcmLength { get { return _stream.Length; } }
            public double Duration { get { return _stream.Length / 16000.0; } }
            public int Read(byte[] buffer, int offset, int count) { return _stream.Read(buffer, offset, count); }
            public void Dispose() { Disposed = true; }
        }

        private static async Task<bool> DoneWithin(StreamSoundExecute execute, int ms)
        {
            var done = new TaskCompletionSource<bool>();
            execute.Done += (s, e) => done.TrySetResult(true);
            execute.Start();
            return await Task.WhenAny(done.Task, Task.Delay(ms)) == done.Task;
        }

        [Fact]
        public async Task The_sound_step_is_done_when_the_sound_has_been_heard()
        {
            var test = new NodeTestGame();
            var decoder = new RawPcmDecoder();
            var player = new StreamingPlayer(test.Game.Platform, decoder, 3);
            var execute = new StreamSoundExecute(player, false, true);

            Assert.True(await DoneWithin(execute, 5000));
            Assert.Equal(PlayerState.Stopped, player.State);

            execute.Dispose();
            Assert.True(decoder.Disposed);
        }

        [Fact]
        public async Task A_looping_sound_step_is_done_after_its_first_run_and_plays_on()
        {
            var test = new NodeTestGame();
            var player = new StreamingPlayer(test.Game.Platform, new RawPcmDecoder(), 3);
            var execute = new StreamSoundExecute(player, true, true);

            Assert.True(await DoneWithin(execute, 5000));
            await Task.Delay(150);
            Assert.Equal(PlayerState.Playing, player.State);

            execute.Dispose();
            Assert.Equal(PlayerState.Disposed, player.State);
        }
    }
}
