/*
 * Changes how two symbols are registered in the icon model, and every other index goes to the base
 * class. The animated scatter icon is wrapped in a reference node. Its default actions are stored
 * under the empty key and also as a looping "repeated" action, and its "expand" actions are
 * collected again. The static bonus icon has one node for each reel, taken from "bonus_" plus the
 * reel number, and GetIconInternal returns that node for the requested reel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressIconModel : SymbolIconModel
    {
        /// <summary>
        /// Only reels 0 through 5 are searched for per-reel bonus nodes.
        /// </summary>
        private const int ReelsCount = 6;

        readonly Dictionary<int, ReferenceModelSceneObject> _bonusIcons = new Dictionary<int, ReferenceModelSceneObject>();

        public MoonHuntressIconModel(
            SceneObject iconsScene,
            SceneObject soundsScene,
            IIconNameConvention nameConvention,
            IList<ReelsEngine.Symbol> superSymbols,
            params FastString[] animationNames)
            : base(iconsScene, soundsScene, nameConvention, superSymbols, animationNames)
        {
        }

        protected override void ProcessAnimated(
            int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            if (index != (int)SymbolIds.ScatterId)
            {
                base.ProcessAnimated(index, icons, nameConvention, animationNames);
                return;
            }

            // If the scatter node is missing, the scatter gets no animated icon and no mapping.
            var iconComponent = icons.FindById<SceneObject>((FastString)nameConvention.GetName(index, true));
            if (iconComponent == null)
            {
                return;
            }

            var s = new ReferenceModelSceneObject(iconComponent.Game, null);
            var parent = iconComponent.SceneParent;

            // The wrapper takes the original node's place under the same parent, and the original
            // becomes its child.
            parent.RemoveChild(iconComponent);
            s.AddChild(iconComponent);

            // The same collected parallel action is stored under two keys: directly under the
            // empty key, and wrapped in a RepeatAction under "repeated".
            var actions = s.CollectParallelAction((FastString)"default");
            s.Actions
                .Remove((FastString)"default");
            s.Actions.Add((FastString)string.Empty, actions);
            s.Actions["repeated"] = new RepeatAction(actions);

            // The expand actions are collected after the default actions have been removed, and
            // they replace the original "expand" entry.
            actions = s.CollectParallelAction((FastString)"expand");
            s.Actions
                .Remove((FastString)"expand");
            s.Actions["expand"] = actions;

            parent.AddChild(s);
            this.AnimIcons.Add(index, s);

            // The scatter is mapped to itself so that lookups find the wrapper registered above.
            this.AnimatedIconsMapping.Add(index, index);
        }

        protected override void ProcessStatic(int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            if (index != (int)SymbolIds.BonusId)
            {
                base.ProcessStatic(index, icons, nameConvention, animationNames);
                return;
            }

            for (int reel = 0; reel < ReelsCount; reel++)
            {
                var bonusIcon = icons.FindById<SceneObject>((FastString)$"bonus_{reel}");
                // Reels without a bonus node are skipped and get no entry in _bonusIcons.
                if (bonusIcon == null)
                {
                    continue;
                }

                ReferenceModelSceneObject staticIcon = new ReferenceModelSceneObject(bonusIcon.Game, null);
                var parent = (SceneObject)bonusIcon.Parent;

                parent.RemoveChild(bonusIcon);
                staticIcon.AddChild(bonusIcon);
                parent.AddChild(staticIcon);

                // The indexer overwrites any earlier entry for the same reel.
                this._bonusIcons[reel] = staticIcon;
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            if (iconIndex == (int)SymbolIds.BonusId && !animated)
            {
                // The dictionary indexer throws KeyNotFoundException for a reel that had no bonus
                // node.
                return this._bonusIcons[reelIndex];
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
