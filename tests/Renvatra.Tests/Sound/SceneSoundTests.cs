using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using AudioTrack = Android.Media.AudioTrack;
using Autofac;
using Evtero.Media;
using Evtero.Scene;
using Evtero.Storage;
using Renvatra.Tests.Bootstrap;
using SYDENOR.Common.Resources;
using Renvatra.Tests.EvteroNodes;
using Xunit;

namespace Renvatra.Tests.Sound
{
    // A scene's sound object as the app's content managers build it, playing through Evtero's voices into the device's audio output
    // (Sound/tone.ogg: a 440 Hz tone made with vorbis-tools' oggenc).
    [Collection("Android device")]
    public class SceneSoundTests : AppShell
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "renvatra-sound-" + Guid.NewGuid().ToString("N"));

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(_folder, true);
        }

        // The piggy bank's shake as a scene holds it: a sound effect object and its sound, in a content folder of the app's resources.
        // Its sound is the Ogg Vorbis file given, decoded by the platform's decoder; else 1600 bytes of raw PCM.
        private SoundEffectSceneObject LoadShake(byte[] ogg = null)
        {
            var resources = BuildContainer().Resolve<ResourceManager>();
            if (ogg == null)
                MediaProviders.Of(_game.Platform).Register(typeof(IAudioDecoderProvider), new RawPcmDecoder());
            Directory.CreateDirectory(_folder);
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(_folder, "package.zip"), ZipArchiveMode.Create))
            {
                using (var scene = new StreamWriter(zip.CreateEntry("shake.object").Open(), Encoding.UTF8))
                    scene.Write("{ \"root\": { \"type\": \"SoundEffectSceneObject\", \"properties\": { \"SoundName\": \"shake.ogg\", \"Loop\": true, \"Volume\": 0.5 } } }");
                using (var sound = zip.CreateEntry("shake.ogg").Open())
                    sound.Write(ogg ?? new byte[1600]);
            }
            resources.AddExternalResourcesAs(new FileStorage(_folder), "PiggyShake");
            return (SoundEffectSceneObject)resources.GetContentManagerUnsafe("PiggyShake").Load<SceneObject>("shake.object");
        }

        [Fact]
        public void A_scene_sound_object_is_built_with_its_properties()
        {
            var shake = LoadShake();

            Assert.Equal("shake.ogg", shake.SoundName);
            Assert.True(shake.Loop);
            Assert.Equal(0.5f, shake.SoundModel.Volume);
        }

        [Fact]
        public void Sound_played_while_muted_gives_the_device_nothing()
        {
            var shake = LoadShake();
            shake.Loop = false;
            shake.Initialize();
            var before = AudioTrack.WrittenBytes;

            _game.Platform.AudioDevice.MasteringVoice.Volume = 0f;
            Assert.True(Plays(shake), "the muted sound did not play out");
            Assert.Equal(before, AudioTrack.WrittenBytes);

            _game.Platform.AudioDevice.MasteringVoice.Volume = 1f;
            shake.Player.Volume = 0f;
            Assert.True(Plays(shake), "the sound at no volume did not play out");
            Assert.Equal(before, AudioTrack.WrittenBytes);

            shake.Player.Volume = 0.5f;
            Assert.True(Plays(shake), "the sound did not play out");
            Assert.Equal(before + 1600, AudioTrack.WrittenBytes);
        }

        [Fact]
        public void An_ogg_vorbis_sound_plays_its_decoded_pcm_into_the_device()
        {
            var ogg = new MemoryStream();
            using (var tone = typeof(SceneSoundTests).Assembly.GetManifestResourceStream("Renvatra.Tests.Sound.tone.ogg"))
                tone.CopyTo(ogg);
            var shake = LoadShake(ogg.ToArray());
            shake.Loop = false;
            shake.Initialize();
            var before = AudioTrack.WrittenBytes;

            Assert.True(Plays(shake), "the sound did not play out");
            Assert.Equal(before + 1600, AudioTrack.WrittenBytes); // the tone: 0.1 s of 8 kHz mono 16-bit PCM
        }

        // Plays the sound through and tells whether its end was reached (told on the game thread).
        private bool Plays(SoundEffectSceneObject sound)
        {
            var finished = new TaskCompletionSource<bool>();
            Action onFinished = () => finished.TrySetResult(true);
            sound.Player.PlayingFinished += onFinished;
            sound.Play();
            var ended = RunUntil(() => finished.Task.IsCompleted);
            sound.Player.PlayingFinished -= onFinished;
            return ended;
        }
    }
}
