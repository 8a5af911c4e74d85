/*
 * Declares an ordered collection of drawable game components that itself receives events, updates,
 * draws and is disposed. Callers add and remove components, read them by index or from the top,
 * move them to either end of the order, and can subscribe to Added and Removed.
 */
using System;
using Evtero.Events;

namespace Evtero
{
	public interface IComponentManager : IEventListener, IUpdateable, IDrawable, IDisposable
	{
		event Action<DrawableGameComponent> Added;

		event Action<DrawableGameComponent> Removed;

		int Count { get; }

		DrawableGameComponent this[int index] { get; }

		void Initialize();

		void Deinitialize();

		void Add(DrawableGameComponent component);

		void Add(DrawableGameComponent component, ComponentOption option);

		DrawableGameComponent Remove(DrawableGameComponent component, ComponentRemoveMode mode);

		DrawableGameComponent RemoveTop(ComponentRemoveMode mode);

		DrawableGameComponent Top();

		bool Contains(DrawableGameComponent component);

		void RaiseToTop(DrawableGameComponent component);

		void RaiseToBottom(DrawableGameComponent component);
	}
}
