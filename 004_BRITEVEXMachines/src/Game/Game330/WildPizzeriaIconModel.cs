/*
 * Rebuilds the sticky wild icon's action table after the default icon model loads its icons.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
    internal class WildPizzeriaIconModel : DefaultIconModel
    {
        public WildPizzeriaIconModel(Evtero.Scene.SceneObject icons, Evtero.Scene.SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName) 
            : base(icons, soundsScene, nameConvention, animationName)
        {
            var wild = AnimIcons[WildPizzeriaConstants.StickyWildId];

            // The default parallel action is stored under the model's animation name and, wrapped
            // in a RepeatAction, under "repeated", so both play the same set of actions.
            var parallelAction = wild.CollectParallelAction("default");
            wild.Actions.Remove(animationName);
            wild.Actions.Add(animationName, parallelAction);

            wild.Actions.Remove("repeated");
            wild.Actions.Add("repeated", new RepeatAction(parallelAction));

            // The stick-on animation is collected again as one parallel action under its own name.
            parallelAction = wild.CollectParallelAction(WildPizzeriaConstants.WildAnimationName);
            wild.Actions.Remove(WildPizzeriaConstants.WildAnimationName);
            wild.Actions.Add(WildPizzeriaConstants.WildAnimationName, parallelAction);
        }
    }
}
