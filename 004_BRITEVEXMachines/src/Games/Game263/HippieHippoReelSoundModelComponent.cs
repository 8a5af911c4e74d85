/*
 * Builds two reel sound models, one for regular spins and one for free spins, and stores them in
 * the environment. Both share the win, anticipator and speed-up sounds. They differ in the spin
 * sound and in the name used to look up the per-reel stop sounds.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoReelSoundModelComponent : ReelSoundModelComponent
	{
		protected override BaseSoundSceneObject GetSpeedUpSound(SceneObject soundScene)
		{
			// Replaces the default speed-up sound with the one named "anticipator_reels";
			// CreateSoundModel calls this for both models.
			return GetSoundByName(soundScene,"anticipator_reels");
		}

		protected override void OnInitialize()
		{
			// The regular model passes no stop sound name, so the stop-sound lookup gets null.
			GameEnvironment.RegularSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_spin");
			GameEnvironment.FreeSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_free_spin" , "free_spins_stop");
		}

	   private IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName, string spinStopSoundName = null)
		{
			// Stop sounds are fetched for every reel in the configured reel count.
			var spinStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount,spinStopSoundName);
			var spinSound = GetSoundByName(soundScene,spinSoundName);
			var winSound = GetWinSound(soundScene);
			var anticipatorSounds = GetAnticipatorSounds(soundScene);
			var speedUpSound = GetSpeedUpSound(soundScene);

			return new DefaultReelSoundModel(spinStopSounds, spinSound, winSound, anticipatorSounds, speedUpSound);
		}
	}
}
