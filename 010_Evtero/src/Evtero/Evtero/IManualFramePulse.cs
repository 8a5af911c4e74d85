namespace Evtero
{
	/// <summary>
	/// A frame pulse beaten by its owner (through the game's <see cref="PulserPass"/>) rather than by every frame.
	/// </summary>
	public interface IManualFramePulse : IFramePulse
	{
		void Pulsate(float elapsedMilliseconds);
	}
}
