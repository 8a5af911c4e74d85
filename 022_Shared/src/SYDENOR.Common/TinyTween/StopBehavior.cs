/*
 * Chooses how ITween.Stop ends a tween: leave it as it is, or force it to complete.
 */
namespace SYDENOR.Common.TinyTween
{
	public enum StopBehavior
	{
		AsIs,
		ForceComplete
	}
}
