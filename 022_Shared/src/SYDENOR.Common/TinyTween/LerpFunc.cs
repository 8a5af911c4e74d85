/*
 * Delegate that computes a T from start, end and a float progress.
 */
namespace SYDENOR.Common.TinyTween
{
	public delegate T LerpFunc<T>(T start, T end, float progress);
}
