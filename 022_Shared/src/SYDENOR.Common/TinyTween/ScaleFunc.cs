/*
 * Delegate that maps one float progress value to another; ITween<T>.Start takes it.
 */
namespace SYDENOR.Common.TinyTween
{
	public delegate float ScaleFunc(float progress);
}
