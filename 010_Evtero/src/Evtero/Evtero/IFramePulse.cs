using System;

namespace Evtero
{
	/// <summary>
	/// Beats once a frame, giving the frame time in milliseconds.
	/// </summary>
	public interface IFramePulse
	{
		event Action<float> FramePulsate;
	}
}
