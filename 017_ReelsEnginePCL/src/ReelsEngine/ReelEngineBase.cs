/*
 * Defines a disposable reel engine contract: its configuration plus events for reel and slot
 * stops, acceleration and direction changes.
 */
using System;

namespace ReelsEngine
{
	public interface ReelEngineBase : IDisposable
	{
		IReelsConfig ReelConfig { get; }

		event Action<int> ReelStoped;
		event Action SlotsStoped;
		event Action<int> ReelAccelerated;
		event Action SlotsAccelerated;
		event Action<int> ReelDirectionChange;
	}
}
