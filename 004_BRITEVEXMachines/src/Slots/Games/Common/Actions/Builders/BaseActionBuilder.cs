/*
 * Accumulates actions and turns them into one composite action. Subclasses choose the kind of
 * composite through CustomBuild.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public abstract class BaseActionBuilder : IActionBuilder
    {
        private readonly List<AbstractIntervalAction> _actions;

        #region Ctor

        protected BaseActionBuilder()
        {
            _actions = new List<AbstractIntervalAction>();
        }

        protected BaseActionBuilder(int count)
        {
            // count only sets the initial capacity of the list.
            _actions = new List<AbstractIntervalAction>(count);
        }

        #endregion
        
        #region Methods

        public IActionBuilder Add(AbstractIntervalAction action)
        {
            _actions.Add(action);
            return this;
        }

        public void Add(IReadOnlyCollection<AbstractIntervalAction> actions)
        {
            _actions.AddRange(actions);
        }

        public void AddIf(bool condition, AbstractIntervalAction action)
        {
            if (condition)
            {
                _actions.Add(action);
            }
        }

        public void AddIf(bool condition, IReadOnlyCollection<AbstractIntervalAction> actions)
        {
            if (condition)
            {
                _actions.AddRange(actions);
            }
        }

        public void AppendBuilder(IActionBuilder actionBuilder)
        {
            // The other builder is built immediately, so actions added to it later are not
            // included.
            _actions.Add(actionBuilder.Build());
        }

        /// <summary>
        /// Build consumes the accumulated actions and clears the list, so the builder can be
        /// reused. A second Build with nothing added returns an empty action.
        /// </summary>
        public AbstractIntervalAction Build()
        {
            var action = BuildRange(_actions);
            _actions.Clear();
            return action;
        }

        /// <summary>
        /// These overloads build from their arguments only and leave the accumulated list
        /// untouched.
        /// </summary>
        public AbstractIntervalAction Build(params AbstractIntervalAction[] actions)
        {
            return BuildRange(actions.ToList());
        }

        public AbstractIntervalAction Build(List<AbstractIntervalAction> actions)
        {
            return BuildRange(actions);
        }

        private AbstractIntervalAction BuildRange(List<AbstractIntervalAction> actions)
        {
            // Zero actions give a zero-length EmptyIntervalAction, and a single action is returned
            // unwrapped, so CustomBuild only ever sees two or more.
            if (actions.Count == 0) return new EmptyIntervalAction(0);
            if (actions.Count == 1) return actions[0];
            // The list is copied, so clearing _actions after Build does not empty the composite
            // just returned.
            return CustomBuild(new List<AbstractIntervalAction>(actions));
        }

        #endregion

        #region CustomBuild
        protected abstract AbstractIntervalAction CustomBuild(List<AbstractIntervalAction> actions);
        #endregion
    }
}
