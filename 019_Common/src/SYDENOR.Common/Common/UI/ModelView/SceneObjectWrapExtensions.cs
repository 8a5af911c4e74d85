using System.Collections.Generic;
using System.Linq;
using Evtero.Components;
using Evtero.Scene;

namespace SYDENOR.Common.UI.ModelView
{
	public static class SceneObjectWrapExtensions
	{
		// Takes each child out of a loaded scroll-item scene and puts it alone into a wrapper of the scene's size that bears the child's id
		// (the item's parts, each a view of the scroll cell); the emptied scene object can then be disposed without them.
		public static List<SceneObject> WrapChilds(this SceneObject sceneObject)
		{
			var children = sceneObject.Components.All.OfType<SceneObject>().ToList();
			var wrapped = new List<SceneObject>(children.Count);

			foreach (var child in children)
			{
				sceneObject.RemoveChild(child, ComponentRemoveMode.TakeOwnership);

				var wrapper = new SceneObject(sceneObject.Game, sceneObject.ContentManager) { Id = child.Id };
				wrapper.Model.Size = sceneObject.Model.Size;
				wrapper.AddChild(child);
				wrapped.Add(wrapper);
			}

			return wrapped;
		}
	}
}
