/*
 * Moves each direct child of a scene object into its own new wrapper object and returns the
 * wrappers, which are left unattached. Each wrapper takes the child's Id and the parent's model
 * size.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;

namespace SYDENOR.Common.UI.ModelView
{
	public static class SceneObjectWrapExtensions
	{
		public static List<SceneObject> WrapChilds(this SceneObject sceneObject)
		{
			// Copied into a list before the loop because the loop removes children from this same
			// component collection.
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
