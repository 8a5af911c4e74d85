/*
 * Builds the animation that flies crystal particles from stopped reel symbols to a progress
 * holder. A caller first stores the spin response with SetResponse and then calls
 * CreateParticleAnimation. For each listed symbol, that method places one particle on the symbol,
 * plays its two show states, moves it to the holder picked from the active progressive state's
 * progress, and hides it. All particle sequences run in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    public class CrystalSpellsParticleAnimator
    {
        private const string ParticleState1 = "show_0";
        private const string ParticleState2 = "show_1";
        private const string ParticleStateOff = "hide";
        private const float FlyDuration = 750;
        /// <summary>
        /// Number of destination holders the progress index is clamped to, so _destHolders needs at
        /// least this many entries.
        /// </summary>
        private const int MaxProgress = 8;

        private SceneObject[] _particles;
        private SceneObject[] _destHolders;

        private SpinResponseEx _response;
        private ReelEngine _engine;

        private Vector2D _offset;

        public CrystalSpellsParticleAnimator(ReelEngine engine, SceneObject[] particles, SceneObject[] destHolders, Vector2D offset)
        {
            _particles = particles;
            _destHolders = destHolders;
            _engine = engine;
            _offset = offset;
        }

        public AbstractIntervalAction CreateParticleAnimation(SetArray<int> reel, List<int> viewReel)
        {
            // Without a reel selection, or without a response stored through SetResponse, there is
            // nothing to animate, so an action that does nothing is returned.
            if (reel == null || _response == null)
            {
                return new EmptyAction();
            }

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            
            // Particle i serves the i-th entry of reel.Array, so _particles and viewReel need at
            // least as many entries. An entry whose icon holder is null is skipped, and its
            // particle is left untouched.
            for (int i = 0; i < reel.Array.Length; i++)
            {
                var particle = _particles[i];
                AbstractState curlingState;

                var entity = _engine.GetStopedEntity(0, reel.Array[i]);
                var destIconHolder = _engine.IconModel.Icon(0, viewReel[i], false);

                if (destIconHolder == null)
                {
                    continue;
                }

                {
                    // The particle starts at the stopped entity's position, shifted by the offset
                    // given to the constructor.
                    var position = entity.Get<Vector2D>(_engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position)) + _offset;
                    particle.Model.Position = position;

                    List<AbstractIntervalAction> sequence = new List<AbstractIntervalAction>();

                    curlingState = particle.StateMachine.FindStateById((FastString)ParticleState1);
                    sequence.Add(new FuncAction(() =>
                        {
                            particle.StateMachine.PostEvent(new ParamEvent<FastString>(curlingState.Id));
                        }));

                    // Waiting for the enter duration of show_0 lets that state play out before
                    // show_1 is posted.
                    sequence.Add(new EmptyAction().WithDuration(curlingState.EnterAction.Duration));

                    sequence.Add(new FuncAction(() =>
                    {
                        particle.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)ParticleState2));
                    }));

                    // The holder is chosen while the action is built, not while it runs, from the
                    // first active progressive state; First throws if no state is active.
                    var destHolder = _destHolders[GetDestIndex(_response.ProgressiveStates.First(p=>p.isActive).currentProgress)];
                    var moveTo = new MoveToObject(particle, destHolder).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(FlyDuration);
                    
                    sequence.Add(moveTo);
                    
                    sequence.Add(new FuncAction(() =>
                    {
                        particle.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)ParticleStateOff));
                    }));

                    actions.Add(new SequenceAction(sequence));
                }
            }
            return new ParallelAction(actions);
        }

        public void SetResponse(SpinResponseEx response)
        {
            _response = response;
        }

        /// <summary>
        /// Maps progress to a zero-based holder index clamped to 0..7. Progress 0 or below gives 0,
        /// progress 3 gives 2, and progress 8 or above gives 7.
        /// </summary>
        private int GetDestIndex(int progress)
        {
            int i = 0;

            if (progress > 0)
            {
                i = progress - 1;
            }

            if (progress >= MaxProgress)
            {
                i = MaxProgress - 1;
            }

            return i;

        }
    }
}
