using System;

namespace BRITEVEX.Machines.UI
{
	public class MachinesSceneResourceAttribute : Attribute
	{
		public string SceneObjectResourcePath { get; private set; }

		public MachinesSceneResourceAttribute(string sceneObjectResourcePath)
		{
			SceneObjectResourcePath = sceneObjectResourcePath;
		}
	}
}
