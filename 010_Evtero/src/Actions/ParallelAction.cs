/*
 * Runs several interval actions side by side. Begin and End go to every child in list order, and
 * each Update steps every child with the same time value. The group is finished only once all
 * children report IsDone, and its Duration is the longest child duration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Evtero.Actions
{
	public class ParallelAction : AbstractIntervalAction, IEnumerable<AbstractIntervalAction>
	{
		readonly List<AbstractIntervalAction> _list;
		bool _finished;

		public ParallelAction (IList<AbstractIntervalAction> actions)
		{
			// Starting at -1 lets the first child always set the maximum; an empty list leaves
			// Duration at -1.
			var maxDuration = -1f;
			var c = actions.Count;
			_list = new List<AbstractIntervalAction> (c);
			for (int i = 0; i < c; i++) {
				var temp = actions [i];
				_list.Add (temp);
				if (maxDuration < temp._duration)
					maxDuration = temp._duration;
			}
			Duration = maxDuration;
		}

		public ParallelAction (params AbstractIntervalAction[] actions) : this((IList<AbstractIntervalAction>)actions)
		{
		}

		public void Add (AbstractIntervalAction action)
		{
			_list.Add (action);
			// The first child replaces any earlier Duration, such as the -1 from an empty list;
			// later children can only raise it.
			if (_list.Count == 1 || _duration < action._duration)
				Duration = action._duration;
		}

		public IEnumerator<AbstractIntervalAction> GetEnumerator ()
		{
			return _list.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		public ReadOnlyCollection<AbstractIntervalAction> ChildActions {
			get {
				return _list.AsReadOnly ();
			}
		}

		public override void Begin ()
		{
			base.Begin ();
			_finished = false;

			var l = _list.Count;
			for (var i = 0; i < l; i++) {
				_list [i].Begin ();
			}
		}

		public override void End ()
		{
			_finished = true;

			var l = _list.Count;
			for (var i = 0; i < l; i++) {
				_list [i].End ();
			}
			base.End ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			// Starts true and is ANDed with each child's IsDone, so one unfinished child keeps the
			// group running. An empty group counts as done after its first Update.
			_finished = true;
			var l = _list.Count;
			for (var i = 0; i < l; i++) {
				var action = _list [i];
				action.Step (lastupdatetime);
				_finished &= action.IsDone;
			}
		}

		protected override bool Finished ()
		{
			return _finished;
		}
	}
}
