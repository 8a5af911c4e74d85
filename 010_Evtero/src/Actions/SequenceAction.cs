/*
 * Runs child actions one after another, each paired with its start offset in the sequence. Update
 * steps only the current child. When that child finishes, the next ones are begun at once, each
 * stepped by the time already past its offset. End fast-forwards by beginning and ending every
 * remaining child. With ignoreDuration all offsets are 0, no catch-up time is given, and Duration
 * is left as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Evtero.Actions
{
	public class SequenceAction : AbstractIntervalAction, IEnumerable<AbstractIntervalAction>
	{
		readonly List<Tuple<float,AbstractIntervalAction>> _list;

		readonly bool _ignoreDuration;
		int _index;

		public SequenceAction (IList<AbstractIntervalAction> actions) : this(actions, false)
		{
		}

		public SequenceAction (IList<AbstractIntervalAction> actions, bool ignoreDuration)
		{
			_ignoreDuration = ignoreDuration;

			_index = 0;

			var actionsCount = actions.Count;
			_list = new List<Tuple<float,AbstractIntervalAction>> (actionsCount);

			int i;
			if (ignoreDuration) {
				for (i = 0; i < actionsCount; ++i) {
					_list.Add (new Tuple<float,AbstractIntervalAction> (0, actions [i]));
				}
			} else {
				// Offsets build up from the current Duration. Starting from 0, children of 100 and
				// 200 get offsets 0 and 100, and Duration becomes 300.
				var start = _duration;
				for (i = 0; i < actionsCount; ++i) {
					var action = actions [i];
					_list.Add (new Tuple<float,AbstractIntervalAction> (start, action));
					start += action._duration;
				}
				Duration = start;
			}
		}

		public SequenceAction (params AbstractIntervalAction[] actions) : this((IList<AbstractIntervalAction>)actions)
		{
		}

		public void Add (AbstractIntervalAction action)
		{
			if (_ignoreDuration) {
				_list.Add (new Tuple<float,AbstractIntervalAction> (0, action));
				return;
			}
			// An appended child starts at the old Duration, which then grows by its length.
			var start = _duration;
			_list.Add (new Tuple<float,AbstractIntervalAction> (start, action));
			Duration = start + action._duration;
		}

		public IEnumerator<AbstractIntervalAction> GetEnumerator ()
		{
			foreach (var tuple in _list)
				yield return tuple.Item2;
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		public ReadOnlyCollection<Tuple<float,AbstractIntervalAction>> ChildActions {
			get {
				return new ReadOnlyCollection<Tuple<float,AbstractIntervalAction>> (_list);
			}
		}

		public override void Begin ()
		{
			base.Begin ();

			_index = 0;
			// Begin needs at least one child, because index 0 is read without a check.
			var tuple = _list [_index];
			tuple.Item2.Begin ();
		}

		public override void End ()
		{
			if (!IsDone) {
				var c = _list.Count;
				_list [_index].Item2.End ();
				for (var i = _index + 1; i < c; i++) {
					var tuple = _list [i];
					tuple.Item2.Begin ();
					tuple.Item2.End ();
				}
				_index = c - 1;
			}
			base.End ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			var tuple = _list [_index];
			tuple.Item2.Step (lastupdatetime);
			// Several short children can finish within one Update. The loop stops at the last
			// child, so _index never passes the end.
			while (tuple.Item2.IsDone) {
				if (_index >= _list.Count - 1)
					break;

				_index++;
				tuple = _list [_index];
				tuple.Item2.Begin ();

				if (!_ignoreDuration) {
					// Catch-up for the newly begun child: elapsed 130 with offset 100 steps it by
					// 30, and a negative result is clamped to 0.
					var dt = elapsedtime - tuple.Item1;
					if (dt < 0)
						dt = 0;
					tuple.Item2.Step (dt);
				}
			}
		}

		protected override bool Finished ()
		{
			return (_index == _list.Count - 1 && _list [_index].Item2.IsDone);
		}
	}
}
