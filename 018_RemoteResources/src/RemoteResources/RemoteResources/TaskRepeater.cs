/*
 * Runs an async step repeatedly on a ThreadWithContext while the repeater is awake. WakeUp clears
 * the sleeping flag and posts the loop only when no loop is running. Sleep and Dispose set the
 * flag, and the loop checks it before each step, so a step that has started always finishes before
 * the loop exits. If a step throws, the repeater goes back to sleep and the exception is rethrown
 * from the async void loop.
 */
using System;
using System.Threading.Tasks;

namespace RemoteResources
{
    public class TaskRepeater : IDisposable
    {
        private readonly Func<Task> _step;
        private readonly ThreadWithContext _thread;
        private readonly object _lock = new object();
        private bool _isSleeping = true;
        private bool _isRunning;
        private bool _isDisposed;

        public TaskRepeater(Func<Task> step, ThreadWithContext thread)
        {
            _step = step;
            _thread = thread;
        }

        public bool IsSleeping
        {
            get { lock (_lock) return _isSleeping; }
        }

        public void WakeUp()
        {
            lock (_lock)
            {
                if (_isDisposed)
                {
                    return;
                }
                _isSleeping = false;
                // A loop that is already running sees the cleared flag at its next check, so at
                // most one loop is posted at a time.
                if (_isRunning)
                {
                    return;
                }
                _isRunning = true;
            }
            _thread.Post(Loop);
        }

        public void Sleep()
        {
            lock (_lock)
            {
                _isSleeping = true;
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _isDisposed = true;
                _isSleeping = true;
            }
        }

        private async void Loop()
        {
            try
            {
                while (true)
                {
                    lock (_lock)
                    {
                        if (_isSleeping)
                        {
                            _isRunning = false;
                            return;
                        }
                    }
                    await _step();
                }
            }
            catch (Exception)
            {
                lock (_lock)
                {
                    _isRunning = false;
                    _isSleeping = true;
                }
                throw;
            }
        }
    }
}
