/*
 * Groups the resource, scene and UI factories of a machine in one object with public, settable
 * fields.
 */
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines {
	public class SlotModel {
		public MachinesResourceFactory ResourceFactory;
		public MachinesSceneFactory SceneFactory;
		public MachinesUIFactory MachinesUIFactory;
	}
}
