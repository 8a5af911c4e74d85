using System;
using System.Collections.Generic;

namespace Evtero.Actions.Interval
{
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	public class EditableSequenceInterval : OlderIntervalAction
	{
		private readonly List<OlderIntervalAction> _actions;
		private readonly bool _ignoreDuration;
		private SequenceAction _sequence;

		public EditableSequenceInterval(IList<OlderIntervalAction> actions, bool ignoreDuration)
		{
			_actions = new List<OlderIntervalAction>(actions);
			_ignoreDuration = ignoreDuration;
			UpdateDuration();
		}

		public OlderIntervalAction GetActionById(FastString id)
		{
			return _actions.Find(a => a.Id == id);
		}

		public void InsertActionBefore(FastString id, OlderIntervalAction action)
		{
			InsertActionToIndex(action, IndexOf(id));
		}

		public void InsertActionAfter(FastString id, OlderIntervalAction action)
		{
			InsertActionToIndex(action, IndexOf(id) + 1);
		}

		public void InsertActionToIndex(OlderIntervalAction action, int index)
		{
			_actions.Insert(index, action);
			UpdateDuration();
		}

		public override void Begin()
		{
			_sequence = new SequenceAction(_actions, _ignoreDuration);
			base.Begin();
			_sequence.Begin();
		}

		public override void End()
		{
			if (!IsDone)
				_sequence.End();
			base.End();
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
			_sequence.Step(lastupdatetime);
		}

		protected override bool Finished()
		{
			return _sequence.IsDone;
		}

		private int IndexOf(FastString id)
		{
			var index = _actions.FindIndex(a => a.Id == id);
			if (index < 0)
				throw new InvalidOperationException("The sequence has no action with id " + id);
			return index;
		}

		private void UpdateDuration()
		{
			float duration = 0;
			if (!_ignoreDuration)
			{
				foreach (var action in _actions)
					duration += action.Duration;
			}
			Duration = duration;
		}
	}
}
