// Stand-in for the smaller Android namespaces of Mono.Android (Util, Views, Widget, Media, Hardware, Graphics, Net, Telephony,
// Provider, Database, Text.Format, Webkit): the stand-in device's screen, sensors, network and settings, called members only.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Util
{
    /// <summary>logcat: lines go to the console (stderr) with level and tag, and to Lines for the start program and tests.</summary>
    public static class Log
    {
        public static readonly List<string> Lines = new List<string>();
        private static int Write(char level, string tag, string msg)
        {
            var line = level + "/" + tag + ": " + msg;
            lock (Lines) { Lines.Add(line); if (Lines.Count > 10000) Lines.RemoveAt(0); }
            Console.Error.WriteLine(line);
            return line.Length;
        }
        public static int Verbose(string tag, string msg) => Write('V', tag, msg);
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        public static int WriteLine(LogPriority priority, string tag, string msg) => Write("??VDIWEA"[(int)priority], tag, msg);
    }

    public enum LogPriority { Assert = 7 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 720;
        public int HeightPixels { get; set; } = 1280;
        public float Density { get; set; } = 2f;
        public int DensityDpi { get; set; } = 320;
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4 }
    [Flags] public enum SystemUiFlags { LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, ImmersiveSticky = 4096 }
    [Flags] public enum StatusBarVisibility { }
    public enum WindowFeatures { NoTitle = 1 }
    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024 }
    [Flags] public enum KeyEventFlags { FromSystem = 8 }
    public enum KeyEventActions { Up = 1, Multiple = 2 }
    public enum Keycode { Back = 4, Enter = 66, Del = 67 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, PointerDown = 5, PointerUp = 6, Mask = 255 }
    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1 }

    public class View : Java.Lang.Object
    {
        private ViewStates _visibility;
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility
        {
            get => _visibility;
            set { if (_visibility == value) return; _visibility = value; OnVisibilityChanged(this, value); }
        }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public IViewParent Parent { get; internal set; }
        /// <summary>Whether the view is in a shown window (its activity's content view).</summary>
        public bool IsAttachedToWindow { get; private set; }
        public IBinder WindowToken => IsAttachedToWindow ? _windowToken : null;
        private readonly IBinder _windowToken = new Binder();
        internal void Attach() { IsAttachedToWindow = true; OnAttachedToWindow(); }
        internal void Detach() { if (!IsAttachedToWindow) return; IsAttachedToWindow = false; OnDetachedFromWindow(); }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }
        public virtual View FindViewById(int id) => Id == id ? this : null;
        /// <summary>
        /// Does nothing in this stub; Android schedules the view to be redrawn on the UI thread.
        /// </summary>
        public void PostInvalidate() { }
        public void SetBackgroundColor(Android.Graphics.Color color) { BackgroundColor = color; }
        public Android.Graphics.Color BackgroundColor { get; private set; }
    }

    public interface IViewParent { }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public void AddView(View child) { _children.Add(child); child.Parent = this; if (IsAttachedToWindow) child.Attach(); }
        public void RemoveView(View child) { if (_children.Remove(child)) { child.Parent = null; child.Detach(); } }
        public override View FindViewById(int id) { if (Id == id) return this; foreach (var c in _children) { var v = c.FindViewById(id); if (v != null) return v; } return null; }
    }

    public interface ISurfaceHolderCallback : Java.Interop.IJavaObject
    {
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder : Java.Interop.IJavaObject
    {
        Surface Surface { get; }
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
    }

    public class Surface : Java.Lang.Object
    {
        public bool IsValid { get; internal set; }
    }

    /// <summary>A view with its own drawing surface: the surface is made (on the main queue) once the view is shown in a window,
    /// sized as the screen, and destroyed when the view is hidden or leaves the window; the holder's callbacks hear of both.</summary>
    public class SurfaceView : View
    {
        private readonly SurfaceHolder _holder = new SurfaceHolder();

        public SurfaceView(Context context) : base(context) { }

        public ISurfaceHolder Holder => _holder;

        protected override void OnAttachedToWindow() { base.OnAttachedToWindow(); RequestSurface(); }
        protected override void OnDetachedFromWindow() { base.OnDetachedFromWindow(); _holder.Destroy(); }

        protected override void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            if (visibility == ViewStates.Visible) RequestSurface(); else _holder.Destroy();
        }

        private void RequestSurface() => new Handler().Post(() =>
        {
            if (!IsAttachedToWindow || Visibility != ViewStates.Visible || _holder.Surface.IsValid) return;
            var metrics = new Android.Util.DisplayMetrics();
            ((IWindowManager)Context.GetSystemService(Context.WindowService)).DefaultDisplay.GetRealMetrics(metrics);
            _holder.Create(metrics.WidthPixels, metrics.HeightPixels);
        });

        private sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            private readonly List<ISurfaceHolderCallback> _callbacks = new List<ISurfaceHolderCallback>();
            public Surface Surface { get; } = new Surface();
            public void AddCallback(ISurfaceHolderCallback callback) => _callbacks.Add(callback);
            public void RemoveCallback(ISurfaceHolderCallback callback) => _callbacks.Remove(callback);

            internal void Create(int width, int height)
            {
                Surface.IsValid = true;
                foreach (var c in _callbacks.ToArray()) c.SurfaceCreated(this);
                foreach (var c in _callbacks.ToArray()) c.SurfaceChanged(this, Android.Graphics.Format.Rgba8888, width, height);
            }

            internal void Destroy()
            {
                if (!Surface.IsValid) return;
                Surface.IsValid = false;
                foreach (var c in _callbacks.ToArray()) c.SurfaceDestroyed(this);
            }
        }
    }

    public class Window : Java.Lang.Object
    {
        private ViewGroup _decor;
        public WindowManagerFlags Flags { get; private set; }
        public View DecorView { get { if (_decor == null) { _decor = new ViewGroup(Android.App.Application.Context); _decor.Attach(); } return _decor; } }
        /// <summary>
        /// Always true here, and the feature is not recorded; Android can refuse a feature and
        /// throws once the window's content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        internal void SetContentView(View view) => ((ViewGroup)DecorView).AddView(view);
    }

    public class Display : Java.Lang.Object
    {
        public SurfaceOrientation Rotation { get; set; }
        public float RefreshRate { get; set; } = 60f;
        public void GetRealMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            outMetrics.WidthPixels = m.WidthPixels; outMetrics.HeightPixels = m.HeightPixels; outMetrics.Density = m.Density; outMetrics.DensityDpi = m.DensityDpi;
        }
    }

    public interface IWindowManager : Java.Interop.IJavaObject { Display DefaultDisplay { get; } }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public KeyEventFlags Flags { get; set; }
        public string Characters { get; set; }
        public int UnicodeChar { get; set; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly List<(int id, float x, float y)> _pointers = new List<(int, float, float)>();
        public MotionEvent(MotionEventActions action, params (int id, float x, float y)[] pointers) { Action = action; _pointers.AddRange(pointers); EventTime = global::System.Environment.TickCount64; }
        public MotionEventActions Action { get; }
        /// <summary>When the event happened, in milliseconds of the device's uptime.</summary>
        public long EventTime { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public int ActionIndex => ((int)Action & 0xff00) >> 8;
        public int PointerCount => _pointers.Count;
        public int GetPointerId(int index) => _pointers[index].id;
        public float GetX(int index) => _pointers[index].x;
        public float GetY(int index) => _pointers[index].y;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;
        private LayoutInflater(Context context) { _context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        /// <summary>The stand-in has no layout files: a layout inflates to an empty group whose FindViewById hands out an image view per id.</summary>
        public View Inflate(int resource, ViewGroup root) => new InflatedLayout(_context) { Id = resource };

        private sealed class InflatedLayout : ViewGroup
        {
            public InflatedLayout(Context c) : base(c) { }
            public override View FindViewById(int id) { var v = base.FindViewById(id); if (v == null) { v = new Android.Widget.ImageView(Context) { Id = id }; AddView(v); } return v; }
        }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        public bool SoftInputShown { get; private set; }
        /// <summary>
        /// Always true in this stub; Android returns false when the view is not the one the input
        /// method is serving.
        /// </summary>
        public bool ShowSoftInput(View view, int flags) { SoftInputShown = true; return true; }
        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) { SoftInputShown = false; return true; }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0 }

    public class Toast : Java.Lang.Object
    {
        private readonly string _text;
        private Toast(string text) { _text = text; }
        /// <summary>
        /// The context and duration are ignored and nothing appears on screen; Show only writes the
        /// text to the log under the tag Toast.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Android.Util.Log.Info("Toast", _text);
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Context context) : base(context) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => Drawable = drawable;
    }

    /// <summary>A notification's view description: what was set on which view id.</summary>
    public class RemoteViews : Java.Lang.Object
    {
        public RemoteViews(string packageName, int layoutId) { PackageName = packageName; LayoutId = layoutId; }
        public string PackageName { get; }
        public int LayoutId { get; }
        public readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
        public readonly Dictionary<int, Android.Graphics.Bitmap> Bitmaps = new Dictionary<int, Android.Graphics.Bitmap>();
        public readonly Dictionary<int, Android.Graphics.Color> TextColors = new Dictionary<int, Android.Graphics.Color>();
        public void SetTextViewText(int viewId, string text) => Texts[viewId] = text;
        public void SetImageViewBitmap(int viewId, Android.Graphics.Bitmap bitmap) => Bitmaps[viewId] = bitmap;
        public void SetTextColor(int viewId, Android.Graphics.Color color) => TextColors[viewId] = color;
        /// <summary>
        /// SetFloat and SetInt drop the value here, unlike Android, which records the named method
        /// call to run on the view when the layout is applied.
        /// </summary>
        public void SetFloat(int viewId, string methodName, float value) { }
        public void SetInt(int viewId, string methodName, int value) { }
    }
}

