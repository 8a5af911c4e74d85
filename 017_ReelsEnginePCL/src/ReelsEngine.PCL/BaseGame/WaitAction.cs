using Evtero.Actions;

namespace ReelsEngine.BaseGame
{
	/// <summary>Does nothing until a caller sets Skip (reel stopped, popup closed...); then it is done.</summary>
	public class WaitAction : AbstractIntervalAction
	{
		public bool Skip { get; set; }

		public WaitAction()
		{
			Duration = -1;
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
		}

		protected override bool Finished()
		{
			return Skip;
		}
	}
}
