/*
 * Stopwatch driven by frame pulses: while attached, each pulse adds its frame time to ElapsedTime.
 * Start resets and attaches, Pause and Resume detach and reattach, and Stop detaches and clears
 * the started flag.
 */
using Evtero;

namespace BRITEVEX.Machines.Utils
{
    public class ControllableTimer
    {
        private readonly IFramePulse _framePulse;

        private double _elapsedTime;

        private bool _isActive;
        private bool _isStarted;

        public double ElapsedTime
        {
            get { return _elapsedTime; }
        }

        public ControllableTimer(IFramePulse framePulse)
        {
            _framePulse = framePulse;
        }

        public void Start()
        {
            _elapsedTime = 0;
            _isStarted = true;

            Resume();
        }

        public void Pause()
        {
            if (_isActive)
            {
                _framePulse.FramePulsate -= OnUpdate;
                _isActive = false;
            }
        }

        public void Resume()
        {
            // The flag keeps the handler from being attached twice, which would count each frame
            // twice.
            if (!_isActive)
            {
                _framePulse.FramePulsate += OnUpdate;
                _isActive = true;
            }
        }

        /// <summary>
        /// ElapsedTime keeps its value after Stop; a Resume after Stop reattaches but adds nothing
        /// until Start runs again.
        /// </summary>
        public void Stop()
        {
            Pause();
            _isStarted = false;
        }

        private void OnUpdate(float frameTime)
        {
            if (_isStarted)
                _elapsedTime += frameTime;
        }
    }
}
