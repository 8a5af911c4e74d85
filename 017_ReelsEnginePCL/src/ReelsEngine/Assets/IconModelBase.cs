using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Components;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace ReelsEngine
{
	/// <summary>
	/// What the newer (V3 node) icon models share: an icon of the art is wrapped in a reference node put in its place
	/// (the reels draw the wrapper), an animated icon's actions of the given names are gathered on the wrapper as one
	/// parallel action each (and the last one also as "repeated"), and an icon's sound is its sound node. An icon scene
	/// that is an older scene object hosted in V3 (SceneObjectNode) is searched through that scene object.
	/// </summary>
	public abstract class IconModelBase
	{
		private const string RepeatedActionName = "repeated";

		/// <summary>The icon wrapped in a reference node standing where the icon stood (no animation gathered).</summary>
		protected ReferenceNode WrapIcon(ContainerNode icon)
		{
			return Wrap(icon);
		}

		/// <summary>The icon wrapped in a reference node standing where the icon stood, with the named animations gathered on it.</summary>
		protected ReferenceNode WrapIcon(AbstractNode icon, params string[] animationNames)
		{
			var result = Wrap(icon);
			if (animationNames != null)
			{
				foreach (var name in animationNames)
				{
					CollectActions(result, name ?? string.Empty);
				}
			}
			return result;
		}

		/// <summary>Gathers the actions of that name in the icon's tree into one parallel action on the icon (also kept as "repeated").</summary>
		protected virtual void CollectActions(AbstractNode icon, string animationName)
		{
			var actions = new List<AbstractIntervalAction>();
			CollectActions(icon, animationName, actions);
			var action = new ParallelAction(actions);
			icon.Actions.Remove(animationName);
			icon.Actions.Add(animationName, action);
			icon.Actions[RepeatedActionName] = new RepeatAction(action);
		}

		/// <summary>The sound node of a sound of the art: the node itself, or the older sound scene object a hosted scene stands for.</summary>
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
				if (sceneSound == null && host.SceneObject.Components.All.Count > 0)
				{
					sceneSound = host.SceneObject.Components.All[0] as BaseSoundSceneObject;
				}
				return sceneSound;
			}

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

		/// <summary>The node of that id in the scene (searching an older hosted scene object through its host); null if none.</summary>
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
			return host != null ? SceneObjectNode.AsNode(host.SceneObject.FindById<SceneObject>(id)) : null;
		}

		private static ReferenceNode Wrap(AbstractNode icon)
		{
			var result = new ReferenceNode(icon.Game, 0);
			var parent = icon.Parent;
			var host = icon as SceneObjectNode;
			if (parent != null)
			{
				parent.RemoveChild(icon, ComponentRemoveMode.None);
				result.AddChild(icon);
				parent.AddChild(result);
			}
			else if (host != null && host.SceneObject.SceneParent != null)
			{
				// an older icon in an older scene: the wrapper takes its place there
				var sceneParent = host.SceneObject.SceneParent;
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
