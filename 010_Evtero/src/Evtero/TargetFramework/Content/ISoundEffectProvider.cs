/*
 * Exposes a sound effect's raw bytes with its channel count, bits per sample, sample rate and a
 * float duration.
 */
namespace Evtero.Content {
	public interface ISoundEffectProvider {
		byte[] GetData();
		int GetChannelsNum();
		int GetBitsPerSample();
		int GetSampleRate();
		float GetDuration();
	}
}
