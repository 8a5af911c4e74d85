/*
 * Checks where code resumes after awaiting SwitchContext.To. It covers a game's game thread, a
 * thread environment both inline and by forced posting, and the next frame update of a game. The
 * test platform supplies a real LoadingThread as the game thread environment and leaves every
 * other service null. Its Dispose passes on to that thread's Dispose, so each test that makes one
 * calls it in finally.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Android;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Threading;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class SwitchContextTests
    {
        private sealed class ThreadPlatform : IPlatform
        {
            /// <summary>
            /// A real thread environment whose ManagedThreadID the tests compare against.
            /// </summary>
            public readonly LoadingThread GameThread = new LoadingThread("game");
            public IWindow Window => null;
            public IGraphicsDevice GraphicsDevice => null;
            public IGraphicsAdapter DefaultGraphicsAdapter => null;
            public IThreadEnvironment GameThreadEnvironment => GameThread;
            public IThreadEnvironment LoadingThreadEnvironment => null;
            public global::Evtero.Storage.IFileSystem FileSystem => null;
            public TouchPanel TouchPanel => null;
            public IInputManager InputManager => null;
            public bool IsDisposed => false;
            public void Dispose() => GameThread.Dispose();
        }

        private static async Task<int> ThreadAfterSwitch(Game game)
        {
            await SwitchContext.To(game);
            // Read after the await, so it gives the thread that the continuation runs on.
            return Thread.CurrentThread.ManagedThreadId;
        }

        [Fact]
        public async Task Await_on_a_game_continues_on_its_game_thread()
        {
            var platform = new ThreadPlatform();
            try
            {
                int thread = await ThreadAfterSwitch(new Game(platform));
                Assert.Equal(platform.GameThread.ManagedThreadID, thread);
            }
            finally
            {
                platform.Dispose();
            }
        }

        [Fact]
        public async Task Already_on_the_thread_goes_on_at_once_unless_forced_to_post()
        {
            var platform = new ThreadPlatform();
            IThreadEnvironment env = platform.GameThread;
            try
            {
                var done = new TaskCompletionSource<string>();
                // Runs the body on the game thread, so both awaits start from the thread they
                // target.
                env.SynchronizationContext.Post(o =>
                {
                    string log = "";
                    Func<Task> inline = async () => { await SwitchContext.To(env); log += "inline;"; };
                    Func<Task> posted = async () => { await SwitchContext.To(env, true); log += "posted;"; };
                    // The inline await goes on at once and logs before caller. posted is forced to
                    // post, so its log entry waits until this body returns.
                    inline();
                    posted();
                    log += "caller;";
                    // Queued behind posted's continuation, so when it runs the log holds all three
                    // entries, provided the context runs posts in order.
                    env.SynchronizationContext.Post(p => done.SetResult(log), null);
                }, null);
                string order = await done.Task;
                Assert.Equal("inline;caller;posted;", order);
            }
            finally
            {
                platform.Dispose();
            }
        }

        [Fact]
        public void Await_on_the_next_frame_action_pass_continues_in_the_next_frame_update()
        {
            // No platform is needed. The continuation is queued on the game's next-frame pass.
            var game = new Game(null);
            bool continued = false;
            Func<Task> wait = async () => { await SwitchContext.To(game.NextFrameActionPass); continued = true; };

            wait();
            // The continuation has not run yet. The next UpdateFrame is expected to run it.
            Assert.False(continued);
            game.UpdateFrame();
            Assert.True(continued);
        }
    }
}
