using Evtero.Scene;

namespace BRITEVEX.Machines.Controllers
{
	public class SlotScenes
	{
		public SceneObject ReelSceneContainer;
		public SceneObject ReelScene;
		public SceneObject BottomPanelScene;
		public SceneObject PopupsScene;
		/// <summary>The features' top-most layer (mini games, intros, feature views): a V3 canvas in its own scene object.</summary>
		public Evtero.Scene.V3.ContainerNode FeatureTopMost;
		/// <summary>The bottom-most layer around the game (side panels on wide screens): a V3 canvas behind the reels.</summary>
		public Evtero.Scene.V3.ContainerNode GameWrapperScene;
	}
}
