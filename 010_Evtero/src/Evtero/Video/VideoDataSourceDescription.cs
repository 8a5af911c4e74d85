/*
 * Immutable description of a video source: a non-empty url plus an initial bitrate, which defaults
 * to a process-wide value read under a lock when the one-argument constructor is used.
 */
using System;

namespace Evtero.Video
{
	public sealed class VideoDataSourceDescription
	{
		private static uint _defaultInitialBitrate;
		private static readonly object DefaultLock = new object();

		public static uint DefaultInitialBitrate
		{
			get { lock (DefaultLock) return _defaultInitialBitrate; }
			set { lock (DefaultLock) _defaultInitialBitrate = value; }
		}

		/// <summary>
		/// The default is read once here, so later changes to DefaultInitialBitrate don't affect
		/// existing descriptions.
		/// </summary>
		public VideoDataSourceDescription(string url)
			: this(url, DefaultInitialBitrate)
		{
		}

		public VideoDataSourceDescription(string url, uint initialBitrate)
		{
			if (string.IsNullOrEmpty(url))
				throw new ArgumentException("A video source needs a url", nameof(url));
			Url = url;
			InitialBitrate = initialBitrate;
		}

		public string Url { get; private set; }

		public uint InitialBitrate { get; private set; }
	}
}
