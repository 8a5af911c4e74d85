/*
 * Wraps an interval action that the factory builds on the first Begin and that later runs reuse.
 * Begin, End, Update and the completion check are all forwarded to that inner action, so Begin
 * must run before Update or Finished.
 */
using System;

namespace Evtero.Ext.Actions
{
	public class OnceFactoredLazyAction : AbstractIntervalAction
	{
		private readonly Func<AbstractIntervalAction> _actionFactory;
		private AbstractIntervalAction _action;

		public OnceFactoredLazyAction(Func<AbstractIntervalAction> actionFactory)
		{
			_actionFactory = actionFactory;
		}

		public override void Begin()
		{
			base.Begin();
			if (_action == null)
			{
				_action = _actionFactory.Invoke();
			}
			_action.Begin();
		}

		public override void End()
		{
			// End works on a wrapper that was never begun, because no inner action exists yet.
			if (_action != null)
			{
				_action.End();
			}

			base.End();
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
			_action.Step(lastupdatetime);
		}

		protected override bool Finished()
		{
			return _action.IsDone;
		}
	}
}
