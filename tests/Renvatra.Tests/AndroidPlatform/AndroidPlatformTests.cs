/*
 * Starts an AndroidActivity subclass through Instrumentation on a temporary device folder and
 * checks how the Evtero platform follows it: the game lifecycle and frame loop, touches,
 * soft-keyboard keys and the loading thread. The constructor points the application's source dir
 * into that folder and installs an assets folder holding hello.txt. It then runs create, start and
 * resume and drains the main looper. Dispose runs pause, stop and destroy unless a test already
 * ended the platform, then restores the source dir and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Evtero;
using Evtero.Android;
using Evtero.Events;
using Evtero.Input;
using Evtero.Threading;
using Xunit;
using AndroidKeyEvent = Android.Views.KeyEvent;
using KeyEvent = Evtero.Events.KeyEvent;

namespace Renvatra.Tests.AndroidPlatform
{
    [Collection("Android device")]
    public class AndroidPlatformTests : IDisposable
    {
        /// <summary>
        /// CreateGame keeps the game it builds and hooks the touch panel, so tests read each Down
        /// touch and the end touch of each Up in arrival order.
        /// </summary>
        private sealed class TestActivity : AndroidActivity
        {
            public Game Game;
            public readonly List<Touch> Touches = new List<Touch>();

            public override void SetupOptions(AndroidInitOptions options) { }

            public override Game CreateGame()
            {
                Game = new Game(Platform);
                Platform.TouchPanel.Down += t => Touches.Add(t);
                // Up passes both the begin and the up touch; only the up one is kept, so a tap
                // adds exactly two entries.
                Platform.TouchPanel.Up += (begin, up) => Touches.Add(up);
                return Game;
            }
        }

        /// <summary>
        /// Collects every event sent or dispatched to it as a KeyEvent; the cast throws for any
        /// other event type.
        /// </summary>
        private sealed class TypedKeys : IEventListener
        {
            public readonly List<KeyEvent> Keys = new List<KeyEvent>();
            public bool BlockEvents { get; set; }
            public void SendEvent(Event e) => Keys.Add((KeyEvent)e);
            public void DispatchEvent(Event e) => SendEvent(e);
        }

        private readonly Instrumentation _instrumentation = new Instrumentation();
        private readonly TestActivity _activity;
        private readonly string _device = Path.Combine(Path.GetTempPath(), "renvatra-android-platform-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body replaces the source dir, so this
        /// holds the real one for Dispose to put back.
        /// </summary>
        private readonly string _installedApk = Application.DeviceApplicationInfo.SourceDir;

        public AndroidPlatformTests()
        {
            Application.DeviceApplicationInfo.SourceDir = Path.Combine(_device, "app", "base.apk");
            Directory.CreateDirectory(Path.Combine(_device, "assets"));
            File.WriteAllText(Path.Combine(_device, "assets", "hello.txt"), "hello");
            Application.InstallPackage(Path.Combine(_device, "assets"));

            // This thread plays the main thread while the activity starts; the test's own context comes back afterwards.
            var testContext = SynchronizationContext.Current;
            _activity = (TestActivity)_instrumentation.NewActivity(typeof(TestActivity), new Application(), new Intent(Intent.ActionMain));
            _instrumentation.CallActivityOnCreate(_activity, null);
            SynchronizationContext.SetSynchronizationContext(testContext);
            _instrumentation.CallActivityOnStart(_activity);
            _instrumentation.CallActivityOnResume(_activity);
            // Draining the main looper lets work posted by the lifecycle calls run before a test
            // starts.
            Looper.MainLooper.RunPending();
        }

        public void Dispose()
        {
            // A test that already destroyed the activity leaves the platform disposed, so the
            // lifecycle is not ended twice.
            if (!_activity.Platform.IsDisposed)
            {
                _instrumentation.CallActivityOnPause(_activity);
                _instrumentation.CallActivityOnStop(_activity);
                _instrumentation.CallActivityOnDestroy(_activity);
            }
            // Pending looper work is run before the source dir is restored and the folder deleted.
            Looper.MainLooper.RunPending(true);
            Application.DeviceApplicationInfo.SourceDir = _installedApk;
            Directory.Delete(_device, true);
        }

        /// <summary>
        /// Waits by wall clock, not frame count: with 2 ms sleeps, 100 ms runs the looper roughly
        /// fifty times, however many frames the game draws.
        /// </summary>
        private static void RunFrames(int milliseconds)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < until)
            {
                Looper.MainLooper.RunPending();
                Thread.Sleep(2);
            }
        }

        [Fact]
        public void The_activity_lifecycle_starts_pauses_resumes_and_ends_the_game()
        {
            Assert.NotNull(_activity.Game);
            Assert.NotNull(_activity.Platform.GraphicsDevice);
            Assert.Equal(ActivityState.ActiveFocused, _activity.State);
            using (var reader = new StreamReader(_activity.Platform.FileSystem.AssetStorage.OpenStream("hello.txt")))
                Assert.Equal("hello", reader.ReadToEnd());

            RunFrames(100);
            // A FrameUid above zero shows the game loop ran; the value is the baseline for the
            // pause and resume checks.
            long running = _activity.Game.FrameUid;
            Assert.True(running > 0);

            _instrumentation.CallActivityOnPause(_activity);
            Assert.True(_activity.Game.IsPaused);
            RunFrames(60);
            Assert.Equal(running, _activity.Game.FrameUid);

            _instrumentation.CallActivityOnResume(_activity);
            Assert.False(_activity.Game.IsPaused);
            RunFrames(100);
            Assert.True(_activity.Game.FrameUid > running);

            _instrumentation.CallActivityOnPause(_activity);
            _instrumentation.CallActivityOnStop(_activity);
            _instrumentation.CallActivityOnDestroy(_activity);
            // Destroy disposes both the game and the platform, which is what the guard in Dispose
            // checks.
            Assert.True(_activity.Game.IsDisposed);
            Assert.True(_activity.Platform.IsDisposed);
        }

        [Fact]
        public void A_touch_of_the_screen_reaches_the_game_as_an_evtero_touch()
        {
            _activity.OnTouchEvent(new MotionEvent(MotionEventActions.Down, (7, 120f, 340f)) { EventTime = 1000 });
            _activity.OnTouchEvent(new MotionEvent(MotionEventActions.Up, (7, 125f, 338f)) { EventTime = 1080 });

            Assert.Equal(2, _activity.Touches.Count);
            Touch down = _activity.Touches[0], up = _activity.Touches[1];
            Assert.Equal(new Point(120, 340), down.Location);
            Assert.Equal(new Point(125, 338), up.Location);
            Assert.True(down.IsPrimary);
            Assert.Equal(7, up.Id);
            // Pointer id 7 carries into Touch.Id, and the event times 1000 and 1080 give 80
            // between the down and up touches.
            Assert.Equal(80, up.Time - down.Time);
        }

        [Fact]
        public void A_second_finger_is_not_primary_and_is_dropped_while_pointers_are_off()
        {
            var panel = _activity.Platform.TouchPanel;
            _activity.OnTouchEvent(new MotionEvent(MotionEventActions.Down, (0, 10f, 10f)));
            // The pointer index sits above the low byte of the action, so 1 << 8 combined with
            // PointerDown says the second pointer, id 1 at (50, 60), went down.
            _activity.OnTouchEvent(new MotionEvent((MotionEventActions)(1 << 8 | (int)MotionEventActions.PointerDown), (0, 10f, 10f), (1, 50f, 60f)));
            Assert.False(_activity.Touches[1].IsPrimary);
            Assert.Equal(new Point(50, 60), _activity.Touches[1].Location);

            // With pointers off, the second finger's PointerUp adds nothing, but the primary
            // finger's Up still arrives, for three touches: down, second down, primary up.
            panel.IsPointerEnabled = false;
            _activity.OnTouchEvent(new MotionEvent((MotionEventActions)(1 << 8 | (int)MotionEventActions.PointerUp), (0, 10f, 10f), (1, 50f, 60f)));
            _activity.OnTouchEvent(new MotionEvent(MotionEventActions.Up, (0, 12f, 10f)));
            Assert.Equal(3, _activity.Touches.Count);
            Assert.True(_activity.Touches[2].IsPrimary);
        }

        [Fact]
        public void Typed_keys_reach_the_text_listener_only_while_the_soft_keyboard_is_up()
        {
            var edit = new TypedKeys();
            _activity.Platform.InputManager.ShowSoftInput(edit);
            // The five recorded events are the Del, seen as BackSpace at index 0, and those made
            // from "ok", whose characters are at indexes 2 and 4. The Enter sent after
            // HideSoftInput adds none.
            _activity.DispatchKeyEvent(new AndroidKeyEvent(KeyEventActions.Up, Keycode.Del));
            _activity.DispatchKeyEvent(new AndroidKeyEvent(KeyEventActions.Multiple, 0) { Characters = "ok" });
            _activity.Platform.InputManager.HideSoftInput();
            _activity.DispatchKeyEvent(new AndroidKeyEvent(KeyEventActions.Up, Keycode.Enter));

            Assert.Equal(5, edit.Keys.Count);
            Assert.Equal(global::Evtero.Input.Keys.BackSpace, edit.Keys[0].KeyCode);
            Assert.Equal("ok", new string(new[] { edit.Keys[2].KeySymbol, edit.Keys[4].KeySymbol }));
            Assert.Equal(global::Evtero.Input.KeyState.Up, edit.Keys[4].State);
        }

        [Fact]
        public void The_loading_thread_runs_scheduled_work_off_the_game_thread()
        {
            IThreadEnvironment loading = _activity.Platform.LoadingThreadEnvironment;
            int gameThread = _activity.Platform.GameThreadEnvironment.ManagedThreadID;

            // Scheduling on the loading environment's TaskScheduler and blocking on Result
            // captures the thread and SynchronizationContext the work actually ran with.
            var ran = Task.Factory.StartNew(() => (Thread.CurrentThread.ManagedThreadId, SynchronizationContext.Current),
                CancellationToken.None, TaskCreationOptions.DenyChildAttach, loading.TaskScheduler).Result;

            Assert.Equal(loading.ManagedThreadID, ran.ManagedThreadId);
            Assert.NotEqual(gameThread, ran.ManagedThreadId);
            Assert.Same(loading.SynchronizationContext, ran.Current);
        }
    }
}
