using Android.Media;
using Evtero.Audio;

namespace Evtero.Android.Audio
{
	/// <summary>
	/// The device's sound output for the activity: the volume keys change the music stream, and while another app holds the
	/// audio focus the game is silent (its mastering volume comes back when the focus does).
	/// </summary>
	public sealed class AndroidAudioDevice : AudioDevice
	{
		private readonly AndroidActivity _activity;
		private float _volumeBeforeLoss = -1f;

		public AndroidAudioDevice(AndroidActivity activity, int soundSources)
			: base(soundSources)
		{
			_activity = activity;
			_activity.VolumeControlStream = Stream.Music;
			_activity.AudioFocusChanged += OnAudioFocusChanged;
		}

		private void OnAudioFocusChanged(AudioFocus focus)
		{
			if (focus == AudioFocus.Loss || focus == AudioFocus.LossTransient || focus == AudioFocus.LossTransientCanDuck)
			{
				if (_volumeBeforeLoss < 0)
				{
					_volumeBeforeLoss = MasteringVoice.Volume;
					MasteringVoice.Volume = 0f;
				}
			}
			else if (_volumeBeforeLoss >= 0)
			{
				MasteringVoice.Volume = _volumeBeforeLoss;
				_volumeBeforeLoss = -1f;
			}
		}

		public override void Dispose()
		{
			_activity.AudioFocusChanged -= OnAudioFocusChanged;
		}
	}
}
