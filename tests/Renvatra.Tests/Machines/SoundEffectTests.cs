/*
 * Plays 16000 zero bytes through a SoundPlayer on the test game, then checks that Stop gives back
 * the one voice the play took and that PlayingFinished never fires.
 */
using System.IO;
using System.Threading.Tasks;
using Evtero.Audio;
using Evtero.AudioPlayers;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class SoundEffectTests
    {
        [Fact]
        public async Task A_stopped_sound_effect_gives_back_its_voice_without_reporting_an_end()
        {
            var test = new NodeTestGame();
            var player = new SoundPlayer(test, SoundResource.Read(new MemoryStream(new byte[16000]), new RawPcmDecoder()));
            bool finished = false;
            player.PlayingFinished += () => finished = true;

            player.Play();
            await Task.Delay(100);
            Assert.Equal(1, test.Game.AudioSupport.VoiceManager.UsedVoicesCount);
            player.Stop();
            // The voice may be released some time after Stop, so this polls up to 100 times 20 ms,
            // about two seconds, before the final check.
            for (int i = 0; i < 100 && test.Game.AudioSupport.VoiceManager.UsedVoicesCount != 0; i++)
                await Task.Delay(20);
            Assert.Equal(0, test.Game.AudioSupport.VoiceManager.UsedVoicesCount);
            Assert.False(finished);
        }
    }
}
