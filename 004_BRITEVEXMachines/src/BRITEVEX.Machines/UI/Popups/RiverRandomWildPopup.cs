/*
 * Collects the random-wild popup's scene objects at construction and exposes them, with state
 * names, as public fields for other code to animate. Unlike the similar lookup popups, these
 * fields are not read-only, so callers can replace them after construction.
 */
using Evtero.Scene;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource(sceneObjectPath: "popups/randomWild/scene.object")]
    public class RiverRandomWildPopup : UIControl
    {
        /// <summary>
        /// Names of states that callers post to the exposed objects; the class does not use them
        /// itself.
        /// </summary>
        public const string State_Play = "play";
        public const string State_Off = "off";
        public const string State_Play0 = "play_0";
        public const string State_Play1 = "play_1";
        public const string State_Static = "static";
        public const string State_Show = "show";
        public const string State_Default = "default";

        public SceneObject WildAnim;
        public SceneObject WildAnimFly;
        public SceneObject[] RandomWildIcons;
        public SceneObject RtWildStart;
        public SceneObject RtWildEnd;

        public SceneObject WildSound;
        public SceneObject Timer;
        public RiverRandomWildPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            WildAnim = _sceneObject.BFSearch<SceneObject>("wild_anim");
            WildAnimFly = _sceneObject.BFSearch<SceneObject>("wild_anim_fly");
            // Icons matched by the wild_{0} pattern are copied into an array in the order
            // GetAllChildByPattern returns them.
            RandomWildIcons = _sceneObject.GetAllChildByPattern<SceneObject>("wild_{0}").ToArray();
            RtWildStart = _sceneObject.BFSearch<SceneObject>("wild_render");
            RtWildEnd = _sceneObject.BFSearch<SceneObject>("wild_end_render");
            WildSound = _sceneObject.BFSearch<SceneObject>("sound_wild_gold");
            Timer = _sceneObject.BFSearch<SceneObject>("timer");
        }
    }
}
