/*
 * Builds the reel sound models for regular and free spins when the component initializes and
 * stores both on GameEnvironment. Each model is filled with stop, spin, win, anticipation and
 * speed-up sounds, each looked up by id in the sound scene. When SoundSceneNode finds a node, the
 * overloads that take that node build the model instead. On start the component caches the
 * reel-spin background object and subscribes to the game's Paused event; OnStop unsubscribes.
 */
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class ReelSoundModelComponent : SlotComponentBase
    {
        private const string ReelSpinsSound = "reels_spin";

        protected override void OnInitialize()
        {
            // Both models must exist before OnStart runs, because GameOnPaused reads
            // RegularSpinSoundModel.
            GameEnvironment.RegularSpinSoundModel = CreateRegularSpinSoundModel(GameEnvironment.Sounds);
            GameEnvironment.FreeSpinSoundModel = CreateFreeSpinSoundModel(GameEnvironment.Sounds);
        }

        /// <param name="spinSoundName">Sound's name for background reels spin</param>
        protected virtual IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName)
        {
            var reelSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene);
            var anticipators = GetAnticipatorSounds(soundScene);
            var speedUp = GetSpeedUpSound(soundScene);
            return new DefaultReelSoundModel(reelSounds, spinSound, winSound, anticipators, speedUp);
        }

        protected virtual IReelSoundModel CreateRegularSpinSoundModel(SceneObject soundScene)
        {
            var soundNode = SoundSceneNode(soundScene);
            // Without a sound node, the model is built straight from the sound scene, using
            // "reels_spin" as the background spin sound id.
            return soundNode != null ? CreateRegularSpinSoundModel(soundNode) : CreateSoundModel(soundScene, ReelSpinsSound);
        }

        protected virtual IReelSoundModel CreateFreeSpinSoundModel(SceneObject soundScene)
        {
            var soundNode = SoundSceneNode(soundScene);
            // Uses the same node check as regular spins; the fallback differs only in the spin
            // sound name it passes.
            return soundNode != null ? CreateFreeSpinSoundModel(soundNode) : CreateSoundModel(soundScene, "");
        }

        /// <summary>
        /// Returns one stop sound per reel: index 0 is the sound found in the scene and the rest
        /// are clones of it. If the sound is not found, the array is empty instead of reelsCount
        /// long.
        /// </summary>
        protected virtual BaseSoundSceneObject[] GetReelStopSounds(SceneObject soundScene, int reelsCount, string soundName = ReelSpinsStopSound)
        {
            var firstSound = GetSoundByName(soundScene, soundName);
            if (firstSound == null)
            {
                return new BaseSoundSceneObject[0];
            }

            var result = new BaseSoundSceneObject[reelsCount];
            result[0] = firstSound;

            // Runs reelsCount - 1 times. For example, with 5 reels index 0 holds the original and
            // indices 1 to 4 hold four clones.
            for (int i = 0; i < reelsCount - 1; i++)
            {
                var sound = CloneSoundObject(firstSound);
                // Clones are attached to the sound scene on every call, so building both models
                // through this path adds a separate set of clones for each.
                soundScene.AddChild(sound);
                result[i + 1] = sound;
            }

            return result;
        }

        /// <summary>
        /// Copies only the sound name, the volume and the world parameters. The result is always a
        /// SoundEffectSceneObject whatever the original's type, and it is not attached to any
        /// scene; the caller must add it.
        /// </summary>
        protected static SoundEffectSceneObject CloneSoundObject(BaseSoundSceneObject original)
        {
            var sound = new SoundEffectSceneObject(original.Game, original.ContentManager);
            sound.SoundName = original.SoundName;
            sound.SoundModel.Volume = original.SoundModel.Volume;
            sound.SoundModel.CalculateWorldParams(original.SoundModel);
            return sound;
        }

        protected virtual BaseSoundSceneObject GetWinSound(SceneObject soundScene)
        {
            return GetSoundByName(soundScene, GeneralWinSound);
        }

        /// <summary>
        /// Holds one entry per slot column, named by filling the template with the column index.
        /// Columns with no matching sound stay null.
        /// </summary>
        protected virtual BaseSoundSceneObject[] GetAnticipatorSounds(SceneObject soundScene)
        {
            var result = new BaseSoundSceneObject[Params.SlotColumns];
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                result[i] = GetSoundByName(soundScene, string.Format(AnticipationSoundTemplate, i));
            }
            return result;
        }

        /// <summary>
        /// Fills count entries, formatting soundIdFormat with indices 0 to count - 1; a missing id
        /// leaves a null entry.
        /// </summary>
        protected BaseSoundSceneObject[] GetSounds(SceneObject soundScene, string soundIdFormat, int count)
        {
            BaseSoundSceneObject[] sounds = new BaseSoundSceneObject[count];
            for (int i = 0; i < sounds.Length; i++)
            {
                sounds[i] = GetSoundByName(soundScene, string.Format(soundIdFormat, i));
            }
            return sounds;
        }

        protected virtual BaseSoundSceneObject GetSpeedUpSound(SceneObject soundScene)
        {
            return GetSoundByName(soundScene, SpeedUpSound);
        }

        /// <summary>
        /// Finds the object by id and takes its first component if that is a sound. Otherwise it
        /// falls back to the first sound found by a type search under the object. It returns null
        /// when the id is not found or no sound exists.
        /// </summary>
        protected BaseSoundSceneObject GetSoundByName(SceneObject soundScene, string name)
        {
            var soundObj = soundScene.FindById<SceneObject>(name);
            var result = soundObj != null && soundObj.Components.All.Count > 0 ? soundObj.Components.All[0] as BaseSoundSceneObject : null;
            if (result == null && soundObj != null)
            {
                var sounds = soundObj.FindByType<BaseSoundSceneObject>();
                if (sounds.Count > 0)
                {
                    result = sounds[0];
                }
            }
            return result;
        }

        protected override void OnStart()
        {
            // Cached here, after initialization. It may be null, and the pause handler checks for
            // that.
            _reelBgObject = GameEnvironment.Sounds.FindById<SceneObject>(ReelSpinsSound);
            GameEnvironment.RootScene.Game.Paused += GameOnPaused;
        }

        protected override void OnStop()
        {
            GameEnvironment.RootScene.Game.Paused -= GameOnPaused;
        }

        private void GameOnPaused()
        {
            // Only the first active state is compared with "pause".
            if (_reelBgObject != null && _reelBgObject.StateMachine != null && _reelBgObject.StateMachine.ActiveStates[0].Id == "pause")
            {
                // Only the regular-spin model's start sound is stopped, even if free spins are in
                // progress.
                var spinSound = GameEnvironment.RegularSpinSoundModel.GetStartSpinSound();
                if (spinSound != null)
                {
                    spinSound.Stop();
                }
            }
        }

        private SceneObject _reelBgObject;
    }
}
