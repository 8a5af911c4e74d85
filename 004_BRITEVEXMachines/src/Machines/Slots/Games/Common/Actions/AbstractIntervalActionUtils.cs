/*
 * Builds one composite interval action out of per-item actions, each bound to a scene node found
 * by an id taken from the item. The wait-state and change-state helpers supply a factory to
 * CollectStateActions. That method adds the item's state name and forwards to CollectActions, and
 * the read-only-list overload ends in the same array method. CollectActions filters the items and
 * finds each node under the given root, or else under the root's parent. It asks the factory for
 * an action, appends it to the caller's builder in item order and returns the builder's Build
 * result.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Logging;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using XLog;
using ILogger = XLog.ILogger;


namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
    public static class AbstractIntervalActionUtils
    {
        /// <summary>
        /// Makes a WaitStateAction for each selected item, using the state named by stateSource.
        /// The state machine is handed over as a lambda reading the node's StateMachine, so it is
        /// fetched when the action runs, not when the list is collected.
        /// </summary>
        [NotNull]
        public static AbstractIntervalAction CollectWaitStateActions<T>([NotNull]T[] items,
                                                                                                [NotNull] IActionBuilder actionBuilder,
                                                                                                [NotNull] ContainerNode rootSceneObject,
                                                                                                [NotNull] Func<T, string> itemIdSource,
                                                                                                [NotNull] Func<T, string> stateSource,
                                                                                                Func<int, T, bool> conditionSource = null)
        {
            return CollectStateActions<T>(items, actionBuilder, rootSceneObject, itemIdSource, stateSource, (t, s, o) => new WaitStateAction(s, new StateMachineSource(() => o.StateMachine)), conditionSource);
        }

        /// <summary>
        /// Follows the same path as the wait variant but creates ChangeStateAction objects.
        /// changeStateOnEnd is passed unchanged to each of them, and the state machine is again
        /// read through the node only when the action runs.
        /// </summary>
        [NotNull]
        public static AbstractIntervalAction CollectChangeStateActions<T>([NotNull]T[] items, 
                                                                                                [NotNull] IActionBuilder actionBuilder,
                                                                                                [NotNull] ContainerNode rootSceneObject,
                                                                                                [NotNull] Func<T, string> itemIdSource,
                                                                                                [NotNull] Func<T, string> stateSource,
                                                                                                Func<int, T, bool> conditionSource = null,
                                                                                                bool changeStateOnEnd = false)
        {
            return CollectStateActions(items, actionBuilder, rootSceneObject, itemIdSource, stateSource, (t, s, o) => new ChangeStateAction(s, () => o.StateMachine, changeStateOnEnd), conditionSource);
        }

        /// <summary>
        /// Adapts a three-argument factory to the two-argument one CollectActions expects. It
        /// computes stateSource for the item at collection time and passes the result between the
        /// item and its node.
        /// </summary>
        [NotNull]
        public static AbstractIntervalAction CollectStateActions<T>([NotNull]T[] items,
                                                                                            [NotNull] IActionBuilder actionBuilder,
                                                                                            [NotNull] ContainerNode rootSceneObject,
                                                                                            [NotNull] Func<T, string> itemIdSource,
                                                                                            [NotNull] Func<T, string> stateSource,
                                                                                            [NotNull] Func<T, string, ControlNode, AbstractIntervalAction> createActionSource,
                                                                                            Func<int, T, bool> conditionSource = null)
        {
            return CollectActions(items, actionBuilder, rootSceneObject, itemIdSource, (t, o) => createActionSource(t, stateSource(t), o), conditionSource);
        }

        /// <summary>
        /// Core loop shared by all overloads. The id source and the factory are called once per
        /// selected item, and every produced action goes to actionBuilder. How the actions are
        /// combined therefore depends on the builder passed in.
        /// </summary>
        [NotNull]
        public static AbstractIntervalAction CollectActions<T>([NotNull]T[] items, 
                                                                                        [NotNull] IActionBuilder actionBuilder,
                                                                                        [NotNull] ContainerNode rootSceneObject,
                                                                                        [NotNull] Func<T, string> itemIdSource,
                                                                                        [NotNull] Func<T, ControlNode, AbstractIntervalAction> createActionSource,
                                                                                        Func<int, T, bool> conditionSource = null)
        {
            if (items == null)
            {
                Log.Error(LogCategory.Machine, "CollectActions. items is null", null);
            }

            if (rootSceneObject == null)
            {
                Log.Error(LogCategory.Machine, "CollectActions. rootSceneObject is null", null);
            }

            for (var i = 0; i < items.Length; i++)
            {
                var item = items[i];

                // A null condition keeps every item. The index given to the condition is the
                // item's position in the whole array, not among the kept items. For items A, B, C
                // and the condition (i, _) => i != 1, actions are made for A and then C.
                if (conditionSource == null || conditionSource(i, item))
                {
                    var itemSceneObject = rootSceneObject.BfSearch<ControlNode>(itemIdSource(item));

                    // The search falls back to the root parent's subtree only when the root's own
                    // search finds nothing and the root has a parent. A node placed next to the
                    // root rather than under it is therefore still found.
                    if (itemSceneObject == null && rootSceneObject.Parent != null)
                    {
                        itemSceneObject = rootSceneObject.Parent.BfSearch<ControlNode>(itemIdSource(item));
                    }

                    // A node found in neither place is only logged; the factory still receives
                    // null for it and its action is still added.
                    if (itemSceneObject == null)
                    {
                        Log.Error(LogCategory.Machine, "CollectActions. itemSceneObject is null", null);
                    }

                    actionBuilder.Add(createActionSource(item, itemSceneObject));
                }
            }
            return actionBuilder.Build();
        }

        /// <summary>
        /// Converts the list with ToArrayOrSelf and delegates to the array overload, so filtering
        /// indices and search rules are identical.
        /// </summary>
        [NotNull]
        public static AbstractIntervalAction CollectActions<T>([NotNull] IReadOnlyList<T> items,
                                                                                        [NotNull] IActionBuilder actionBuilder,
                                                                                        [NotNull] ContainerNode rootSceneObject,
                                                                                        [NotNull] Func<T, string> itemIdSource,
                                                                                        [NotNull] Func<T, ControlNode, AbstractIntervalAction> createActionSource,
                                                                                        Func<int, T, bool> conditionSource = null)
        {
            return CollectActions(items.ToArrayOrSelf(), actionBuilder, rootSceneObject, itemIdSource, createActionSource, conditionSource);
        }

        private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(AbstractIntervalActionUtils));
    }
}
