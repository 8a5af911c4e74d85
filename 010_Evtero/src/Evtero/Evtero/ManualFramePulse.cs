using System;

namespace Evtero
{
	/// <summary>
	/// A frame pulse that beats only when <see cref="Pulsate"/> is called.
	/// </summary>
	public class ManualFramePulse : IManualFramePulse
	{
		public event Action<float> FramePulsate;

		public virtual void Pulsate(float elapsedMilliseconds)
		{
			var handler = FramePulsate;
			if (handler != null)
				handler(elapsedMilliseconds);
		}
	}
}
