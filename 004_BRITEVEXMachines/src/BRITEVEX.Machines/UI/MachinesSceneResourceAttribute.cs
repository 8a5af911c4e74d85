using System;
using ContentSystem.Scenes;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI
{
	public class MachinesSceneResourceAttribute : ResourcePathAttribute
	{
		public string SceneObjectResourcePath { get; private set; }

		public MachinesSceneResourceAttribute(string sceneObjectPath = null)
		{
			SceneObjectResourcePath = sceneObjectPath;
		}

		public override string GetPath(object tag) => SceneObjectResourcePath ?? tag as string;

		public override SceneVersion Version => SceneVersion.V3;
	}
}
