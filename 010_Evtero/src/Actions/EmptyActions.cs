/*
 * An interval action that does nothing itself and only reports time through TimeChanged: (0, 0)
 * once at Begin, then the elapsed and last-update times on each Update.
 */
using System;

namespace Evtero.Actions
{
	public class EmptyAction : AbstractIntervalAction
	{
		public EmptyAction ()
		{
		}

		public EmptyAction (float duration)
		{
			Duration = duration;
		}

		public event Action<float, float> TimeChanged;

		public override void Begin ()
		{
			if (TimeChanged != null)
				TimeChanged (0, 0);
			base.Begin ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			if (TimeChanged != null)
				TimeChanged (elapsedtime, lastupdatetime);
		}
	}
}
