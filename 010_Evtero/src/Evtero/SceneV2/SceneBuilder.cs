/*
 * Builds scene object trees from a SceneResource by reflection. BuildSceneObject looks up the
 * named entry, and Build creates an object from its type name and applies each property through
 * BuildersHelper.SetProperty. Build then recursively builds the children, each of which is either
 * an inline resource or the name of another entry in the same scene. Create tries a constructor
 * taking Game and IContentManager, then one that also takes a ComponentLifeMode (passed Scene),
 * and otherwise uses a Game-only constructor.
 */
using System;
using Evtero.Content;
using Evtero.Scene;
using Evtero.SceneV2.Resource;

namespace Evtero.SceneV2
{
	public class SceneBuilder
	{
		private readonly Game _game;
		private readonly IContentManager _contentManager;

		public SceneBuilder(Game game, IContentManager contentManager)
		{
			_game = game;
			_contentManager = contentManager;
		}

		public T BuildSceneObject<T>(FastString name, SceneResource scene) where T : SceneObject
		{
			object resource;
			if (!scene.Objects.TryGetValue(name, out resource))
				return null;
			// An entry that is not a SceneObjectResource, or a result that is not a T, yields null
			// rather than an exception.
			return Build(resource as SceneObjectResource, scene) as T;
		}

		private SceneObject Build(SceneObjectResource resource, SceneResource scene)
		{
			if (resource == null)
				return null;
			var sceneObject = Create(resource.Type);
			if (resource.Properties != null)
			{
				foreach (var property in resource.Properties)
					BuildersHelper.SetProperty(sceneObject, property.Key, property.Value);
			}
			if (resource.Children != null)
			{
				foreach (var child in resource.Children)
				{
					object childResource = child;
					var childName = child as string;
					// A string child must name an existing entry or building throws. A child that
					// is not a SceneObjectResource builds to null and is skipped.
					if (childName != null && !scene.Objects.TryGetValue((FastString)childName, out childResource))
						throw new InvalidOperationException("Scene has no object named " + childName);
					var built = Build(childResource as SceneObjectResource, scene);
					if (built != null)
						sceneObject.AddChild(built);
				}
			}
			return sceneObject;
		}

		private SceneObject Create(string typeName)
		{
			// A null or empty type name falls back to plain SceneObject.
			var type = string.IsNullOrEmpty(typeName) ? typeof(SceneObject) : FindType(typeName);
			if (type == null || !typeof(SceneObject).IsAssignableFrom(type))
				throw new InvalidOperationException("Unknown scene object type " + typeName);
			if (type.GetConstructor(new[] { typeof(Game), typeof(IContentManager) }) != null)
				return (SceneObject)Activator.CreateInstance(type, _game, _contentManager);
			if (type.GetConstructor(new[] { typeof(Game), typeof(IContentManager), typeof(ComponentLifeMode) }) != null)
				return (SceneObject)Activator.CreateInstance(type, _game, _contentManager, ComponentLifeMode.Scene);
			// If no Game-only constructor exists either, Activator.CreateInstance throws
			// MissingMethodException.
			return (SceneObject)Activator.CreateInstance(type, _game);
		}

		private static Type FindType(string typeName)
		{
			// The first pass matches full names through Assembly.GetType, so "Ns.Foo" resolves
			// here.
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				var type = assembly.GetType(typeName);
				if (type != null)
					return type;
			}
			// The second pass matches the simple Name among SceneObject subclasses, so "Foo" alone
			// resolves here. The first match in assembly order wins.
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException e)
				{
					// When an assembly loads only in part, the types that did load are used, and
					// the null entries are skipped below.
					types = e.Types;
				}
				foreach (var type in types)
				{
					if (type != null && type.Name == typeName && typeof(SceneObject).IsAssignableFrom(type))
						return type;
				}
			}
			return null;
		}
	}
}
