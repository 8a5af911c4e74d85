/*
 * Reports touches outside allowed areas through Touched, with explicit Subscribe and Unsubscribe
 * calls.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.TouchHandlers
{
	public interface ITouchOutsideAllowedAreasHandler
	{
		event Action Touched;

		void Subscribe();

		void Unsubscribe();
	}
}
