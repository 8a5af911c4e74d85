/*
 * Overrides the free-spin reel sound model so it is built from soundScene with the key
 * "reels_free_spin".
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
	internal class StarsStarletsReelSoundModelComponent : ReelSoundModelComponent
	{
		protected override IReelSoundModel CreateFreeSpinSoundModel(SceneObject soundScene)
		{
			return CreateSoundModel(soundScene, "reels_free_spin");
		}
	}
}
