/*
 * Collects the reel stop, spin, win, anticipator and speed-up sounds from the sound scene and
 * wraps them in a GiantWolfReelSoundModel.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
	internal class GiantWolfReelSoundModelComponent : ReelSoundModelComponent
	{
		protected override IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName)
		{
			var reelStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, "spin_stop");
			var spinSound = GetSoundByName(soundScene, spinSoundName);
			var winSound = GetWinSound(soundScene);
			var anticipatorSounds = GetAnticipatorSounds(soundScene);
			var speedUpSound = GetSpeedUpSound(soundScene);

			// The model uses Params.SlotColumns as the reel count for its last-reel anticipator
			// mapping.
			return new GiantWolfReelSoundModel(reelStopSounds, spinSound, winSound, anticipatorSounds, speedUpSound, Params.SlotColumns);
		}
	}
}
