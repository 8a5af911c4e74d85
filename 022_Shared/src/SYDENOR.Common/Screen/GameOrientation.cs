/*
 * Defines landscape and portrait orientations, plus a provider that exposes the current
 * orientation and raises a change event.
 */
using System;

namespace SYDENOR.Common.Screen
{
	public enum GameOrientation
	{
		Landscape,
		Portrait,
	}

	public interface IGameOrientationProvider
	{
		event Action<GameOrientation> OrientationChanged;
		GameOrientation Orientation { get; }
	}
}
