/*
 * Runs a list of handler units over one model in the order they were added. Each handler gets data
 * built from the shared rule data by its own unit.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain
{
	public class DefaultRulesChain<T> : IRulesChain<T> where T : class
	{
		private readonly T _model;
		private readonly IRuleData _data;
		private readonly List<ChainHandlerUnit<T>> _handlers;

		public DefaultRulesChain(T model, IRuleData data)
		{
			_model = model;
			_data = data;
			_handlers = new List<ChainHandlerUnit<T>>();
		}
    
		public void Add(ChainHandlerUnit<T> chainHandlerUnit)
		{
			// Null units are dropped silently, so Process never meets a null unit.
			if (chainHandlerUnit != null)
			{
				_handlers.Add(chainHandlerUnit);
			}
		}

		public void Process()
		{
			// With a null model no handler runs at all.
			if (_model != null)
			{
				for (var i = 0; i < _handlers.Count; i++)
				{
					var handler = _handlers[i].Handler;
					// The handler receives this per-unit data, not _data itself, and it is null
					// when the unit has no builders.
					var data = _handlers[i].BuildRuleData(_data);
					handler.Process(_model, data);
				}
			}
		}
	}
}
