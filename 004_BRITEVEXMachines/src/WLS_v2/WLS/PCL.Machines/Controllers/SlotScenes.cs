/*
 * Plain holder that groups four scene objects and two V3 container nodes under named fields.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Controllers
{
	public class SlotScenes
	{
		public SceneObject ReelSceneContainer;
		public SceneObject ReelScene;
		public SceneObject BottomPanelScene;
		public SceneObject PopupsScene;
		public Evtero.Scene.V3.ContainerNode FeatureTopMost;
		public Evtero.Scene.V3.ContainerNode GameWrapperScene;
	}
}
