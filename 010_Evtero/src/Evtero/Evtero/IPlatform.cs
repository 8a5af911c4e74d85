using System;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Storage;

namespace Evtero
{
	/// <summary>
	/// What the device gives the game: its window, graphics, threads and touches.
	/// </summary>
	public interface IPlatform : IDisposable
	{
		IWindow Window { get; }

		IGraphicsDevice GraphicsDevice { get; }

		IGraphicsAdapter DefaultGraphicsAdapter { get; }

		IThreadEnvironment GameThreadEnvironment { get; }

		IThreadEnvironment LoadingThreadEnvironment { get; }

		/// <summary>
		/// The device's main (UI) thread, where platform dialogs are shown. A platform that runs the game's frames on
		/// that thread (the Android platform here: GLView's frames run on the main looper) gives the game thread's.
		/// </summary>
		IThreadEnvironment MainThreadEnvironment
		{
			get { return GameThreadEnvironment; }
		}

		TouchPanel TouchPanel { get; }

		IFileSystem FileSystem { get; }

		IInputManager InputManager { get; }

		/// <summary>The on-screen keyboard, over InputManager.</summary>
		ISoftInput SoftInput
		{
			get { return Evtero.Input.SoftInput.For(InputManager); }
		}

		bool IsDisposed { get; }
		/// <summary>The device's sound output (settings mute it through its mastering voice).</summary>
		Evtero.Audio.AudioDevice AudioDevice
		{
			get { throw new NotSupportedException(GetType().Name + " gives no audio device"); }
		}

		/// <summary>The options the platform was started with (the engine's defaults when it was given none).</summary>
		PlatformInitOptions Options
		{
			get { return new PlatformInitOptions(); }
		}

		/// <summary>The device's vibration motor; a platform without one gives the null device, which never vibrates.</summary>
		Evtero.Device.IVibrationDevice VibrationDevice
		{
			get { return Evtero.Device.NullDevice.NullVibrationDevice.Instance; }
		}

		/// <summary>The platform's content decoders; by default the media providers registered for it.</summary>
		IContentProvidersFactory ContentProviderFactory
		{
			get { return Evtero.Media.MediaProviders.Of(this); }
		}
	}
}
