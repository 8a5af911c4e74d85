/*
 * Helpers shared by multi-engine components: combining per-engine actions of the active engines
 * into one interval action, attaching an icons scene object under a named holder at the position
 * of a named start node, choosing a spin config, and listing or bit-packing which reel engines are
 * active.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MinigameEngine.Infrastructure.Executor.Extensions;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Games;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    internal static class MultiEngineUtils
    {
        /// <summary>
        /// Runs the per-engine actions together; with no active engine it returns an
        /// EmptyIntervalAction built with 0 instead of an empty ParallelInterval.
        /// </summary>
        public static AbstractIntervalAction CreateAllEnginesParallelAction(IReadOnlyList<ReelEngine> engines, Func<int, AbstractIntervalAction> singleEngineFunc)
        {
            var actions = CreateAllEnginesActionList(engines, singleEngineFunc);

            return actions.Count > 0
                ? new ParallelInterval(actions)
                : (AbstractIntervalAction)new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Same as above, but the actions run one after another in engine order.
        /// </summary>
        public static AbstractIntervalAction CreateAllEnginesSeriesAction(IReadOnlyList<ReelEngine> engines, Func<int, AbstractIntervalAction> singleEngineFunc)
        {
            var actions = CreateAllEnginesActionList(engines, singleEngineFunc);

            return actions.Count > 0
                ? new SeriesAction(actions)
                : (AbstractIntervalAction)new EmptyIntervalAction(0);
        }

        /// <summary>
        /// singleEngineFunc gets the engine's index in the full list, not its position among active
        /// engines: with engines 0 and 2 active it is called with 0 and then 2.
        /// </summary>
        private static List<AbstractIntervalAction> CreateAllEnginesActionList(IReadOnlyList<ReelEngine> engines, Func<int, AbstractIntervalAction> singleEngineFunc)
        {
            var actions = new List<AbstractIntervalAction>();
            for (int i = 0; i < engines.Count; i++)
            {
                if (!engines[i].Active)
                {
                    continue;
                }

                actions.Add(singleEngineFunc.Invoke(i));
            }

            return actions;
        }

        /// <summary>
        /// Both template names are formatted with index as their {0} argument. The created object
        /// takes the start node's position and becomes a child of the holder node; this overload
        /// works on V3 AbstractNode scenes.
        /// </summary>
        public static IconsSceneObject AppendIconsSceneObject(AbstractNode rootScene, Func<int, IconsSceneObject> renderObjFunc, string startNameTemplate, string holderNameTemplate, int index)
        {
            var start = rootScene.BfSearch(string.Format(startNameTemplate, index));
            var middle = rootScene.BfSearch<ContainerNode>(string.Format(holderNameTemplate, index));

            var result = renderObjFunc.Invoke(index);
            result.TransformModel.Position = start.TransformModel.Position;
            middle.AddSceneAsChild(result);
            return result;
        }

        /// <summary>
        /// Overload for Evtero.Scene.SceneObject trees, where the start position is read from the
        /// node's Model instead of its TransformModel.
        /// </summary>
        public static IconsSceneObject AppendIconsSceneObject(Evtero.Scene.SceneObject rootScene, Func<int, IconsSceneObject> renderObjFunc, string startNameTemplate, string holderNameTemplate, int index)
        {
            var start = rootScene.BFSearch<Evtero.Scene.SceneObject>(string.Format(startNameTemplate, index));
            var middle = rootScene.BFSearch<Evtero.Scene.SceneObject>(string.Format(holderNameTemplate, index));

            var result = renderObjFunc.Invoke(index);
            result.TransformModel.Position = start.Model.Position;
            middle.AddSceneAsChild(result);
            return result;
        }

        /// <summary>
        /// Returns FreeSpinConfig while autospins run, otherwise RegularSpinConfig.
        /// </summary>
        public static ISpinConfig GetRegularOrAutospinSpinConfig(SlotStateProvider slotState, IGameConfig config)
        {
            return slotState.IsAutospins
                ? config.FreeSpinConfig
                : config.RegularSpinConfig;
        }

        /// <summary>
        /// Each EngineInfo keeps the engine's index in the full collection, so gaps left by
        /// inactive engines stay visible.
        /// </summary>
        public static List<EngineInfo> GetActiveReelEnginesInfo(ReadOnlyCollection<ReelEngine> reelEngines)
        {
            var result = new List<EngineInfo>();
            for (int i = 0; i < reelEngines.Count; i++)
            {
                if (!reelEngines[i].Active)
                {
                    continue;
                }

                result.Add(new EngineInfo(i, reelEngines[i]));
            }

            return result;
        }

        /// <summary>
        /// Sets bit i for each active engine i. Example: engines 0 and 2 active and 1 inactive give
        /// 1 | 4 = 5. After 32 shifts the mask becomes 0, so engines from index 32 on add nothing.
        /// </summary>
        public static int GetActiveReelEnginesHash(ReadOnlyCollection<ReelEngine> reelEngines)
        {
            var result = 0;
            var mask = 1;
            var bits = 1;
            
            for (int i = 0; i < reelEngines.Count; i++)
            {
                if (reelEngines[i].Active)
                {
                    result |= mask;
                }

                mask <<= bits;
            }

            return result;
        }
    }
}
