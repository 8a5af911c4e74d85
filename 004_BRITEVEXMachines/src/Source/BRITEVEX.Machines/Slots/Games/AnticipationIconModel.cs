/*
 * Icon model that rebuilds the action table of one icon, chosen by index from AnimIcons. The
 * parallel "win" action is stored under the given animation name and, wrapped in a RepeatAction,
 * under "repeated". The parallel "antisipation" action is stored under its own name. Each key is
 * removed before it is added, so an existing entry is replaced.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games
{
    class AnticipationIconModel : DefaultIconModel
    {
        public AnticipationIconModel(
            int iconIndex,
            SceneObject icons,
            SceneObject soundsScene,
            IIconNameConvention nameConvention,
            FastString animationName)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            var icon = AnimIcons[iconIndex];

            CollectWinLineActions(icon, animationName);
            CollectScatterActions(icon, "antisipation");
        }

        private void CollectWinLineActions(SceneObject icon, FastString animationName)
        {
            var repeatAction = icon.CollectParallelAction("win");
            
            icon.Actions.Remove(animationName);
            icon.Actions.Add(animationName, repeatAction);

            icon.Actions.Remove("repeated");
            // "repeated" loops the same win action; ElvisActionPlanBuilder starts and stops it on
            // the extra icons of a super stack.
            icon.Actions.Add("repeated", new RepeatAction(repeatAction));
        }

        private void CollectScatterActions(SceneObject icon, FastString antisipationName)
        {
            var antisipation = icon.CollectParallelAction(antisipationName);
            icon.Actions.Remove(antisipationName);
            icon.Actions.Add(antisipationName, antisipation);
        }
    }
}