namespace Android.Media
{
    public enum AudioFocus { Gain = 1, Loss = -1, LossTransient = -2, LossTransientCanDuck = -3 }
    public enum AudioFocusRequest { Granted = 1 }
    public enum Stream { Music = 3 }

    public enum ChannelOut { Mono = 4, Stereo = 12 }
    public enum Encoding { Pcm16bit = 2, Pcm8bit = 3 }
    public enum AudioTrackMode { Stream = 1 }

    /// <summary>The device's PCM output: makes no sound; counts the bytes written (one total for the device, WrittenBytes).</summary>
    public class AudioTrack : Java.Lang.Object
    {
        private static long _deviceWrittenBytes;

        /// <summary>
        /// Only the stream type and rate are kept; channel configuration, format, buffer size and
        /// mode are neither stored nor checked, whereas Android throws IllegalArgumentException for
        /// values it does not support.
        /// </summary>
        public AudioTrack(Stream streamType, int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat, int bufferSizeInBytes, AudioTrackMode mode)
        {
            StreamType = streamType;
            SampleRate = sampleRateInHz;
        }

        /// <summary>All PCM bytes the device's tracks were given.</summary>
        public static long WrittenBytes => global::System.Threading.Interlocked.Read(ref _deviceWrittenBytes);

        public Stream StreamType { get; }
        public int SampleRate { get; }
        public bool Playing { get; private set; }

