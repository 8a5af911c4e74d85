using System;

namespace BRITEVEX.Machines.Slots.Games.Common.TouchHandlers
{
	/// <summary>
	/// Tells of a touch outside the allowed areas of the screen while subscribed (its filter stands on the layer).
	/// </summary>
	public interface ITouchOutsideAllowedAreasHandler
	{
		event Action Touched;

		void Subscribe();

		void Unsubscribe();
	}
}
