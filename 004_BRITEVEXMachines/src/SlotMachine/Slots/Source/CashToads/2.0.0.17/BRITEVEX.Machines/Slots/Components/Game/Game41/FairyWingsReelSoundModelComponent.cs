/*
 * Reel sound model component whose free-spin model comes from CreateSoundModel over
 * GameEnvironment.Sounds with the name "reels_free_spin"; everything else is inherited.
 */
using ReelsEngine;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Game41;

namespace BRITEVEX.Machines.Slots.Games.Game41
{
	public class FairyWingsReelSoundModelComponent : AlternatingReelSoundModelComponent
	{
		protected override IReelSoundModel CreateFreeSpinSoundModel( SceneObject soundScene )
		{
			return CreateSoundModel( GameEnvironment.Sounds, "reels_free_spin" );
		}
	}
}
