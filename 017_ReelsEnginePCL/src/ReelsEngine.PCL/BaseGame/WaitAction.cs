/*
 * Interval action whose Update does nothing; Finished reports only Skip, so the action lasts until
 * a caller sets Skip to true.
 */
namespace ReelsEngine.BaseGame
{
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
