/*
 * Declares a single parameterless AutoClose method that returns nothing.
 */
namespace SYDENOR.Common.Navigation
{
    public interface IAutoClosable
    {
        void AutoClose();
    }
}
