/*
 * Forces every line of one reel to show a chosen symbol after a nudge, then redraws that reel's
 * entities to match. Execute first rewrites and maps the nudging enumerator's tapes for the reel.
 * Only then does it walk the entity engine, so each entity's drawable comes from the enumerator
 * after the reel has been rewritten. Entities whose new drawable equals the symbol's complex index
 * are placed in the entity cache at row 0 of the reel.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Entities;
using MonoEntity = Evtero.Entities.Entity;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using Symbol = ReelsEngine.Symbol;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Nudging
{
	public class CorrectReelAfterNudgingCommand : ICommand
	{
		private readonly int _reelIndex;
		private readonly Symbol _symbol;
		private readonly NudgingSymbolEnumerator _nudgingSymbolEnumerator;
		private readonly Engine _entitiesEngine;
		private readonly IEntityCache _entityCache;
		private readonly IReelsConfig _reelsConfig;
		
		public CorrectReelAfterNudgingCommand(int reelIndex, int iconId, List<Symbol> symbols, ReelEngine reelEngine)
		{
			_reelIndex = reelIndex;
			// The symbol is looked up by its Index; RemapReelEngineEntities compares drawables
			// against its ComplexIndex.
			_symbol = symbols.Find(s => s.Index == iconId);
			// The cast requires the reel engine to hold a NudgingSymbolEnumerator as its icon
			// enumerator.
			_nudgingSymbolEnumerator = (NudgingSymbolEnumerator) reelEngine.IconEnumerator;
			_entitiesEngine = reelEngine.EntitiesEngine;
			_entityCache = reelEngine.EntityCache;
			_reelsConfig = reelEngine.ReelConfig;
		}

		public void Execute()
		{
			// Tapes are set and mapped before the remap, so the remap reads the enumerator after
			// this reel has been rewritten.
			StickTallIconOnStoppedEntities();
			RemapReelEngineEntities();
		}

		private void RemapReelEngineEntities()
		{
			var enumerationIndex = _entitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
			var reelsIndex = _entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			var drawableIndex = _entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

			// Entities of every reel are visited; those whose ReelIndex component differs are
			// skipped.
			foreach (MonoEntity entity in _entitiesEngine.GetAllEntities().Array)
			{
				int reelIndex = entity.Get<int>(reelsIndex);
				if (reelIndex != _reelIndex) continue;

				var enumerationId = entity.Get<uint>(enumerationIndex);

				var newSymbolIndex = _nudgingSymbolEnumerator.GetNext(reelIndex, enumerationId);
				entity.Set(drawableIndex, newSymbolIndex);

				if (newSymbolIndex != _symbol.ComplexIndex)
					continue;

				// Every matching entity is written to the same slot [reel, 0], so with several
				// matches the last one visited stays cached.
				_entityCache[reelIndex, 0] = entity;
	            entity.AddComponent(ComponentNames.Cached, new EntityCachePosition(reelIndex, 0));
			}
		}

		private void StickTallIconOnStoppedEntities()
		{
			// One copy of the symbol index per line, e.g. LineCount 3 and Index 7 give {7, 7, 7}.
			var symbols = Enumerable.Repeat(_symbol.Index, _reelsConfig.LineCount).ToArray();
			_nudgingSymbolEnumerator.ClearTopCorrection(_reelIndex);
			_nudgingSymbolEnumerator.SetWinTapes(_reelIndex, symbols);
			_nudgingSymbolEnumerator.MapSymbols(_reelIndex);
		}
	}
}
