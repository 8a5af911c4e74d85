/*
 * Lists the tween states Running (0), Paused (1) and Stopped (2).
 */
namespace SYDENOR.Common.TinyTween
{
	public enum TweenState
	{
		Running,
		Paused,
		Stopped
	}
}
