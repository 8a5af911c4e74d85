/*
 * Keeps an ordered stack of drawable components, each paired with its option, with Normal entries
 * lowest, AlwaysTop entries above them and Modal entries last. Every change to the list goes
 * through InternalAdd or InternalRemove, which renumber each component's DrawOrder to its list
 * index. The public Add and Remove also register the component in the inherited components
 * collection and raise Added or Removed. Events are delivered from the end of the list downward,
 * so the last entry sees them first. Hiding the manager sets BlockEvents, which drops all events.
 */
using System;
using Evtero.Events;
using System.Collections.Generic;
using Evtero.Graphics;

namespace Evtero
{
    public class ComponentManager : ComplexGameComponent, IComponentManager
    {
        /// <summary>
        /// The last entry is the top; InternalAdd keeps the mode layering, e.g. [N1, A1, M1].
        /// </summary>
        List<Tuple<DrawableGameComponent, ComponentOption>> normalScenes = 
            new List<Tuple<DrawableGameComponent,ComponentOption>>();

        public event Action<DrawableGameComponent> Added;

        public event Action<DrawableGameComponent> Removed;

        public ComponentManager(Game game)
            : base(game)
        {
        }

        public bool BlockEvents
        {
            get;
            set;
        }

        /// <summary>
        /// Walks from the top down and skips components that are not IEventListener. After a
        /// listener gets the event, a Modal or non-Transparent entry ends delivery, while a
        /// transparent one lets it fall through unless it accepted it. Example with [N1
        /// transparent, N2 opaque]: N2 gets the event and delivery stops, so N1 never sees it.
        /// </summary>
        public void SendEvent(Event e)
        {
            if (BlockEvents)
            {
                return;
            }

            int count = normalScenes.Count;

            for (int i = count - 1; i >= 0; --i)
            {
                Tuple<DrawableGameComponent, ComponentOption> t = normalScenes[i];

                IEventListener el = t.Item1 as IEventListener;

                if (el != null)
                {
                    el.SendEvent(e);

                    if (t.Item2.Mode == Mode.Modal || !t.Item2.Transparent)
                    {
                        break;
                    }else if (e.IsAccepted)
                    {
                        return;
                    }
                }
            }
        }

        public void DispatchEvent(Event e)
        {

        }

        public int Count
        {
            get { return normalScenes.Count; }
        }

        /// <summary>
        /// An out-of-range index gives null instead of throwing.
        /// </summary>
        public DrawableGameComponent this[int index]
        {
            get
            {
                if (index < 0 || index >= normalScenes.Count)
                {
                    return null;
                }
                return normalScenes[index].Item1;
            }
        }

        /// <summary>
        /// Hiding the manager also stops event delivery.
        /// </summary>
        protected override void SetHidden(bool hidden)
        {
            base.SetHidden(hidden);
            BlockEvents = hidden;
        }

        /// <summary>
        /// Reports hidden only when events are blocked and the base also reports hidden.
        /// </summary>
        protected override bool GetHidden()
        {
            return BlockEvents && base.GetHidden();
        }

        /// <summary>
        /// Throws if s is already present, so each component appears at most once.
        /// </summary>
        protected void InternalAdd(DrawableGameComponent s, ComponentOption option)
        {
            if (Contains(s))
            {
                throw new Exception("Scene object is already in scene manager");
            }

            if (option.Mode == Mode.Modal)
            {
                normalScenes.Add(new Tuple<DrawableGameComponent, ComponentOption>(s, option));
            }
            else if (option.Mode == Mode.Normal)
            {
                // Normal goes after the leading run of Normal entries, above the other Normal
                // ones: [N1, A1, M1] plus N2 gives [N1, N2, A1, M1].
                int pos = 0;

                for (; pos < normalScenes.Count && normalScenes[pos].Item2.Mode == Mode.Normal; ++pos)
                {
                }

                normalScenes.Insert(pos, new Tuple<DrawableGameComponent, ComponentOption>(s, option));
            }
            else if (option.Mode == Mode.AlwaysTop)
            {
                // AlwaysTop goes just below the trailing run of Modal entries: [N1, A1, M1] plus
                // A2 gives [N1, A1, A2, M1].
                int pos = normalScenes.Count;

                for (; pos > 0 && normalScenes[pos - 1].Item2.Mode == Mode.Modal; --pos)
                {
                }
                normalScenes.Insert(pos, new Tuple<DrawableGameComponent, ComponentOption>(s, option));
            }
            else
            {
                // Any other mode value goes below both the AlwaysTop and the Modal entries.
                int pos = normalScenes.Count;

                for (; pos > 0 && (normalScenes[pos - 1].Item2.Mode == Mode.AlwaysTop
                    || normalScenes[pos - 1].Item2.Mode == Mode.Modal); --pos)
                {
                }
                normalScenes.Insert(pos, new Tuple<DrawableGameComponent, ComponentOption>(s, option));
            }

            // Renumbers after every insert so DrawOrder matches list positions.
            Rearrange();
        }

