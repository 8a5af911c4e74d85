using System;

namespace ReelsEngine
{
	/// <summary>
	/// A reels engine as the newer components take it (they cast their engines to it): its config, its reel and slot
	/// events, and its disposal. <see cref="ReelEngine"/> is one.
	/// </summary>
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
