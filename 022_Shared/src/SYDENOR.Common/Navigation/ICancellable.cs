/*
 * Declares a parameterless Cancel method; this is the item type that INavigationStack registers
 * and cancels.
 */
namespace SYDENOR.Common.Navigation
{
    public interface ICancellable
    {
        void Cancel();
    }
}
