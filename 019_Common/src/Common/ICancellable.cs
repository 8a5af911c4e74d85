/*
 * Adds a Cancel method on top of Navigation.ICancellable.
 */
namespace SYDENOR.Common
{
	public interface ICancallable : Navigation.ICancellable
	{
		void Cancel();
	}
}
