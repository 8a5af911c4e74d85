/*
 * Builds two reel sound models when the component initializes and stores them on the game
 * environment: one for regular spins and one for free spins with its own reel-stop sound.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game22
{
	internal class XtravaganzaReelSoundModelComponent : ReelSoundModelComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.RegularSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_spin");
			// Free spins differ only in the spin sound and in using "free_spins_stop" for the
			// per-reel stop sounds. The win, anticipator and speed-up sounds come from the same
			// lookups as regular spins.
			GameEnvironment.FreeSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_free_spin", "free_spins_stop");
		}

		/// <summary>
		/// Gets one stop sound per reel, with the count taken from ReelConfig.ReelCount. It then
		/// adds the named spin sound and the shared win, anticipator and speed-up sounds, and wraps
		/// them all in a DefaultReelSoundModel.
		/// </summary>
		private IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName, string spinStopSoundName)
		{
			BaseSoundSceneObject[] reelStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, spinStopSoundName);
			BaseSoundSceneObject soundByName = GetSoundByName(soundScene, spinSoundName);
			BaseSoundSceneObject winSound = GetWinSound(soundScene);
			BaseSoundSceneObject[] anticipatorSounds = GetAnticipatorSounds(soundScene);
			BaseSoundSceneObject speedUpSound = GetSpeedUpSound(soundScene);
			return new DefaultReelSoundModel(reelStopSounds, soundByName, winSound, anticipatorSounds, speedUpSound);
		}
	}
}