        /// <summary>
        /// This is a tenth of a second of audio rather than the device-dependent figure Android
        /// reports: 44100 Hz stereo 16-bit gives 4410 * 2 * 2 = 17640 bytes. Unsupported arguments
        /// give no error code here.
        /// </summary>
        public static int GetMinBufferSize(int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat)
            => sampleRateInHz / 10 * (channelConfig == ChannelOut.Stereo ? 2 : 1) * (audioFormat == Encoding.Pcm8bit ? 1 : 2);

        public void Play() => Playing = true;
        public void Release() => Playing = false;

        /// <summary>
        /// The data is not read, and offset and size are not checked against the array; the call
        /// returns sizeInBytes at once, whether or not Play was called.
        /// </summary>
        public int Write(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            global::System.Threading.Interlocked.Add(ref _deviceWrittenBytes, sizeInBytes);
            return sizeInBytes;
        }
    }

    public class AudioManager : Java.Lang.Object
    {
        public interface IOnAudioFocusChangeListener { void OnAudioFocusChange(AudioFocus focusChange); }
        private IOnAudioFocusChangeListener _holder;
        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener l, Stream streamType, AudioFocus durationHint)
        {
            // The previous holder always hears Loss here, whatever durationHint is; Android sends
            // LossTransient or LossTransientCanDuck when the new request is only for transient
            // focus.
            if (_holder != null && _holder != l) _holder.OnAudioFocusChange(AudioFocus.Loss);
            _holder = l;
            return AudioFocusRequest.Granted;
        }
        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener l) { if (_holder == l) _holder = null; return AudioFocusRequest.Granted; }
    }
}

namespace Android.Hardware
{
    public enum SensorType { Accelerometer = 1 }
    public enum SensorDelay { Game = 1 }
    public enum SensorStatus { }

    public class Sensor : Java.Lang.Object
    {
        internal Sensor(SensorType type) { Type = type; }
        public SensorType Type { get; }
    }

    public class SensorEvent : Java.Lang.Object
    {
        public IList<float> Values { get; }
    }

    public interface ISensorEventListener : Java.Interop.IJavaObject
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    /// <summary>The device's accelerometer: the device lies still, so listeners hear no readings.</summary>
    public class SensorManager : Java.Lang.Object
    {
        private readonly Sensor _accelerometer = new Sensor(SensorType.Accelerometer);
        private readonly List<(ISensorEventListener l, Sensor s)> _listeners = new List<(ISensorEventListener, Sensor)>();
        public Sensor GetDefaultSensor(SensorType type) => type == SensorType.Accelerometer ? _accelerometer : null;
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate) { lock (_listeners) _listeners.Add((listener, sensor)); return true; }
        public void UnregisterListener(ISensorEventListener listener) { lock (_listeners) _listeners.RemoveAll(x => x.l == listener); }
    }
}

namespace Android.Graphics
{
    public enum Format { Rgba8888 = 1 }

    public struct Color
    {
        private readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public int ToArgb() => _argb;

