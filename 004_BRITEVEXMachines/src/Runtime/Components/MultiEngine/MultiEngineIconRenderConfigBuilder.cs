/*
 * Applies icon draw-order config to an icon render component by registering per-engine comparer
 * factories. The constructor maps the config keys "singleIconGroup" and "iconsByGroups" to
 * handlers, and the single-group handler is also the default; BaseConfigBuilder.ApplyConfig
 * decides which one runs. Both handlers read an optional "orderingType" that picks the comparison
 * used inside each icon group.
 */
using System;
using System.Collections.Generic;

using BRITEVEX.Machines.Slots.Components.MultiEngine.Contract;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Implementations;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineIconRenderConfigBuilder : BaseConfigBuilder<IIconRenderObjectComponent>
    {
        private readonly int _enginesCount;

        public MultiEngineIconRenderConfigBuilder(int enginesCount)
        {
            _enginesCount = enginesCount;
            Builder["singleIconGroup"] = (data, item) => ApplyInfosByIconIds(data, item);
            Builder["iconsByGroups"] = (data, item) => ApplyInfosByGroupIconIds(data, item);
        }

        protected override void DefaultConfigInit(Dictionary<string, object> data, IIconRenderObjectComponent target)
        {
            ApplyInfosByIconIds(data, target);
        }

        /// <summary>
        /// Reads one flat list of icon ids and registers a single-group comparer factory for engine
        /// 0 only; other engines keep the render component's fallback comparer.
        /// </summary>
        private static void ApplyInfosByIconIds(Dictionary<string, object> data, IIconRenderObjectComponent renderObjectComponent)
        {
            var iconIds = data["iconIds"].GetIntArr();
            var orderingType = GetIconsOrdering(data);
            renderObjectComponent.SetIconComparerFactory(0, new GroupIconComparerFactory(new[] { new GroupsIconComparerInfo(iconIds, orderingType) }));
        }

        /// <summary>
        /// Reads a list of id lists, one group each, and registers the same groups for every engine
        /// from 0 up to the count given to the constructor.
        /// </summary>
        private void ApplyInfosByGroupIconIds(Dictionary<string, object> data, IIconRenderObjectComponent renderObjectComponent)
        {
            var groupIconIds = data["groupIconIds"].GetDoubleIntArr();
            var orderingType = GetIconsOrdering(data);

            List<GroupsIconComparerInfo> iconComparerInfos = new List<GroupsIconComparerInfo>();

            foreach (var icons in groupIconIds)
            {
                iconComparerInfos.Add(new GroupsIconComparerInfo(icons, orderingType));
            }

            for (int engineIndex = 0; engineIndex < _enginesCount; engineIndex++)
            {
                // Each engine gets its own array copy, but the group info objects inside it are
                // shared.
                renderObjectComponent.SetIconComparerFactory(engineIndex, new GroupIconComparerFactory(iconComparerInfos.ToArray()));
            }
        }

        /// <summary>
        /// A missing "orderingType" or any string other than the two known names yields
        /// CompareIconsYandX, so a misspelt value keeps the default order without error.
        /// </summary>
        private static Func<IconsInfo, IconsInfo, int> GetIconsOrdering(Dictionary<string, object> data)
        {
            if (!data.ContainsKey("orderingType"))
            {
                return SimpleIconComparer.CompareIconsYandX;
            }

            switch (data["orderingType"].Str())
            {
                case "CompareIconsYandX":
                    return SimpleIconComparer.CompareIconsYandX;
                case "CompareIconsInvertYandX":
                    return SimpleIconComparer.CompareIconsInvertYandX;
            }

            return SimpleIconComparer.CompareIconsYandX;
        }
    }
}
