using System;
using System.Threading;

namespace Evtero.Src.Utils
{
    /// <summary>
    /// Checks of the engine's rules: which thread runs a call, and plain conditions.
    /// The game thread is set by <see cref="Initialize"/> when the activity creates the game;
    /// until then thread checks pass.
    /// </summary>
    public static class Guard
    {
        public enum ThreadType
        {
            // the game thread (the engine's main loop); older code calls it by other names
            Main = 0,
            MainThread = Main,
            Game = Main,
            GameThread = Main,
            Scene = Main,
            UnityThread = Main,

            // the platform's UI thread
            UI = 1,
            ui = UI,

            // any other thread
            Background = 2,
            BackThread = Background,
            Networking = Background,
        }

        private static int _gameThreadId = -1;
        private static int _uiThreadId = -1;

        public static void Initialize(int gameThreadId)
        {
            _gameThreadId = gameThreadId;
            // on a host with a single thread the UI runs on the game thread too
            if (_uiThreadId < 0)
                _uiThreadId = gameThreadId;
        }

        public static ThreadType GetThreadType()
        {
            var current = Thread.CurrentThread.ManagedThreadId;
            if (current == _gameThreadId)
                return ThreadType.Main;
            if (current == _uiThreadId)
                return ThreadType.UI;
            return ThreadType.Background;
        }

        public static void EnsureThread(ThreadType type = ThreadType.Main, string message = null)
        {
            if (_gameThreadId < 0)
                return;
            var current = Thread.CurrentThread.ManagedThreadId;
            bool ok;
            switch (type)
            {
                case ThreadType.Main:
                    ok = current == _gameThreadId;
                    break;
                case ThreadType.UI:
                    ok = current == _uiThreadId;
                    break;
                default:
                    ok = current != _gameThreadId;
                    break;
            }
            if (!ok)
                throw new InvalidOperationException(string.Format("Expected {0} thread, running on thread {1}. {2}", type, current, message).TrimEnd());
        }

        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition)
                throw new InvalidOperationException(message ?? "Condition expected to be true");
        }

        public static void IsFalse(bool condition, string message = null)
        {
            if (condition)
                throw new InvalidOperationException(message ?? "Condition expected to be false");
        }
    }
}
