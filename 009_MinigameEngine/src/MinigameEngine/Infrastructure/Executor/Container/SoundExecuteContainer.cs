/*
 * Turns a configured sound name into one streaming-sound executor, reading the name and a
 * shared-area key from XML. Before opening a file, it asks `SharedExecutes` for an executor
 * already pushed under the same area and name. If one is found, that object is returned instead of
 * a new stream. Otherwise it decodes the file as Ogg Vorbis, registers the new executor under the
 * area and name, and returns it.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Audio.Ogg;
using Evtero.AudioPlayers;
using Evtero.Content;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    internal class SoundExecuteContainer : BaseExecuteContainer
    {
        public string SoundName;
        public string SharedArea;
        public SoundExecuteContainer() : base(ExecuteType.Sound)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, MessageContext context)
        {
            // `Loop` and `IsInitial` come from the base container and are handed to the sound
            // executor unchanged.
            yield return CreateSoundExecutor(scene.ContentManager, scene.Game.Platform, context, 
                SoundName, Loop, IsInitial);
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            SoundName = element.GetAttributeAsString("soundName");
            SharedArea = element.GetAttributeAsString("sharedArea");
        }

        private IOnceExecute CreateSoundExecutor(IContentManager manager, 
            IPlatform platform, MessageContext context, string soundName, bool loop, bool isInitial)
        {
            // The name is evaluated as an expression that can yield several names; only the first
            // is used, and `First` throws `InvalidOperationException` if the evaluation yields
            // none.
            var evalSoundNames = context.EvalAsEnumerable<string>(soundName).ToList();
            soundName = evalSoundNames.First();
            var shared = SharedExecutes.Instance.Pop(SharedArea, soundName);
            if (shared != null)
            {
                return shared;
            }

            var fileStream = manager.OpenStream(soundName);
            {
                var streamingPlayer = new StreamingPlayer(platform, new OggVorbisDecoder(fileStream), 3);
                var result = new StreamSoundExecute(streamingPlayer, loop, isInitial)
                {
                    SharedArea = SharedArea
                };

                // Registered so that a later request with the same area and name takes the
                // `shared` branch above instead of opening the file again.
                SharedExecutes.Instance.Push(SharedArea, soundName, result);

                return result;
            }
        }
    }
}
