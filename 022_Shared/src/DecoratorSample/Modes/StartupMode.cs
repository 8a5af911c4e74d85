/*
 * Wraps an IApplicationExit so that PromptExit always runs on the main thread's task scheduler and
 * only one prompt is open at a time. The semaphore is tried with a zero timeout, so a call made
 * while a prompt is pending returns false at once instead of queueing.
 */
using System;
using Evtero.Threading;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common
{
    public class ApplicationExitDecorator : IApplicationExit
    {
        private readonly IApplicationExit _applicationExit;
        private readonly IThreadEnvironment _mainThreadEnvironment;
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public ApplicationExitDecorator(
            IApplicationExit applicationExit,
            IThreadEnvironment mainThreadEnvironment
            )
        {
            _applicationExit = applicationExit;
            _mainThreadEnvironment = mainThreadEnvironment;
        }

        public async Task<bool> PromptExit()
        {
            if (_semaphore.Wait(TimeSpan.Zero))
            {
                try
                {
                    // StartNew yields a Task<Task<bool>>; Unwrap awaits the inner task, so the
                    // semaphore is held until the prompt has an answer, not just until it has
                    // started.
                    return await new TaskFactory(_mainThreadEnvironment.TaskScheduler).StartNew(() => _applicationExit.PromptExit()).Unwrap();
                }
                finally
                {
                    // Releasing in finally means a prompt that throws doesn't block every later
                    // call.
                    _semaphore.Release();
                }
            }
            else
            {
                return false;
            }
        }
    }
}
