/*
 * Reel sound model component whose free-spin model is made by CreateSoundModel from the given
 * sound scene under the name "reels_free_spin"; all else is inherited.
 */
using ReelsEngine;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Game43;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
	class BloodyWinsReelSoundModelComponent : AlternatingReelSoundModelComponent
	{
		protected override IReelSoundModel CreateFreeSpinSoundModel( SceneObject soundScene )
		{
			return CreateSoundModel( soundScene, "reels_free_spin" );
		}
	}
}
