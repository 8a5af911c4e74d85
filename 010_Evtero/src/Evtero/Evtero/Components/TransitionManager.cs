/*
 * Wraps another component manager and defers each change to it. A change is queued as a sequence:
 * an optional before hook, the operation on the wrapped manager, an optional after hook and, for
 * add and remove, this manager's own Added or Removed event. Update first updates the wrapped
 * manager, then steps the queue head by the elapsed seconds, so queued changes run one at a time
 * in call order. Queries, events, drawing and lifecycle calls go straight to the wrapped manager,
 * which this component also disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Graphics;
using Evtero.Events;

using Evtero.Actions;
using Action = System.Action;

namespace Evtero
{
    public class TransitionManager : DrawableGameComponent, IComponentManager
    {
        IComponentManager sceneManager;

        public TransitionManager(Game game, IComponentManager sceneManager) :
           base(game)
        {
            this.sceneManager = sceneManager;
        }

        public bool BlockEvents
        {
            get;
            set;
        }

        /// <summary>
        /// Blocked events never reach the wrapped manager; DispatchEvent is not blocked.
        /// </summary>
        public void SendEvent(Event e)
        {
            if (BlockEvents)
            {
                return;
            }

            sceneManager.SendEvent(e);
        }

        public void DispatchEvent(Event e)
        {
            sceneManager.DispatchEvent(e);
        }

        public override void Initialize()
        {
            base.Initialize();
            sceneManager.Initialize();
        }

        public override void Deinitialize()
        {
            base.Deinitialize();
            sceneManager.Deinitialize();
        }

        public override void LoadGfxContent()
        {
            base.LoadGfxContent();
            sceneManager.LoadGfxContent();
        }

        public override void UnloadGfxContent()
        {
            base.UnloadGfxContent();
            sceneManager.UnloadGfxContent();
        }

        public override void Update(GameTime time)
        {
            sceneManager.Update(time);
           

            // Elapsed time in seconds, e.g. 16 ms gives 0.016.
            float t = 0.001f * time.ElapsedTime.Milliseconds;

            // The index never leaves 0. Each pass steps the head and removes it when done, then
            // moves to the new head in the same frame, stopping at the first unfinished one.
            for (int i = 0; i < transitions.Count; --i, ++i)
            {
                AbstractIntervalAction trans = transitions[i];
                trans.Step(t);

                if (!trans.IsDone)
                {
                    break;
                }

                transitions.Remove(trans);
            }
        }

        public override void Draw(GameTime time, SpriteBatchManager manager)
        {
            sceneManager.Draw(time, manager);
        }

        /// <summary>
        /// Hiding blocks events; hidden is reported only when events are blocked and the base also
        /// reports hidden.
        /// </summary>
        protected override void SetHidden(bool hidden)
        {
            base.SetHidden(hidden);
            BlockEvents = hidden;
        }

        protected override bool GetHidden()
        {
            return BlockEvents && base.GetHidden();
        }

        protected override void Dispose(bool disposing)
        {
            // The wrapped manager is disposed before this component's own disposal.
            if (disposing)
            {
                sceneManager.Dispose();
            }
            base.Dispose(disposing);
        }

        public int Count
        {
            get { return sceneManager.Count; }
        }

        public event Action<DrawableGameComponent> Added;

        public event Action<DrawableGameComponent> Removed;

        public DrawableGameComponent this[int index]
        {
            get { return sceneManager[index]; }
        }

        public DrawableGameComponent Top()
        {
            return sceneManager.Top();
        }

        public bool Contains(DrawableGameComponent s)
        {
            return sceneManager.Contains(s);
        }

        /// <summary>
        /// Queue of pending changes; only the first one is stepped until it finishes.
        /// </summary>
        List<AbstractIntervalAction> transitions = new List<AbstractIntervalAction>();

        /// <summary>
        /// Null hooks are dropped, so an unset before or after hook adds no step.
        /// </summary>
        void MakeTransition(params Action[] actions)
        {
            SequenceAction sequenceAction = null;

            List<FuncAction> actionList = new List<FuncAction>();

            for (int i = 0; i < actions.Length; ++i)
            {
                Action action = actions[i];

                if (action != null)
                {
                    actionList.Add(new FuncAction(action, true));
                }
            }

            sequenceAction = new SequenceAction(actionList.ToArray());


            transitions.Add(sequenceAction);
        }

        public Action actionBeforeAdd;
        public Action actionAfterAdd;

        public Action actionBeforeRemove;
        public Action actionAfterRemove;

        public Action actionBeforeRemoveTop;
        public Action actionAfterRemoveTop;

        public Action actionBeforeRaiseToTop;
        public Action actionAfterRaiseToTop;

        public Action actionBeforeRaiseToBottom;
        public Action actionAfterRaiseToBottom;

        public Action actionBeforeMakeModal;
        public Action actionAfterMakeModal;

        public void Add(DrawableGameComponent s)
        {
            Add(s, ComponentOption.Normal);
        }

        /// <summary>
        /// Returns before the component is added; it reaches the wrapped manager only when Update
        /// runs this transition.
        /// </summary>
        public void Add(DrawableGameComponent s, ComponentOption option)
        {
            MakeTransition
            (
                actionBeforeAdd,
                delegate { sceneManager.Add(s, option); },
                actionAfterAdd,
                delegate { if (Added != null) Added(s);}
            );
        }

        public DrawableGameComponent Remove(DrawableGameComponent s, ComponentRemoveMode mode)
        {
            MakeTransition
            (
                actionBeforeRemove,
                delegate { sceneManager.Remove(s, mode); },
                actionAfterRemove,
                delegate { if (Removed != null) Removed(s); }
            );

            // Returned at once, before the removal has run.
            return s;
        }

        public DrawableGameComponent RemoveTop(ComponentRemoveMode mode)
        {
            // Top is read now, so the removal targets the component on top at call time, even if
            // queued changes reorder the stack before it runs.
            DrawableGameComponent s = sceneManager.Top();

            MakeTransition
            (
                actionBeforeRemoveTop,
                delegate { sceneManager.Remove(s, mode); },
                actionAfterRemoveTop,
                delegate { if (Removed != null) Removed(s); }
            );

            return s;
        }

        /// <summary>
        /// Reordering raises neither Added nor Removed.
        /// </summary>
        public void RaiseToTop(DrawableGameComponent s)
        {
            MakeTransition
            (
                actionBeforeRaiseToTop,
                delegate { sceneManager.RaiseToTop(s); },
                actionAfterRaiseToTop
            );
        }

        public void RaiseToBottom(DrawableGameComponent s)
        {
            MakeTransition
            (
                actionBeforeRaiseToBottom,
                delegate { sceneManager.RaiseToBottom(s); },
                actionAfterRaiseToBottom
            );
        }
    }
}
