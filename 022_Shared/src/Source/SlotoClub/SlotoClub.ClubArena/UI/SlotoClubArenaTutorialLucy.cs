/*
 * Wraps a V3 scene for the arena's Lucy tutorial video. The attributes list five tutorial scene
 * files and name the first of them as the single scene resource. InitializeComponents finds the
 * LucyVideo control node by id before calling the base initializer. The three LucyVideo_ methods
 * each post one state machine event to that node: default, play or static.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    [MultiSceneResource(SceneVersion.V3, new[]
    {
        "SlotoClub/ArenaVideotutorial/sceneLucyFirstVideo.object",
        "SlotoClub/ArenaVideotutorial/sceneLucySecondVideo.object",
        "SlotoClub/ArenaVideotutorial/sceneLucyThirdVideo.object",
        "SlotoClub/ArenaVideotutorial/sceneLucyFourtsVideo.object",
        "SlotoClub/ArenaVideotutorial/sceneLucyWelcomeVideo.object"
    })]
    [SceneResource("SlotoClub/ArenaVideotutorial/sceneLucyFirstVideo.object", ScreenConstructor.None, SceneVersion.V3)]
    public class SlotoClubArenaTutorialLucy : UIControlV3
    {
        // Assigned in InitializeComponents and used by all three state methods below.
        public ControlNode _lucyVideo;

        public SlotoClubArenaTutorialLucy(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager) {}

        public ControlNode LucyVideo
        {
            get
            {
                return _lucyVideo;
            }
        }

        public void LucyVideo_Default()
        {
            _lucyVideo.PostStateMachineEvent("default");
        }

        public void LucyVideo_Play()
        {
            _lucyVideo.PostStateMachineEvent("play");
        }

        public void LucyVideo_Static()
        {
            _lucyVideo.PostStateMachineEvent("static");
        }

        protected override void InitializeComponents()
        {
            // The node is looked up before base.InitializeComponents is called.
            _lucyVideo = _sceneObject.FindById<ControlNode>("LucyVideo");
            base.InitializeComponents();
        }
    }
}
