/*
 * Plays PCM audio by writing buffers to a streaming AudioTrack opened lazily for each AudioFormat,
 * and mutes the mastering voice while audio focus is lost. Write and Dispose share the track
 * dictionary under one lock; Dispose unhooks the focus handler and releases every track.
 */
using System.Collections.Generic;
using Android.Media;
using Evtero.Audio;

namespace Evtero.Android.Audio
{
	public sealed class AndroidAudioDevice : AudioDevice
	{
		private readonly AndroidActivity _activity;
		/// <summary>
		/// -1 means nothing is saved; a value of 0 or more is the volume restored on focus gain.
		/// </summary>
		private float _volumeBeforeLoss = -1f;
		private readonly Dictionary<AudioFormat, AudioTrack> _tracks = new Dictionary<AudioFormat, AudioTrack>();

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
				// Saving only on the first loss stops a repeated loss from saving the muted 0.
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

		public override void Write(AudioFormat format, byte[] buffer, int count)
		{
			AudioTrack track;
			lock (_tracks)
			{
				if (!_tracks.TryGetValue(format, out track))
				{
					// Channel counts other than 1 open stereo; bit depths other than 8 open
					// 16-bit.
					var channels = format.Channels == 1 ? ChannelOut.Mono : ChannelOut.Stereo;
					var encoding = format.Bits == 8 ? Encoding.Pcm8bit : Encoding.Pcm16bit;
					track = new AudioTrack(Stream.Music, format.SampleRate, channels, encoding,
						AudioTrack.GetMinBufferSize(format.SampleRate, channels, encoding), AudioTrackMode.Stream);
					track.Play();
					_tracks[format] = track;
				}
			}
			track.Write(buffer, 0, count);
		}

		public override void Dispose()
		{
			_activity.AudioFocusChanged -= OnAudioFocusChanged;
			lock (_tracks)
			{
				foreach (var track in _tracks.Values)
					track.Release();
				_tracks.Clear();
			}
		}
	}
}
