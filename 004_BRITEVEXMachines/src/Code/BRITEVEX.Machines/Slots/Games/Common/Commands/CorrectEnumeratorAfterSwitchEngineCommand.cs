/*
 * Realigns one reel of a reel engine with the given tapes after an engine switch. Execute first
 * resets that reel in the CleanCorrectionsSymbolEnumerator by clearing its top correction, setting
 * the win tapes and mapping symbols. Only then does it walk the engine's entities on that reel.
 * For each entity it asks the enumerator for the symbol at the entity's enumeration index, writes
 * it to the drawable component and re-registers the entity in the entity cache at its reel and
 * line.
 */
using Evtero.Entities;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.IconEnumerators;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class CorrectEnumeratorAfterSwitchEngineCommand : ICommand
	{
		private readonly int _reelIndex;
        private readonly CleanCorrectionsSymbolEnumerator _cleanCorrectionsSymbolEnumerator;
		private readonly Evtero.Entities.Engine _entitiesEngine;
		private readonly IEntityCache _entityCache;
		private readonly int[] _tapes;

		public CorrectEnumeratorAfterSwitchEngineCommand(int reelIndex, int[] tapes, ReelEngine reelEngine)
		{
			_reelIndex = reelIndex;
			_tapes = tapes;
            // The engine's icon enumerator must be a CleanCorrectionsSymbolEnumerator, because any
            // other type makes this cast throw.
            _cleanCorrectionsSymbolEnumerator = (CleanCorrectionsSymbolEnumerator)reelEngine.IconEnumerator;
			_entitiesEngine = reelEngine.EntitiesEngine;
			_entityCache = reelEngine.EntityCache;
		}

		public void Execute()
		{
			// Order matters: the enumerator must hold the new tapes before entities read symbols
			// from it, or they would be remapped from the old tapes.
			SetWinTapesToEnumerator();
			RemapReelEngineEntities();
		}

		private void RemapReelEngineEntities()
		{
			Index enumerationIndex = _entitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
			Index reelIndex = _entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			Index drawableIndex = _entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			Index lineIndex = _entitiesEngine.GetComponentIndex(ComponentNames.LineIndex);

			var entities = _entitiesEngine.GetAllEntities().Array;
			foreach(Entity entity in entities)
			{
				int reelIndexValue = entity.Get<int>(reelIndex);
				// Entities on other reels keep their symbols and cache entries.
				if (reelIndexValue != _reelIndex)
				{
					continue;
				}

				uint enumerationIndexValue = entity.Get<uint>(enumerationIndex);
				int symbolId = _cleanCorrectionsSymbolEnumerator.GetNext(reelIndexValue, enumerationIndexValue);
				
				entity.Set(drawableIndex, symbolId);
				int lineIndexValue = entity.Get<int>(lineIndex);
				_entityCache[reelIndexValue, lineIndexValue] = entity;
				// Records the cache position on the entity as well, matching the slot written into
				// the entity cache just above.
				entity.AddComponent(ComponentNames.Cached, new EntityCachePosition(reelIndexValue, lineIndexValue));
			}
		}

		private void SetWinTapesToEnumerator()
		{
            _cleanCorrectionsSymbolEnumerator.ClearTopCorrection(_reelIndex);
            _cleanCorrectionsSymbolEnumerator.SetWinTapes(_reelIndex, _tapes);
            _cleanCorrectionsSymbolEnumerator.MapSymbols(_reelIndex);
		}
	}
}
