/*
 * Defers building an interval action until it begins, then forwards stepping, completion and
 * ending to it. Begin calls the factory every time, so a restarted LazyAction runs a freshly built
 * inner action.
 */
using System;
using Evtero.Actions;

namespace ReelsEngine
{
	public class LazyAction : AbstractIntervalAction
	{
		private AbstractIntervalAction action;
		private Func<AbstractIntervalAction> actionFactory;
		
		public LazyAction(Func<AbstractIntervalAction> actionFactory)
		{
			this.actionFactory = actionFactory;
		}

		public override void Begin()
		{
			base.Begin();
			action = actionFactory.Invoke();
			action.Begin();
		}

		public override void End()
		{
			// The inner action exists only after Begin, so End may run before any was made.
			if (action != null) 
			{
				action.End();
			}
			
			base.End();
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
			action.Step(lastupdatetime);
		}

		protected override bool Finished()
		{
			return action.IsDone;
		}
	}
}
