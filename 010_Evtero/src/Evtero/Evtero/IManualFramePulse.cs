/*
 * A frame pulse driven from outside by calling Pulsate with elapsed milliseconds.
 */
namespace Evtero
{
	public interface IManualFramePulse : IFramePulse
	{
		void Pulsate(float elapsedMilliseconds);
	}
}
