/*
 * Keeps one AudioSupport, which holds a VoiceManager, per platform object in a
 * ConditionalWeakTable. Of creates it on first request, and the entry goes away with the platform.
 */
using System.Runtime.CompilerServices;
using Evtero.Audio;

namespace Evtero
{
	public class AudioSupport
	{
		private static readonly ConditionalWeakTable<IPlatform, AudioSupport> OfPlatform = new ConditionalWeakTable<IPlatform, AudioSupport>();

		private readonly VoiceManager _voiceManager;

		public AudioSupport(IPlatform platform)
		{
			_voiceManager = new VoiceManager(platform);
		}

		public static AudioSupport Of(IPlatform platform)
		{
			// GetValue runs the factory only when no entry exists yet; instances built with the
			// public constructor live outside this table.
			return OfPlatform.GetValue(platform, p => new AudioSupport(p));
		}

		public VoiceManager VoiceManager
		{
			get { return _voiceManager; }
		}
	}
}
