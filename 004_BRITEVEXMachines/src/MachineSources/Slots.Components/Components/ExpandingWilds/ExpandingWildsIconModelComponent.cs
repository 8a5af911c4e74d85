/*
 * Supplies the divided icon model component with an ExpandingWildsIconModel built from fixed name
 * patterns and the configured wild icons, using the reel line count as the row count.
 */
using Evtero;
using EvteroExt.Engines;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.GamePlatform.Core.CrossPlatform.Helpers;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    // Use for wilds icon model
    internal class ExpandingWildsIconModelComponent : DividedIconModelComponent
    {
        
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            // Passing string.Empty as the animation name means each icon's parallel action is
            // collected from under the empty name.
            return new ExpandingWildsIconModel(icons, sounds, CreateNameConvention(), string.Empty, Params.WildIcons.ToArray(), GameEnvironment.ReelConfig.LineCount);
        }

        protected static IExpandingWildNameConvention CreateNameConvention()
        {
            // Wild 5 with these patterns gives loop object "loop_5", row 2 expand object
            // "expand_5_2" and expand sound "expand_5".
            return new ExpandingWildsIconNameConvention("icon_{0}", "anim_{0}", "loop_{0}", "expand_{0}_{1}", "expand_{0}", "loop", "expand");
        }
    }
}
