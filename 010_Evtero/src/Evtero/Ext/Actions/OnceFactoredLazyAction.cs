using System;
using Evtero.Actions;

namespace Evtero.Ext.Actions
{
	/// <summary>
	/// An action built by its factory when it first begins, and only then: every later run (a repeat, or the same
	/// instance placed in a second series) begins the action built the first time again.
	/// </summary>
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
