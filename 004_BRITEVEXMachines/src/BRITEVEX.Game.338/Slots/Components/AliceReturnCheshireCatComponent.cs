/*
 * Moves a cat scene object under a placeholder in the root scene at initialization, then listens
 * for each spin request while started and now and then plays one of two cat animations before
 * putting it back in its default state. The request handler skips the first request (no previous
 * response), scatter and bonus spins, any spin during or right after a respin, and any moment when
 * the cat is not in its default state. It also does nothing until the CheshireCat getter has
 * filled the cached field.
 */
using System;
using System.Linq;
using Evtero.Ext;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnCheshireCatComponent : SlotComponentBase
    {
        private const string CatObjectName = "cat.object";

        private readonly Random _rnd;

        private const string DefaultStateName = "default";

        /// <summary>
        /// Filled lazily by the CheshireCat getter; the request handler checks this field directly
        /// rather than the property, so it returns early until OnInitialize has run the getter.
        /// </summary>
        private Evtero.Scene.SceneObject _cheshireCat;

        public Evtero.Scene.SceneObject CheshireCat
        {
            get
            {
                if (_cheshireCat == null)
                {
                    // Build comes before Get so the lookup finds a constructed resource; the found
                    // object is cached, so this runs again only if the lookup returned null.
                    ResourceManager.Build<Evtero.Scene.SceneObject>(CatObjectName);
                    _cheshireCat = ResourceManager.Get<Evtero.Scene.SceneObject>(CatObjectName).FindById<Evtero.Scene.SceneObject>((Evtero.FastString)"cat");
                }
                return _cheshireCat;
            }
        }

        public AliceReturnCheshireCatComponent()
        {
            _rnd = new Random();
        }

        protected override void OnInitialize()
        {
            CheshireCat.SceneParent.RemoveChild(CheshireCat, (Evtero.Components.ComponentRemoveMode)1);
            GameEnvironment.RootScene.FindById<Evtero.Scene.SceneObject>((Evtero.FastString)"cat_placeholder").AddChild(CheshireCat);
        }

        protected override void OnStart()
        {
            // Subscribed in OnStart and removed in OnStop, so the handler only fires between the
            // two calls.
            StateMachine.MakeRequest.ParamedEntered += MakeRequestOnEntered;
        }

        protected override void OnStop()
        {
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnEntered;
        }

        private async void MakeRequestOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (_cheshireCat == null || previous == null || current.IsScatter || current.IsBonus || current.RespinCount != 0 || previous.RespinCount != 0 || !CheshireCat.StateMachine.ActiveStates.Any((AbstractState s) => s.Id == (Evtero.FastString)DefaultStateName))
            {
                return;
            }
            // Next(1, 22) gives 1 to 21, and only 7, 14 and 21 pass the modulo test, so an
            // animation plays on 3 of 21 eligible spins.
            int totalTryCount = _rnd.Next(1, 22);
            if (totalTryCount % 7 == 0)
            {
                // Next(1, 3) gives 1 or 2: 2 posts "state4" and 1 posts "state5", each about half
                // the time.
                int number = _rnd.Next(1, 3);
                await CheshireCat.PostStateMachineEventAsync((Evtero.FastString)((number % 2 == 0) ? "state4" : "state5"));
                // Posted only after the awaited event finishes, which returns the cat to the
                // default state the guard needs before it can play again.
                CheshireCat.PostStateMachineEvent((Evtero.FastString)DefaultStateName);
            }
        }
    }
}
