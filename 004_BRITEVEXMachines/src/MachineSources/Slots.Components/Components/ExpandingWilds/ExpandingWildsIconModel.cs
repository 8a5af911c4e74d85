/*
 * Finds each wild's loop object and its per-row expand objects in the icon scene. Each found
 * object is moved under a ReferenceModelSceneObject wrapper, and its parallel animation action is
 * re-registered under the loop or expand action name. The wrappers are stored by wild id, and
 * expand wrappers also by row. Renderers fetch a wrapper either by action name or by the action
 * currently playing. A wild is kept only when its loop object and at least one expand object
 * exist, and such wilds play their expand sound instead of the base icon sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsIconModel : DefaultIconModel
    {

        #region Public properties

        public IExpandingWildNameConvention NameConvention { get; private set; }
        /// <summary>
        /// Keys of LoopIcons, so this can be a subset of the wilds passed to the constructor.
        /// </summary>
        public int[] ExpandingWilds { get; private set; }

        #endregion

        #region Protected fields

        /// <summary>
        /// Each tuple is (wild id, row index, wrapper); searched linearly by wild and row.
        /// </summary>
        protected readonly List<Tuple<int, int, SceneObject>> ExpandingIcons = new List<Tuple<int, int, SceneObject>>();
        protected readonly Dictionary<int, SceneObject> LoopIcons = new Dictionary<int, SceneObject>();
        /// <summary>
        /// One sound per wild: the expand sound name has no row, so it is added on the first row
        /// that finds one.
        /// </summary>
        protected readonly Dictionary<int, BaseSoundSceneObject> ExpandSounds = new Dictionary<int, BaseSoundSceneObject>();

        #endregion


        public ExpandingWildsIconModel(SceneObject icons, SceneObject soundsScene, IExpandingWildNameConvention nameConvention,
            FastString animationName, IEnumerable<int> wilds, int rowCount)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            // Materialized once because the wilds are enumerated twice, here and in
            // OptimizeWildsDecoders.
            var wildsList = wilds.ToList();

            NameConvention = nameConvention;
            foreach (var wild in wildsList)
            {
                // Without a loop object the wild is skipped before any expand lookup.
                var loop = icons.FindById<SceneObject>(nameConvention.GetLoopName(wild));
                if (loop == null)
                    continue;

                // search icons' expand states
                var expands = new Dictionary<int, SceneObject>();
                // Rows run from 0 to rowCount - 1; with rowCount 3 and pattern "expand_{0}_{1}",
                // wild 10 looks up expand_10_0, expand_10_1 and expand_10_2, and missing rows are
                // simply left out.
                for (var i = 0; i < rowCount; i++)
                {
                    var expand = icons.FindById<SceneObject>(nameConvention.GetExpandName(wild, i));
                    if (expand == null)
                        continue;

                    expands.Add(i, expand);

                    var expandSound = soundsScene.FindById<SceneObject>(nameConvention.GetExpandSoundName(wild));
                    if (expandSound != null && !ExpandSounds.ContainsKey(wild))
                        ExpandSounds.Add(wild, (BaseSoundSceneObject)expandSound.Components.All[0]);
                }

                // Here the loop object is not wrapped either, so the wild never reaches LoopIcons
                // or ExpandingWilds.
                if (!expands.Any())
                    continue; // no scene objects, no prob

                // wrap wild icon to reference model (to use it as reference in two collections)
                var loopReferenceWrap = new ReferenceModelSceneObject(loop.Game);
                ProcessWildIcon(loop, loopReferenceWrap, animationName, nameConvention.GetLoopActionName());
                LoopIcons.Add(wild, loopReferenceWrap);

                foreach (var expand in expands)
                {
                    var expandReferenceWrap = new ReferenceModelSceneObject(expand.Value.Game);
                    ProcessWildIcon(expand.Value, expandReferenceWrap, animationName, nameConvention.GetExpandActionName());
                    ExpandingIcons.Add(new Tuple<int, int, SceneObject>(wild, expand.Key, expandReferenceWrap));
                }
            }

            // Runs after every wild is processed, so it lists exactly the wilds that got a loop
            // wrapper.
            ExpandingWilds = LoopIcons.Select(i => i.Key).ToArray();

            OptimizeWildsDecoders(wildsList);
        }


        /// <summary>
        /// Removes duplicated decoders separately within each wild's expand wrappers; loop wrappers
        /// are not included.
        /// </summary>
        private void OptimizeWildsDecoders(IEnumerable<int> wilds)
        {
            foreach (var id in wilds)
                SceneObjectsOptimizer.RemoveDuplicatedDecoders(ExpandingIcons.Where(i => i.Item1 == id).Select(i => i.Item3));
        }


        /// <summary>
        /// The icon is detached before joining the wrapper so it keeps a single parent, and the
        /// wrapper then takes its place as a child of the old parent.
        /// </summary>
        private void ProcessWildIcon(SceneObject icon, ReferenceModelSceneObject wrap, FastString oldAnimationName, FastString newAnimationName)
        {
            // remember parent
            var parent = (SceneObject) icon.Parent;

            // setup references
            parent.RemoveChild(icon);
            wrap.AddChild(icon);
            parent.AddChild(wrap);

            // collect actions:
            // remove parallel actions from icons, name it corresponding to animation name 
            // and add to referenced actions container name corresponding to new name
            CollectNamedActions(icon, wrap, oldAnimationName, newAnimationName);
        }


        /// <summary>
        /// The icon's parallel action is moved from the old name to the new one, and the wrapper
        /// registers the same action. Loop actions are wrapped in RepeatAction, so a loop wrapper's
        /// registered value differs from the icon's.
        /// </summary>
        private void CollectNamedActions(ComplexGameComponent icon, ReferenceModelSceneObject wrap, FastString oldAnimationName, FastString newAnimationName)
        {
            var action = icon.CollectParallelAction(oldAnimationName);
            icon.Actions.Remove(oldAnimationName);
            icon.Actions.Add(newAnimationName, action);
            if (newAnimationName.String == NameConvention.GetLoopActionName())
                wrap.Actions.Add(newAnimationName, new RepeatAction(action));
            else
                wrap.Actions.Add(newAnimationName, action);
        }
        

        /// <summary>
        /// Lookup by action name: expand needs a wrapper for this exact wild and row, loop ignores
        /// lineIndex, and any other or null name gives null.
        /// </summary>
        public SceneObject Icon(int iconIndex, int lineIndex, FastString animationName = null)
        {
            if (animationName == null)
                return null;

            if (animationName.String == NameConvention.GetExpandActionName())
            {
                var expanded = ExpandingIcons.FirstOrDefault(i => i.Item1 == iconIndex && i.Item2 == lineIndex);
                if (expanded == null) // expand animation is triggered only after symbol cross the line into visible area. so we need list of icons that actually can be displayed
                    return null;

                return expanded.Item3;
            }

            if (animationName.String == NameConvention.GetLoopActionName())
            {
                if ((iconIndex < 0) || !LoopIcons.ContainsKey(iconIndex))
                    return null;

                return LoopIcons[iconIndex];
            }

            return null;
        }


        /// <summary>
        /// Identifies which wrapper is playing determiningAction. iconIndex must be a LoopIcons
        /// key, because the indexer throws otherwise. The loop wrapper is checked first and sets
        /// isLoop. Expand wrappers are then matched only for this wild and row.
        /// </summary>
        public SceneObject Icon(int iconIndex, int lineIndex, AbstractIntervalAction determiningAction, out bool isLoop)
        {
            isLoop = false;
            if (LoopIcons[iconIndex].Actions.ContainsValue(determiningAction))
            {
                isLoop = true;
                return LoopIcons[iconIndex];
            }

            foreach (var expanding in ExpandingIcons)
                if((expanding.Item1 == iconIndex) && (expanding.Item2 == lineIndex))
                    if (expanding.Item3.Actions.ContainsValue(determiningAction))
                    {
                        return expanding.Item3;
                    }

            return null;
        }


        /// <summary>
        /// Expanding wilds return their expand sound, or null when none was found, and never fall
        /// back to the base sound.
        /// </summary>
        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            if (ExpandingWilds.Contains(iconIndex))
            {
                if (!ExpandSounds.ContainsKey(iconIndex))
                    return null;
                return ExpandSounds[iconIndex];
            }
            return base.GetIconSoundInternal(iconIndex);
        }
    }
}
