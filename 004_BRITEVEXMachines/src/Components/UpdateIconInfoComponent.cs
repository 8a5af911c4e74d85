/*
 * Creates an UpdateIconSystem from the reel engine's entities, icon enumerator and reel config,
 * and registers it to update right after the braking calculation system.
 */
using System.Linq;
using Evtero;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.Components
{
	internal class UpdateIconInfoComponent : SlotComponentBase
	{
		private UpdateIconSystem _updateIconSystem;

		protected override void OnInitialize()
		{
			_updateIconSystem = new UpdateIconSystem(GameEnvironment.ReelEngine.EntitiesEngine, GameEnvironment.IconEnumerator, GameEnvironment.ReelConfig);
			ReelEngine engine = GameEnvironment.ReelEngine;
			// LINQ First throws InvalidOperationException when no BrakingCalculationSystem is
			// registered, so that system must already be in the updateable collection.
			_updateIconSystem.UpdateOrder = engine.EntitiesEngine.SystemCollection.Updateable.First(x => x is BrakingCalculationSystem).UpdateOrder + 1;
			_updateIconSystem.Register();
		}
	}
}
