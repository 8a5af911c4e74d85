using System.Collections.Generic;

namespace Evtero
{
	public interface IReadOnlyGameComponentCollection<T> where T : GameComponent
	{
		IReadOnlyList<T> All { get; }

		IUpdateable[] Updateable { get; }

		IDrawable[] Drawable { get; }

		int Count { get; }

		bool Contains(T component);
	}
}
