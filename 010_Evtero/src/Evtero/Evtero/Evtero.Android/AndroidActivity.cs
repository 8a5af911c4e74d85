/*
 * Hosts the game on Android by turning activity lifecycle callbacks into game actions and public
 * events. OnCreate measures the screen, builds the Platform, lets the subclass adjust options, and
 * starts platform initialization, which later calls OnPlatformInitialized to create and run the
 * game. Resume, pause and window focus changes update a flag set that UpdateActivityState reads to
 * resume or pause the game and to set immersive mode. OnDestroy disposes the game before the
 * platform. Touch input goes to the platform's touch panel, and key events go first to an optional
 * listener.
 */
using System;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Hardware;
using Android.Media;
using Evtero.Android.Input;
using Evtero.Dev;

namespace Evtero.Android
{
	public abstract class AndroidActivity : Activity, AudioManager.IOnAudioFocusChangeListener, IKeyEventListenerHolder
	{
		/// <summary>
		/// SDK levels on which OnResume hides the GL view and shows it again; each is compared as
		/// an integer against Build.VERSION.SdkInt.
		/// </summary>
		private static readonly int[] _buggedApiLevels = new int[] { (int)(BuildVersionCodes.HoneycombMr2), (int)(BuildVersionCodes.IceCreamSandwichMr1) };
		
		private Game _game;
		private Platform _platform;
		private ActivityResult _actResult;
		/// <summary>
		/// Bit flags: Active is set in OnResume and cleared in OnPause, and Focused follows window
		/// focus; the field starts with neither set.
		/// </summary>
		private ActivityState _activityState;
		private AudioManager _audioManager;

		/// <summary>
		/// Called in OnCreate after the default display mode is filled in and before
		/// Platform.Initialize, so changes a subclass makes here reach the platform.
		/// </summary>
		public abstract void SetupOptions(AndroidInitOptions options);
		public abstract Game CreateGame();

		public event Action<global::Android.OS.Bundle> Creating;

		public event Action Starting;

		public event Action Stopping;

		public event Action Destroying;

		public event Action<global::Android.OS.Bundle> SavingInstanceState;

		public event Action<ActivityResult> ActivityResulting;

		public event Action<global::Android.Media.AudioFocus> AudioFocusChanged;

		public event Action<ActivityState> ActivityStateChanged;

		public ActivityState State
		{
			get
			{
				return _activityState;
			}
		}

		public Platform Platform
		{
			get
			{
				return _platform;
			}
		}

		/// <summary>
		/// Passed to Platform.Initialize, which calls it once the graphics adapter is ready; the
		/// null check keeps a second call from creating or running another game.
		/// </summary>
		protected void OnPlatformInitialized()
		{
			if (_game == null)
			{
				_game = CreateGame();
				_game.Run();
			}
		}

		public ActivityResult LastActivityResult
		{
			get
			{
				return _actResult;
			}
		}

		/// <summary>
		/// When set, DispatchKeyEvent offers it every key event that is not flagged as coming from
		/// the system before normal dispatch.
		/// </summary>
		public IKeyEventListener KeyListener { get; set; }

		protected override void OnCreate(global::Android.OS.Bundle bundle)
		{
			var logger = Evtero.Dev.Log.DefaultOutput;
			base.OnCreate(bundle);

			// GetScreenSize also sets the window's Fullscreen flag, so the flag is in place before
			// the platform creates its view.
			_platform = new Platform(this, GetScreenSize());

			AndroidInitOptions options = new AndroidInitOptions()
			{
				DisplayMode = new Graphics.DisplayMode(_platform.DefaultGraphicsAdapter.ScreenSize.Width, _platform.DefaultGraphicsAdapter.ScreenSize.Height, Graphics.ScreenOrientation.PortraitUp, 8)
			};
			SetupOptions(options);

			// Platform.Initialize creates the Window, which requests the no-title feature and sets
			// the GL view as content, so options must be final at this point.
			_platform.Initialize(options, OnPlatformInitialized);
			_audioManager = (AudioManager)ApplicationContext.GetSystemService(Context.AudioService);
			_audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);

			TakeKeyEvents(true);
			Creating?.Invoke(bundle);
		}

		protected override void OnStart()
		{
			base.OnStart();
			Starting?.Invoke();
		}

		protected override void OnStop()
		{
			base.OnStop();
			Stopping?.Invoke();
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Stores the latest request code, result code and data so that LastActivityResult
			// returns them once the event has fired.
			_actResult.ResultCode = resultCode; _actResult.RequestCode = requestCode; _actResult.Data = data;
			ActivityResulting?.Invoke(_actResult);
		}

		protected override void OnSaveInstanceState(global::Android.OS.Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			SavingInstanceState?.Invoke(outState);
		}

		public override void OnWindowFocusChanged(bool hasFocus)
		{
			base.OnWindowFocusChanged(hasFocus);

			// Only the Focused bit changes here; Active is kept as it was, so focus and resume can
			// arrive in either order.
			if (hasFocus)
			{
				_activityState |= ActivityState.Focused;
			}
			else
			{
				_activityState &= ~ActivityState.Focused;
			}

			UpdateActivityState(_activityState);
		}

