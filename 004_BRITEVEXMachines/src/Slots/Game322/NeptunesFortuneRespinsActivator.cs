/*
 * Drives the respins scene visuals and sounds from activator parameters. A ReelNumber of -1
 * addresses the whole screen, and any other value addresses a single reel's anticipator. Start
 * posts named events to scene objects looked up once in the constructor, and Stop posts "default"
 * to reset them. AnimationDuration reports the enter-action length of the state Start would enter,
 * so callers can wait for it.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneRespinsActivator : IReelAnimationActivator
    {
        private readonly SceneObject _character;
        private readonly SceneObject _frame;
        private readonly SceneObject _popup;
        private readonly SceneObject _anticipator;
        private readonly BaseSoundSceneObject _welcomeSound;
        private readonly BaseSoundSceneObject _startRespin;
        
        public NeptunesFortuneRespinsActivator(SceneObject rootScene, SceneObject sounds)
        {
            _character = rootScene.FindById<SceneObject>((FastString)"poseidon");
            _frame = rootScene.FindById<SceneObject>((FastString)"big_anticipator");
            _popup = rootScene.FindById<SceneObject>((FastString)"respins_popup");
            _anticipator = rootScene.FindById<SceneObject>((FastString)"respin_anticipators");
            // Each sound is the first component of its scene object, cast with as, so any other
            // component type leaves the field null.
            _welcomeSound = sounds.FindById<SceneObject>((FastString)"welcome_respins").Components.All[0] as BaseSoundSceneObject;
            _startRespin = sounds.FindById<SceneObject>((FastString)"reels_respin").Components.All[0] as BaseSoundSceneObject;
        }
        
        public ReelEngine Engine { get; set; }

        public void Start(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber == -1)
            {
                // A negative AnimationNumber is the intro: the character and frame show and the
                // respin loop sound starts looping. Below -1 the welcome sound also plays, so -2
                // greets the player while -1 does not.
                if (parameters.AnimationNumber < 0)
                {
                    _character.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
                    _frame.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
                    if (parameters.AnimationNumber < -1)
                    {
                        _welcomeSound.Play();
                    }
                    _startRespin.Loop = true;
                    _startRespin.Play();
                }
                else
                {
                    // Zero or above selects a popup state by number; for example, 3 posts
                    // "left_3".
                    _popup.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)$"left_{parameters.AnimationNumber}"));
                }
            }
            else
            {
                _anticipator.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)$"reel_{parameters.ReelNumber}"));
            }
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            // Reel -1 resets all screen-level objects and stops the loop sound, while the
            // anticipator is reset for any reel number.
            if (parameters.ReelNumber == -1)
            {
                _character.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
                _frame.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
                _popup.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
                _startRespin.Stop();
            }
            _anticipator.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            State state = null;
            if (parameters.ReelNumber == -1)
            {
                if (parameters.AnimationNumber < 0)
                {
                    state = _character.StateMachine.FindStateById<State>((FastString)"show");
                }
                else
                {
                    state = _popup.StateMachine.FindStateById<State>((FastString)$"left_{parameters.AnimationNumber}");
                }
            }
            // Per-reel requests, and names with no matching state, give 0. For example,
            // AnimationNumber 2 returns the enter duration of the popup's "left_2" state.
            return state == null ? 0 : state.EnterAction.Duration;
        }
    }
}
