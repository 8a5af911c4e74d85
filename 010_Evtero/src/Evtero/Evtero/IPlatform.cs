/*
 * Describes a host platform: its window, graphics, thread environments, touch, file system, input
 * and content providers, and it is disposable as a whole. Several members carry default bodies, so
 * an implementation must supply the abstract members and can override the rest.
 */
using System;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Storage;

namespace Evtero
{
	public interface IPlatform : IDisposable
	{
		IWindow Window { get; }

		IGraphicsDevice GraphicsDevice { get; }

		IGraphicsAdapter DefaultGraphicsAdapter { get; }

		IThreadEnvironment GameThreadEnvironment { get; }

		IThreadEnvironment LoadingThreadEnvironment { get; }

		/// <summary>
		/// Unless overridden, the main thread environment is the same object as the game thread
		/// environment.
		/// </summary>
		IThreadEnvironment MainThreadEnvironment
		{
			get { return GameThreadEnvironment; }
		}

		TouchPanel TouchPanel { get; }

		IFileSystem FileSystem { get; }

		IInputManager InputManager { get; }

		ISoftInput SoftInput
		{
			// Rebuilt from InputManager through SoftInput.For on every read.
			get { return Evtero.Input.SoftInput.For(InputManager); }
		}

		bool IsDisposed { get; }
		/// <summary>
		/// The default throws NotSupportedException naming the implementing type, so any platform
		/// with sound has to override it.
		/// </summary>
		Evtero.Audio.AudioDevice AudioDevice
		{
			get { throw new NotSupportedException(GetType().Name + " gives no audio device"); }
		}

		PlatformInitOptions Options
		{
			// Each read returns a fresh default options object, so changes made to it are not
			// kept.
			get { return new PlatformInitOptions(); }
		}

		Evtero.Device.IVibrationDevice VibrationDevice
		{
			// Defaults to a shared null vibration device rather than null.
			get { return Evtero.Device.NullDevice.NullVibrationDevice.Instance; }
		}

		IContentProvidersFactory ContentProviderFactory
		{
			// Defaults to a factory built from this platform by MediaProviders.Of.
			get { return Evtero.Media.MediaProviders.Of(this); }
		}
	}
}
