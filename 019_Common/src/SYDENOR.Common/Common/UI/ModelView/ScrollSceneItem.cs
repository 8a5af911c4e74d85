/*
 * A scroll item built from a scene object. Subclasses fill the object in InitializeComponents; its
 * children are then wrapped into a kept list that serves as the item's views, and the container is
 * disposed. Extra disposables are stored in the game's ownership table under this item and
 * disposed along with it.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene;
using IDisposableOwner = ContentSystem.Scenes.IDisposableOwner;

namespace SYDENOR.Common.UI.ModelView
{
	public class ScrollSceneItem : IScrollItem, IDisposableOwner
	{
		protected List<SceneObject> WrappedDetachedSceneObjects;
		protected SceneObject _sceneObject;

		protected ScrollSceneItem(SceneObject sceneObject)
		{
			_sceneObject = sceneObject;
			ItemSize = sceneObject.Model.Size;

			// Runs before WrapChilds so that components created here end up among the wrapped
			// views. Because it is a virtual call from a constructor, fields a subclass sets in
			// its own constructor are not yet assigned.
			InitializeComponents();
			WrappedDetachedSceneObjects = sceneObject.WrapChilds();
			sceneObject.Dispose();
		}

		public IReadOnlyList<SceneObject> Views => WrappedDetachedSceneObjects;
		IReadOnlyList<GameComponent> IScrollItem.Views => WrappedDetachedSceneObjects;
		public virtual Size ItemSize { get; private set; }

		public virtual void Dispose()
		{
			foreach (var so in WrappedDetachedSceneObjects)
			{
				so.Dispose();
			}

			if (_sceneObject.Game.DisposableOwnershipTable.TryGetValue(this, out var list))
			{
				for (var i = 0; i < list.Count; i++)
				{
					var disp = list[i];
					disp.Dispose();
				}

				_sceneObject.Game.DisposableOwnershipTable.Remove(this);
			}
		}

		protected virtual void InitializeComponents()
		{
		}

		public T AddOwnerhip<T>(T obj) where T : IDisposable
		{
			var list = _sceneObject.Game.DisposableOwnershipTable.GetOrCreateValue(this);
			list.Add(obj);
			return obj;
		}

		T IDisposableOwner.AddOwnership<T>(T obj) => AddOwnerhip(obj);

		public T RemoveOwnership<T>(T obj) where T : IDisposable
		{
			// Because this uses GetOrCreateValue, removing an object when nothing is owned yet
			// creates an empty entry.
			var list = _sceneObject.Game.DisposableOwnershipTable.GetOrCreateValue(this);
			list.Remove(obj);
			return obj;
		}
	}
}
