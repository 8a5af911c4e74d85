using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines {
	public class SlotModel {
		public MachinesResourceFactory ResourceFactory;
		public MachinesSceneFactory SceneFactory;
		public MachinesUIFactory MachinesUIFactory;
	}
}
