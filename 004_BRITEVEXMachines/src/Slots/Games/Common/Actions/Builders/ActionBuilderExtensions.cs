/*
 * Fluent wrappers over IActionBuilder that return the same builder typed as T. A chain therefore
 * keeps the caller's concrete interface, such as the feature methods of ICompositeActionBuilder.
 */
using System;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public static class ActionBuilderExtensions
    {
        public static T AddAction<T>(this T actionBuilder, AbstractIntervalAction action) where T : IActionBuilder
        {
            actionBuilder.Add(action);
            return actionBuilder;
        }

        public static T AddActions<T>(this T actionBuilder, params AbstractIntervalAction[] actions) where T : IActionBuilder
        {
            // The params array is passed on as a read-only collection.
            actionBuilder.Add(actions);
            return actionBuilder;
        }

        public static T AddActionIf<T>(this T actionBuilder, bool condition, AbstractIntervalAction action) where T : IActionBuilder
        {
            actionBuilder.AddIf(condition, action);
            return actionBuilder;
        }

        /// <summary>
        /// The factory runs only when the condition is true, so otherwise the action is never
        /// created.
        /// </summary>
        public static T AddActionFuncIf<T>(this T actionBuilder, bool condition, Func<AbstractIntervalAction> actionFunc) where T : IActionBuilder
        {
            if (condition)
            {
                actionBuilder.Add(actionFunc());
            }
            return actionBuilder;
        }

        public static T AddActionsIf<T>(this T actionBuilder, bool condition, params AbstractIntervalAction[] actions) where T : IActionBuilder
        {
            actionBuilder.AddIf(condition, actions);
            return actionBuilder;
        }

        /// <summary>
        /// The other builder is built during this call and its result is added as one action; a
        /// BaseActionBuilder source is emptied by that Build.
        /// </summary>
        public static T Append<T>(this T actionBuilder, IActionBuilder builder) where T : IActionBuilder
        {
            actionBuilder.AppendBuilder(builder);
            return actionBuilder;
        }
    }
}
