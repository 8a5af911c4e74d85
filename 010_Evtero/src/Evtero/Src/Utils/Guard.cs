/*
 * Records the game and UI thread ids and checks the calling thread against them. Until Initialize
 * sets a non-negative id, EnsureThread checks nothing. After that, Main requires the game thread,
 * UI requires the UI thread, and Background accepts any thread except the game thread. The many
 * ThreadType names are aliases for these three values.
 */
using System;
using System.Threading;

namespace Evtero.Src.Utils
{
    public static class Guard
    {
        public enum ThreadType
        {
            Main = 0,
            /// <summary>
            /// Aliases share the value 0, so any of them selects the Main case in EnsureThread.
            /// </summary>
            MainThread = Main,
            Game = Main,
            GameThread = Main,
            Scene = Main,
            UnityThread = Main,

            UI = 1,
            ui = UI,

            Background = 2,
            BackThread = Background,
            Networking = Background,
        }

        private static int _gameThreadId = -1;
        private static int _uiThreadId = -1;

        public static void Initialize(int gameThreadId)
        {
            _gameThreadId = gameThreadId;
            // The UI id takes the game thread id only while it is still unset, so later calls keep
            // the first UI id.
            if (_uiThreadId < 0)
                _uiThreadId = gameThreadId;
        }

        public static ThreadType GetThreadType()
        {
            var current = Thread.CurrentThread.ManagedThreadId;
            // Checked first, so when both ids are equal the result is Main, never UI.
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
                    // Background only excludes the game thread, so a separate UI thread passes.
                    ok = current != _gameThreadId;
                    break;
            }
            // TrimEnd drops the trailing space left when no message is given.
            if (!ok)
                throw new InvalidOperationException(string.Format("Expected {0} thread, running on thread {1}. {2}", type, current, message).TrimEnd());
        }

        /// <summary>
        /// Throws InvalidOperationException, with a default message when none is passed.
        /// </summary>
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition)
                throw new InvalidOperationException(message ?? "Condition expected to be true");
        }
    }
}
