/*
 * Exposes one event that hands a float value to subscribers on each frame pulse.
 */
using System;

namespace Evtero
{
	public interface IFramePulse
	{
		event Action<float> FramePulsate;
	}
}
