/*
 * Declares a single parameterless Report call for anything that reports progress.
 */
namespace RemoteResources
{
    public interface IProgressReporter
    {
        void Report();
    }
}