		protected override void OnResume()
		{
			base.OnResume();
			_activityState |= ActivityState.Active;
			UpdateActivityState(_activityState);

			// The view is toggled only when the SDK level is listed, the overridable check allows
			// it, and the view is currently visible.
			if (_buggedApiLevels.Contains((int)Build.VERSION.SdkInt) && ReloadGLViewOnResume() && Platform.View.Visibility == global::Android.Views.ViewStates.Visible)
			{
				Platform.View.Visibility = global::Android.Views.ViewStates.Invisible;
				Platform.View.Visibility = global::Android.Views.ViewStates.Visible;
			}
		}

		/// <summary>
		/// Subclasses return false to skip the visibility toggle in OnResume.
		/// </summary>
		protected virtual bool ReloadGLViewOnResume()
		{
			return true;
		}

		protected override void OnPause()
		{
			base.OnPause();
			_activityState &= ~ActivityState.Active;
			UpdateActivityState(_activityState);
		}

		protected override void OnDestroy()
		{
			// Focus is abandoned first; Destroying then fires while the game and platform still
			// exist, and the game is disposed before the platform it uses.
			_audioManager.AbandonAudioFocus(this);

			Destroying?.Invoke();
			if (_game != null)
				_game.Dispose();

			_platform.Dispose();

			base.OnDestroy();
		}

		/// <summary>
		/// Only the exact ActiveFocused value resumes the game; any state without Active pauses it
		/// and hides the soft keyboard; other states leave the game as it was, but the event is
		/// raised in every case.
		/// </summary>
		protected void UpdateActivityState(ActivityState activityState)
		{
			if (activityState == ActivityState.ActiveFocused)
			{
				UpdateSystemUiVisibility(true);
				if (_game != null)
					_game.Resume();
			}
			else if ((activityState & ActivityState.Active) == 0)
			{
				UpdateSystemUiVisibility(false);
				if (_game != null)
				{
					_game.Platform.InputManager.HideSoftInput();
					_game.Pause();
				}
			}
			ActivityStateChanged?.Invoke(activityState);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_game.Dispose();
				_platform.Dispose();
			}
			base.Dispose(disposing);
		}

		public override bool OnTouchEvent(global::Android.Views.MotionEvent e)
		{
			// Always returns true, so every touch is consumed after going to the platform's touch
			// panel.
			var touchPanel = (_platform.TouchPanel as Evtero.Android.Input.AndroidTouchPanel);
			touchPanel.OnTouchEvent(e);
			return true;
		}

		public override bool DispatchKeyEvent(global::Android.Views.KeyEvent e)
		{
			// A listener that returns true consumes the event; events with the system flag always
			// go to base dispatch.
			if (KeyListener != null && (e.Flags & global::Android.Views.KeyEventFlags.FromSystem) == 0 && KeyListener.HandleKeyEvent(e))
				return true;

			return base.DispatchKeyEvent(e);
		}

		public void OnAudioFocusChange(AudioFocus focusChange)
		{
			AudioFocusChanged?.Invoke(focusChange);
		}

		/// <summary>
		/// Does nothing below KitKat; resuming adds the immersive-sticky, fullscreen and
		/// hide-navigation flags on top of the layout flags.
		/// </summary>
		public void UpdateSystemUiVisibility(bool resuming)
		{
			if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Kitkat)
				return;
			
			// Starts from the current flags and only ORs bits in, so no bit set earlier is ever
			// cleared here.
			int value = (int)Window.DecorView.SystemUiVisibility;
			int oldval = value;
			value |= (int)(global::Android.Views.SystemUiFlags.LayoutStable | global::Android.Views.SystemUiFlags.LayoutHideNavigation | global::Android.Views.SystemUiFlags.LayoutFullscreen);
				if (resuming)
			{
				value |= (int)(global::Android.Views.SystemUiFlags.LowProfile |
				global::Android.Views.SystemUiFlags.Fullscreen |
				global::Android.Views.SystemUiFlags.HideNavigation |
				global::Android.Views.SystemUiFlags.ImmersiveSticky);
			}

			Window.DecorView.SystemUiVisibility = (global::Android.Views.StatusBarVisibility)value;
		}

		/// <summary>
		/// Uses real display metrics on KitKat and later, and resource metrics before it; a fixed
		/// pixel amount is subtracted from the height for one manufacturer and model pair on each
		/// path.
		/// </summary>
		public Size GetScreenSize()
		{
			Window.SetFlags(global::Android.Views.WindowManagerFlags.Fullscreen, global::Android.Views.WindowManagerFlags.Fullscreen);
			Size result = new Size();
			global::Android.Util.DisplayMetrics dm;

			if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Kitkat)
			{
				dm = new global::Android.Util.DisplayMetrics();
				WindowManager.DefaultDisplay.GetRealMetrics(dm);

				if (Build.Manufacturer == "samsung" && Build.Model == "SM-N915FY")
					dm.HeightPixels -= 68;
			}
			else
			{
				dm = Resources.DisplayMetrics;

				if (Build.Manufacturer == "Amazon" && Build.Model == "Kindle Fire")
				{
					dm.HeightPixels -= 20;
				}
			}

			// In landscape the metric width and height are swapped: 1920 by 1080 metrics give
			// Width 1080 and Height 1920. Any other orientation value leaves the size at its
			// default.
			switch (Resources.Configuration.Orientation)
			{
			case global::Android.Content.Res.Orientation.Landscape:
				result.Width = dm.HeightPixels;
				result.Height = dm.WidthPixels;
				break;
			case global::Android.Content.Res.Orientation.Portrait:
				result.Width = dm.WidthPixels;
				result.Height = dm.HeightPixels;
				break;
			}

			return result;
		}
	}
}
