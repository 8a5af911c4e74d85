/*
 * Helpers for icon models. Wrap places an icon under a new ReferenceNode that takes the icon's
 * spot in its parent. CollectActions gathers every action with a given name from the wrapped
 * subtree into one parallel action stored on the wrapper. GetSound and FindNode look up sound
 * players and nodes by id, and each returns null when nothing matches.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace ReelsEngine
{
	public abstract class IconModelBase
	{
		private const string RepeatedActionName = "repeated";

		protected ReferenceNode WrapIcon(ContainerNode icon)
		{
			return Wrap(icon);
		}

		protected ReferenceNode WrapIcon(AbstractNode icon, params string[] animationNames)
		{
			var result = Wrap(icon);
			if (animationNames != null)
			{
				foreach (var name in animationNames)
				{
					// A null name is collected as the empty string. Each name overwrites the
					// wrapper's "repeated" entry, so WrapIcon(icon, "win", "idle") leaves
					// "repeated" looping the idle action.
					CollectActions(result, name ?? string.Empty);
				}
			}
			return result;
		}

		protected virtual void CollectActions(AbstractNode icon, string animationName)
		{
			var actions = new List<AbstractIntervalAction>();
			CollectActions(icon, animationName, actions);
			var action = new ParallelAction(actions);
			// Any earlier entry under that name is removed before the new one is added. If a name
			// is passed twice, the second pass also collects the wrapper's own earlier
			// ParallelAction.
			icon.Actions.Remove(animationName);
			icon.Actions.Add(animationName, action);
			icon.Actions[RepeatedActionName] = new RepeatAction(action);
		}

		protected virtual SoundPlayerNode GetSound(AbstractNode sound)
		{
			if (sound == null)
			{
				return null;
			}

			var soundNode = sound as SoundPlayerNode;
			if (soundNode != null)
			{
				return soundNode;
			}

			var host = sound as SceneObjectNode;
			if (host != null)
			{
				var sceneSound = host.SceneObject as BaseSoundSceneObject;
				// When the hosted object is not itself a sound object, only its first component is
				// tried. A host never falls through to the child search below.
				if (sceneSound == null && host.SceneObject.Components.All.Count > 0)
				{
					sceneSound = host.SceneObject.Components.All[0] as BaseSoundSceneObject;
				}
				return sceneSound;
			}

			// Only direct children are searched, in index order, and the first match wins.
			var children = sound.Children;
			for (var i = 0; i < children.Count; i++)
			{
				soundNode = children[i] as SoundPlayerNode;
				if (soundNode != null)
				{
					return soundNode;
				}
			}
			return null;
		}

		protected static AbstractNode FindNode(AbstractNode scene, string id)
		{
			if (scene == null)
			{
				return null;
			}

			var found = scene.FindById(id);
			if (found != null)
			{
				return found;
			}

			var host = scene as SceneObjectNode;
			// A host node's node tree is searched first; only then is its SceneObject searched by
			// id, and the match is wrapped back into a node.
			return host != null ? SceneObjectNode.AsNode(host.SceneObject.FindById<SceneObject>(id)) : null;
		}

		private static ReferenceNode Wrap(AbstractNode icon)
		{
			var result = new ReferenceNode(icon.Game, 0);
			var parent = icon.Parent;
			var host = icon as SceneObjectNode;
			// With a node parent, the icon is detached and the wrapper is added to that parent in
			// its place. The next branch covers a hosted scene object that has only a scene
			// parent.
			if (parent != null)
			{
				parent.RemoveChild(icon, ComponentRemoveMode.None);
				result.AddChild(icon);
				parent.AddChild(result);
			}
			else if (host != null && host.SceneObject.SceneParent != null)
			{
				var sceneParent = host.SceneObject.SceneParent;
				// In this branch the wrapper takes the hosted SceneObject itself as its child, not
				// the node.
				result.AddChild(host.SceneObject);
				sceneParent.AddChild(result);
			}
			else
			{
				result.AddChild(icon);
			}
			return result;
		}

		private static void CollectActions(AbstractNode node, string id, List<AbstractIntervalAction> list)
		{
			AbstractIntervalAction action;
			// Pre-order: the node's own action comes first, then the hosted scene object's
			// actions, then each child's subtree in index order.
			if (node.HaveActions && node.Actions.TryGetValue(id, out action) && action != null)
			{
				list.Add(action);
			}

			var host = node as SceneObjectNode;
			if (host != null)
			{
				host.SceneObject.CollectActions(id, list);
			}

			var children = node.Children;
			for (var i = 0; i < children.Count; i++)
			{
				CollectActions(children[i], id, list);
			}
		}
	}
}
