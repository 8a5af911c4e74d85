/*
 * Supplies an AroundTheWorldIconModel with an empty animation name and five reels, so wrappers are
 * made for bonus_0 through bonus_4.
 */
using ReelsEngine;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game39;

namespace BRITEVEX.Machines.Slots.Games.Game39
{
	class AroundTheWorldIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel( SceneObject icons, SceneObject sounds )
		{
			return new AroundTheWorldIconModel( icons
											  , sounds
											  , CreateIconNameConvention()
											  , string.Empty
											  , AroundTheWorldConsts.ReelsCount );
		}
	}
}