        public void Add(DrawableGameComponent s)
        {
            Add(s, ComponentOption.Normal);
        }

        public void Add(DrawableGameComponent s, ComponentOption option)
        {
            // Inserting into the list first means a duplicate throws before the component is
            // registered or Added is raised.
            InternalAdd(s, option);

            components.Add(s);

            if (Added != null)
            {
                Added(s);
            }
        }

        /// <summary>
        /// Null returns null and an absent component throws; only the ordered list is changed here,
        /// not the inherited collection.
        /// </summary>
        protected DrawableGameComponent InternalRemove(DrawableGameComponent s)
        {
            if (s == null)
            {
                return null;
            }

            if (!Contains(s))
            {
                throw new Exception("Scene object isn't in scene manager");
            }

            Tuple<DrawableGameComponent, ComponentOption> t = normalScenes.Find((a) => { return a.Item1 == s; });

            normalScenes.Remove(t);
            Rearrange();

            return s; 
        }

        /// <summary>
        /// An absent component gives null here rather than an exception, and no Removed event is
        /// raised.
        /// </summary>
        public DrawableGameComponent Remove(DrawableGameComponent s, ComponentRemoveMode mode)
        {
            if (!Contains(s))
            {
                return null;
            }

            InternalRemove(s);

            components.Remove(s, mode);

            if (Removed != null)
            {
                Removed(s);
            }

            return s;
        }


        /// <summary>
        /// The top is the last entry, which can be an AlwaysTop or Modal component rather than a
        /// Normal one.
        /// </summary>
        public DrawableGameComponent Top()
        {
            if (normalScenes.Count == 0)
            {
                return null;
            }

            return normalScenes[normalScenes.Count - 1].Item1;

        }

        public DrawableGameComponent RemoveTop(ComponentRemoveMode mode)
        {
            DrawableGameComponent s = Top();

            if (s != null)
            {
                Remove(s, mode);
            }

            return s;
        }

        /// <summary>
        /// Components that are absent or not Normal are ignored. Re-adding through InternalAdd puts
        /// the component after the other Normal entries, still below AlwaysTop and Modal ones.
        /// </summary>
        public void RaiseToTop(DrawableGameComponent s)
        {
            if (!IsNormal(s))
            {
                return;
            }

            Tuple<DrawableGameComponent, ComponentOption> t = FindInNormal(s);

            if (t.Item2.Mode == Mode.Normal)
            {
                normalScenes.Remove(t);
                InternalAdd(t.Item1, t.Item2);
                Rearrange();
            }
        }

        public void RaiseToBottom(DrawableGameComponent s)
        {
            if (!IsNormal(s))
            {
                return;
            }

            Tuple<DrawableGameComponent, ComponentOption> t = FindInNormal(s);

            if (t.Item2.Mode == Mode.Normal)
            {
                normalScenes.Remove(t);
                int pos = 0;

                // Index 0 is the bottom of the whole list.
                normalScenes.Insert(pos, t);
                Rearrange();
            }
        }

        public bool Contains(DrawableGameComponent s)
        {
            return normalScenes.Exists((o) => { return o.Item1 == s; });
        }

        private bool IsNormal(DrawableGameComponent s)
        {
            return normalScenes.Exists((o) => { return o.Item1 == s && o.Item2.Mode == Mode.Normal; });
        }

        private Tuple<DrawableGameComponent, ComponentOption> FindInNormal(DrawableGameComponent s)
        {
            Tuple<DrawableGameComponent, ComponentOption> t  =  normalScenes.Find((o) => { return o.Item1 == s; });

            return t;
        }

        /// <summary>
        /// DrawOrder equals the list index, so later entries get higher values; [N1, A1] gives 0
        /// and 1.
        /// </summary>
        private void Rearrange()
        {
            for (int i = 0; i < normalScenes.Count; ++i)
            {
                Tuple<DrawableGameComponent, ComponentOption> t = normalScenes[i];
                t.Item1.DrawOrder = i;
            }
        }
    }
}
