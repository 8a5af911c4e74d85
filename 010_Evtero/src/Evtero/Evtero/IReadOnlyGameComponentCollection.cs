/*
 * Read-only view of a component collection: the whole list, the members as updateable and drawable
 * arrays, a count, a membership test and an event for additions.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{
	public interface IReadOnlyGameComponentCollection<T> where T : GameComponent
	{
		event Action<T> ComponentAdded;

		IReadOnlyList<T> All { get; }

		IUpdateable[] Updateable { get; }

		IDrawable[] Drawable { get; }

		int Count { get; }

		bool Contains(T component);
	}
}
