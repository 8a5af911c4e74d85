/*
 * Extends the default icon model so that, after base construction, each sticky icon index gets a
 * repeating "static" action built from that icon's parallel actions.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    class SecretUnicornIconModel : DefaultIconModel
    {
        public SecretUnicornIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName) : base(icons, soundsScene, nameConvention, animationName)
        {

            foreach (var stickyIndex in SecretUnicornConst.StickyIcons)
            {
                var icon = AnimIcons[stickyIndex];
                // Entries in AnimIcons can be null, and those are skipped.
                if (icon != null)
                    CollectAdditionalActions(icon, "static");
            }
        }

        /// <summary>
        /// Gathers the parallel action registered under animName and adds a RepeatAction that wraps
        /// it under the same name, so the animation loops.
        /// </summary>
        void CollectAdditionalActions(SceneObject icon, FastString animName)
        {
            var parallelAction = icon.CollectParallelAction(animName);
            icon.Actions.Add(animName, new RepeatAction(parallelAction));
        }
    }
}
