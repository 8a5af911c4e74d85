/*
 * Symbol icon model that also collects, for each wild icon index, a looping animation node, one
 * expand animation node per reel row and an expand sound, all found by name through the naming
 * scheme. The constructor keeps a wild only when its loop node and at least one row's expand node
 * exist, and ExpandingWilds lists the wilds it kept. Sound requests for kept wilds are answered
 * from the expand sounds instead of the base model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds.V3
{
    public class ExpandingWildsIconModel : SymbolIconModel
    {
        private const int IconsCount = 33;

        public IExpandingWildNameConvention NameConvention { get; private set; }
        public int[] ExpandingWilds { get; private set; }

        /// <summary>
        /// Each entry holds the wild icon index, the row index and the wrapped expand node; a wild
        /// appears once for each row that has a node.
        /// </summary>
        protected readonly List<Tuple<int, int, AbstractNode>> ExpandingIcons = new List<Tuple<int, int, AbstractNode>>();
        protected readonly Dictionary<int, AbstractNode> LoopIcons = new Dictionary<int, AbstractNode>();
        protected readonly Dictionary<int, SoundPlayerNode> ExpandSounds = new Dictionary<int, SoundPlayerNode>();

        public ExpandingWildsIconModel(ContainerNode icons, ContainerNode soundsScene, IExpandingWildNameConvention nameConvention,
            string animationName, IEnumerable<int> wilds, int rowCount, List<Symbol> symbols)
            : base(icons, soundsScene, IconsCount, nameConvention, symbols, animationName)
        {
            NameConvention = nameConvention;
            foreach (var wild in wilds.ToList())
            {
                var loop = FindNode(icons, nameConvention.GetLoopName(wild));
                // A wild with no loop node is skipped entirely, so it also gets no expand nodes
                // and no sound.
                if (loop == null)
                    continue;

                var expands = new Dictionary<int, AbstractNode>();
                for (var i = 0; i < rowCount; i++)
                {
                    var expand = FindNode(icons, nameConvention.GetExpandName(wild, i));
                    if (expand == null)
                        continue;

                    expands.Add(i, expand);

                    // The sound is looked up only once a row node has been found, and is stored
                    // once per wild; if it is missing, each later row tries again.
                    if (!ExpandSounds.ContainsKey(wild))
                    {
                        var expandSound = GetSound(FindNode(soundsScene, nameConvention.GetExpandSoundName(wild)));
                        if (expandSound != null)
                            ExpandSounds.Add(wild, expandSound);
                    }
                }

                // A loop node with no expand node in any row is dropped. Example: with rowCount 3
                // and expand nodes for rows 0 and 2 only, the wild adds one loop entry and two
                // expand entries.
                if (!expands.Any())
                    continue;

                LoopIcons.Add(wild, WrapWildIcon(loop, animationName, nameConvention.GetLoopActionName(), true));
                foreach (var expand in expands)
                {
                    ExpandingIcons.Add(new Tuple<int, int, AbstractNode>(wild, expand.Key,
                        WrapWildIcon(expand.Value, animationName, nameConvention.GetExpandActionName(), false)));
                }
            }

            // Null until this point, which the null check in GetIconSoundInternal allows for.
            ExpandingWilds = LoopIcons.Select(i => i.Key).ToArray();
        }

        private AbstractNode WrapWildIcon(AbstractNode icon, string oldAnimationName, string newAnimationName, bool loop)
        {
            var wrap = WrapIcon(icon, oldAnimationName);
            // The animation stored under the old name is moved to the new action name; a null old
            // name is keyed as the empty string.
            var action = wrap.Actions[oldAnimationName ?? string.Empty];
            wrap.Actions.Remove(oldAnimationName ?? string.Empty);
            // Loop icons get their action wrapped in RepeatAction so it repeats, while expand
            // icons keep the action as it is.
            wrap.Actions[newAnimationName] = loop ? new RepeatAction(action) : action;
            return wrap;
        }

        protected override SoundPlayerNode GetIconSoundInternal(int iconIndex)
        {
            // A kept wild with no expand sound returns null here rather than falling back to the
            // base sound.
            if (ExpandingWilds != null && ExpandingWilds.Contains(iconIndex))
            {
                SoundPlayerNode sound;
                return ExpandSounds.TryGetValue(iconIndex, out sound) ? sound : null;
            }
            return base.GetIconSoundInternal(iconIndex);
        }
    }
}
