/*
 * Plays and tears down a fireworks overlay. The scene is built at initialization, fetched and
 * attached under a placeholder when the first animation runs, and detached by the stop action. The
 * first animation must be built before the second or stop animations, since they read the fields
 * it fills. The stop action clears those fields, so each cycle needs a new first animation.
 */
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomFireworksComponent : SlotComponentBase
    {
        private const string FireworksPlaceholder    = "fireworks_placeholder";
        private const string DarkscreenName          = "darkscreen";
        private const string FireworksObjectName     = "fireworks";
        private const string SoundObjectName         = "sound";
        private const string DefaultStateName        = "default";
        private const string PlayStateName           = "play";
        private const string Play2StateName          = "play2";
        private const string OnStateName             = "on";
        private const string OffStateName            = "off";

        private SceneObject _darkscreen;
        private SceneObject _placeholder;
        private SceneObject _fireworksScene;
        private SceneObject _fireworks;
        private SceneObject _sound;

        protected override void OnInitialize()
        {
            // Builds the fireworks resource here so BuildFirstFireworksAnimation can fetch it by
            // the same path.
            ResourceManager.Build<SceneObject>("fireworks/fireworks.object");
            _placeholder = GameEnvironment.RootScene.FindById<SceneObject>(FireworksPlaceholder);
            _darkscreen = GameEnvironment.RootScene.FindById<SceneObject>(DarkscreenName);
        }

        public AbstractIntervalAction BuildFirstFireworksAnimation()
        {
            _fireworksScene = ResourceManager.Get<SceneObject>("fireworks/fireworks.object");
            _fireworks = _fireworksScene.FindById<SceneObject>(FireworksObjectName);
            _sound = _fireworksScene.FindById<SceneObject>(SoundObjectName);
            // The lambdas run when the action plays, not when it is built. The wait between them
            // lasts as long as the fireworks "play" state, which is read at build time.
            return new SequenceAction(
                new FuncAction(() =>
                {
                    _placeholder.AddChild(_fireworksScene);
                    _darkscreen.PostStateMachineEvent(OnStateName);
                    _fireworks.PostStateMachineEvent(PlayStateName);
                    _sound.PostStateMachineEvent(OnStateName);
                }),
                new EmptyAction().WithDuration(_fireworks.FindStateDuration(PlayStateName)),
                new FuncAction(() =>
                {
                    _darkscreen.PostStateMachineEvent(OffStateName);
                }, true)
                );
        }

        public AbstractIntervalAction BuildSecondFireworksAnimation()
        {
            // Reads the "play2" duration from _fireworks now, so this must be called while the
            // fields set by the first animation are still filled.
            return new SequenceAction(
                new EmptyAction().WithDuration(_fireworks.FindStateDuration(Play2StateName)),
                BuildStopFireworksAnimation());
        }

        public AbstractIntervalAction BuildStopFireworksAnimation()
        {
            // Resets the sound, fireworks and darkscreen, removes the scene from the placeholder,
            // then drops the references; the fields are read when the action runs.
            return new FuncAction(() =>
            {
                _sound.PostStateMachineEvent(OffStateName);
                _fireworks.PostStateMachineEvent(DefaultStateName);
                _darkscreen.PostStateMachineEvent(OffStateName);
                _placeholder.RemoveChild(_fireworksScene);
                _fireworksScene = null;
                _fireworks = null;
                _sound = null;
            });
        }
    }
}
