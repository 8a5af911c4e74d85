/*
 * Builds an action that, when run, hooks a one-shot handler onto the engine's ReelDirectionChange
 * event. The first direction change of any reel unhooks the handler and plays the sound if one was
 * given.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
    internal class ReelDirectionChangeSoundAction : BaseAction
    {
        private readonly ReelEngine _engine;
        private readonly SoundPlayerNode _sound;

        internal ReelDirectionChangeSoundAction(ReelEngine engine, SoundPlayerNode sound)
        {
            _engine = engine;
            _sound = sound;
        }

        protected override AbstractIntervalAction Build()
        {
            // The delegate is declared as null first so the lambda can refer to itself and
            // unsubscribe on its first call.
            Action<int> onReelDirectionChange = null;

            onReelDirectionChange = (int reel) =>
                                    {
                                        _engine.ReelDirectionChange -= onReelDirectionChange;

                                        // A null sound still unhooks the handler; it just plays
                                        // nothing.
                                        if (_sound == null)
                                        {
                                            return;
                                        }

                                        _sound.Play();
                                    };

            return new FuncIntervalAction(
                () =>
                {
                    _engine.ReelDirectionChange += onReelDirectionChange;
                },
                true);
        }
    }
}
