/*
 * Wraps the separator layout for scoreboard lists as a control with no nodes, state or behaviour
 * of its own beyond what UIControlV3 provides.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.FriendScoreboard
{
    [SceneResource("Scoreboard/separator.object")]
    public class FriendScoreboardItemSeparator : UIControlV3
    {
        public FriendScoreboardItemSeparator(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
