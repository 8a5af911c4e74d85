/*
 * Marks a class with the scene resource path and scene version to load it from. A path given to
 * the constructor takes priority over any path supplied at lookup time.
 */
using System;
using ContentSystem.Scenes;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI
{
	public class MachinesSceneResourceAttribute : ResourcePathAttribute
	{
		public string SceneObjectResourcePath { get; private set; }
		private readonly SceneVersion _version;

		public MachinesSceneResourceAttribute(string sceneObjectPath = null, SceneVersion version = SceneVersion.V3)
		{
			SceneObjectResourcePath = sceneObjectPath;
			_version = version;
		}

		/// <summary>
		/// Returns the constructor path when set; otherwise returns the tag if it is a string, and
		/// null for a null or non-string tag.
		/// </summary>
		public override string GetPath(object tag) => SceneObjectResourcePath ?? tag as string;

		public override SceneVersion Version => _version;
	}
}