        private static readonly Dictionary<string, uint> Named = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase)
        {
            { "black", 0xFF000000 }, { "white", 0xFFFFFFFF }, { "red", 0xFFFF0000 }, { "green", 0xFF00FF00 }, { "blue", 0xFF0000FF },
            { "yellow", 0xFFFFFF00 }, { "cyan", 0xFF00FFFF }, { "magenta", 0xFFFF00FF }, { "gray", 0xFF888888 }, { "transparent", 0 },
        };

        /// <summary>android.graphics.Color.parseColor: #RRGGBB, #AARRGGBB or a colour name; else IllegalArgumentException.</summary>
        public static Color ParseColor(string colorString)
        {
            // This stub knows fewer colour names than Android, which also accepts names such as
            // lightgray, grey, navy and teal.
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out var v))
                return new Color((int)(colorString.Length == 7 ? v | 0xFF000000 : v));
            if (colorString != null && Named.TryGetValue(colorString, out var n)) return new Color((int)n);
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(byte[] data) { Data = data; }
        public byte[] Data { get; }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(System.IO.Stream stream)
        {
            // The bytes are kept as they are, not decoded, so any non-empty stream gives a bitmap,
            // where Android returns null for data that is not an image.
            using (var ms = new System.IO.MemoryStream()) { stream.CopyTo(ms); return ms.Length == 0 ? null : new Bitmap(ms.ToArray()); }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
}

namespace Android.Net
{
    /// <summary>The device's global HTTP proxy: none unless set (Java's http.proxyHost/http.proxyPort properties).</summary>
    public static class Proxy
    {
        public const string ProxyChangeAction = "android.intent.action.PROXY_CHANGE";
        public static string GetHost(Context context) => Java.Lang.JavaSystem.GetProperty("http.proxyHost");
        public static int GetPort(Context context) => int.TryParse(Java.Lang.JavaSystem.GetProperty("http.proxyPort"), out var p) ? p : -1;
    }

    public class Uri : Java.Lang.Object
    {
        private readonly string _text;
        private Uri(string text) { _text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => _text;
        public override bool Equals(object obj) => obj is Uri u && u._text == _text;
        public override int GetHashCode() => _text.GetHashCode();
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public class NetworkInfo : Java.Lang.Object
    {
        public NetworkInfo(ConnectivityType type, bool connected) { Type = type; IsConnected = connected; }
        public ConnectivityType Type { get; }
        public bool IsConnected { get; }
        public bool IsConnectedOrConnecting => IsConnected;
    }

    /// <summary>The device is on Wi-Fi unless the start program or a test sets another ActiveNetworkInfo (null: offline).</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public NetworkInfo ActiveNetworkInfo { get; set; } = new NetworkInfo(ConnectivityType.Wifi, true);
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        public string MacAddress => "02:00:00:00:00:00";
    }

    public class WifiManager : Java.Lang.Object
    {
        public const string WifiStateChangedAction = "android.net.wifi.WIFI_STATE_CHANGED";
        public WifiInfo ConnectionInfo { get; } = new WifiInfo();
    }
}

namespace Android.Telephony
{
    public enum PhoneType { None = 0 }

    /// <summary>A device without a SIM card: no device id, no operator.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public PhoneType PhoneType => PhoneType.None;
        public string DeviceId => null;
        public string NetworkOperatorName => string.Empty;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string> { { "android_id", "9774d56d682e549c" }, { "accelerometer_rotation", "1" } };

        private static string Read(string name) { lock (Values) return Values.TryGetValue(name, out var v) ? v : null; }

        public static class Secure
        {
            public const string AndroidId = "android_id";
            public static string GetString(ContentResolver resolver, string name) => Read(name);
        }

        public static class System
        {
            public const string AccelerometerRotation = "accelerometer_rotation";
            public static Android.Net.Uri GetUriFor(string name) => Android.Net.Uri.Parse("content://settings/system/" + name);
            public static int GetInt(ContentResolver resolver, string name, int def) => int.TryParse(Read(name), out var v) ? v : def;
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
    }

    public class ContentObserver : Java.Lang.Object
    {
        public ContentObserver(Handler handler) { }
        public virtual void OnChange(bool selfChange) { }
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        /// <summary>android.text.format.DateFormat.format for h, hh, H, HH, mm, ss, a/aa, d, M, yyyy.</summary>
        public static string Format(string inFormat, Java.Util.Date date)
        {
            var t = DateTimeOffset.FromUnixTimeMilliseconds(date.Time).ToLocalTime();
            var net = inFormat.Replace("aa", "a").Replace("a", "tt");
            return t.ToString(net, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public string UserAgentString => "Mozilla/5.0 (Linux; Android " + Build.VERSION.Release + "; " + Build.Model + ") AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/37.0.0.0 Mobile Safari/537.36";
    }

    public class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
    }
}
